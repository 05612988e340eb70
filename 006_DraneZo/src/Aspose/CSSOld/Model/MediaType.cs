/*
 * Lists ten media types, with All at 0 as the default value.
 */
namespace Aspose.CSSOld.Model
{
    internal enum MediaType
    {
        All,
        Braille,
        Embossed,
        Handheld,
        Print,
        Projection,
        Screen,
        Speech,
        Tty,
        Tv,
    }
}
