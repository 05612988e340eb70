/*
 * Line patterns numbered implicitly from None at 0 to ShortDashDoubleDot at 23, so inserting a
 * member shifts every later value.
 */
namespace Aspose.Diagram {
    public enum LinePatternValue {
        None,
        Solid,
        Dash,
        Dot,
        DashDot,
        DashDotDot,
        ThickBetweenThin,
        ThinThickThin,
        ThickThin,
        ThinThick,
        Drawn,
        DrawnDots,
        DrawnDashed,
        DrawnDashDot,
        DrawnDashDotDot,
        DashedEvenlySpaced,
        DottedEvenlySpaced,
        DashedCenter,
        DottedCenter,
        LongDash,
        LongDashDoubleDot,
        LongDashTripleDot,
        ShortDash,
        ShortDashDoubleDot,
        /// <summary>
        /// CustomMaster jumps to 254, leaving 24 to 253 unnamed.
        /// </summary>
        CustomMaster = 254,
        Undefined = int.MinValue,
    }
}
