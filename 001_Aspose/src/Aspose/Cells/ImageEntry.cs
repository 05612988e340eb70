/*
 * An archive entry that takes its second base argument from an existing entry and adds a text
 * label.
 */
namespace Aspose.Cells
{
    internal sealed class ImageEntry : ArchiveEntryBase
    {
        internal string Label;
        internal ImageEntry(ArchiveEntryBase source, string label) : base(StringTable.xjd(-301379246), source.aaur)
        {
            Label = label;
        }
    }
}
