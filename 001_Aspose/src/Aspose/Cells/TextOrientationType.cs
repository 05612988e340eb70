/*
 * Lists text rotation choices; ClockWise is zero and so the default, not NoRotation.
 */
namespace Aspose.Cells {
    public enum TextOrientationType {
        ClockWise,
        CounterClockWise,
        NoRotation,
        TopToBottom
    }
}
