using System;
using System.IO;
using Example;

// Starts the game in the host: `dotnet run --project example` from the repository, commands on standard input.
string root = Directory.GetCurrentDirectory();
while (!Directory.Exists(Path.Combine(root, "Resources")) && Directory.GetParent(root) != null)
    root = Directory.GetParent(root).FullName;

string saveFolder = Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? Path.Combine(root, "example", "SaveData");
new GameHost(root, saveFolder, Console.Out).Run(Console.In);
