/*
 * These tests drive a whole game session through the in-game computer: opening it with E, closing
 * it by the exit button or by Esc, reading the day's mail and sending the daily report. Each test
 * starts a session, either directly or through StartTests.AtDay, and runs input steps with Run. It
 * then checks shown text, private fields read through GameSession.Field, and the global Cursor
 * state. The two helpers read text and the mail scroll offset by hierarchy path through
 * session.Host.
 */
using _Project.Develop.Runtime.Gameplay.Configs;
using _Project.Develop.Runtime.Gameplay.Interactions;
using _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject.Computer;
using _Project.Develop.Runtime.Gameplay.Lifecycle;
using TMPro;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ComputerJobTests
    {
        [Fact]
        public void TheComputerOpensAndClosesByExitAndEsc()
        {
            var session = new GameSession().StartDay().Run("press e");
            // These are the live component instances, so AssertOpen sees every later change made
            // by the session without fetching them again.
            var group = GameSession.Field<CanvasGroup>(GameSession.Find<ComputerScreenView>(), "_canvasGroup");
            var state = GameSession.Field<GameplayInteractionState>(GameSession.Find<ComputerInteractable>(), "_interactionState");

            AssertOpen(group, state, true);

            session.Run("click ExitButton");
            AssertOpen(group, state, false);

            session.Run("press e");
            AssertOpen(group, state, true);

            // Esc is held briefly and then released. The check below shows that the key closed the
            // computer and did not also open the pause menu.
            session.Run("hold esc 0.1", "wait 0.2");
            AssertOpen(group, state, false);
            Assert.False(session.Shows("Пауза"));
        }

        [Fact]
        public void MailShowsTheDaysMessageAndScrollsLongText()
        {
            var session = new GameSession().StartDay().Run("press e");
            MailConfig mail = Resources.Load<DayConfig>("Gameplay/Configs/Days/Day1").MailMessages[0];
            // The title only appears after the mail icon is clicked, so this check proves the text
            // comes from that click and not from opening the computer.
            Assert.False(session.Shows(mail.MailTitle));

            session.Run("click MailIcon", "wait 0.1");

            Assert.True(session.Shows(mail.MailTitle));
            Assert.Equal(mail.MailAddress, Text(session, "MailMessageButton/Sender"));
            Assert.Equal(mail.MailTitle, Text(session, "MailMessageButton/Subject"));
            Assert.Equal(mail.MailAddress, Text(session, "MailReaderPanel(Clone)/Sender"));
            Assert.Equal(mail.MailTitle, Text(session, "MailReaderPanel(Clone)/Subject"));
            Assert.Equal(mail.MailContext, Text(session, "Viewport/Content/Content"));

            // Scrolling by -1 raises the content's anchored y, which moves the text up. A second
            // step raises it further, and a large positive scroll of 50 brings y back exactly to
            // the starting value, so the scroll stops at the top.
            float top = ContentY(session);
            session.Run("scroll MailReaderPanel(Clone) -1");
            float scrolled = ContentY(session);
            Assert.True(scrolled > top);

            session.Run("scroll MailReaderPanel(Clone) -1");
            Assert.True(ContentY(session) > scrolled);

            session.Run("scroll MailReaderPanel(Clone) 50");
            Assert.Equal(top, ContentY(session));
        }

        [Fact]
        public void TheDayFourMailOpensWithAReplyButton()
        {
            // The day 4 message uses the panel variant that has an action button. That is why the
            // paths below start with MailReaderPanelWithButton(Clone).
            var session = StartTests.AtDay(4).StartDay().Run("press e", "click MailIcon", "wait 0.1");
            MailConfig mail = Resources.Load<DayConfig>("Gameplay/Configs/Days/Day4").MailMessages[0];

            Assert.Equal(mail.MailTitle, Text(session, "MailReaderPanelWithButton(Clone)/Subject"));
            Assert.Equal(mail.MailContext, Text(session, "Viewport/Content/Content"));
            Assert.True(session.Host.Find("MailReaderPanelWithButton(Clone)/ActionButton").activeInHierarchy);
            Assert.True(session.Shows("Ответить"));
        }

        [Fact]
        public void SendingTheReportLetsTheDayEnd()
        {
            // SubmitButton is clicked before any resident row is chosen. The assertions below show
            // that this does not submit the report.
            var session = new GameSession().StartDay().Run("press e", "click ReportIcon", "click SubmitButton");
            var report = GameSession.Field<DailyReportService>(GameSession.Find<ComputerReportWindowView>(), "_dailyReportService");
            Assert.False(report.IsReportSubmitted);
            Assert.False(session.Shows("Отчёт отправлен"));

            // The report is only sent once a row is selected. Clicking room_3 and then submitting
            // records that room id.
            session.Run("click ReportResidentRow_room_3", "click SubmitButton");

            Assert.True(session.Shows("Отчёт отправлен"));
            Assert.True(report.IsReportSubmitted);
            Assert.Equal("room_3", report.RoomId);

            // After leaving the computer, the test turns 45 degrees and presses E. With the report
            // sent, that reaches the end-day question instead of the hint.
            session.Run("click ExitButton", "wait 0.5", "look 45 0", "press e");
            Assert.False(session.Shows("Сначала нужно отправить отчет"));
            Assert.True(session.Shows("Закончить день?"));
        }

        private static float ContentY(GameSession session) =>
            session.Host.Find("MailReaderPanel(Clone)/Viewport/Content").GetComponent<RectTransform>().anchoredPosition.y;

        private static string Text(GameSession session, string path) => session.Host.Find(path).GetComponent<TMP_Text>().text;

        /// <summary>
        /// Open means a fully opaque, interactable screen, locked gameplay input, and a free,
        /// visible cursor. Closed is the exact reverse, including a locked, hidden cursor.
        /// </summary>
        private static void AssertOpen(CanvasGroup group, GameplayInteractionState state, bool open)
        {
            Assert.Equal(open ? 1f : 0f, group.alpha);
            Assert.Equal(open, group.interactable);
            Assert.Equal(open, state.IsGameplayInputLocked);
            Assert.Equal(open ? CursorLockMode.None : CursorLockMode.Locked, Cursor.lockState);
            Assert.Equal(open, Cursor.visible);
        }
    }
}
