/*
 * Lists validation alert kinds; Information is zero, so it is the default value.
 */
namespace Aspose.Cells {
    public enum ValidationAlertType {
        Information,
        Stop,
        Warning
    }
}
