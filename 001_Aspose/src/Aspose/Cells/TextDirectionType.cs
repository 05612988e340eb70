/*
 * Lists text direction choices; Context is zero, so it is the default value.
 */
namespace Aspose.Cells {
    public enum TextDirectionType {
        Context,
        LeftToRight,
        RightToLeft
    }
}
