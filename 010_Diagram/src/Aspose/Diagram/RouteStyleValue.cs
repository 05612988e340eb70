/*
 * Route styles numbered 0 to 22 in one contiguous run; the first ten take implicit values and the
 * rest are pinned explicitly.
 */
namespace Aspose.Diagram {
    public enum RouteStyleValue {
        DefaultRightAngle,
        RightAngle,
        Straight,
        OrganizationChartTopToBottom,
        OrganizationChartLeftToRight,
        FlowchartTopToBottom,
        FlowchartLeftToRight,
        TreeTopToBottom,
        TreeLeftToRight,
        Network,
        /// <summary>
        /// Explicit numbering continues where the implicit run stops at Network, 9.
        /// </summary>
        OrganizationChartBottomToTop = 10,
        OrganizationChartRightToLeft = 11,
        FlowchartBottomToTop = 12,
        FlowchartRightToLeft = 13,
        TreeBottomToTop = 14,
        TreeRightToLeft = 15,
        CenterToCenter = 16,
        SimpleTopToBottom = 17,
        SimpleLeftToRight = 18,
        SimpleBottomToTop = 19,
        SimpleRightToLeft = 20,
        SimpleHorizontalVertical = 21,
        SimpleVerticalHorizontal = 22,
        /// <summary>
        /// Undefined is int.MinValue, outside the 0 to 22 range.
        /// </summary>
        Undefined = int.MinValue,
    }
}
