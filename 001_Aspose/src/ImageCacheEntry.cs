/*
 * Holds an offset paired with a name and has no behavior.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;

internal sealed class ImageCacheEntry
{
    internal int Offset;
    internal string Name;
}
