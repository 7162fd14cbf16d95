/*
 * Lists one state for each of days 1 to 5, plus Selected.
 */
namespace _Project.Develop.Runtime.Gameplay.Rooms
{
    public enum RoomVisualState
    {
        Day1,
        Day2,
        Day3,
        Day4,
        Day5,
        Selected
    }
}
