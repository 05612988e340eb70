/*
 * Line adjust-from choices 0 to 3, plus Undefined at int.MinValue.
 */
namespace Aspose.Diagram {
    public enum LineAdjustFromValue {
        UnrelatedLines,
        AllLines,
        NoLines,
        RoutingStyleDefault,
        Undefined = int.MinValue,
    }
}
