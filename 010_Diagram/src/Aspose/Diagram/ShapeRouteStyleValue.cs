/*
 * Per-shape route styles with the same numbers as RouteStyleValue, except that 0 is PageDefault
 * here; values run 0 to 22 contiguously.
 */
namespace Aspose.Diagram {
    public enum ShapeRouteStyleValue {
        PageDefault,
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
        /// Explicit values pick up from Network at 9.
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
        /// Undefined stays outside the 0 to 22 run.
        /// </summary>
        Undefined = int.MinValue,
    }
}
