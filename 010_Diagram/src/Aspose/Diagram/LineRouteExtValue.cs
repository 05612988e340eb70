/*
 * Route extension choices 0 to 2, with Undefined at int.MinValue.
 */
namespace Aspose.Diagram {
    public enum LineRouteExtValue {
        Default,
        Straight,
        Curved,
        Undefined = int.MinValue,
    }
}
