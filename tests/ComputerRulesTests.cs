/*
 * Component rules are tested here on objects built directly from new GameObjects, without a game
 * session. Private serialized fields are filled by reflection through Set. The tests cover which
 * residents the report lists, how dragging a window is clamped to its parent, and the order of
 * sources an NPC takes its dialogue from. Every test starts from a reset Host with a 1280x720
 * screen.
 */
using System;
using System.Linq;
using System.Reflection;
using _Project.Develop.Runtime.Gameplay.Configs;
using _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject.Computer;
using _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject.Npc;
using _Project.Develop.Runtime.Gameplay.Rooms;
using _Project.Develop.Runtime.Utilities.DataManagement.DataProviders;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ComputerRulesTests
    {
        /// <summary>
        /// Both public and non-public instance members are included so that Set can reach private
        /// serialized fields.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public ComputerRulesTests()
        {
            // xUnit builds a new instance for each test, so this reset runs before every test.
            UnityEngine.Host.Reset();
            UnityEngine.Host.SetScreenSize(1280, 720);
        }

        [Fact]
        public void ReportListsOnlyReporterResidentsWhoseRoomIsNotYetInTheDayStates()
        {
            var view = new GameObject("Report").AddComponent<ComputerReportWindowView>();
            var content = new GameObject("Content", typeof(RectTransform));
            Set(view, "_residentsContent", content.transform);
            Set(view, "_residentButtonPrefab", new GameObject("Row").AddComponent<Button>());
            var residents = new ResidentsConfig();
            // The entries cover each way a resident can be excluded: one hidden from the reporter,
            // room_3 already in the day states, a blank room id, and a null entry. Only room_1 and
            // room_5 should remain.
            Set(residents, "Residents", new[]
            {
                Resident("room_1"), Resident("room_2", false), Resident("room_3"), Resident(" "), null, Resident("room_5")
            });
            // A null save service is passed. Only the provider's in-memory day and room state is
            // used here.
            var days = new DayDataProvider(null);
            days.SetRoomState("room_3", RoomVisualState.Selected);

            view.Initialize(residents, days);

            // Passing true includes inactive rows, so hidden rows would still count. Each row name
            // is the prefab name followed by an underscore and the room id.
            string[] rows = content.GetComponentsInChildren<Button>(true).Select(button => button.name).ToArray();
            Assert.Equal(new[] { "Row_room_1", "Row_room_5" }, rows);
        }

        [Fact]
        public void DraggingTheTitleMovesTheWindowButKeepsItInsideItsParent()
        {
            // The desk is 1000x600 and the window 200x100. The window can move at most
            // (1000-200)/2 = 400 on x and (600-100)/2 = 250 on y from the centre.
            var desk = Rect("Desk", new GameObject("Canvas", typeof(RectTransform)).transform, new Vector2(1000f, 600f));
            var window = Rect("Window", desk, new Vector2(200f, 100f));
            var title = Rect("Title", window, new Vector2(200f, 20f));
            title.anchoredPosition = new Vector2(0f, 40f);
            var view = window.gameObject.AddComponent<ComputerWindowView>();
            Set(view, "_dragArea", title);
            view.Show();

            // This drag does not start on the title bar, so the window does not move at all.
            Drag(view, new Vector2(640f, 360f), new Vector2(700f, 300f));
            Assert.Equal(Vector2.zero, window.anchoredPosition);

            // This press starts 40 units higher, on the title bar. The move of (1000, -960) would
            // carry the window out of the desk, so it is clamped to (400, -250).
            Drag(view, new Vector2(640f, 400f), new Vector2(1640f, -600f));
            Assert.Equal(new Vector2(400f, -250f), window.anchoredPosition);
        }

        [Fact]
        public void NpcPlaysTheResidentDayLinesThenItsRepeatLine()
        {
            // The current day is 2, which matches the resident's daily entry. Its two lines play
            // first, and the repeat line plays on the next conversation.
            NpcInteractable npc = Npc(2);

            npc.BeginDialogue();
            Assert.Equal("Иван", npc.SpeakerName);
            Assert.Equal("first", npc.GetCurrentDialogueLine());
            Assert.True(npc.TryAdvanceDialogue());
            Assert.Equal("second", npc.GetCurrentDialogueLine());
            // Advancing from the last line returns false. It does not wrap around to the first
            // line.
            Assert.False(npc.TryAdvanceDialogue());
            npc.CompleteDialogue();

            npc.BeginDialogue();
            Assert.Equal("again", npc.GetCurrentDialogueLine());
        }

        [Fact]
        public void NpcFallsBackToTheDayConfigThenItsDialogueConfig()
        {
            // No daily entry exists for day 3, so the day config's entry for resident_1 is used.
            // An empty DayConfig then falls back to the NPC's own dialogue config, and with that
            // config removed no lines are left.
            NpcInteractable npc = Npc(3);

            npc.BeginDialogue();
            Assert.Equal(("day speaker", "day line"), (npc.SpeakerName, npc.GetCurrentDialogueLine()));

            npc.Initialize(new DayConfig());
            npc.BeginDialogue();
            Assert.Equal(("npc speaker", "npc line"), (npc.SpeakerName, npc.GetCurrentDialogueLine()));

            Set(npc, "_dialogueConfig", null);
            Assert.False(npc.HasDialogueLines);
        }

        /// <summary>
        /// This builds three dialogue sources for resident_1 (a daily entry for day 2, a day config
        /// entry and an NPC config), then calls both Initialize overloads.
        /// </summary>
        private static NpcInteractable Npc(int day)
        {
            var daily = new ResidentDialogueDayConfig();
            Set(daily, "Day", 2);
            Set(daily, "Lines", new[] { "first", "second" });
            Set(daily, "RepeatLine", "again");
            ResidentConfig resident = Resident("room_1");
            Set(resident, "ResidentId", "resident_1");
            Set(resident, "FullName", "Иван");
            Set(resident, "DailyDialogues", new[] { daily });
            var residents = new ResidentsConfig();
            Set(residents, "Residents", new[] { resident });

            var dayEntry = new ResidentDayDialogueConfig();
            Set(dayEntry, "ResidentId", "resident_1");
            Set(dayEntry, "SpeakerName", "day speaker");
            Set(dayEntry, "Lines", new[] { "day line" });
            var dayConfig = new DayConfig();
            Set(dayConfig, "ResidentDialogues", new[] { dayEntry });

            var dialogue = new NpcDialogueConfig();
            Set(dialogue, "SpeakerName", "npc speaker");
            Set(dialogue, "Lines", new[] { "npc line" });

            var npc = new GameObject("Resident").AddComponent<NpcInteractable>();
            Set(npc, "_residentId", "resident_1");
            Set(npc, "_dialogueConfig", dialogue);
            var days = new DayDataProvider(null);
            days.SetCurrentDay(day);
            npc.Initialize(dayConfig);
            npc.Initialize(residents, days);
            return npc;
        }

        private static ResidentConfig Resident(string roomId, bool showInReporter = true)
        {
            var resident = new ResidentConfig();
            Set(resident, "RoomId", roomId);
            Set(resident, "ShowInReporter", showInReporter);
            return resident;
        }

        private static RectTransform Rect(string name, Transform parent, Vector2 size)
        {
            var rect = new GameObject(name).AddComponent<RectTransform>();
            rect.SetParent(parent, false);
            rect.sizeDelta = size;
            return rect;
        }

        private static void Drag(ComputerWindowView view, Vector2 from, Vector2 to)
        {
            view.OnBeginDrag(new PointerEventData { position = from });
            view.OnDrag(new PointerEventData { position = to });
            view.OnEndDrag(new PointerEventData { position = to });
        }

        /// <summary>
        /// Set tries a field with the given name first, then the backing field of an auto-property
        /// with that name. If neither exists, SetValue is called on null and throws
        /// NullReferenceException.
        /// </summary>
        private static void Set(object target, string name, object value)
        {
            Type type = target.GetType();
            (type.GetField(name, Members) ?? type.GetField($"<{name}>k__BackingField", Members)).SetValue(target, value);
        }
    }
}
