/*
 * Line adjust-to choices 0 to 3, plus Undefined at int.MinValue.
 */
namespace Aspose.Diagram {
    public enum LineAdjustToValue {
        RoutingStyleDefault,
        AllLinesClose,
        NoLines,
        Relatedlines,
        Undefined = int.MinValue,
    }
}
