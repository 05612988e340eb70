/*
 * Field types with gaps: String 0, Number 2, then 5 to 7.
 */
namespace Aspose.Diagram {
    public enum TypeFieldValue {
        String = 0,
        Number = 2,
        DateTime = 5,
        Duration = 6,
        Currency = 7,
        Undefined = int.MinValue,
    }
}
