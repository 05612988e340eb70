/*
 * Five connection point places numbered 0 to 4, Top first.
 */
namespace Aspose.Diagram.Manipulation {
    public enum ConnectionPointPlace {
        Top,
        Bottom,
        Left,
        Right,
        Center,
    }
}
