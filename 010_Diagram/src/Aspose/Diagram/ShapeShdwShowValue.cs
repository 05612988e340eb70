/*
 * Shadow show choices 0 to 2, HasGeomShow first, plus Undefined.
 */
namespace Aspose.Diagram {
    public enum ShapeShdwShowValue {
        HasGeomShow,
        TopLevelShow,
        AlwaysShow,
        Undefined = int.MinValue,
    }
}
