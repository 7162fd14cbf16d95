/*
 * Records the room named in the daily report. A blank or whitespace id is ignored and leaves the
 * previous state as it was, while a later valid submission overwrites the stored id.
 */
namespace _Project.Develop.Runtime.Gameplay.Lifecycle
{
    public class DailyReportService
    {
        public bool IsReportSubmitted { get; private set; }

        public string RoomId { get; private set; }

        public void SubmitReport(string roomId)
        {
            if (string.IsNullOrWhiteSpace(roomId))
            {
                return;
            }

            RoomId = roomId;
            IsReportSubmitted = true;
        }
    }
}
