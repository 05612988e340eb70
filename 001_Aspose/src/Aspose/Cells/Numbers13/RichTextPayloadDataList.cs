/*
 * Resolves a table model's rich-text key to its text storage in three steps: key to payload entry
 * reference, entry identifier to payload archive reference, archive identifier to storage archive.
 * The first map is filled through AddRichTextPayloadEntryMap. The other two are read from the
 * Numbers data on first use and cached, using curComponentInfo, which must be set before lookups.
 */
using Aspose.Cells.Numbers13;
using System.Collections;

namespace Aspose.Cells.Numbers13
{
    internal class RichTextPayloadDataList
    {
        internal Hashtable RichTextPayloadEntryMap;
        internal Hashtable TSTRichTextPayloadArchive;
        internal Hashtable TSWPStorageArchiveMap;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal TspComponentInfo curComponentInfo;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal TSTTableModelArchive modelArchive;
        internal RichTextPayloadDataList(TSTTableModelArchive modelArchive)
        {
            this.modelArchive = modelArchive;
        }
        internal void AddRichTextPayloadEntryMap(int key, TSPReference reference)
        {
            if (RichTextPayloadEntryMap == null)
            {
                RichTextPayloadEntryMap = new Hashtable();
            }
            // Hashtable.Add throws if the key is already present.
            RichTextPayloadEntryMap.Add(key, reference);
        }
        private TSPReference MapRichTextPayloadEntry(int key)
        {
            if (RichTextPayloadEntryMap == null) return null;
            TSPReference entry = RichTextPayloadEntryMap[key] as TSPReference;
            return entry;
        }
        private TSPReference MapTSTRichTextPayloadArchive(int key)
        {
            if (TSTRichTextPayloadArchive == null)
            {
                TSTRichTextPayloadArchive = new Hashtable();
            }
            TSPReference entry = TSTRichTextPayloadArchive[key] as TSPReference;
            if (entry != null)
                return entry;
            // Read from the Numbers data

            entry = TSWPStorageArchive.ReadTSTRichTextPayloadArchive(modelArchive.numbersData, curComponentInfo, key);
            // Only found references are cached, so a miss is read again next time.
            if (entry != null)
            {
                TSTRichTextPayloadArchive.Add(key, entry);
            }

            return entry;
        }
        private TSWPStorageArchive MapStorageArchive(int key)
        {
            if (TSWPStorageArchiveMap == null)
            {
                TSWPStorageArchiveMap = new Hashtable();
            }
            TSWPStorageArchive storageArchive = TSWPStorageArchiveMap[key] as TSWPStorageArchive;
            if (storageArchive != null)
                return storageArchive;
            storageArchive = TSWPStorageArchive.ReadTSWPStorageArchive(modelArchive.numbersData, curComponentInfo, key);
            // As above, only a storage archive that was found is cached.
            if (storageArchive != null)
            {
                TSWPStorageArchiveMap.Add(key, storageArchive);
            }
            return storageArchive;
        }
        internal TSWPStorageArchive GetStorageArchive(int key)
        {
            // Returns null as soon as any step finds nothing.
            TSPReference refEntry = MapRichTextPayloadEntry(key);
            if (refEntry == null)
            {
                return null;
            }
            TSPReference refArchive = MapTSTRichTextPayloadArchive(refEntry.identifier);
            if (refArchive == null)
            {
                return null;
            }
            return MapStorageArchive(refArchive.identifier);
        }
    }
}
