/*
 * Lists data validation kinds numbered from zero: AnyValue is the default and Custom is seven.
 */
namespace Aspose.Cells {
    public enum ValidationType {
        AnyValue,
        WholeNumber,
        Decimal,
        List,
        Date,
        Time,
        TextLength,
        Custom
    }
}
