/*
 * Kinds of objects tied to a cell area: merges, hyperlinks, validations, conditions, fields,
 * ranges, shapes.
 */
namespace Aspose.Cells.Ods.DataInfo
{
    internal enum OdsAreaObjectType
    {
        MergedArea,
        Hyperlink,
        Valdation,
        Conditional,
        CellField,
        CellRange,
        Shape
    }
}
