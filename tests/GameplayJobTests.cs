/*
 * Day-one gameplay is tested in a fresh session per test: the room setup, walking and looking,
 * inspecting the book and the mug, the door and the light switch, resident dialogue, the idle
 * animation and the blinking lamp. Objects are reached by turning a fixed yaw with look and then
 * pressing E. Results are read from transforms, lights, cameras, audio records and shown text.
 */
using System.Linq;
using _Project.Develop.Runtime.Gameplay.Characters;
using _Project.Develop.Runtime.Gameplay.Configs;
using _Project.Develop.Runtime.Utilities.AudioManagement;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GameplayJobTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own freshly started
        /// day.
        /// </summary>
        private readonly GameSession _session = new GameSession().StartDay();

        private static Character Hero => GameSession.Find<Character>();

        private GameObject Named(string name) => _session.Host.Find(name);

        [Fact]
        public void DayStartsWithRoomsMailReportDossiersAndTheHeroAtTheSpawn()
        {
            // Each of the five rooms must show its day-1 label, have only its Day1 object active,
            // and have a report row and a dossier icon.
            for (int room = 1; room <= 5; room++)
            {
                Assert.True(_session.Shows($"Кв. {room}: день 1"));
                Assert.True(Named($"Rooms/Room{room}/Day1").activeInHierarchy);
                Assert.False(Named($"Rooms/Room{room}/Day2").activeInHierarchy);
                Assert.NotNull(Named($"ReportResidentRow_room_{room}"));
                Assert.NotNull(Named($"DossierIcon_resident_{room}"));
            }

            Vector3 spawn = UnityEngine.Resources.Load<HeroConfig>("Gameplay/Configs/HeroConfig").SpawnPosition;
            Assert.True((spawn - Hero.transform.position).magnitude < 0.05f);

            _session.Run("press e", "click MailIcon");

            Assert.NotNull(Named("MailMessageButton"));
            Assert.True(_session.Shows("uprava@dom.local"));
            Assert.True(_session.Shows("Заступление на смену"));
        }

        [Fact]
        public void WalkingMovesTheHeroAlongTheFloorAndLookingTurnsBodyAndCamera()
        {
            Vector3 start = Hero.transform.position;

            // The turn of -45 degrees gives a yaw of 315. Walking for 0.5 s at 3 units per second
            // should cover 1.5 on the floor plane, with 0.1 tolerance. Forward at that yaw points
            // toward negative x and positive z, and the height stays the same.
            _session.Run("look -45 0", "hold w 0.5");

            Vector3 moved = Hero.transform.position - start;
            Assert.Equal(315f, Hero.transform.rotation.eulerAngles.y, 1f);
            Assert.Equal(3f * 0.5f, new Vector2(moved.x, moved.z).magnitude, 0.1f);
            Assert.True(moved.x < 0f && moved.z > 0f);
            Assert.Equal(start.y, Hero.transform.position.y, 0.05f);

            Transform camera = Hero.Camera.transform;
            // A positive vertical look of 10 tilts the camera to 350, that is -10 degrees, and the
            // camera pitch is clamped to ±80. The body yaw stays 315, so vertical look only moves
            // the camera.
            _session.Run("look 0 10");
            Assert.Equal(350f, camera.localEulerAngles.x, 0.5f);

            _session.Run("look 0 1000");
            Assert.Equal(360f - 80f, camera.localEulerAngles.x, 0.5f);
            _session.Run("look 0 -1000");
            Assert.Equal(80f, camera.localEulerAngles.x, 0.5f);
            Assert.Equal(315f, Hero.transform.rotation.eulerAngles.y, 1f);
        }

        [Fact]
        public void InspectingTheBookShowsEachDescriptionForItsLifetimeThenTheDefault()
        {
            const string first = "Старая книга учёта жильцов. Страницы пожелтели.";
            // A yaw of 135 faces the book. Inspecting it plays book_pages as a one-shot sound and
            // shows the title with the first description.
            _session.Run("look 135 0", "press e");
            AudioSource sounds = GameSession.Field<AudioSource>(GameSession.Find<AudioService>(), "_soundsSource");
            Assert.Equal("book_pages", sounds.Played.Last().Clip.name);
            Assert.True(sounds.Played.Last().OneShot);
            Assert.True(_session.Shows("Книга"));
            Assert.True(_session.Shows(first));

            // The text is still shown at 1.8 s and gone by 2.1 s, so each description lasts about
            // two seconds. The next press shows the second description, and the press after that
            // shows the default text.
            _session.Run("wait 1.8");
            Assert.True(_session.Shows(first));
            _session.Run("wait 0.3");
            Assert.False(_session.Shows(first));
            Assert.False(_session.Shows("Книга"));

            _session.Run("press e");
            Assert.True(_session.Shows("На последней странице кто-то подчеркнул номер квартиры."));

            _session.Run("wait 2.1", "press e");
            Assert.True(_session.Shows("Больше ничего интересного."));
        }

        [Fact]
        public void HoldingTheMugLiftsItToTheAnchorAndEscPutsItBack()
        {
            Transform mug = Named("Mug").transform;
            Rigidbody body = mug.GetComponent<Rigidbody>();
            Transform parent = mug.parent;
            Vector3 position = mug.position;
            Quaternion rotation = mug.rotation;
            Transform anchor = Hero.InspectionAnchor;

            // While the mug is held, it is parented to the hero's inspection anchor and physics is
            // off (kinematic, no gravity). It reaches the anchor within 0.5 s.
            _session.Run("look 180 0", "press e");
            Assert.Same(anchor, mug.parent);
            Assert.True(body.isKinematic);
            Assert.False(body.useGravity);
            Assert.True(_session.Shows("Кружка с остывшим чаем."));

            _session.Run("wait 0.5");
            Assert.True((anchor.position - mug.position).magnitude < 0.01f);

            // Looking around while holding the mug does not stop Esc from putting it back. The mug
            // returns to its parent, position and rotation within tolerance with physics restored,
            // and Esc does not open the pause menu.
            _session.Run("look 40 25", "press esc");
            Assert.Same(parent, mug.parent);
            Assert.True((position - mug.position).magnitude < 0.001f);
            Assert.True(Quaternion.Angle(rotation, mug.rotation) < 0.1f);
            Assert.False(body.isKinematic);
            Assert.True(body.useGravity);
            Assert.False(_session.Shows("Кружка"));
            Assert.False(_session.Shows("Пауза"));
        }

        [Fact]
        public void DoorSwingsOpenAndShutWithSoundsAndTheSwitchTogglesTheCeilingLights()
        {
            Transform leaf = Named("Door/Leaf").transform;
            AudioSource doorAudio = Named("Door").GetComponent<AudioSource>();

            // Right after E the door plays door_open and is part-way open, between 1 and 89
            // degrees. It reaches 90 degrees after 0.5 s, and the next press closes it with
            // door_close.
            _session.Run("look 225 0", "press e");
            Assert.Equal("door_open", doorAudio.Played.Last().Clip.name);
            Assert.InRange(Quaternion.Angle(Quaternion.identity, leaf.localRotation), 1f, 89f);

            _session.Run("wait 0.5");
            Assert.Equal(90f, leaf.localEulerAngles.y, 0.5f);

            _session.Run("press e", "wait 0.5");
            Assert.Equal("door_close", doorAudio.Played.Last().Clip.name);
            Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, leaf.localRotation), 0.5f);

            Light[] lights = { Named("CeilingLights/Main").GetComponent<Light>(), Named("CeilingLights/Corner").GetComponent<Light>() };
            // Turning 45 more degrees, to a yaw of 270, faces the switch. Each press toggles both
            // ceiling lights together.
            _session.Run("look 45 0", "press e");
            Assert.All(lights, light => Assert.True(light.enabled));

            _session.Run("press e");
            Assert.All(lights, light => Assert.False(light.enabled));
        }

        [Fact]
        public void FocusedDialogueSwitchesCamerasAdvancesOnEAndThenRepeats()
        {
            Camera heroCamera = Hero.Camera;
            Camera dialogueCamera = Named("Resident/DialogueCamera").GetComponent<Camera>();

            // Talking to the resident switches from the hero camera to the resident's dialogue
            // camera.
            _session.Run("look 90 0", "press e");
            Assert.False(heroCamera.enabled);
            Assert.True(dialogueCamera.enabled);
            Assert.True(_session.Shows("Иван Петров"));
            Assert.True(_session.Shows("Здравствуйте, я Иван."));

            // With a dialogue camera, lines do not time out: the first line is still shown after 4
            // s and only E moves to the next one.
            _session.Run("wait 4");
            Assert.True(_session.Shows("Здравствуйте, я Иван."));

            _session.Run("press e");
            Assert.True(_session.Shows("Если что, я в квартире 1."));

            // E on the last line ends the dialogue and restores the hero camera. Looking 10 more
            // degrees then gives a yaw of 100, which shows that control is back.
            _session.Run("press e");
            Assert.True(heroCamera.enabled);
            Assert.False(dialogueCamera.enabled);
            Assert.False(_session.Shows("Если что, я в квартире 1."));

            _session.Run("look 10 0");
            Assert.Equal(100f, Hero.transform.rotation.eulerAngles.y, 1f);

            _session.Run("look -10 0", "press e");
            Assert.True(_session.Shows("Мы уже поговорили."));
        }

        [Fact]
        public void DialogueWithoutACameraShowsATimedLine()
        {
            // The dialogue camera is removed, so the conversation stays on the hero camera and
            // each line is on a timer of about three seconds: shown at 2.8 s and gone by 3.1 s.
            UnityEngine.Object.DestroyImmediate(Named("Resident/DialogueCamera"));

            _session.Run("look 90 0", "press e");
            Assert.True(Hero.Camera.enabled);
            Assert.True(_session.Shows("Здравствуйте, я Иван."));

            _session.Run("wait 2.8");
            Assert.True(_session.Shows("Здравствуйте, я Иван."));
            _session.Run("wait 0.3");
            Assert.False(_session.Shows("Здравствуйте, я Иван."));
        }

        [Fact]
        public void TheResidentsIdleClipPlaysAndLoops()
        {
            Animator animator = GameSession.Find<_Project.Develop.Runtime.Gameplay.Interactions.InteractableObject.Npc.AnimatorClipAutoPlayer>().GetComponent<Animator>();
            double previous = animator.PlayingClipTime;
            int wraps = 0;
            // Over 300 frames the clip time must stay below 2.02. Each drop in the time counts as
            // one wrap, and two or three wraps are expected, which shows the idle clip loops.
            for (int frame = 0; frame < 300; frame++)
            {
                _session.Host.Frames(1);
                Assert.True(animator.PlayingClipTime < 2.02);
                wraps += animator.PlayingClipTime < previous ? 1 : 0;
                previous = animator.PlayingClipTime;
            }

            Assert.Equal("resident_idle", animator.PlayingClip.name);
            Assert.InRange(wraps, 2, 3);
        }

        [Fact]
        public void BlinkingLampBurstsAndRestsInItsStartState()
        {
            Light lamp = Named("BlinkingLamp").GetComponent<Light>();
            int toggles = 0;
            int runFrames = 0;
            bool state = lamp.enabled;

            // The lamp is watched for 720 frames while the length of each unbroken run is counted.
            // Any run longer than 12 frames must be in the enabled state, so only lit periods are
            // long rests. The lamp must toggle at least four times and log no errors.
            for (int frame = 0; frame < 12 * 60; frame++)
            {
                _session.Host.Frames(1);
                if (lamp.enabled == state)
                {
                    runFrames++;
                    continue;
                }

                if (runFrames > 12)
                    Assert.True(state);

                toggles++;
                state = lamp.enabled;
                runFrames = 1;
            }

            Assert.Empty(UnityEngine.Host.Errors);
            Assert.True(toggles >= 4);
        }
    }
}
