/*
 * Copies selected entries from source images into a target image and registers their names in the
 * target's string heap. RemapStrings checks each source entry (key at most 255, index from 1 to
 * count-1), copies its bytes, reads its name and records the result under the entry's new index.
 * Once every entry is copied, it writes the final count and the largest size, then registers every
 * name in ascending new-index order. CopyBlobEntry does the same for a single entry, and
 * AppendFirstBlob copies entry 0 without any checks.
 */
using System.Collections.Generic;

internal static class BlobHeapRemapper
{
    public static void RemapStrings(SortedDictionary<uint, KeyValuePair<MetadataImage, int>> embeddedFontTable, MetadataImage document)
    {
        // Keyed by the index each entry receives in the target, so the second loop runs in
        // ascending target order; Add throws if a key repeats.
        SortedDictionary<uint, PendingEntry> fontIdFontNameMap = new SortedDictionary<uint, PendingEntry>();
        // Largest size seen across all entries, written once after the loop rather than once per
        // entry.
        ushort maxFdefSize = 0;
        document.bmqi().gfln(default(ImageFlags));
        foreach (uint fontIndex in embeddedFontTable.Keys)
        {
            KeyValuePair<MetadataImage, int> item = embeddedFontTable[fontIndex];
            MetadataImage objectDocument = item.Key;
            int objectNumber = item.Value;
            // Keys must fit 0 to 255, so 256 fails here before anything is copied for that entry.
            if (fontIndex > 255)
            {
                throw ErrorFactory2.alqp(typeof(FormatFault), MessageFormatter.akzu(ErrorResources.bsxp.akzs(), ErrorResources.bsxp.akzt(), new object[] { fontIndex }));
            }

            // Valid source indices run from 1 to count-1, so with five entries 1 through 4 pass
            // and 0 is always rejected.
            if (objectNumber == 0 || objectNumber >= objectDocument.bmqd().dkye().gqug())
            {
                throw ErrorFactory2.alqp(typeof(FormatFault), MessageFormatter.akzu(ErrorResources.bsxq.akzs(), ErrorResources.bsxq.akzt(), new object[] { 1, objectDocument.bmqd().dkye().gqug() - 1 }));
            }

            byte[] font = objectDocument.bmqd().dkye().gquv(objectNumber);
            document.bmqd().dkye().gqus(font);
            // Count minus one after the add is taken as the new entry's index in the target.
            uint newObjectNumber = (uint)(document.bmqd().dkye().gqug() - 1);
            string fontName = (objectDocument.__n7ed3e98e72ce3324c6af280e() as StringHeap).bled(objectDocument.bmqd().dkyi().gqsd()[objectNumber]);
            ushort fontSize = (ushort)StringIndexer.cqdj(document, fontName);
            if (maxFdefSize < fontSize)
            {
                maxFdefSize = fontSize;
            }

            fontIdFontNameMap.Add(newObjectNumber, new PendingEntry(fontIndex, fontName, fontSize));
        }

        // Runs after the first loop so both values reflect every copied entry.
        document.bmqd().dkyi().gqsh(document.bmqd().dkye().gqug());
        document.bmqd().dkyi().gqsj(maxFdefSize);

        foreach (uint fontId in fontIdFontNameMap.Keys)
        {
            PendingEntry font = fontIdFontNameMap[fontId];
            (document.__n7ed3e98e72ce3324c6af280e() as StringHeap).blee(fontId, font.Offset, font.Text, font.Size);
        }
    }

    /// <summary>
    /// Copies entry 0, which the other two methods reject, with no range check, and returns its
    /// index in the target.
    /// </summary>
    public static uint AppendFirstBlob(MetadataImage _document, MetadataImage _selectionDocument)
    {
        byte[] embeddedFont = _document.bmqd().dkye().gquv(0);
        _selectionDocument.bmqd().dkye().gqus(embeddedFont);
        return (uint)(_selectionDocument.bmqd().dkye().gqug() - 1);
    }

    /// <summary>
    /// Single-entry form of RemapStrings with the same checks, copy, name lookup and registration,
    /// but the size comes from this entry alone.
    /// </summary>
    public static void CopyBlobEntry(MetadataImage _document, int _resourceID, uint _oFFontIndex, MetadataImage _objectDocument)
    {
        if (_oFFontIndex > 255)
        {
            throw ErrorFactory2.alqp(typeof(FormatFault), MessageFormatter.akzu(ErrorResources.bsxp.akzs(), ErrorResources.bsxp.akzt(), new object[] { _oFFontIndex }));
        }

        if (_resourceID == 0 || _resourceID >= _document.bmqd().dkye().gqug())
        {
            throw ErrorFactory2.alqp(typeof(FormatFault), MessageFormatter.akzu(ErrorResources.bsxq.akzs(), ErrorResources.bsxq.akzt(), new object[] { 1, _document.bmqd().dkye().gqug() - 1 }));
        }

        byte[] font = _document.bmqd().dkye().gquv(_resourceID);
        _objectDocument.bmqd().dkye().gqus(font);
        uint fontId = (uint)(_objectDocument.bmqd().dkye().gqug() - 1);
        _objectDocument.bmqi().gfln(default(ImageFlags));
        string tfFontName = (_document.__n7ed3e98e72ce3324c6af280e() as StringHeap).bled(_document.bmqd().dkyi().gqsd()[_resourceID]);
        ushort tfFontSize = (ushort)StringIndexer.cqdj(_objectDocument, tfFontName);
        _objectDocument.bmqd().dkyi().gqsh(_objectDocument.bmqd().dkye().gqug());
        _objectDocument.bmqd().dkyi().gqsj(tfFontSize);

        (_objectDocument.__n7ed3e98e72ce3324c6af280e() as StringHeap).blee(fontId, _oFFontIndex, tfFontName, tfFontSize);
    }

    /// <summary>
    /// Carries the key, name and size from the copy pass to the registration pass.
    /// </summary>
    private sealed class PendingEntry
    {
        public uint Offset;
        public string Text;
        public ushort Size;

        public PendingEntry(uint offset, string text, ushort size)
        {
            Offset = offset;
            Text = text;
            Size = size;
        }
    }
}
