/*
 * Defines media kinds and media sizes. MediaSize.Default is built once during type initialization:
 * a size with a looked-up name gets one named reference and seven text-valued entries, and is then
 * sealed. Other sizes are extended with WithEntries, which appends to the receiver and returns it,
 * or are copied first with Clone.
 */
using System;

internal sealed partial class MediaCatalog : ModelBase, IPaperCatalog, ISizeProvider, IPrintable, IPageFormat, ILocalizable
{
    public sealed partial class MediaKind : NamedItem
    {
        public static MediaKind First = new MediaKind(StringLookup.Get(-1128119058)),
                         Second = new MediaKind(StringLookup.Get(-1128119140));
    }
    public sealed partial class MediaSize : NamedItem, IMediaSize, IPaperSizeSource, IPrintable
    {
        /// <summary>
        /// Static field initializers run in order, so Default is ready as soon as MediaSize is
        /// first used.
        /// </summary>
        public static MediaSize Default = CreateDefault();
        public MediaSize WithEntries(MediaEntry[] items)
        {
            PropertyEntry[] entries = items;
            AddEntries(entries);
            return this;
        }
        public MediaSize Clone()
        {
            MediaSize copy = new MediaSize(this);
            return copy;
        }

        static MediaSize CreateDefault()
        {
            // The lookup key for the size's name is reused below as the name of one of its
            // entries.
            var size = new MediaSize(StringLookup.Get(-1128113699), Array.Empty<MediaEntry>());
            size.AddEntries(new PropertyEntry[]{new NamedReference(StringLookup.Get(-1128119157), new StringSource(StringLookup.Get(-1128119120)), Array.Empty<ReferenceArgument>()), new NamedValue(StringLookup.Get(-1128126412), new TextValue(StringLookup.Get(-1128119129))),
                             new NamedValue(StringLookup.Get(-1128126242), new TextValue(StringLookup.Get(-1128118462))), new NamedValue(StringLookup.Get(-1128118498), new TextValue(StringLookup.Get(-1128118518))),
                             new NamedValue(StringLookup.Get(-1128118485), new TextValue(StringLookup.Get(-1128118314))), new NamedValue(StringLookup.Get(-1128113699), new TextValue(StringLookup.Get(-1128118286))),
                             new NamedValue(StringLookup.Get(-1128112338), new TextValue(StringLookup.Get(-1128118382))), new NamedValue(StringLookup.Get(-1128118354), new TextValue(StringLookup.Get(-1128118690)))});
            // Seal is called only after all eight entries have been added.
            size.Seal();
            return size;
        }
    }
}
