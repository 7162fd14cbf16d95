/*
 * Lets an object receive the daily report service through one Initialize call.
 */
namespace _Project.Develop.Runtime.Gameplay.Lifecycle
{
    public interface IDailyReportServiceInitializable
    {
        void Initialize(DailyReportService dailyReportService);
    }
}
