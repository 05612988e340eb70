/*
 * Property types 0 to 7 in declaration order, String first, plus Undefined at int.MinValue.
 */
namespace Aspose.Diagram {
    public enum TypePropValue {
        String,
        FixedList,
        Number,
        Boolean,
        VariableList,
        DateTime,
        Duration,
        Currency,
        Undefined = int.MinValue,
    }
}
