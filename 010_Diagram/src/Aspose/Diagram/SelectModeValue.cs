/*
 * Group select modes 0 to 2, plus Undefined at int.MinValue.
 */
namespace Aspose.Diagram {
    public enum SelectModeValue {
        GroupShapeOnly,
        GroupShapeFirst,
        MembersGroupFirst,
        Undefined = int.MinValue,
    }
}
