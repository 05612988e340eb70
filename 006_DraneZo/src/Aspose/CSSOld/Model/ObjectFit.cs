/*
 * Lists ways content fits its box; Fill is 0 and the default.
 */
namespace Aspose.CSSOld.Model
{
    internal enum ObjectFit
    {
        Fill,
        Contain,
        Cover,
        None,
        ScaleDown,
    }
}
