/*
 * Lists overflow handling modes; Visible is 0, the value of a default instance.
 */
namespace Aspose.CSSOld.Model
{
    internal enum Overflow
    {
        Visible,
        Hidden,
        Scroll,
        Auto,
    }
}
