/*
 * Names how two areas relate: none, equal, partial overlap, or containment.
 */
namespace Aspose.Cells
{
    internal enum AreaIntersectType
    {
        None,
        Equal,
        PartlyIntersected,
        BeSurrounded,
        Surround,
    }
}
