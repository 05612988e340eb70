/*
 * Gives page orientation; Auto at 0 is the default, then Landscape and Portrait.
 */
namespace Aspose.CSSOld.Model
{
    internal enum PageOrientation
    {
        Auto,
        Landscape,
        Portrait,
    }
}
