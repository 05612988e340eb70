/*
 * Font localization choices 0 to 2, plus Undefined at int.MinValue.
 */
namespace Aspose.Diagram {
    public enum LocalizeFontValue {
        LocalizeFontOnlyArialSymbol,
        AlwaysLocalizeFont,
        NeverLocalizeFont,
        Undefined = int.MinValue,
    }
}
