/*
 * Says whether an inspected object only shows its description or can also be held.
 */
namespace _Project.Develop.Runtime.Gameplay.Interactions.Inspection
{
    public enum InspectionMode
    {
        DescriptionOnly,
        Holdable
    }
}
