/*
 * Warning kinds: FontSubstitution 0 and UnsupportedImageType 1.
 */
namespace Aspose.Diagram {
    public enum WarningType {
        FontSubstitution,
        UnsupportedImageType,
    }
}
