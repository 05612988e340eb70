/*
 * Lists two edition kinds, Professional and Enterprise, with implicit values 0 and 1.
 */
namespace Aspose.Cells {
    internal enum EditionType {
        Professional,
        Enterprise,
    }
}
