/*
 * These tests cover the DI container and day-data saving without a game session. They check parent
 * fallback and the error for an unknown type, eager building of NonLazy registrations in
 * registration order on Initialize, and a full save and load of DayDataProvider through JSON files
 * in a temporary folder. Drain runs the coroutine-style enumerators to completion synchronously.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using _Project.Develop.Runtime.Gameplay.Rooms;
using _Project.Develop.Runtime.Infrastructure.DI;
using _Project.Develop.Runtime.Utilities.DataManagement;
using _Project.Develop.Runtime.Utilities.DataManagement.DataProviders;
using _Project.Develop.Runtime.Utilities.DataManagement.DataRepository;
using _Project.Develop.Runtime.Utilities.DataManagement.KeysStorage;
using _Project.Develop.Runtime.Utilities.DataManagment.Serializers;
using Xunit;

namespace Tests
{
    public class InfrastructureTests
    {
        private class Service
        {
        }

        private class Other
        {
        }

        [Fact]
        public void ChildContainerResolvesFromItsParentAndUnknownTypesThrowNamingThem()
        {
            var parent = new DIContainer();
            parent.RegisterAsSingle(_ => new Service());
            var child = new DIContainer(parent);

            // The child has no registration of its own, so it resolves from its parent and gets
            // the parent's single instance.
            Assert.Same(parent.Resolve<Service>(), child.Resolve<Service>());

            // A type registered in neither container throws InvalidOperationException, and its
            // message contains the type name.
            var error = Assert.Throws<InvalidOperationException>(() => child.Resolve<Other>());
            Assert.Contains(nameof(Other), error.Message);
        }

        [Fact]
        public void InitializeBuildsNonLazyRegistrationsInOrderAndLeavesLazyOnes()
        {
            var built = new List<string>();
            var container = new DIContainer();
            // Only the NonLazy registrations are built by Initialize, in the order they were
            // registered. The lazy Other factory never runs.
            container.RegisterAsSingle(_ => { built.Add("first"); return new Service(); }).NonLazy();
            container.RegisterAsSingle(_ => { built.Add("lazy"); return new Other(); });
            container.RegisterAsSingle(_ => { built.Add("last"); return "text"; }).NonLazy();

            container.Initialize();

            Assert.Equal(new[] { "first", "last" }, built);
        }

        [Fact]
        public void DayDataSavedIsReadBackAndAMissingSaveIsAbsent()
        {
            // A new temporary subfolder starts empty, so the first existence check finds no save.
            string folder = Directory.CreateTempSubdirectory("save-").FullName;
            var service = new SaveLoadService(new JsonSerializer(), new MapDataKeysStorage(), new LocalFileDataRepository(folder, "json"));
            var saved = new DayDataProvider(service);
            // exists starts as true, so the false result below proves the callback actually ran.
            bool exists = true;

            Drain(saved.ExistsAsync(result => exists = result));
            Assert.False(exists);

            saved.SetCurrentDay(3);
            saved.SetRoomState("room_2", RoomVisualState.Selected);
            Drain(saved.SaveAsync());

            var loaded = new DayDataProvider(service);
            Drain(loaded.ExistsAsync(result => exists = result));
            Drain(loaded.LoadAsync());

            Assert.True(exists);
            // The save file is named after the data type, DayData, with the repository's json
            // extension.
            Assert.True(File.Exists(Path.Combine(folder, "DayData.json")));
            Assert.Equal(3, loaded.CurrentDay);
            Assert.True(loaded.TryGetRoomState("room_2", out RoomVisualState state));
            Assert.Equal(RoomVisualState.Selected, state);
        }

        /// <summary>
        /// Drain steps through the enumerator depth-first. When a step yields another IEnumerator,
        /// that one is fully drained before the outer enumerator continues.
        /// </summary>
        private static void Drain(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
                if (routine.Current is IEnumerator nested)
                    Drain(nested);
            }
        }
    }
}
