/*
 * Removable hidden-info items as powers of two, 1 to 16, plus Undefined.
 */
namespace Aspose.Diagram {
    public enum RemoveHiddenInfoItem {
        PersonalInfo = 1,
        Shapes = 2,
        Masters = 4,
        Styles = 8,
        DataRecordSets = 16,
        Undefined = int.MinValue,
    }
}
