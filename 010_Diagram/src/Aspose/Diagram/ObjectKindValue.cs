/*
 * Object kinds Standard 0 and HorizontalInVertical 1, plus Undefined.
 */
namespace Aspose.Diagram {
    public enum ObjectKindValue {
        Standard,
        HorizontalInVertical,
        Undefined = int.MinValue,
    }
}
