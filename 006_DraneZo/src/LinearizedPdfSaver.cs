/*
 * Writes a PDF document as a linearized file in two passes that write the same objects in the same
 * order. Prepare reads the cross-reference data and maps each object stored inside an object
 * stream to its stream. PrepareLayout then records which page, thumbnail, catalog entry or trailer
 * entry reaches each object (BuildOutlineGraph), sorts the objects into catalog, first-page,
 * per-page, shared and other sections (AssignObjectNumbers), and reserves a range of new object
 * numbers for each section. Pass 1 writes to a temporary stream to measure every object's offset
 * and length and renumbers the objects, then bit-packs the hint tables into a hint stream
 * compressed with the FlateDecode codec. Pass 2 writes the real output: it copies each object's
 * pass-1 bytes, inserts the hint stream after the catalog objects, and shifts every pass-1 offset
 * at or past that point by the hint stream's length, while fixed-size padding keeps the headers
 * and cross-reference sections the same size in both passes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DraneZo;

internal sealed partial class LinearizedPdfSaver : EncryptionHandler
{
    /// <summary>
    /// Indirect objects in the order CollectObject numbered them: catalog, first-page, page, shared
    /// and then other sections, plus anything WriteValue reaches before RenumberObjects runs. Both
    /// passes write exactly this list, and RenumberObjects pairs each position in it with the
    /// number recorded for that object.
    /// </summary>
    private List<IChannelState> writeOrder;
    /// <summary>
    /// Original object-stream number mapped to the original numbers of the objects it holds, built
    /// at the end of Prepare. RenumberObjects removes the streams that are never written.
    /// </summary>
    private DefaultValueDictionary<int, List<int>> objectStreamMembers;
    /// <summary>
    /// Original number of each object kept inside an object stream, mapped to that stream's
    /// original number. CollectCompressedObjects leaves out pages and a few typed objects, which
    /// are then written as ordinary objects.
    /// </summary>
    private Dictionary<int, int> compressedObjects;
    /// <summary>
    /// Set once RenumberObjects has run. From then on WriteValue stops handing out new numbers for
    /// the references it writes.
    /// </summary>
    private bool renumbered;
    /// <summary>
    /// Writer for the current pass: the temporary stream in pass 1 and the real output in pass 2.
    /// RestoreWriter switches back to it after a buffered write.
    /// </summary>
    private IByteWriter mainWriter;
    /// <summary>
    /// Largest zero-based position of a member inside any object stream. For example, it is 2 when
    /// the fullest stream has three members. It sizes the third column of cross-reference streams.
    /// </summary>
    private int maxStreamMembers;
    /// <summary>
    /// For each usage (a page, a thumbnail, a trailer key, a root key or the root itself), the
    /// objects its traversal reached. This map and objectToUsages hold the same links in opposite
    /// directions.
    /// </summary>
    private DefaultValueDictionary<OutlineKey, List<ObjectKey>> usageToObjects;
    /// <summary>
    /// For each object, every usage that reached it. AssignObjectNumbers sorts objects into
    /// sections from these lists.
    /// </summary>
    private DefaultValueDictionary<ObjectKey, List<OutlineKey>> objectToUsages;
    /// <summary>
    /// Holds the pass-1 bytes. It stays open through pass 2 so that WriteObject can copy each
    /// object's bytes back instead of serializing the object again.
    /// </summary>
    private Stream tempStream;
    /// <summary>
    /// Null when the options passed to Save are not PdfSaveOptions. In that case OpenPass never
    /// creates a temporary file.
    /// </summary>
    private PdfSaveOptions saveOptions;
    private IDocumentCursor xref;
    /// <summary>
    /// Current write target. It is usually mainWriter, but BeginBufferedWrite points it at a memory
    /// buffer for hint tables and cross-reference stream rows, so GetPosition and BeginObject then
    /// measure positions inside that buffer.
    /// </summary>
    private IByteWriter writer;
    /// <summary>
    /// Trailer dictionary returned by DeriveEncryptionKey in Prepare. The root, the page tree and
    /// all trailer keys are reached from it.
    /// </summary>
    private INamedValueMap trailer;
    /// <summary>
    /// Context flag read from the output in Prepare. It is copied to the pass-1 writer and to every
    /// buffer writer, while the pass-2 output writer gets false instead.
    /// </summary>
    private bool writerFlag;
    /// <summary>
    /// Zero bytes that bring a short pass-1 file up to 4096 bytes. Pass 2 writes the same bytes
    /// before the main cross-reference section, so its total length is the pass-1 length plus the
    /// hint stream.
    /// </summary>
    private byte[] padding;
    /// <summary>
    /// Next object number to hand out. Every allocation reads it and stores it plus one, and
    /// PrepareLayout moves it several times to reserve number ranges for each section.
    /// </summary>
    private int objectNumberCounter;
    /// <summary>
    /// bitBuffer holds pending hint-table bits and bitsBuffered counts them. Between WriteBitsCore
    /// calls the count stays between 0 and 7, because a full byte is written out as soon as it
    /// forms.
    /// </summary>
    private long bitBuffer;
    private int bitsBuffered;
    private readonly PageHintCounts pageHintCounts = new PageHintCounts();
    /// <summary>
    /// Destination objects placed by PlaceTrailerObjects, as the original number of the first one
    /// and a count. ComputeSharedHeader turns it into trailerObjectsHint.
    /// </summary>
    private readonly SharedObjectHeader trailerObjectsHeader = new SharedObjectHeader();
    /// <summary>
    /// One PageGroup per page, indexed by page index. It holds the page's object count and its
    /// shared-object references.
    /// </summary>
    private readonly PageGroupList pageGroups = new PageGroupList();
    /// <summary>
    /// First-page and shared objects in hint-table order, together with the counts that
    /// ComputeSharedOffsets reads.
    /// </summary>
    private readonly PageObjectTable pageObjectTable = new PageObjectTable();
    /// <summary>
    /// Byte length of each written object, keyed by output number and including the newline that
    /// EndObject adds. The hint-table computations sum these.
    /// </summary>
    private readonly Dictionary<int, long> objectLengths = new Dictionary<int, long>();
    /// <summary>
    /// Original object number mapped to the number the object gets in the output.
    /// </summary>
    private readonly Dictionary<int, int> newObjectNumbers = new Dictionary<int, int>();
    /// <summary>
    /// Output-number form of trailerObjectsHeader, with offset and total length added. A count of
    /// zero leaves the hint stream without its third table.
    /// </summary>
    private readonly SharedObjectHeader trailerObjectsHint = new SharedObjectHeader();
    /// <summary>
    /// Per-page hint values and their header, filled by ComputePageOffsets and written by
    /// WritePageOffsetHints.
    /// </summary>
    private readonly PageOffsetTable pageOffsetTable = new PageOffsetTable();
    /// <summary>
    /// The five section lists, in layout order: the catalog section (root first), the first page's
    /// objects, the later pages' own objects, objects shared by several later pages, and everything
    /// else.
    /// </summary>
    private readonly List<IChannelState> catalogObjects = new List<IChannelState>();
    private readonly List<IChannelState> firstPageObjects = new List<IChannelState>();
    private readonly List<IChannelState> pageObjects = new List<IChannelState>();
    private readonly List<IChannelState> sharedObjects = new List<IChannelState>();
    private readonly List<IChannelState> otherObjects = new List<IChannelState>();
    /// <summary>
    /// Header and per-object entries of the shared-object hint table, filled by
    /// ComputeSharedOffsets.
    /// </summary>
    private readonly SharedObjectTable sharedObjectTable = new SharedObjectTable();
    /// <summary>
    /// Where each object ended up, keyed by the number passed to BeginObject. Kind 1 holds a byte
    /// offset and kind 2 a containing stream and index; both cross-reference writers read it.
    /// </summary>
    private readonly DefaultValueDictionary<int, ObjectLocation> objectLocations = new DefaultValueDictionary<int, ObjectLocation>();
    /// <summary>
    /// Page dictionaries in page-tree order, filled on first use by GetPages.
    /// </summary>
    private List<INamedValueMap> pages = new List<INamedValueMap>();
    /// <summary>
    /// Byte range of each object in tempStream, keyed by output number. It is recorded in pass 1
    /// and replayed in pass 2.
    /// </summary>
    private readonly DefaultValueDictionary<int, ObjectExtent> writtenExtents = new DefaultValueDictionary<int, ObjectExtent>();
    /// <summary>
    /// Replaced by the trailer's value in Prepare. It is written into the header, and a value above
    /// 1.4 turns on cross-reference streams.
    /// </summary>
    private double pdfVersion = 1.4;
    /// <summary>
    /// Nine trailer keys that the per-key loop of WriteTrailer never copies. The main-section
    /// trailer writes none of the trailer's own keys anyway.
    /// </summary>
    private string[] excludedTrailerKeys = new string[]
    {
        StringDecoder2.GetString(1580232699), StringDecoder2.GetString(1581179903), StringDecoder2.GetString(1580725613),
        StringDecoder2.GetString(1580350018), StringDecoder2.GetString(1581150650), StringDecoder2.GetString(1580565906),
        StringDecoder2.GetString(1580231964), StringDecoder2.GetString(1581159715), StringDecoder2.GetString(1580231791)
    };

    public LinearizedPdfSaver()
    {
    }

    /// <summary>
    /// Byte value 10, the ASCII line feed, written after every object by EndObject.
    /// </summary>
    private static byte newLineByte = 10;

    /// <summary>
    /// objectNumberCounter is read and advanced through this pair everywhere a number is allocated,
    /// so PrepareLayout can move it to the start of a reserved range.
    /// </summary>
    public int GetObjectNumberCounter()
    {
        return objectNumberCounter;
    }

    public void SetObjectNumberCounter(int value)
    {
        objectNumberCounter = value;
    }

    public override void Save(IByteWriter output, IAnnotationHost document, SaveOptions options)
    {
        // Prepare has to run first: it fills xref, trailer, compressedObjects and
        // objectStreamMembers, which layout and writing read.
        Prepare(output, document, options);
        // When the document has XMP metadata, PrepareLayout keeps classic cross-reference tables
        // even if object streams are present.
        WriteLinearized(output, document.HasXmpMetadata());
    }

    public override Task __n4b35eb3cadff9ff8c9616fb0(IByteWriter output, IAnnotationHost document, SaveOptions options, CancellationToken cancellationToken)
    {
        // Cancellation is checked once here, before the synchronous Prepare, and again at the
        // start of each pass inside WriteLinearizedAsync.
        cancellationToken.ThrowIfCancellationRequested();
        Prepare(output, document, options);
        return WriteLinearizedAsync(output, document.HasXmpMetadata(), cancellationToken);
    }

    /// <summary>
    /// Reads everything the layout needs from the document: it validates the cross-reference data,
    /// sizes the working maps, reads the version and writer flag, and maps compressed objects to
    /// their streams. It also rewinds the output so that pass 2 starts writing at byte 0.
    /// </summary>
    private void Prepare(IByteWriter output, IAnnotationHost document, SaveOptions options)
    {
        ValidateXref(document);
        // The cross-reference end only pre-sizes the collections. For example, 1000 gives the
        // object-stream maps room for 20 entries and writeOrder room for 50; none of them is
        // limited to that size.
        int capacity = document.__nbf4de1c10f1baece75e16c6f().GetEnd();
        compressedObjects = new Dictionary<int, int>(capacity);
        objectToUsages = new DefaultValueDictionary<ObjectKey, List<OutlineKey>>(capacity);
        objectStreamMembers = new DefaultValueDictionary<int, List<int>>(capacity / 50);
        usageToObjects = new DefaultValueDictionary<OutlineKey, List<ObjectKey>>(capacity / 50);
        writeOrder = new List<IChannelState>(capacity / 20);
        saveOptions = options as PdfSaveOptions;
        output.Seek(0L, SeekOrigin.Begin);
        pdfVersion = document.Trailer().__n00f16f504f3443018a2775df();
        writerFlag = output.Context().__n214d6eb65a98b2b0bd1b402d();
        int streamNumber;
        // For a modified document with XMP metadata, every object stream that holds at least one
        // entry is looked up and passed to Attach. The dictionary makes each stream number appear
        // once, so a stream holding many entries is attached only once.
        if (document.HasXmpMetadata())
        {
            if (document.IsModified())
            {
                Dictionary<int, int> streams = new Dictionary<int, int>();
                foreach (RecordHeader6 entry in document.__nbf4de1c10f1baece75e16c6f().GetRange())
                {
                    if (entry.IsBigEndian())
                    {
                        streams[entry.GetQuaternary()] = 1;
                    }
                }
                foreach (int number in streams.Keys)
                {
                    RecordHeader6 header = document.__nbf4de1c10f1baece75e16c6f().GetNode(number, 0);
                    document.__nbf4de1c10f1baece75e16c6f().Attach(header);
                }
            }
        }
        // The xref is captured only after ApplyXmpMetadata, so later lookups see whatever that
        // call changed.
        EncryptionHandler.ApplyXmpMetadata(document);
        xref = document.__nbf4de1c10f1baece75e16c6f();
        trailer = DeriveEncryptionKey(document);
        // Builds the stream-to-members map from compressedObjects. maxStreamMembers keeps the
        // largest member count minus one, e.g. 2 for a stream with three members.
        CollectCompressedObjects();
        foreach (int number in compressedObjects.Keys)
        {
            streamNumber = compressedObjects[number];
            if (!objectStreamMembers.ContainsKey(streamNumber))
            {
                objectStreamMembers[streamNumber] = new List<int>();
            }
            objectStreamMembers[streamNumber].Add(number);
            maxStreamMembers = Math.Max(maxStreamMembers, objectStreamMembers[streamNumber].Count - 1);
        }
    }

    /// <summary>
    /// Parses every cross-reference entry that resolves to a node. The first
    /// ObjectReferenceCorruptedException that carries an inner exception makes the table reload
    /// itself and ends the check; any other corruption is rethrown to the caller.
    /// </summary>
    private void ValidateXref(IAnnotationHost document)
    {
        foreach (RecordHeader6 entry in document.__nbf4de1c10f1baece75e16c6f().GetRange())
        {
            if (document.__nbf4de1c10f1baece75e16c6f().GetNode(entry.GetSequence(), entry.GetSecondary()) == null)
            {
                continue;
            }
            try
            {
                document.__nbf4de1c10f1baece75e16c6f().Slice(entry.GetSequence(), entry.GetSecondary());
            }
            catch (ObjectReferenceCorruptedException e)
            {
                if (e.hasInnerException)
                {
                    (document.__nbf4de1c10f1baece75e16c6f() as XrefTable).LoadXref();
                    return;
                }
                throw;
            }
        }
    }

    /// <summary>
    /// One-based loop that runs from 1 up to and including the count read from the node's context.
    /// A count of zero or less does nothing.
    /// </summary>
    public void ResetPageResources(IDocumentNode node)
    {
        for (int index = 1; index <= node.GetContext().__ncb23ac2ea1a944ea435979dd().IntValue(); index++)
        {
            node.GetContext().__n9a598998d5cfa0b26780d608(index).__n5fec31c1d8b52bf0bb64d73d().__ne219ba0f311c76a175b79a01();
        }
    }

    /// <summary>
    /// Points writer at a fresh writer over target and leaves mainWriter alone, so RestoreWriter
    /// can return to it. Calls do not nest: a second call replaces the first buffer writer.
    /// </summary>
    private void BeginBufferedWrite(MemoryStream target)
    {
        writer = PdfObjectFactory.CreateStreamReader(target);
        writer.Context().__n285e937651cea578f6066d61(writerFlag);
    }

    private void RestoreWriter()
    {
        writer = mainWriter;
    }

    private INamedValueMap GetRoot()
    {
        return trailer.GetChild(StringDecoder2.GetString(1580247978)).__na9da9eac0c02df734c1add76();
    }

    /// <summary>
    /// Builds the usage graph once per saver; a non-empty usageToObjects means it is already built.
    /// Usages are each page, each trailer entry, each root entry that passes the filter, and the
    /// root itself. Afterwards PruneOutlineGraph maps members of object streams onto their streams.
    /// </summary>
    public void BuildOutlineGraph()
    {
        if (usageToObjects.Count > 0)
        {
            return;
        }
        DefaultValueDictionary<string, List<IStreamObject>> inherited = new DefaultValueDictionary<string, List<IStreamObject>>();
        int pageIndex = 0;
        // Pages are linked first. TraversePageTree numbers pages in the same depth-first order as
        // GetPages, so usage index k always refers to GetPages()[k].
        TraversePageTree(trailer.GetChild(StringDecoder2.GetString(1580247978)).__na9da9eac0c02df734c1add76().GetChild(StringDecoder2.GetString(1580717382)).__na9da9eac0c02df734c1add76(), ref inherited, ref pageIndex);
        foreach (string key in trailer.Keys())
        {
            if (key == StringDecoder2.GetString(1580247978))
            {
                continue;
            }
            // For this one trailer key, the flag on the xref source's context is switched off
            // while its objects are traversed and set to true afterwards. This happens only when
            // xref is an XrefTable.
            if (key == StringDecoder2.GetString(1581150246) && xref is XrefTable)
            {
                (xref as XrefTable).GetSource().__nc5825a50a02961b3892fcc36().__n285e937651cea578f6066d61(false);
            }
            OutlineKey usage = new OutlineKey(OutlineKey.OutlineKeyKind.OuTrailerKey, key);
            IStreamObject value = trailer.GetChild(key);
            LinkOutlineNodes(usage, value);
            if (key != StringDecoder2.GetString(1581150246))
            {
                continue;
            }
            if (xref is XrefTable)
            {
                (xref as XrefTable).GetSource().__nc5825a50a02961b3892fcc36().__n285e937651cea578f6066d61(true);
            }
        }
        INamedValueMap root = GetRoot();
        FilterNameEntries(root);
        foreach (string key in root.Keys())
        {
            IStreamObject child = root.GetChild(key);
            bool include = true;
            // A root entry under this key is linked only when its type name equals the key string
            // itself. If it is skipped, its objects can still be reached through other usages.
            if (key == StringDecoder2.GetString(1580230644) && child.__na9da9eac0c02df734c1add76() != null && child.__na9da9eac0c02df734c1add76().ContainsKey(StringDecoder2.GetString(1580725613)))
            {
                IStreamObject type = child.__na9da9eac0c02df734c1add76()[StringDecoder2.GetString(1580725613)];
                if (type.GetYuv() != null)
                {
                    include = type.GetYuv().ToString() == StringDecoder2.GetString(1580230644);
                }
            }
            if (include)
            {
                LinkOutlineNodes(new OutlineKey(OutlineKey.OutlineKeyKind.OuRootKey, key), root.GetChild(key));
            }
        }
        // The root gets its own OuRoot usage in both maps, so AssignObjectNumbers places it first
        // in the catalog section.
        OutlineKey rootKey = new OutlineKey(OutlineKey.OutlineKeyKind.OuRoot);
        ObjectKey rootObject = new ObjectKey(root.__nc60cc3f67e48acf5ebd0111e().__n36ed031f86baed71a7a0b0b7(), root.__nc60cc3f67e48acf5ebd0111e().Generation());
        if (!usageToObjects.ContainsKey(rootKey))
        {
            usageToObjects[rootKey] = new List<ObjectKey>();
        }
        usageToObjects[rootKey].Add(rootObject);
        if (!objectToUsages.ContainsKey(rootObject))
        {
            objectToUsages[rootObject] = new List<OutlineKey>();
        }
        objectToUsages[rootObject].Add(rootKey);
        PruneOutlineGraph();
    }

    /// <summary>
    /// Replaces one root entry with a copy that keeps only the listed keys, and removes the entry
    /// when nothing survives. It returns without changes when the entry is missing, is not a
    /// dictionary, or has no type entry.
    /// </summary>
    private void FilterNameEntries(INamedValueMap root)
    {
        string entryKey = StringDecoder2.GetString(1580230404);
        IStreamObject entry = root.GetChild(entryKey);
        if (entry == null)
        {
            return;
        }
        INamedValueMap names = entry.__na9da9eac0c02df734c1add76();
        if (names == null)
        {
            return;
        }
        if (!names.ContainsKey(StringDecoder2.GetString(1580725613)))
        {
            return;
        }
        string[] keptKeys = new string[]
        {
            StringDecoder2.GetString(1580231287), StringDecoder2.GetString(1580231269), StringDecoder2.GetString(1580231202),
            StringDecoder2.GetString(1580231169), StringDecoder2.GetString(1581158030), StringDecoder2.GetString(1581115240),
            StringDecoder2.GetString(1581115256), StringDecoder2.GetString(1580231186), StringDecoder2.GetString(1581115144),
            StringDecoder2.GetString(1580231379), StringDecoder2.GetString(1581115160), StringDecoder2.GetString(1581115177),
            StringDecoder2.GetString(1581157915), StringDecoder2.GetString(1580231375), StringDecoder2.GetString(1581158139),
            StringDecoder2.GetString(1581158043), StringDecoder2.GetString(1581115198)
        };
        // The filtered copy belongs to the same context as the root. Null keys and every key
        // outside the list, including the type key unless it is listed, are dropped.
        DictionaryNode kept = new DictionaryNode((DocumentContext)root.__nc60cc3f67e48acf5ebd0111e());
        foreach (KeyValuePair<string, IStreamObject> pair in names)
        {
            string key = pair.Key;
            if (key == null)
            {
                continue;
            }
            if (Contains(keptKeys, key))
            {
                kept.SetChild(pair.Key, pair.Value);
            }
        }
        // An entry with no surviving keys is removed rather than written as an empty dictionary.
        if (kept.Keys().Count == 0)
        {
            root.RemoveChild(entryKey);
            return;
        }
        root.AddChild(entryKey, (IStreamObject)kept);
    }

    /// <summary>
    /// Rewrites both usage maps so that each object held in an object stream is replaced by its
    /// stream, with generation 0. For example, object 40 stored in stream 12 and reached by page 3
    /// becomes a page-3 link to ObjectKey(12, 0). It does nothing when no objects are compressed.
    /// </summary>
    public void PruneOutlineGraph()
    {
        if (compressedObjects.Count == 0)
        {
            return;
        }
        DefaultValueDictionary<OutlineKey, List<ObjectKey>> usages = new DefaultValueDictionary<OutlineKey, List<ObjectKey>>();
        DefaultValueDictionary<ObjectKey, List<OutlineKey>> owners = new DefaultValueDictionary<ObjectKey, List<OutlineKey>>();
        foreach (OutlineKey usage in usageToObjects.Keys)
        {
            foreach (ObjectKey key in usageToObjects[usage])
            {
                if (!usages.ContainsKey(usage))
                {
                    usages[usage] = new List<ObjectKey>();
                }
                if (!compressedObjects.ContainsKey(key.GetObjectNumber()))
                {
                    usages[usage].Add(key);
                }
                else
                {
                    usages[usage].Add(new ObjectKey(compressedObjects[key.GetObjectNumber()], 0));
                }
            }
        }
        foreach (ObjectKey key in objectToUsages.Keys)
        {
            foreach (OutlineKey usage in objectToUsages[key])
            {
                if (!compressedObjects.ContainsKey(key.GetObjectNumber()))
                {
                    if (!owners.ContainsKey(key))
                    {
                        owners[key] = new List<OutlineKey>();
                    }
                    owners[key].Add(usage);
                }
                else
                {
                    ObjectKey streamKey = new ObjectKey(compressedObjects[key.GetObjectNumber()], 0);
                    if (!owners.ContainsKey(streamKey))
                    {
                        owners[streamKey] = new List<OutlineKey>();
                    }
                    owners[streamKey].Add(usage);
                }
            }
        }
        // The rebuilt maps replace the originals, so every later consumer sees streams, never
        // their members.
        usageToObjects = usages;
        objectToUsages = owners;
    }

    /// <summary>
    /// Breadth-first walk from start that records every indirect object reached under one usage.
    /// Direct objects are handled inline by VisitOutlineItem, while indirect ones are queued.
    /// visited is local to the call, so one object can be recorded under many usages but only once
    /// per call.
    /// </summary>
    public void LinkOutlineNodes(OutlineKey usage, IStreamObject start)
    {
        Dictionary<ObjectKey, int> visited = new Dictionary<ObjectKey, int>();
        Queue<IStreamObject> pending = new Queue<IStreamObject>();
        // Only the first item dequeued counts as the root. VisitOutlineItem uses this to continue
        // into the starting page and stop at every other page.
        bool isRoot = true;
        pending.Enqueue(start);
        int maxPending = -1;
        while (pending.Count > 0)
        {
            if (maxPending == -1 || pending.Count > maxPending)
            {
                maxPending = pending.Count;
            }
            IStreamObject item = pending.Dequeue();
            VisitOutlineItem(usage, item, visited, isRoot, pending);
            isRoot = false;
        }
    }

    /// <summary>
    /// Only indirect references can be visited; a direct object always returns false, so it is
    /// processed wherever it appears.
    /// </summary>
    private bool IsVisited(IStreamObject item, Dictionary<ObjectKey, int> visited)
    {
        if (item.GetWav() != null)
        {
            IChannelState reference = item.GetWav();
            ObjectKey key = new ObjectKey(reference.__n36ed031f86baed71a7a0b0b7(), reference.Generation());
            if (visited.ContainsKey(key))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Handles one item of a usage walk: it resolves and records the item's reference, then visits
    /// or queues the item's children. Page dictionaries end the walk unless they are where it
    /// started, and their entry under one key starts a separate thumbnail walk.
    /// </summary>
    public void VisitOutlineItem(OutlineKey usage, IStreamObject item, Dictionary<ObjectKey, int> visited, bool isRoot, Queue<IStreamObject> pending)
    {
        IChannelState reference;
        ObjectKey key;
        bool isThumbnail = false;
        // A reference that fails to resolve is skipped silently, together with everything below
        // it.
        try
        {
            if (item.GetWav() != null)
            {
                reference = item.GetWav();
                reference.__nbf4de1c10f1baece75e16c6f().Slice(reference.__n36ed031f86baed71a7a0b0b7(), reference.Generation());
            }
        }
        catch (Exception)
        {
            return;
        }
        INamedValueMap dictionary = item.__na9da9eac0c02df734c1add76();
        if (dictionary != null)
        {
            // An item is treated as a page (isThumbnail) when its type is the leaf type of
            // TraversePageTree and its parent's type is the inner-node type. Any page other than
            // the starting item ends this branch, so one page's walk never spills into other pages
            // through parent links.
            if (dictionary.ContainsKey(StringDecoder2.GetString(1580725613)) && dictionary.ContainsKey(StringDecoder2.GetString(1580231945)))
            {
                INamedValue parentType = null;
                INamedValueMap parent = dictionary.GetChild(StringDecoder2.GetString(1580231945)).__na9da9eac0c02df734c1add76();
                if (parent != null)
                {
                    if (parent.ContainsKey(StringDecoder2.GetString(1580725613)))
                    {
                        parentType = parent.GetChild(StringDecoder2.GetString(1580725613)).GetYuv();
                    }
                }
                INamedValue type = dictionary.GetChild(StringDecoder2.GetString(1580725613)).GetYuv();
                if (type != null)
                {
                    if (parentType != null)
                    {
                        string typeName = type.GetValue();
                        string parentTypeName = parentType.GetValue();
                        if (typeName == StringDecoder2.GetString(1580483708) && parentTypeName == StringDecoder2.GetString(1580717382))
                        {
                            isThumbnail = true;
                            if (!isRoot)
                            {
                                return;
                            }
                        }
                    }
                }
            }
        }
        if (item.GetWav() != null || isThumbnail)
        {
            reference = item.GetWav();
            // A page dictionary reached directly has no reference of its own, so its own reference
            // is taken from GetPdfValue.
            if (reference == null && isThumbnail)
            {
                reference = item.GetPdfValue();
            }
            key = new ObjectKey(reference.__n36ed031f86baed71a7a0b0b7(), reference.Generation());
            if (visited.ContainsKey(key))
            {
                return;
            }
            // The item is marked visited even when the xref lookup fails, so an unresolvable
            // reference is tried only once per walk. It is linked to the usage only when it
            // resolves.
            if (GetXrefObject(reference.__n36ed031f86baed71a7a0b0b7(), reference.Generation()) != null)
            {
                if (!usageToObjects.ContainsKey(usage))
                {
                    usageToObjects[usage] = new List<ObjectKey>();
                }
                usageToObjects[usage].Add(key);
                if (!objectToUsages.ContainsKey(key))
                {
                    objectToUsages[key] = new List<OutlineKey>();
                }
                objectToUsages[key].Add(usage);
            }
            visited[key] = 1;
        }
        // Arrays: direct elements are visited immediately as part of this item, and indirect
        // elements not yet visited are queued. The return keeps an array from also being treated
        // as a dictionary.
        if (item.GetSdl() != null)
        {
            IMutableNodeList kids = item.GetSdl();
            int count = kids.GetCount();
            for (int index = 0; index < count; index++)
            {
                IStreamObject kid = kids[index];
                if (kid.GetWav() == null)
                {
                    VisitOutlineItem(usage, kid, visited, false, pending);
                }
                else if (!IsVisited(kid, visited))
                {
                    pending.Enqueue(kid);
                }
            }
            return;
        }
        if (item.__na9da9eac0c02df734c1add76() != null || item.GetAbma() != null)
        {
            INamedValueMap entries = item.__na9da9eac0c02df734c1add76();
            foreach (string name in entries.Keys())
            {
                // The page's entry under this key starts its own walk as an OuThumb usage carrying
                // the same index, so those objects are recorded under the thumbnail rather than
                // the page.
                if (isThumbnail && name == StringDecoder2.GetString(1580232177))
                {
                    LinkOutlineNodes(new OutlineKey(OutlineKey.OutlineKeyKind.OuThumb, usage.GetIndex()), entries.GetChild(name));
                }
                else if (!isThumbnail || name != StringDecoder2.GetString(1580231945))
                {
                    IStreamObject child = entries.GetChild(name);
                    if (child.GetWav() == null)
                    {
                        VisitOutlineItem(usage, child, visited, false, pending);
                    }
                    else if (!IsVisited(child, visited))
                    {
                        pending.Enqueue(child);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills compressedObjects from cross-reference entries that point into an object stream,
    /// making sure each such stream is loaded into the xref. Every member is removed from its
    /// stream's collection. Pages, the root's referenced object and objects of two particular types
    /// stay out of compressedObjects and are therefore written as ordinary objects.
    /// </summary>
    private void CollectCompressedObjects()
    {
        ICollection<RecordHeader6> entries = xref.GetRange();
        Dictionary<int, int> excluded = new Dictionary<int, int>();
        IIndexedCollection2 stream;
        // Page dictionaries and the object referenced from the root are marked excluded before the
        // scan, so they are never recorded as compressed.
        foreach (INamedValueMap page in GetPages())
        {
            excluded[page.__nc60cc3f67e48acf5ebd0111e().__n36ed031f86baed71a7a0b0b7()] = 0;
        }
        if (GetRoot().__ndfbeef559bddcc1ea6dd1dad() != null)
        {
            excluded[GetRoot().__ndfbeef559bddcc1ea6dd1dad().__n36ed031f86baed71a7a0b0b7()] = 0;
        }
        foreach (RecordHeader6 entry in entries)
        {
            // An entry counts only when it names a nonzero stream, is flagged by IsBigEndian, and
            // that stream resolves as object number stream, generation 0.
            if (entry.GetQuaternary() != 0 && entry.IsBigEndian() && GetXrefObject(entry.GetQuaternary(), 0) != null)
            {
                stream = xref.GetItem(entry.GetQuaternary());
                // A stream not yet cached is located through the xref offset and inserted. If it
                // cannot be read, a ConfigurationException stops the save.
                if (stream == null)
                {
                    int offset = xref.GetOffset(entry.GetQuaternary());
                    IChannelState streamObject = xref.Slice(offset, 0);
                    if (streamObject == null)
                    {
                        throw new ConfigurationException(StringDecoder2.GetString(1581115335));
                    }
                    stream = PdfObjectFactory.CreateReference(streamObject);
                    xref.Insert(stream);
                }
                IChannelState obj = GetXrefObject(entry.GetSequence(), entry.GetSecondary());
                if (obj != null)
                {
                    INamedValueMap dictionary = obj.__na9da9eac0c02df734c1add76();
                    if (dictionary != null && dictionary[StringDecoder2.GetString(1580725613)] != null && dictionary[StringDecoder2.GetString(1580725613)].GetYuv() != null)
                    {
                        // Objects of these two types are also detached from their stream: the
                        // stream number, index and flag of the entry are cleared, so the xref
                        // treats them as ordinary objects.
                        if (dictionary[StringDecoder2.GetString(1580725613)].GetYuv().ToString() == StringDecoder2.GetString(1580727635) || dictionary[StringDecoder2.GetString(1580725613)].GetYuv().ToString() == StringDecoder2.GetString(1580228935))
                        {
                            excluded[entry.GetSequence()] = 0;
                            entry.SetQuaternary(0);
                            entry.SetTertiary(0);
                            entry.SetBigEndian(false);
                        }
                    }
                }
                if (!excluded.ContainsKey(entry.GetSequence()))
                {
                    compressedObjects[entry.GetSequence()] = entry.GetQuaternary();
                }
                // Every member, excluded or not, is removed from the stream collection.
                stream.RemoveAt(entry.GetSequence());
            }
        }
    }

    /// <summary>
    /// Recursive walk of the page tree that links each leaf page under an OuPage usage numbered in
    /// visiting order. inherited must not be null. The method expects every node to have a
    /// name-valued type entry, and any type other than the two it knows raises
    /// InvalidOperationException.
    /// </summary>
    private void TraversePageTree(INamedValueMap node, ref DefaultValueDictionary<string, List<IStreamObject>> inherited, ref int pageIndex)
    {
        if (inherited == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581115360));
        }
        string type = node.GetChild(StringDecoder2.GetString(1580725613)).GetYuv().GetValue();
        if (type == StringDecoder2.GetString(1580717382))
        {
            List<string> attributes = new List<string>();
            foreach (string key in node.Keys())
            {
                if (key == StringDecoder2.GetString(1580725613))
                {
                    continue;
                }
                if (key != StringDecoder2.GetString(1580231945) && key != StringDecoder2.GetString(1580231742) && key != StringDecoder2.GetString(1580219903))
                {
                    attributes.Add(key);
                }
            }
            IMutableNodeList kids = node.GetChild(StringDecoder2.GetString(1580231742)).GetSdl();
            // Kids are visited in array order, so pageIndex increases depth-first, matching
            // CollectPages.
            for (int count = kids.GetCount(), index = 0; index < count; index++)
            {
                TraversePageTree(kids[index].__na9da9eac0c02df734c1add76(), ref inherited, ref pageIndex);
            }
            if (attributes.Count > 0)
            {
                attributes.Clear();
                return;
            }
        }
        else
        {
            if (type == StringDecoder2.GetString(1580483708))
            {
                // A leaf page gets the most recent value of each inherited key it lacks, before
                // its objects are linked.
                foreach (string key in inherited.Keys)
                {
                    if (!node.ContainsKey(key))
                    {
                        List<IStreamObject> values = inherited[key];
                        node.SetChild(key, values[values.Count - 1]);
                    }
                }
                LinkOutlineNodes(new OutlineKey(OutlineKey.OutlineKeyKind.OuPage, pageIndex), node);
                // pageIndex is passed by reference, so the count carries across sibling subtrees.
                pageIndex = pageIndex + 1;
                return;
            }
            throw new InvalidOperationException(StringDecoder2.GetString(1581115381));
        }
    }

    /// <summary>
    /// Packs the low bitCount bits of value into bytes, most significant bit first. For example,
    /// writing 5 in 3 bits and then 1 in 5 bits gives buffer 101 followed by 00001, one byte 0xA1.
    /// A bitCount of zero writes nothing.
    /// </summary>
    private void WriteBitsCore(long value, int bitCount)
    {
        while (bitCount > 0)
        {
            int free = 8 - bitsBuffered;
            int take = Math.Min(bitCount, free);
            // take is at most 8, so the mask is at most 255 and keeps only the bits being moved
            // into the buffer.
            long mask = (1 << take) - 1;
            long bits = (value >> (bitCount - take)) & mask;
            bitBuffer <<= take;
            bitBuffer |= bits;
            bitsBuffered += take;
            bitCount -= take;
            // A full byte goes straight to the writer. When writer is null the byte is dropped but
            // the buffer is still cleared.
            if (bitsBuffered == 8)
            {
                if (writer != null)
                {
                    writer.__nc8fb41e595cffe61f801d7f9((byte)bitBuffer);
                }
                bitBuffer = 0L;
                bitsBuffered = 0;
            }
        }
    }

    /// <summary>
    /// Writes pending bits exactly as they sit, in the low end of the byte: three pending bits 101
    /// come out as 0x05. AlignBits would instead give 0xA0.
    /// </summary>
    private void FlushBits()
    {
        if (bitsBuffered > 0)
        {
            writer.__nc8fb41e595cffe61f801d7f9((byte)bitBuffer);
            bitsBuffered = 0;
            bitBuffer = 0L;
        }
    }

    private void WriteBits(long value, int bitCount)
    {
        WriteBitsCore(value, bitCount);
    }

    /// <summary>
    /// Pads with zero bits up to the next byte boundary. For example, after 3 pending bits it
    /// writes 5 zeros, and when nothing is pending it writes nothing.
    /// </summary>
    private void AlignBits()
    {
        if (bitsBuffered == 0)
        {
            return;
        }
        int remaining = 8 - bitsBuffered;
        WriteBits(0L, remaining);
    }

    /// <summary>
    /// Writes the page-offset hint table from pageOffsetTable: a fixed header and then one array
    /// per field across all pages. It relies on ComputePageOffsets having filled the table, because
    /// each array's bit width is a header value.
    /// </summary>
    private void WritePageOffsetHints()
    {
        PageOffsetTable table = pageOffsetTable;
        // Thirteen header values: five of 32 bits and eight of 16 bits, 288 bits or exactly 36
        // bytes, so the arrays start on a byte boundary.
        WriteBits(table.GetFirstPageObjectNumber(), 32);
        WriteBits(table.GetFirstPageOffset(), 32);
        WriteBits(table.GetSharedOffsetBits(), 16);
        WriteBits(table.GetMaxObjectCount(), 32);
        WriteBits(table.GetMaxPageLength(), 16);
        WriteBits(table.GetMinObjectCount(), 32);
        WriteBits(table.GetObjectNumberBits(), 16);
        WriteBits(table.GetMinPageLength(), 32);
        WriteBits(table.GetPageOffsetBits(), 16);
        WriteBits(table.GetMaxSharedRefs(), 16);
        WriteBits(table.GetMaxContentOffset(), 16);
        WriteBits(table.GetSharedRefBits(), 16);
        WriteBits(table.GetContentOffsetBits(), 16);
        int pageCount = GetPages().Count;
        int c, d;
        List<PageHintEntry> entries = table.Pages;
        // The arrays are written in this order, each padded to a byte boundary. Several widths
        // come from getters whose names do not match their contents: GetSharedOffsetBits,
        // GetMaxPageLength and GetMaxSharedRefs hold bit widths set by ComputePageOffsets.
        for (int f = 0; f < pageCount; f++)
        {
            WriteBits(table.Pages[f].GetStartOffset(), table.GetSharedOffsetBits());
        }
        AlignBits();
        for (int g = 0; g < pageCount; g++)
        {
            WriteBits(table.Pages[g].GetEndOffset(), table.GetMaxPageLength());
        }
        AlignBits();
        for (int h = 0; h < pageCount; h++)
        {
            WriteBits(table.Pages[h].GetSharedCount(), table.GetMaxSharedRefs());
        }
        AlignBits();
        // Shared-object indices and flags are written for every shared reference of every page, in
        // page order. The flag array uses GetSharedRefBits, which ComputePageOffsets leaves at
        // zero, so that loop writes no bits.
        for (c = 0; c < pageCount; c++)
        {
            for (int i = 0; i < entries[c].GetSharedCount(); i++)
            {
                WriteBits(entries[c].GetSharedIndices()[i], table.GetMaxContentOffset());
            }
        }
        AlignBits();
        for (d = 0; d < pageCount; d++)
        {
            for (int j = 0; j < entries[d].GetSharedCount(); j++)
            {
                WriteBits(entries[d].GetSharedFlags()[j], table.GetSharedRefBits());
            }
        }
        AlignBits();
        // These two arrays are written back to back with a single alignment after both.
        // ObjectNumberBits stays at its constructor value of zero, so the first of them writes no
        // bits.
        for (int k = 0; k < pageCount; k++)
        {
            WriteBits(table.Pages[k].GetContentLength(), table.GetObjectNumberBits());
        }
        for (int l = 0; l < pageCount; l++)
        {
            WriteBits(table.Pages[l].GetLength(), table.GetPageOffsetBits());
        }
        AlignBits();
    }

    /// <summary>
    /// Writes the shared-object hint table: seven header values (five of 32 bits and two of 16
    /// bits, 24 bytes), then per-entry values, one-bit flags, and a third array whose width is
    /// GetIndexBits. ComputeSharedOffsets never sets that width, so the third array writes no bits.
    /// </summary>
    private void WriteSharedObjectHints()
    {
        SharedObjectTable table = sharedObjectTable;
        WriteBits(table.GetFirstObjectNumber(), 32);
        WriteBits(table.GetChecksum(), 32);
        WriteBits(table.GetObjectTotal(), 32);
        WriteBits(table.GetCount(), 32);
        WriteBits(table.GetIndexBits(), 16);
        WriteBits(table.GetMinOffset(), 32);
        WriteBits(table.GetLengthBits(), 16);
        int b, c, d;
        int count = table.GetCount();
        for (b = 0; b < count; b++)
        {
            WriteBits(table.Entries[b].GetStartOffset(), table.GetLengthBits());
        }
        AlignBits();
        for (c = 0; c < count; c++)
        {
            WriteBits(table.Entries[c].GetFlag(), 1);
        }
        AlignBits();
        for (d = 0; d < count; d++)
        {
            WriteBits(table.Entries[d].GetLength(), table.GetIndexBits());
        }
        AlignBits();
    }

    /// <summary>
    /// Four 32-bit values, 16 bytes, for the group of destination objects.
    /// </summary>
    private void WriteSharedHeaderHints(SharedObjectHeader header)
    {
        WriteBits(header.GetFirstObjectNumber(), 32);
        WriteBits(header.GetOffset(), 32);
        WriteBits(header.GetCount(), 32);
        WriteBits(header.GetLength(), 32);
    }

    /// <summary>
    /// Computes all hint values and writes the tables into output. It reports where the
    /// shared-object table and, if present, the destination table start, as positions within the
    /// uncompressed table bytes. Each table ends on a byte boundary, so these positions are exact.
    /// A trailerTableOffset of zero means there is no third table.
    /// </summary>
    private void WriteHintTables(MemoryStream output, ref long sharedTableOffset, ref long trailerTableOffset)
    {
        ComputePageOffsets();
        ComputeSharedOffsets();
        ComputeSharedHeader();
        BeginBufferedWrite(output);
        WritePageOffsetHints();
        sharedTableOffset = GetPosition();
        WriteSharedObjectHints();
        trailerTableOffset = 0L;
        if (trailerObjectsHint.GetCount() > 0)
        {
            trailerTableOffset = GetPosition();
            WriteSharedHeaderHints(trailerObjectsHint);
        }
    }

    /// <summary>
    /// The page list is collected once and cached. An empty result is not cached, so a document
    /// without pages walks the tree again on every call.
    /// </summary>
    private List<INamedValueMap> GetPages()
    {
        if (pages.Count == 0)
        {
            CollectPages(trailer.GetChild(StringDecoder2.GetString(1580247978)).__na9da9eac0c02df734c1add76().GetChild(StringDecoder2.GetString(1580717382)).__na9da9eac0c02df734c1add76(), ref pages);
        }
        return pages;
    }

    /// <summary>
    /// Depth-first, kids in array order, the same order TraversePageTree uses. Nodes of any other
    /// type are ignored here, while TraversePageTree throws on them.
    /// </summary>
    internal static void CollectPages(INamedValueMap node, ref List<INamedValueMap> result)
    {
        string type = node.GetChild(StringDecoder2.GetString(1580725613)).GetYuv().GetValue();
        if (type == StringDecoder2.GetString(1580717382))
        {
            IMutableNodeList kids = node.GetChild(StringDecoder2.GetString(1580231742)).GetSdl();
            for (int count = kids.GetCount(), index = 0; index < count; index++)
            {
                CollectPages(kids[index].__na9da9eac0c02df734c1add76(), ref result);
            }
            return;
        }
        if (type == StringDecoder2.GetString(1580483708))
        {
            result.Add(node);
        }
    }

    /// <summary>
    /// Adds objectLengths for count consecutive output numbers starting at first. For example,
    /// first 20 and count 3 sum the lengths of objects 20, 21 and 22. A number that was never
    /// written makes the dictionary lookup throw KeyNotFoundException.
    /// </summary>
    private int SumLengths(int first, int count)
    {
        int start = first;
        int total = 0;
        for (int index = 0; index < count; index++)
        {
            total += (int)objectLengths[start + index];
        }
        return total;
    }

    /// <summary>
    /// Number of significant bits of a non-negative value: 0 gives 0, 5 (binary 101) gives 3, and 8
    /// gives 4.
    /// </summary>
    private static int BitWidth(int value)
    {
        if (value == 0)
        {
            return 0;
        }
        return 1 + BitWidth(value >> 1);
    }

    /// <summary>
    /// Fills the per-page hint entries and header from pageGroups and the written lengths. For each
    /// page, start is the number of objects that belong to it, and end is the byte length of that
    /// many consecutive output numbers beginning at the page's own number; this relies on a page's
    /// objects being numbered contiguously after the page.
    /// </summary>
    public void ComputePageOffsets()
    {
        PageOffsetTable table;
        int b;
        List<PageHintEntry> entries;
        int d, minStart;
        List<PageGroup> groups;
        int minEnd;
        List<INamedValueMap> pageList = GetPages();
        int start, j;
        int pageCount = pageList.Count;
        groups = pageGroups.GetGroups();
        // Minimums and maximums are seeded from page 0, so every later page compares against real
        // values.
        minStart = groups[0].GetFirstObjectNumber();
        int maxStart = minStart;
        minEnd = SumLengths(pageList[0].__nc60cc3f67e48acf5ebd0111e().__n36ed031f86baed71a7a0b0b7(), minStart);
        int maxEnd = minEnd;
        int maxShared = groups[0].GetObjectCount();
        table = pageOffsetTable;
        entries = table.Pages;
        int p;
        // Appends one entry per page to table.Pages, so the method runs once per table;
        // WriteHintTables calls it once, in pass 1.
        for (p = 0; p < pageCount; p++)
        {
            entries.Add(new PageHintEntry());
        }
        int end, shared;
        for (d = 0; d < pageCount; d++)
        {
            start = groups[d].GetFirstObjectNumber();
            end = SumLengths(pageList[d].__nc60cc3f67e48acf5ebd0111e().__n36ed031f86baed71a7a0b0b7(), start);
            shared = groups[d].GetObjectCount();
            minStart = Math.Min(minStart, start);
            maxStart = Math.Max(maxStart, start);
            minEnd = Math.Min(minEnd, end);
            maxEnd = Math.Max(maxEnd, end);
            maxShared = Math.Max(maxShared, shared);
            entries[d].SetStartOffset(start);
            entries[d].SetEndOffset(end);
            entries[d].SetSharedCount(shared);
        }
        // Each setter stores what the code computes, whatever its name says. For example, with
        // pages of 5 and 3 objects spanning 900 and 400 bytes: the first value is 3,
        // SharedOffsetBits is BitWidth(2) = 2, MaxObjectCount and MinPageLength are 400,
        // MaxPageLength and PageOffsetBits are BitWidth(500) = 9, and ContentOffsetBits is fixed
        // at 4.
        table.SetFirstPageObjectNumber(minStart);
        int firstPageNumber = pageList[0].__nc60cc3f67e48acf5ebd0111e().__n36ed031f86baed71a7a0b0b7();
        table.SetFirstPageOffset(objectLocations[firstPageNumber].GetOffset());
        table.SetSharedOffsetBits(BitWidth(maxStart - minStart));
        table.SetMaxObjectCount(minEnd);
        table.SetMaxPageLength(BitWidth(maxEnd - minEnd));
        table.SetMaxSharedRefs(BitWidth(maxShared));
        table.SetMaxContentOffset(BitWidth(pageObjectTable.GetSharedCount()));
        table.SetContentOffsetBits(4);
        table.SetPageOffsetBits(table.GetMaxPageLength());
        table.SetMinPageLength(table.GetMaxObjectCount());
        // Entries are stored relative to the minimums; in the example above they become start 2
        // and 0, and end 500 and 0. Each of a page's shared references gets its table index and a
        // flag of 0. Page 0's group never gets shared references.
        for (b = 0; b < pageCount; b++)
        {
            PageHintEntry v = entries[b];
            v.SetStartOffset(v.GetStartOffset() - minStart);
            PageHintEntry w = entries[b];
            w.SetEndOffset(w.GetEndOffset() - minEnd);
            entries[b].SetLength(entries[b].GetEndOffset());
            for (j = 0; j < groups[b].GetObjectCount(); j++)
            {
                entries[b].GetSharedIndices().Add(groups[b].GetSharedRefs()[j]);
                entries[b].GetSharedFlags().Add(0);
            }
        }
    }

    /// <summary>
    /// Fills the shared-object hint entries from pageObjectTable, whose objects list holds
    /// first-page objects followed by shared objects. Each entry's StartOffset stores that object's
    /// byte length minus the smallest length. For example, lengths 120, 80 and 200 give minimum 80,
    /// LengthBits BitWidth(120) = 7, and stored values 40, 0 and 120.
    /// </summary>
    public void ComputeSharedOffsets()
    {
        SharedObjectTable table;
        PageObjectTable source = pageObjectTable;
        int minLength, d, e;
        List<SharedObjectInfo> entries;
        int maxLength, h, length;
        List<ObjectTableEntry> objects = source.GetObjects();
        table = sharedObjectTable;
        entries = table.Entries;
        minLength = SumLengths(newObjectNumbers[objects[0].GetObjectNumber()], 1);
        maxLength = minLength;
        for (h = 0; h < source.GetSharedCount(); h++)
        {
            entries.Add(new SharedObjectInfo());
        }
        for (d = 0; d < source.GetSharedCount(); d++)
        {
            length = SumLengths(newObjectNumbers[objects[d].GetObjectNumber()], 1);
            minLength = Math.Min(minLength, length);
            maxLength = Math.Max(maxLength, length);
            entries[d].SetStartOffset(length);
        }
        table.SetCount(source.GetSharedCount());
        table.SetObjectTotal(source.GetObjectCount());
        // The first shared object's output number and offset are recorded only when shared objects
        // exist, that is, when the total count exceeds the first-page count. Otherwise both stay
        // zero.
        if (table.GetCount() > table.GetObjectTotal())
        {
            table.SetFirstObjectNumber(newObjectNumbers[source.GetFirstSharedNumber()]);
            table.SetChecksum(objectLocations[table.GetFirstObjectNumber()].GetOffset());
        }
        table.SetMinOffset(minLength);
        table.SetLengthBits(BitWidth(maxLength - minLength));
        for (e = 0; e < source.GetSharedCount(); e++)
        {
            SharedObjectInfo k = entries[e];
            k.SetStartOffset(k.GetStartOffset() - minLength);
        }
    }

    /// <summary>
    /// Translates the destination group into output numbers, with offset and total byte length. The
    /// length assumes the group's objects have consecutive output numbers. An empty group returns
    /// early, and WriteHintTables then omits the third table.
    /// </summary>
    public void ComputeSharedHeader()
    {
        SharedObjectHeader source = trailerObjectsHeader;
        if (source.GetCount() == 0)
        {
            return;
        }
        SharedObjectHeader hint = trailerObjectsHint;
        hint.SetFirstObjectNumber(newObjectNumbers[source.GetFirstObjectNumber()]);
        hint.SetOffset(objectLocations[hint.GetFirstObjectNumber()].GetOffset());
        hint.SetCount(source.GetCount());
        hint.SetLength(SumLengths(newObjectNumbers[source.GetFirstObjectNumber()], hint.GetCount()));
    }

    /// <summary>
    /// Appends the root's destination object and then every other destination object to target, and
    /// counts them in trailerObjectsHeader. It returns without changes when the root entry is
    /// missing, is direct, or its value reports HasFme. A destination inside an object stream is
    /// replaced by its stream, and its key is removed from destinations so it is not added twice.
    /// </summary>
    public void PlaceTrailerObjects(List<IChannelState> target, ref List<ObjectKey> destinations)
    {
        IChannelState destination;
        IStreamObject entry = GetRoot().GetChild(StringDecoder2.GetString(1580205862));
        if (entry == null || (entry.GetWav() == null || entry.GetWav().Value().HasFme()))
        {
            return;
        }
        destination = entry.GetWav();
        if (compressedObjects.ContainsKey(destination.__n36ed031f86baed71a7a0b0b7()))
        {
            destination = GetXrefObject(compressedObjects[destination.__n36ed031f86baed71a7a0b0b7()], 0);
        }
        ObjectKey key = new ObjectKey(destination.__n36ed031f86baed71a7a0b0b7(), destination.Generation());
        trailerObjectsHeader.SetFirstObjectNumber(key.GetObjectNumber());
        trailerObjectsHeader.SetCount(1);
        destinations.Remove(key);
        target.Add(destination);
        int count;
        foreach (ObjectKey other in destinations)
        {
            target.Add(ResolveObject(other));
            SharedObjectHeader header = trailerObjectsHeader;
            count = header.GetCount() + 1;
            header.SetCount(count);
        }
    }

    /// <summary>
    /// Every object lookup by number goes through Slice on the current xref, so after
    /// RenumberObjects it resolves output numbers.
    /// </summary>
    internal IChannelState GetXrefObject(int objectNumber, int generation)
    {
        return xref.Slice(objectNumber, generation);
    }

    internal IChannelState ResolveObject(ObjectKey key)
    {
        return GetXrefObject(key.GetObjectNumber(), key.GetGeneration());
    }

    /// <summary>
    /// Sorts every object in objectToUsages into one of the five section lists from its usages, and
    /// checks that each page's own object lands where the layout needs it. It then builds
    /// pageObjectTable and each later page's shared-object references for the hint tables. Any
    /// object left unplaced, or a page object used elsewhere, raises InvalidOperationException.
    /// </summary>
    public void AssignObjectNumbers()
    {
        List<IChannelState> pageReferences;
        int c;
        List<string> catalogKeys;
        int otherUses;
        IChannelState obj;
        HashSet<ObjectKey> singlePageObjects;
        List<ObjectKey> singleThumbObjects;
        int thumbUses;
        IChannelState thumb;
        HashSet<int> placed;
        int pageUses, p, q;
        List<ObjectKey> firstPageOnlyObjects, remainingObjects;
        int pageCount;
        Dictionary<int, int> tableIndices;
        List<ObjectTableEntry> tableEntries;
        bool destinationsOnFirstPage;
        IStreamObject names;
        bool catalogLevel, onFirstPage;
        int count;
        IStreamObject thumbEntry;
        INamedValueMap root = GetRoot();
        destinationsOnFirstPage = false;
        // Destinations go into the first-page section instead of at the end when one root entry is
        // a name with a particular value and the root also has the entry that PlaceTrailerObjects
        // reads.
        names = root.GetChild(StringDecoder2.GetString(1580230463));
        if (names != null)
        {
            if (names.HasYuv() && names.GetYuv().GetValue() == StringDecoder2.GetString(1580205879) && root.ContainsKey(StringDecoder2.GetString(1580205862)))
            {
                destinationsOnFirstPage = true;
            }
        }
        pageReferences = new List<IChannelState>();
        List<ObjectKey> catalogLevelObjects, firstPageSharedObjects, multiPageObjects, multiThumbObjects, rootObjects;
        bool isDestination, isRoot;
        List<IChannelState> deferred;
        ObjectKey firstPageKey, pageKey, thumbKey;
        int number;
        PageGroup group;
        List<ObjectKey> destinationObjects;
        OutlineKey pageUsage;
        int tableIndex;
        foreach (INamedValueMap page in GetPages())
        {
            pageReferences.Add(page.__nc60cc3f67e48acf5ebd0111e());
        }
        // Root entries under these keys put their objects into the catalog section. Sorting does
        // not change the Contains checks below.
        catalogKeys = new List<string>();
        catalogKeys.Add(StringDecoder2.GetString(1580230404));
        catalogKeys.Add(StringDecoder2.GetString(1580230463));
        catalogKeys.Add(StringDecoder2.GetString(1580230604));
        catalogKeys.Add(StringDecoder2.GetString(1580230594));
        catalogKeys.Add(StringDecoder2.GetString(1580230631));
        catalogKeys.Sort();
        catalogLevelObjects = new List<ObjectKey>();
        firstPageOnlyObjects = new List<ObjectKey>();
        firstPageSharedObjects = new List<ObjectKey>();
        singlePageObjects = new HashSet<ObjectKey>();
        multiPageObjects = new List<ObjectKey>();
        singleThumbObjects = new List<ObjectKey>();
        multiThumbObjects = new List<ObjectKey>();
        remainingObjects = new List<ObjectKey>();
        destinationObjects = new List<ObjectKey>();
        rootObjects = new List<ObjectKey>();
        // For each object, usages are reduced to counts and flags; an object reached from several
        // places collects several of them.
        foreach (ObjectKey key in objectToUsages.Keys)
        {
            List<OutlineKey> usages = objectToUsages[key];
            catalogLevel = false;
            onFirstPage = false;
            pageUses = 0;
            thumbUses = 0;
            otherUses = 0;
            isDestination = false;
            isRoot = false;
            foreach (OutlineKey usage in usages)
            {
                switch (usage.GetKind())
                {
                    case OutlineKey.OutlineKeyKind.OuTrailerKey:
                        if (usage.GetName() == StringDecoder2.GetString(1581150246))
                        {
                            catalogLevel = true;
                        }
                        else
                        {
                            otherUses++;
                        }
                        break;
                    case OutlineKey.OutlineKeyKind.OuThumb:
                        thumbUses++;
                        break;
                    case OutlineKey.OutlineKeyKind.OuRootKey:
                        if (catalogKeys.Contains(usage.GetName()))
                        {
                            catalogLevel = true;
                        }
                        else if (usage.GetName() == StringDecoder2.GetString(1580205862))
                        {
                            isDestination = true;
                        }
                        else if (pageReferences[0].__n36ed031f86baed71a7a0b0b7() != key.GetObjectNumber())
                        {
                            otherUses++;
                        }
                        break;
                    case OutlineKey.OutlineKeyKind.OuPage:
                        if (usage.GetIndex() == 0)
                        {
                            onFirstPage = true;
                        }
                        else
                        {
                            pageUses++;
                        }
                        break;
                    case OutlineKey.OutlineKeyKind.OuRoot:
                        isRoot = true;
                        break;
                    case OutlineKey.OutlineKeyKind.Invalid:
                        throw new InvalidOperationException(StringDecoder2.GetString(1581115285));
                }
            }
            // The first matching rule wins. For example, an object used by page 0 and page 3 is
            // onFirstPage with pageUses 1, so it becomes first-page-shared, not single-page.
            // pageUses counts usage entries, not distinct pages.
            if (isRoot)
            {
                rootObjects.Add(key);
            }
            else if (isDestination)
            {
                destinationObjects.Add(key);
            }
            else if (catalogLevel)
            {
                catalogLevelObjects.Add(key);
            }
            else if (onFirstPage && otherUses == 0 && pageUses == 0 && thumbUses == 0)
            {
                firstPageOnlyObjects.Add(key);
            }
            else if (onFirstPage)
            {
                firstPageSharedObjects.Add(key);
            }
            else if (pageUses == 1 && otherUses == 0 && thumbUses == 0)
            {
                singlePageObjects.Add(key);
            }
            else if (pageUses > 1)
            {
                multiPageObjects.Add(key);
            }
            else if (thumbUses == 1 && otherUses == 0)
            {
                singleThumbObjects.Add(key);
            }
            else if (thumbUses > 1)
            {
                multiThumbObjects.Add(key);
            }
            else
            {
                remainingObjects.Add(key);
            }
        }
        pageCount = pageReferences.Count;
        pageHintCounts.SetMinSharedRefs(pageCount);
        // rootObjects always has an entry, because BuildOutlineGraph registers the root under
        // OuRoot.
        catalogObjects.Add(ResolveObject(rootObjects[0]));
        deferred = new List<IChannelState>();
        // Catalog-level objects of two particular types come right after the root; the rest keep
        // their order behind them.
        foreach (ObjectKey key in catalogLevelObjects)
        {
            obj = ResolveObject(key);
            if (obj.__na9da9eac0c02df734c1add76() != null && obj.__na9da9eac0c02df734c1add76().ContainsKey(StringDecoder2.GetString(1580725613)) && obj.__na9da9eac0c02df734c1add76()[StringDecoder2.GetString(1580725613)].GetYuv() != null)
            {
                if (obj.__na9da9eac0c02df734c1add76()[StringDecoder2.GetString(1580725613)].GetYuv().ToString() == StringDecoder2.GetString(1580571784) || obj.__na9da9eac0c02df734c1add76()[StringDecoder2.GetString(1580725613)].GetYuv().ToString() == StringDecoder2.GetString(1580727635))
                {
                    catalogObjects.Add(obj);
                    continue;
                }
            }
            deferred.Add(obj);
        }
        foreach (IChannelState item in deferred)
        {
            catalogObjects.Add(item);
        }
        firstPageKey = new ObjectKey(pageReferences[0].__n36ed031f86baed71a7a0b0b7(), pageReferences[0].Generation());
        // The first page's own dictionary must be reached only by page 0. Anything else means the
        // layout cannot put it at the head of the first-page section.
        if (!firstPageOnlyObjects.Contains(firstPageKey))
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1581115325));
        }
        firstPageOnlyObjects.Remove(firstPageKey);
        pageHintCounts.SetContentOffsetBits(pageReferences[0].__n36ed031f86baed71a7a0b0b7());
        firstPageObjects.Add(pageReferences[0]);
        foreach (ObjectKey key in firstPageOnlyObjects)
        {
            firstPageObjects.Add(ResolveObject(key));
        }
        foreach (ObjectKey key in firstPageSharedObjects)
        {
            firstPageObjects.Add(ResolveObject(key));
        }
        if (destinationsOnFirstPage)
        {
            PlaceTrailerObjects(firstPageObjects, ref destinationObjects);
        }
        pageGroups.GetGroups().Add(new PageGroup());
        // Group 0 records how many objects the first-page section holds.
        pageGroups.GetGroups()[0].SetFirstObjectNumber(firstPageObjects.Count);
        // Each later page must be reached only by its own usage. Its objects follow it, and its
        // group counts the page plus each single-page object its usage list reaches.
        for (c = 1; c < pageCount; c++)
        {
            pageKey = new ObjectKey(pageReferences[c].__n36ed031f86baed71a7a0b0b7(), pageReferences[c].Generation());
            if (!singlePageObjects.Contains(pageKey))
            {
                throw new InvalidOperationException(string.Concat(StringDecoder2.GetString(1581114966), c.ToString(), StringDecoder2.GetString(1581115002)));
            }
            singlePageObjects.Remove(pageKey);
            pageObjects.Add(pageReferences[c]);
            if (pageGroups.GetGroups().Count <= c)
            {
                pageGroups.GetGroups().Add(new PageGroup());
            }
            pageGroups.GetGroups()[c].SetFirstObjectNumber(1);
            pageUsage = new OutlineKey(OutlineKey.OutlineKeyKind.OuPage, c);
            foreach (ObjectKey key in usageToObjects[pageUsage])
            {
                if (singlePageObjects.Contains(key))
                {
                    singlePageObjects.Remove(key);
                    pageObjects.Add(ResolveObject(key));
                    group = pageGroups.GetGroups()[c];
                    count = group.GetFirstObjectNumber() + 1;
                    group.SetFirstObjectNumber(count);
                }
            }
        }
        // A single-page object not claimed by any page's usage list cannot be placed.
        if (singlePageObjects.Count > 0)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1581114910));
        }
        foreach (ObjectKey key in multiPageObjects)
        {
            sharedObjects.Add(ResolveObject(key));
        }
        // Objects reached from the root's page-tree entry and not otherwise classified are placed
        // first among the other objects.
        foreach (ObjectKey key in usageToObjects[new OutlineKey(OutlineKey.OutlineKeyKind.OuRootKey, StringDecoder2.GetString(1580717382))])
        {
            if (remainingObjects.Contains(key))
            {
                remainingObjects.Remove(key);
                otherObjects.Add(ResolveObject(key));
            }
        }
        // Each page's thumbnail object (resolved to its object stream when compressed) and the
        // objects of its OuThumb usage come next, in page order.
        for (p = 0; p < pageCount; p++)
        {
            thumbEntry = pageReferences[p].__na9da9eac0c02df734c1add76().GetChild(StringDecoder2.GetString(1580232177));
            if (thumbEntry != null && !thumbEntry.HasFme())
            {
                thumb = thumbEntry.GetWav();
                if (compressedObjects.ContainsKey(thumb.__n36ed031f86baed71a7a0b0b7()))
                {
                    thumb = GetXrefObject(compressedObjects[thumb.__n36ed031f86baed71a7a0b0b7()], 0);
                }
                thumbKey = new ObjectKey(thumb.__n36ed031f86baed71a7a0b0b7(), thumb.Generation());
                if (singleThumbObjects.Contains(thumbKey))
                {
                    singleThumbObjects.Remove(thumbKey);
                    otherObjects.Add(thumb);
                }
                foreach (ObjectKey key in usageToObjects[new OutlineKey(OutlineKey.OutlineKeyKind.OuThumb, p)])
                {
                    if (singleThumbObjects.Contains(key))
                    {
                        singleThumbObjects.Remove(key);
                        otherObjects.Add(ResolveObject(key));
                    }
                }
            }
        }
        if (singleThumbObjects.Count > 0)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1581115078));
        }
        foreach (ObjectKey key in multiThumbObjects)
        {
            otherObjects.Add(ResolveObject(key));
        }
        if (!destinationsOnFirstPage)
        {
            PlaceTrailerObjects(otherObjects, ref destinationObjects);
        }
        foreach (ObjectKey key in remainingObjects)
        {
            otherObjects.Add(ResolveObject(key));
        }
        // Every object in the usage graph must appear in one of the five sections, or the layout
        // is rejected.
        placed = new HashSet<int>();
        AddObjectNumbers(placed, catalogObjects);
        AddObjectNumbers(placed, firstPageObjects);
        AddObjectNumbers(placed, pageObjects);
        AddObjectNumbers(placed, sharedObjects);
        AddObjectNumbers(placed, otherObjects);
        foreach (KeyValuePair<ObjectKey, List<OutlineKey>> pair in objectToUsages)
        {
            if (!placed.Contains(pair.Key.GetObjectNumber()))
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1581115120));
            }
        }
        // Table indices run over first-page objects and then shared objects, by original number.
        // For example, 4 first-page objects and 2 shared objects give indices 0 to 3 and then 4
        // and 5.
        tableIndices = new Dictionary<int, int>();
        pageObjectTable.SetObjectCount(firstPageObjects.Count);
        pageObjectTable.SetSharedCount(pageObjectTable.GetObjectCount() + sharedObjects.Count);
        tableEntries = pageObjectTable.GetObjects();
        foreach (IChannelState item in firstPageObjects)
        {
            number = item.__n36ed031f86baed71a7a0b0b7();
            tableIndices.Add(number, tableEntries.Count);
            tableEntries.Add(new ObjectTableEntry(number));
        }
        if (sharedObjects.Count > 0)
        {
            pageObjectTable.SetFirstSharedNumber(sharedObjects[0].__n36ed031f86baed71a7a0b0b7());
            foreach (IChannelState item in sharedObjects)
            {
                number = item.__n36ed031f86baed71a7a0b0b7();
                tableIndices.Add(number, tableEntries.Count);
                tableEntries.Add(new ObjectTableEntry(number));
            }
        }
        // A later page refers to an object through the table only when the object has more than
        // one usage and sits in the first-page or shared section.
        for (q = 1; q < pageCount; q++)
        {
            group = pageGroups.GetGroups()[q];
            pageUsage = new OutlineKey(OutlineKey.OutlineKeyKind.OuPage, q);
            foreach (ObjectKey key in usageToObjects[pageUsage])
            {
                if (objectToUsages[key].Count > 1 && tableIndices.ContainsKey(key.GetObjectNumber()))
                {
                    tableIndex = tableIndices[key.GetObjectNumber()];
                    count = group.GetObjectCount() + 1;
                    group.SetObjectCount(count);
                    group.GetSharedRefs().Add(tableIndex);
                }
            }
        }
    }

    private void AddObjectNumbers(HashSet<int> target, List<IChannelState> objects)
    {
        foreach (IChannelState obj in objects)
        {
            target.Add(obj.__n36ed031f86baed71a7a0b0b7());
        }
    }

    /// <summary>
    /// Numbers each object in list order through CollectObject, so each section gets consecutive
    /// numbers from wherever the counter was placed.
    /// </summary>
    private void CollectObjects(List<IChannelState> objects)
    {
        foreach (IChannelState obj in objects)
        {
            CollectObject(obj);
        }
    }

    /// <summary>
    /// Gives an indirect object its output number and appends it to writeOrder, unless it already
    /// has one. A page dictionary counts as indirect through its own reference, and other direct
    /// objects are ignored. A member of an object stream is not numbered here: its stream is
    /// numbered instead, and RenumberStreamMembers numbers the members.
    /// </summary>
    private void CollectObject(IStreamObject item)
    {
        bool isPage = false;
        if (item.__na9da9eac0c02df734c1add76() != null)
        {
            if (item.__na9da9eac0c02df734c1add76().ContainsKey(StringDecoder2.GetString(1580725613)))
            {
                INamedValue type = item.__na9da9eac0c02df734c1add76().GetChild(StringDecoder2.GetString(1580725613)).GetYuv();
                if (type != null)
                {
                    if (type.GetValue() == StringDecoder2.GetString(1580483708))
                    {
                        isPage = true;
                    }
                }
            }
        }
        if (item.GetWav() != null || isPage)
        {
            IChannelState reference;
            if (isPage)
            {
                reference = item.GetPdfValue();
            }
            else
            {
                reference = item.GetWav();
            }
            int number = reference.__n36ed031f86baed71a7a0b0b7();
            if (!newObjectNumbers.ContainsKey(number))
            {
                int streamNumber;
                if (compressedObjects.ContainsKey(number))
                {
                    streamNumber = compressedObjects[number];
                    CollectObject(GetXrefObject(streamNumber, 0));
                    return;
                }
                writeOrder.Add(reference);
                int next = GetObjectNumberCounter();
                SetObjectNumberCounter(next + 1);
                newObjectNumbers[reference.__n36ed031f86baed71a7a0b0b7()] = next;
            }
        }
    }

    /// <summary>
    /// Gives the members of an object stream consecutive numbers from the counter, in member-list
    /// order. Objects that are not object streams are left alone.
    /// </summary>
    private void RenumberStreamMembers(int streamNumber)
    {
        if (!objectStreamMembers.ContainsKey(streamNumber))
        {
            return;
        }
        foreach (int member in objectStreamMembers[streamNumber])
        {
            int next = GetObjectNumberCounter();
            SetObjectNumberCounter(next + 1);
            newObjectNumbers[member] = next;
        }
    }

    private void WriteHeader()
    {
        // The invariant culture keeps the version's decimal separator the same in every locale.
        WriteText(string.Format(StringDecoder2.GetString(1581115046), pdfVersion.ToString(StringDecoder2.GetString(1581157889), CultureInfo.InvariantCulture)));
    }

    private Task WriteHeaderAsync()
    {
        string format = StringDecoder2.GetString(1581115046);
        return WriteTextAsync(string.Format(format, pdfVersion.ToString(StringDecoder2.GetString(1581157889), CultureInfo.InvariantCulture)));
    }

    /// <summary>
    /// Records a kind-1 location at the current write position. Number 0 asks for a fresh number
    /// from the counter. Under a buffered writer the offset is relative to that buffer.
    /// </summary>
    private void BeginObject(int objectNumber)
    {
        if (objectNumber == 0)
        {
            int next = GetObjectNumberCounter();
            SetObjectNumberCounter(next + 1);
            objectNumber = next;
        }
        objectLocations[objectNumber] = new ObjectLocation(1, GetPosition(), 0);
    }

    /// <summary>
    /// The stored length includes the newline written here, so SumLengths sees each object's full
    /// span.
    /// </summary>
    private void EndObject(int objectNumber)
    {
        WriteNewLine();
        objectLengths[objectNumber] = GetPosition() - objectLocations[objectNumber].GetOffset();
    }

    private void WriteText(string text)
    {
        writer.__nc8fb41e595cffe61f801d7f9(text);
    }

    private Task WriteTextAsync(string text)
    {
        return writer.__nb2e7c026304b0c71e7da7800(text);
    }

    private Task WriteNumberAsync(long value)
    {
        return writer.__nb2e7c026304b0c71e7da7800(value.ToString());
    }

    private Task WriteBytesAsync(byte[] data)
    {
        return writer.__nb2e7c026304b0c71e7da7800(data, 0, data.Length);
    }

    /// <summary>
    /// Rewinds the source and copies it in 32 KiB chunks, so the buffer is copied from its first
    /// byte whatever its current position.
    /// </summary>
    private async Task CopyStreamAsync(MemoryStream source)
    {
        source.Seek(0L, SeekOrigin.Begin);
        byte[] buffer = new byte[32768];
        int read;
        while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
        {
            await writer.__nb2e7c026304b0c71e7da7800(buffer, 0, read).ConfigureAwait(false);
        }
    }

    private void WriteNumber(long value)
    {
        writer.__nc8fb41e595cffe61f801d7f9(value.ToString());
    }

    /// <summary>
    /// Synchronous counterpart of CopyStreamAsync: it rewinds and copies in 32 KiB chunks until a
    /// read returns nothing.
    /// </summary>
    private void CopyStream(MemoryStream source)
    {
        source.Seek(0L, SeekOrigin.Begin);
        byte[] buffer = new byte[32768];
        while (true)
        {
            int read = source.Read(buffer, 0, buffer.Length);
            if (read <= 0)
            {
                return;
            }
            writer.__nc8fb41e595cffe61f801d7f9(buffer, 0, read);
        }
    }

    private void WriteBytes(byte[] data)
    {
        writer.__nc8fb41e595cffe61f801d7f9(data, 0, data.Length);
    }

    /// <summary>
    /// Position of the current writer, which is a buffer position while BeginBufferedWrite is in
    /// effect.
    /// </summary>
    private long GetPosition()
    {
        return writer.Position();
    }

    /// <summary>
    /// Writes the padding text count times. Callers pass the number of bytes still missing from a
    /// fixed-size area, and a count of zero or less writes nothing.
    /// </summary>
    private void WritePadding(long count)
    {
        for (int index = 0; index < count; index++)
        {
            WriteText(StringDecoder2.GetString(1580706615));
        }
    }

    private void WriteNewLine()
    {
        writer.__nc8fb41e595cffe61f801d7f9(newLineByte);
    }

    /// <summary>
    /// Room left after a pass-1 cross-reference stream for the pass-2 version to fit in: 26 bytes
    /// plus 5 for each started 16384-byte block. For example, 1000 bytes give 31 and 20000 bytes
    /// give 36.
    /// </summary>
    private long EstimateXrefPadding(long length)
    {
        long baseSize = 26L;
        long perBlock = 5L;
        return baseSize + perBlock * ((length + 16383L) / 16384L);
    }

    /// <summary>
    /// Writes one indirect object and records its location and length; only mode -1 writes
    /// anything. In pass 1 the object is serialized and its byte range kept. In pass 2 those bytes
    /// are copied from tempStream, so each object keeps the size that pass-1 offsets were measured
    /// with.
    /// </summary>
    private void WriteObject(IChannelState obj, int mode)
    {
        int number = obj.__n36ed031f86baed71a7a0b0b7();
        if (mode == -1)
        {
            BeginObject(number);
            if (writtenExtents.ContainsKey(number))
            {
                ObjectExtent extent = writtenExtents[number];
                byte[] data = new byte[extent.GetEnd() - extent.GetStart()];
                tempStream.Seek(extent.GetStart(), SeekOrigin.Begin);
                tempStream.Read(data, 0, data.Length);
                WriteBytes(data);
            }
            else
            {
                ObjectExtent extent = new ObjectExtent();
                extent.SetStart(GetPosition());
                // When this object is an object stream, its members get kind-2 locations: the
                // stream's output number and their position in stream.GetIndices(). For example,
                // members listed in the order 40, 41 inside stream 12 get (12, 0) and (12, 1).
                IIndexedCollection2 stream = xref.GetItem(number);
                if (stream != null)
                {
                    int index;
                    foreach (int streamNumber in objectStreamMembers.Keys)
                    {
                        index = 0;
                        if (newObjectNumbers[streamNumber] == number)
                        {
                            stream.__nb84dc9d1f2e2bb0dbef54337();
                            foreach (int member in stream.GetIndices())
                            {
                                objectLocations[member] = new ObjectLocation(2, (long)number, index);
                                index++;
                            }
                            break;
                        }
                    }
                }
                ObjectSerializer2.GetDefaultSerializer().Write(writer, obj);
                extent.SetEnd(GetPosition());
                writtenExtents[number] = extent;
            }
            EndObject(number);
        }
    }

    /// <summary>
    /// Async counterpart of WriteObject with the same two cases: the pass-1 serialization records
    /// the byte range, and the pass-2 copy reads it back from tempStream.
    /// </summary>
    private async Task WriteObjectAsync(IChannelState obj, int mode)
    {
        int number = obj.__n36ed031f86baed71a7a0b0b7();
        if (mode != -1)
        {
            return;
        }
        BeginObject(number);
        if (writtenExtents.ContainsKey(number))
        {
            ObjectExtent extent = writtenExtents[number];
            byte[] data = new byte[extent.GetEnd() - extent.GetStart()];
            tempStream.Seek(extent.GetStart(), SeekOrigin.Begin);
            await tempStream.ReadAsync(data, 0, data.Length).ConfigureAwait(false);
            await WriteBytesAsync(data).ConfigureAwait(false);
        }
        else
        {
            ObjectExtent extent = new ObjectExtent();
            extent.SetStart(GetPosition());
            IIndexedCollection2 stream = xref.GetItem(number);
            if (stream != null)
            {
                int index;
                foreach (int streamNumber in objectStreamMembers.Keys)
                {
                    index = 0;
                    if (newObjectNumbers[streamNumber] == number)
                    {
                        stream.__nb84dc9d1f2e2bb0dbef54337();
                        foreach (int member in stream.GetIndices())
                        {
                            objectLocations[member] = new ObjectLocation(2, (long)number, index);
                            index++;
                        }
                        break;
                    }
                }
            }
            await ObjectSerializer2.GetDefaultSerializer().__n9ceedfcc5d14e82c3e53f786(writer, obj).ConfigureAwait(false);
            extent.SetEnd(GetPosition());
            writtenExtents[number] = extent;
        }
        EndObject(number);
    }

    /// <summary>
    /// Number of bytes needed to hold value: 0 gives 0, 255 gives 1, 256 gives 2, and 33554432
    /// gives 4.
    /// </summary>
    private static int ByteWidth(long value)
    {
        int width = 0;
        for (; value != 0L; value >>= 8)
        {
            width++;
        }
        return width;
    }

    /// <summary>
    /// Writes the low width bytes of value, most significant first. For example, 0x1234 with width
    /// 3 gives 00 12 34. A width of zero writes nothing.
    /// </summary>
    private void WriteBigEndian(long value, int width)
    {
        Span<byte> buffer = stackalloc byte[64];
        int index = 0;
        while (index < width)
        {
            buffer[width - index - 1] = (byte)value;
            value >>= 8;
            index++;
        }
        for (int position = 0; position < width; position++)
        {
            writer.__nc8fb41e595cffe61f801d7f9(buffer[position]);
        }
    }

    /// <summary>
    /// Writes a trailer value. Before RenumberObjects, any object it references is numbered first.
    /// An indirect reference is padded to 15 bytes from its start, so its size stays the same in
    /// pass 2 when the number has changed.
    /// </summary>
    private void WriteValue(IStreamObject value)
    {
        if (!renumbered)
        {
            CollectObject(value);
        }
        if (value.GetWav() != null)
        {
            int number = value.GetWav().__n36ed031f86baed71a7a0b0b7();
            long start = GetPosition();
            WriteNumber(number);
            WriteText(StringDecoder2.GetString(1581114489));
            long fill = start + 15L - GetPosition();
            WritePadding(fill);
            return;
        }
        PdfObjectFactory.CreateDefaultFontSet().Write(writer, value);
    }

    /// <summary>
    /// Async counterpart of WriteValue with the same numbering rule and the same 15-byte reference
    /// field.
    /// </summary>
    private async Task WriteValueAsync(IStreamObject value)
    {
        if (!renumbered)
        {
            CollectObject(value);
        }
        if (value.GetWav() != null)
        {
            int number = value.GetWav().__n36ed031f86baed71a7a0b0b7();
            long start = GetPosition();
            WriteNumber((long)number);
            WriteText(StringDecoder2.GetString(1581114489));
            long fill = start + 15L - GetPosition();
            WritePadding(fill);
            return;
        }
        await PdfObjectFactory.CreateDefaultFontSet().__n9ceedfcc5d14e82c3e53f786(writer, value).ConfigureAwait(false);
    }

    /// <summary>
    /// Ordinal string equality over the array; a null value matches only a null item.
    /// </summary>
    private bool Contains(string[] values, string value)
    {
        foreach (string item in values)
        {
            if (item == value)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Writes a trailer in one of two forms. The main form holds only the size and the encryption
    /// key and IV. The first-page form also copies every trailer key outside excludedTrailerKeys;
    /// for the size key it writes size and, in FirstPage mode, previousOffset padded to 11 bytes,
    /// so pass 1's 0 and pass 2's real offset take the same space. omitStartXref drops the leading
    /// text, which the cross-reference stream path uses.
    /// </summary>
    private void WriteTrailer(XrefMode mode, long size, long previousOffset, bool omitStartXref)
    {
        if (!omitStartXref)
        {
            WriteText(StringDecoder2.GetString(1581114424));
        }
        WriteText(StringDecoder2.GetString(1580706464));
        if (mode == XrefMode.Main)
        {
            WriteText(string.Format(StringDecoder2.GetString(1581114571), size, ToHexString(GetEncryptionKey()), ToHexString(GetEncryptionIv())));
        }
        else
        {
            WriteText(string.Format(StringDecoder2.GetString(1581114593), ToHexString(GetEncryptionKey()), ToHexString(GetEncryptionIv())));
            // A size entry is added when the trailer lacks one, so the loop always reaches the
            // branch that writes size.
            if (!trailer.ContainsKey(StringDecoder2.GetString(1580722842)))
            {
                trailer.AddChild(StringDecoder2.GetString(1580722842), (IStreamObject)new NumericValue4(0d));
            }
            foreach (string key in trailer.Keys())
            {
                if (!Contains(excludedTrailerKeys, key))
                {
                    WriteText(string.Format(StringDecoder2.GetString(1581114501), key));
                    if (key == StringDecoder2.GetString(1580722842))
                    {
                        WriteNumber(size);
                        if (mode == XrefMode.FirstPage)
                        {
                            WriteText(StringDecoder2.GetString(1581114522));
                            long start = GetPosition();
                            WriteNumber(previousOffset);
                            long fill = start + 11L - GetPosition();
                            WritePadding(fill);
                        }
                    }
                    else
                    {
                        WriteValue(trailer.GetChild(key));
                    }
                    WriteText(StringDecoder2.GetString(1580706464));
                }
            }
        }
        WriteText(StringDecoder2.GetString(1581114536));
    }

    /// <summary>
    /// Async counterpart of WriteTrailer that writes the same entries with the same 11-byte padding
    /// for previousOffset.
    /// </summary>
    private async Task WriteTrailerAsync(XrefMode mode, long size, long previousOffset, bool omitStartXref)
    {
        if (!omitStartXref)
        {
            await WriteTextAsync(StringDecoder2.GetString(1581114424)).ConfigureAwait(false);
        }
        WriteText(StringDecoder2.GetString(1580706464));
        if (mode == XrefMode.Main)
        {
            await WriteTextAsync(string.Format(StringDecoder2.GetString(1581114571), size, ToHexString(GetEncryptionKey()), ToHexString(GetEncryptionIv()))).ConfigureAwait(false);
        }
        else
        {
            await WriteTextAsync(string.Format(StringDecoder2.GetString(1581114593), ToHexString(GetEncryptionKey()), ToHexString(GetEncryptionIv()))).ConfigureAwait(false);
            if (!trailer.ContainsKey(StringDecoder2.GetString(1580722842)))
            {
                trailer.AddChild(StringDecoder2.GetString(1580722842), (IStreamObject)new NumericValue4(0d));
            }
            foreach (string key in trailer.Keys())
            {
                if (Contains(excludedTrailerKeys, key))
                {
                    continue;
                }
                WriteText(string.Format(StringDecoder2.GetString(1581114501), key));
                if (key == StringDecoder2.GetString(1580722842))
                {
                    WriteNumber(size);
                    if (mode == XrefMode.FirstPage)
                    {
                        WriteText(StringDecoder2.GetString(1581114522));
                        long start = GetPosition();
                        WriteNumber(previousOffset);
                        long fill = start + 11L - GetPosition();
                        WritePadding(fill);
                    }
                }
                else
                {
                    await WriteValueAsync(trailer.GetChild(key)).ConfigureAwait(false);
                }
                WriteText(StringDecoder2.GetString(1580706464));
            }
        }
        WriteText(StringDecoder2.GetString(1581114536));
    }

    /// <summary>
    /// Builds the hint stream object into target: the tables are written into their own buffer,
    /// compressed with the FlateDecode codec, and wrapped in a stream object numbered objectNumber.
    /// Its dictionary carries the shared table's position and, if present, the destination table's
    /// position, both counted within the uncompressed tables. BeginObject records a location
    /// relative to target, so the caller has to restore the real location afterwards.
    /// </summary>
    private void WriteHintStream(int objectNumber, MemoryStream target)
    {
        MemoryStream tables = new MemoryStream();
        BeginBufferedWrite(tables);
        long sharedTableOffset = 0L;
        long trailerTableOffset = 0L;
        WriteHintTables(tables, ref sharedTableOffset, ref trailerTableOffset);
        BeginBufferedWrite(target);
        BeginObject(objectNumber);
        WriteText(objectNumber.ToString());
        WriteText(StringDecoder2.GetString(1581113679));
        byte[] data = ObjectFactory8.Create(ObjectKind3.FlateDecode).__n05e90b80aeaa85553735c909(tables.ToArray());
        long length = data.Length;
        WriteText(StringDecoder2.GetString(1581113693));
        WriteNumber(sharedTableOffset);
        if (trailerTableOffset != 0L)
        {
            WriteText(StringDecoder2.GetString(1581113724));
            WriteNumber(trailerTableOffset);
        }
        WriteText(StringDecoder2.GetString(1581113718));
        WriteText(length.ToString());
        WriteText(StringDecoder2.GetString(1581113607));
        WriteBytes(data);
        WriteText(StringDecoder2.GetString(1580232283));
        EndObject(objectNumber);
        WriteText(StringDecoder2.GetString(1581114547));
        WriteText(StringDecoder2.GetString(1580706464));
    }

    /// <summary>
    /// Short form for the main section: no previous offset, offsets always written, and no
    /// hint-stream shift.
    /// </summary>
    private long WriteXrefTable(XrefMode mode, int first, int last, int size)
    {
        return WriteXrefTable(mode, first, last, (long)size, 0L, false, 0, 0L, 0);
    }

    private Task<long> WriteXrefTableAsync(XrefMode mode, int first, int last, int size)
    {
        return WriteXrefTableAsync(mode, first, last, (long)size, 0L, false, 0, 0L, 0);
    }

    /// <summary>
    /// Writes the section header with first number and entry count, then the entries, then the
    /// trailer. It returns the position right after the header text; WriteLinearized keeps it as
    /// the main section's offset.
    /// </summary>
    private long WriteXrefTable(XrefMode mode, int first, int last, long size, long previousOffset, bool omitOffsets, int hintStreamNumber, long hintOffset, int hintLength)
    {
        StringBuilder builder = new StringBuilder(StringDecoder2.GetString(1581150598));
        builder.Append(first);
        builder.Append(' ');
        builder.Append(last - first + 1);
        WriteText(builder.ToString());
        long position = GetPosition();
        string entries = BuildXrefEntries(builder, first, last, omitOffsets, hintStreamNumber, hintOffset, hintLength);
        WriteText(entries);
        WriteTrailer(mode, size, previousOffset, false);
        return position;
    }

    private async Task<long> WriteXrefTableAsync(XrefMode mode, int first, int last, long size, long previousOffset, bool omitOffsets, int hintStreamNumber, long hintOffset, int hintLength)
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(StringDecoder2.GetString(1581150598));
        builder.Append(first);
        builder.Append(' ');
        builder.Append(last - first + 1);
        await WriteTextAsync(builder.ToString()).ConfigureAwait(false);
        long position = GetPosition();
        string entries = BuildXrefEntries(builder, first, last, omitOffsets, hintStreamNumber, hintOffset, hintLength);
        await WriteTextAsync(entries).ConfigureAwait(false);
        await WriteTrailerAsync(mode, size, previousOffset, false).ConfigureAwait(false);
        return position;
    }

    /// <summary>
    /// Builds the entry text for object numbers first to last. Object 0 gets a fixed entry, and
    /// every other entry has the same fixed-width offset field, so omitting offsets in pass 1 does
    /// not change the section's size. Offsets at or past hintOffset, except the hint stream's own,
    /// grow by hintLength; for example, with the hint stream at 5000 and 300 bytes long, an object
    /// measured at 5200 is listed at 5500.
    /// </summary>
    private string BuildXrefEntries(StringBuilder builder, int first, int last, bool omitOffsets, int hintStreamNumber, long hintOffset, int hintLength)
    {
        builder.Clear();
        builder.Append('\n');
        for (int number = first; number <= last; number++)
        {
            if (number == 0)
            {
                builder.Append(StringDecoder2.GetString(1581113622));
            }
            else
            {
                long offset = 0L;
                if (!omitOffsets)
                {
                    ObjectLocation location = objectLocations[number];
                    if (location != null)
                    {
                        offset = location.GetOffset();
                        if (hintStreamNumber != 0 && number != hintStreamNumber && offset >= hintOffset)
                        {
                            offset += hintLength;
                        }
                    }
                }
                builder.Append(offset.ToString(StringDecoder2.GetString(1580229877)));
                builder.Append(StringDecoder2.GetString(1581113659));
            }
        }
        return builder.ToString();
    }

    /// <summary>
    /// Writes a cross-reference stream for numbers first to last. It returns one less than the
    /// position where the stream object starts. The offset column must hold both byte offsets and
    /// stream numbers, so its width covers the larger of maxOffset plus the hint shift and
    /// maxObjectNumber.
    /// </summary>
    private long WriteXrefStream(int objectNumber, long maxObjectNumber, long maxOffset, XrefMode mode, int first, int last, long size, long previousOffset, long hintStreamNumber, long hintOffset, long hintLength, bool uncompressed)
    {
        long result = GetPosition() - 1L;
        int offsetWidth = Math.Max(ByteWidth(maxOffset + hintLength), ByteWidth(maxObjectNumber));
        // The index field is sized from the largest member index of any object stream, and is at
        // least one byte wide.
        int indexWidth = Math.Max(ByteWidth(1L), ByteWidth(maxStreamMembers));
        objectLocations[objectNumber] = new ObjectLocation(1, GetPosition(), 0);
        // The rows are built in a separate buffer so their byte length is known before the
        // dictionary is written. RestoreWriter has to run before anything else goes to the file.
        MemoryStream entries = new MemoryStream();
        BeginBufferedWrite(entries);
        WriteXrefStreamEntries(first, last, hintStreamNumber, hintOffset, hintLength, offsetWidth, indexWidth);
        RestoreWriter();
        byte[] data;
        WriteText(BuildXrefStreamHeader(uncompressed, entries, objectNumber, first, last, size, offsetWidth, indexWidth, out data));
        WriteTrailer(mode, size, previousOffset, true);
        WriteText(StringDecoder2.GetString(1581114530));
        WriteBytes(data);
        WriteText(StringDecoder2.GetString(1580232283));
        EndObject(objectNumber);
        WriteText(StringDecoder2.GetString(1581114547));
        return result;
    }

    /// <summary>
    /// Writes one row per number: a one-byte type, then an offset-or-stream field, then an index
    /// field. For example, with widths 3 and 1, an object at byte 1000 gives 01 00 03 E8 00. A
    /// number with no recorded location gets an all-zero type-0 row.
    /// </summary>
    private void WriteXrefStreamEntries(int first, int last, long hintStreamNumber, long hintOffset, long hintLength, int offsetWidth, int indexWidth)
    {
        for (int number = first; number <= last; number++)
        {
            ObjectLocation location = null;
            if (objectLocations.ContainsKey(number))
            {
                location = objectLocations[number];
            }
            else
            {
                location = new ObjectLocation();
            }
            int kind = location.GetKind();
            switch (kind)
            {
                case 0:
                    WriteBigEndian(0L, 1);
                    WriteBigEndian(0L, offsetWidth);
                    WriteBigEndian(0L, indexWidth);
                    break;
                case 1:
                    long offset = location.GetOffset();
                    if (hintStreamNumber != 0L && number != hintStreamNumber && offset >= hintOffset)
                    {
                        offset += hintLength;
                    }
                    WriteBigEndian(1L, 1);
                    WriteBigEndian(offset, offsetWidth);
                    WriteBigEndian(0L, indexWidth);
                    break;
                case 2:
                    WriteBigEndian(2L, 1);
                    WriteBigEndian(location.GetStreamObjectNumber(), offsetWidth);
                    WriteBigEndian(location.GetStreamIndex(), indexWidth);
                    break;
            }
        }
    }

    /// <summary>
    /// Async counterpart of WriteXrefStream: same widths, the same buffered rows and the same
    /// returned position.
    /// </summary>
    private async Task<long> WriteXrefStreamAsync(int objectNumber, long maxObjectNumber, long maxOffset, XrefMode mode, int first, int last, long size, long previousOffset, long hintStreamNumber, long hintOffset, long hintLength, bool uncompressed)
    {
        long result = GetPosition() - 1L;
        int offsetWidth = Math.Max(ByteWidth(maxOffset + hintLength), ByteWidth(maxObjectNumber));
        int indexWidth = Math.Max(ByteWidth(1L), ByteWidth(maxStreamMembers));
        objectLocations[objectNumber] = new ObjectLocation(1, GetPosition(), 0);
        MemoryStream entries = new MemoryStream();
        BeginBufferedWrite(entries);
        WriteXrefStreamEntries(first, last, hintStreamNumber, hintOffset, hintLength, offsetWidth, indexWidth);
        RestoreWriter();
        string header = BuildXrefStreamHeader(uncompressed, entries, objectNumber, first, last, size, offsetWidth, indexWidth, out byte[] data);
        await WriteTextAsync(header).ConfigureAwait(false);
        await WriteTrailerAsync(mode, size, previousOffset, true).ConfigureAwait(false);
        await WriteTextAsync(StringDecoder2.GetString(1581114530)).ConfigureAwait(false);
        await WriteBytesAsync(data).ConfigureAwait(false);
        await WriteTextAsync(StringDecoder2.GetString(1580232283)).ConfigureAwait(false);
        EndObject(objectNumber);
        await WriteTextAsync(StringDecoder2.GetString(1581114547)).ConfigureAwait(false);
        return result;
    }

    /// <summary>
    /// Compresses the rows unless uncompressed is set, then starts the object and builds its
    /// dictionary text: filter (only when compressed), length, the three column widths, and an
    /// index range. The range is written only when the rows do not cover 0 to size - 1; for
    /// example, rows 7 to 14 with size 15 give first 7 and count 8.
    /// </summary>
    private string BuildXrefStreamHeader(bool uncompressed, MemoryStream entries, int objectNumber, int first, int last, long size, int offsetWidth, int indexWidth, out byte[] data)
    {
        bool compressed = false;
        ByteCodec2 codec;
        if (!uncompressed)
        {
            codec = ObjectFactory8.Create(ObjectKind3.FlateDecode);
            data = codec.__n05e90b80aeaa85553735c909(entries.ToArray());
            compressed = true;
        }
        else
        {
            data = entries.ToArray();
        }
        entries.Dispose();
        BeginObject(objectNumber);
        StringBuilder builder = new StringBuilder(objectNumber.ToString());
        builder.Append(StringDecoder2.GetString(1581113679));
        builder.Append(StringDecoder2.GetString(1580250660));
        builder.Append(StringDecoder2.GetString(1581113802));
        if (compressed)
        {
            builder.Append(StringDecoder2.GetString(1581113815));
        }
        builder.Append(StringDecoder2.GetString(1581113851) + data.Length.ToString());
        builder.Append(StringDecoder2.GetString(1581113739) + offsetWidth.ToString() + StringDecoder2.GetString(1580706615) + indexWidth.ToString() + StringDecoder2.GetString(1580293818));
        if (first != 0 || last != size - 1L)
        {
            builder.Append(StringDecoder2.GetString(1581113752) + first.ToString() + StringDecoder2.GetString(1580706615) + (last - first + 1).ToString() + StringDecoder2.GetString(1580293818));
        }
        return builder.ToString();
    }

    /// <summary>
    /// Runs both passes over the layout that PrepareLayout fixed. Values measured in pass 1
    /// (first-page end, main section start, hint stream position and length, file length) are
    /// carried as locals into pass 2, where the linearization dictionary and the first-page
    /// cross-reference section use them.
    /// </summary>
    private void WriteLinearized(IByteWriter output, bool hasXmpMetadata)
    {
        int pass, hintStreamNumber, hintLength;
        long fileLength;
        MemoryStream hintStream;
        long sectionStart, mainSectionStart;
        int index;
        long mainXrefOffset, firstPageEnd, hintOffset;
        string tempPath = null;
        int linearizationNumber, mainLastObject, firstPageLastObject;
        long mainXrefEnd, firstXrefEnd, xrefEnd;
        bool useXrefStreams;
        int mainSize, firstPageFirstObject, firstPageSize, lastFirstPageObject;
        long fill, startXrefOffset;
        int lastCatalogNumber, lastFirstPageNumber;
        long mainXrefStart, mainXrefPosition, paddingLength, hintStreamOffset;
        int mainXrefStreamNumber, firstPageXrefStreamNumber, lastCatalogObject;
        PrepareLayout(hasXmpMetadata, out linearizationNumber, out hintStreamNumber, out useXrefStreams, out mainXrefStreamNumber, out mainLastObject, out mainSize, out firstPageFirstObject, out firstPageXrefStreamNumber, out firstPageLastObject, out firstPageSize, out lastCatalogObject, out lastFirstPageObject);
        mainXrefOffset = 0L;
        fileLength = 0L;
        mainSectionStart = 0L;
        mainXrefEnd = 0L;
        firstXrefEnd = 0L;
        firstPageEnd = 0L;
        hintLength = 0;
        hintStream = new MemoryStream();
        try
        {
        for (pass = 1; pass <= 2; pass++)
        {
            // Pass 1 opens the temporary stream and pass 2 the real output; both set writer and
            // mainWriter.
            OpenPass(pass, output, ref tempPath);
            WriteHeader();
            WriteDocument(mainWriter);
            sectionStart = GetPosition();
            BeginObject(linearizationNumber);
            WriteText(BuildLinearizationDictionary(pass, linearizationNumber, fileLength, hintLength, hintStreamNumber, (int)firstPageEnd, mainXrefOffset));
            EndObject(linearizationNumber);
            // The linearization dictionary area is padded to 150 bytes from its start. Pass 1's
            // short dictionary and pass 2's full one therefore occupy the same space.
            fill = sectionStart + 150L - GetPosition();
            WritePadding(fill);
            WriteText(StringDecoder2.GetString(1580706464));
            // The closing startxref value is the position of the first-page cross-reference
            // section written next.
            startXrefOffset = GetPosition();
            hintOffset = 0L;
            if (pass == 2)
            {
                // Pass 2 uses the hint stream position recorded in pass 1; offsets at or past it
                // are shifted by the hint length.
                hintOffset = objectLocations[hintStreamNumber].GetOffset();
            }
            if (useXrefStreams)
            {
                if (pass == 1)
                {
                    // With this value as maxOffset, ByteWidth gives 4, so pass 1 sizes the
                    // first-page offset column at four bytes.
                    firstPageEnd = 33554432L;
                }
                sectionStart = GetPosition();
                // previousOffset is the main section's pass-1 position plus the hint length; in
                // pass 1 both are still 0. Pass 1 writes the rows uncompressed and pass 2
                // compresses them.
                WriteXrefStream(firstPageXrefStreamNumber, firstPageLastObject, firstPageEnd, XrefMode.FirstPage, firstPageFirstObject, firstPageLastObject, firstPageSize, hintLength + mainSectionStart, hintStreamNumber, hintOffset, hintLength, pass == 1);
                xrefEnd = GetPosition();
                if (pass == 1)
                {
                    // Pass 1 leaves room after the stream and records where the section ends. Pass
                    // 2 pads up to that same end, so later pass-1 offsets still hold as long as
                    // the compressed stream is no longer than that room.
                    WritePadding(EstimateXrefPadding(xrefEnd - sectionStart));
                    firstXrefEnd = GetPosition();
                }
                else
                {
                    WritePadding(firstXrefEnd - xrefEnd);
                }
                WriteText(StringDecoder2.GetString(1580706464));
            }
            else
            {
                // With classic tables, pass 1 writes zero offsets; the fixed-width entries keep
                // the section's size unchanged for pass 2.
                WriteXrefTable(XrefMode.FirstPage, firstPageFirstObject, firstPageLastObject, (long)firstPageSize, hintLength + mainSectionStart, pass == 1, hintStreamNumber, hintOffset, hintLength);
                WriteText(StringDecoder2.GetString(1581114482));
            }
            if (pass == 1)
            {
                // Renumbering happens once, in pass 1, after the first-page section; from here on
                // objects carry their output numbers.
                RenumberObjects();
            }
            // The last catalog object and the last first-page object are looked up by output
            // number; the hint stream goes right after the former.
            lastCatalogNumber = newObjectNumbers[lastCatalogObject];
            lastFirstPageNumber = newObjectNumbers[lastFirstPageObject];
            foreach (IChannelState obj in writeOrder)
            {
                WriteObject(obj, -1);
                int number = obj.__n36ed031f86baed71a7a0b0b7();
                if (number == lastCatalogNumber)
                {
                    if (pass == 1)
                    {
                        // Pass 1 only records where the hint stream will go; pass 2 copies the
                        // bytes built at the end of pass 1 into that place.
                        objectLocations[hintStreamNumber] = new ObjectLocation(1, GetPosition(), 0);
                    }
                    else
                    {
                        CopyStream(hintStream);
                        hintStream.Dispose();
                    }
                }
                if (number == lastFirstPageNumber)
                {
                    // The end of the last first-page object is reported in the linearization
                    // dictionary and sizes the next pass's offset column.
                    firstPageEnd = GetPosition();
                }
            }
            if (padding != null)
            {
                WriteBytes(padding);
            }
            // Position of the main cross-reference section in this pass. Pass 2's first-page
            // trailer uses the pass-1 value.
            mainSectionStart = GetPosition();
            if (useXrefStreams)
            {
                sectionStart = GetPosition();
                mainXrefOffset = WriteXrefStream(mainXrefStreamNumber, mainLastObject, mainSectionStart, XrefMode.Main, 0, mainLastObject, mainSize, 0L, 0L, 0L, 0L, pass == 1);
                mainXrefStart = GetPosition();
                if (pass == 1)
                {
                    WritePadding(EstimateXrefPadding(mainXrefStart - sectionStart));
                    WriteText(StringDecoder2.GetString(1580706464));
                    mainXrefEnd = GetPosition();
                }
                else
                {
                    mainXrefPosition = GetPosition();
                    // Pads to the pass-1 end plus the hint length, minus one byte for the newline
                    // written next, so the section ends exactly hintLength bytes later than in
                    // pass 1.
                    WritePadding(mainXrefEnd + hintLength - 1L - mainXrefPosition);
                    WriteText(StringDecoder2.GetString(1580706464));
                }
            }
            else
            {
                mainXrefOffset = WriteXrefTable(XrefMode.Main, 0, mainLastObject, mainSize);
            }
            WriteText(StringDecoder2.GetString(1581150618));
            WriteNumber(startXrefOffset);
            WriteText(StringDecoder2.GetString(1581150628));
            if (pass == 1)
            {
                fileLength = GetPosition();
                // A pass-1 file shorter than 4096 bytes is extended with zero bytes, e.g. 3000
                // bytes get 1096. Pass 2 writes the same bytes before its main section.
                if (fileLength < 4096L)
                {
                    paddingLength = 4096L - fileLength;
                    padding = new byte[paddingLength];
                    for (index = 0; index < padding.Length; index++)
                    {
                        padding[index] = 0;
                    }
                    WriteBytes(padding);
                    fileLength = GetPosition();
                }
                // WriteHintStream's own BeginObject overwrites the hint stream's location with a
                // position inside the buffer, so the pass-1 offset is saved here and restored
                // afterwards.
                hintStreamOffset = objectLocations[hintStreamNumber].GetOffset();
                BeginBufferedWrite(hintStream);
                WriteHintStream(hintStreamNumber, hintStream);
                RestoreWriter();
                hintLength = (int)hintStream.Length;
                objectLocations[hintStreamNumber] = new ObjectLocation(1, hintStreamOffset, 0);
            }
        }
        }
        finally
        {
            // The temporary file exists only when a temporary directory was configured. It is
            // closed and deleted after both passes. Both the synchronous and the async path do
            // this cleanup in a finally block.
            if (tempPath != null)
            {
                tempStream.Close();
                File.Delete(tempPath);
            }
        }
    }

    /// <summary>
    /// In pass 1 only an empty dictionary is written. In pass 2 it holds the file length, the hint
    /// stream's offset and length, the first page's object number, the first-page end, the page
    /// count and the main section's offset. The first-page end arrives in firstPageLastObject.
    /// Every position measured in pass 1 after the hint stream is increased by hintLength, while
    /// the hint stream's own offset stays as recorded.
    /// </summary>
    private string BuildLinearizationDictionary(int pass, int objectNumber, long fileLength, int hintLength, int hintStreamNumber, int firstPageLastObject, long mainXrefOffset)
    {
        StringBuilder builder = new StringBuilder(objectNumber.ToString());
        builder.Append(StringDecoder2.GetString(1581113771));
        if (pass == 2)
        {
            List<INamedValueMap> pageList = GetPages();
            int firstPageNumber = pageList[0].__nc60cc3f67e48acf5ebd0111e().__n36ed031f86baed71a7a0b0b7();
            int pageCount = pageList.Count;
            builder.Append(StringDecoder2.GetString(1581113787));
            builder.Append((fileLength + hintLength).ToString());
            builder.Append(StringDecoder2.GetString(1581113410));
            builder.Append(objectLocations[hintStreamNumber].GetOffset());
            builder.Append(' ');
            builder.Append(hintLength);
            builder.Append(StringDecoder2.GetString(1581113425));
            builder.Append(firstPageNumber);
            builder.Append(StringDecoder2.GetString(1581113444));
            builder.Append(firstPageLastObject + hintLength);
            builder.Append(StringDecoder2.GetString(1581113465));
            builder.Append(pageCount);
            builder.Append(StringDecoder2.GetString(1581113458));
            builder.Append(mainXrefOffset + hintLength);
        }
        builder.Append(StringDecoder2.GetString(1581114536));
        builder.Append(StringDecoder2.GetString(1581114547));
        builder.Append('\n');
        return builder.ToString();
    }

    /// <summary>
    /// Builds the usage graph and sections, then reserves number ranges. The main sections come
    /// first, starting at 1, with the main cross-reference stream and object-stream members after
    /// them. Then come the linearization dictionary, the optional first-page cross-reference
    /// stream, the catalog objects, the hint stream and the first-page objects. For example, with 6
    /// main-section objects and no streams, the main section is 0 to 6, the linearization
    /// dictionary is 7, the 2 catalog objects are 8 and 9, the hint stream is 10, and 4 first-page
    /// objects get 11 to 14.
    /// </summary>
    private void PrepareLayout(bool hasXmpMetadata, out int linearizationNumber, out int hintStreamNumber, out bool useXrefStreams, out int mainXrefStreamNumber, out int mainLastObject, out int mainSize, out int firstPageFirstObject, out int firstPageXrefStreamNumber, out int firstPageLastObject, out int firstPageSize, out int lastCatalogObject, out int lastFirstPageObject)
    {
        int next;
        BuildOutlineGraph();
        AssignObjectNumbers();
        SetObjectNumberCounter(1 + pageObjects.Count + sharedObjects.Count + otherObjects.Count);
        mainXrefStreamNumber = 0;
        // Cross-reference streams are used only without XMP metadata and only when objects are
        // compressed or the version is above 1.4.
        useXrefStreams = !hasXmpMetadata && (compressedObjects.Count > 0 || pdfVersion > 1.4);
        if (useXrefStreams)
        {
            next = GetObjectNumberCounter();
            SetObjectNumberCounter(next + 1);
            mainXrefStreamNumber = next;
        }
        int p, q;
        List<IChannelState>[] mainSections = new List<IChannelState>[] { pageObjects, sharedObjects, otherObjects };
        for (p = 0; p < 3; p++)
        {
            foreach (IChannelState obj in mainSections[p])
            {
                RenumberStreamMembers(obj.__n36ed031f86baed71a7a0b0b7());
            }
        }
        mainLastObject = GetObjectNumberCounter() - 1;
        mainSize = GetObjectNumberCounter();
        firstPageFirstObject = GetObjectNumberCounter();
        next = GetObjectNumberCounter();
        SetObjectNumberCounter(next + 1);
        linearizationNumber = next;
        firstPageXrefStreamNumber = 0;
        if (useXrefStreams)
        {
            next = GetObjectNumberCounter();
            SetObjectNumberCounter(next + 1);
            firstPageXrefStreamNumber = next;
        }
        int catalogStart = GetObjectNumberCounter();
        SetObjectNumberCounter(GetObjectNumberCounter() + catalogObjects.Count);
        next = GetObjectNumberCounter();
        SetObjectNumberCounter(next + 1);
        hintStreamNumber = next;
        int firstPageStart = GetObjectNumberCounter();
        SetObjectNumberCounter(GetObjectNumberCounter() + firstPageObjects.Count);
        List<IChannelState>[] firstSections = new List<IChannelState>[] { catalogObjects, firstPageObjects };
        for (q = 0; q < 2; q++)
        {
            foreach (IChannelState obj in firstSections[q])
            {
                RenumberStreamMembers(obj.__n36ed031f86baed71a7a0b0b7());
            }
        }
        firstPageLastObject = GetObjectNumberCounter() - 1;
        firstPageSize = GetObjectNumberCounter();
        lastCatalogObject = catalogObjects[catalogObjects.Count - 1].__n36ed031f86baed71a7a0b0b7();
        lastFirstPageObject = firstPageObjects[firstPageObjects.Count - 1].__n36ed031f86baed71a7a0b0b7();
        // Reserved ranges are filled by moving the counter back to each range start before
        // numbering that section.
        SetObjectNumberCounter(catalogStart);
        CollectObjects(catalogObjects);
        SetObjectNumberCounter(firstPageStart);
        CollectObjects(firstPageObjects);
        SetObjectNumberCounter(1);
        CollectObjects(pageObjects);
        CollectObjects(sharedObjects);
        CollectObjects(otherObjects);
    }

    /// <summary>
    /// Async counterpart of WriteLinearized with the same two-pass layout. It checks cancellation
    /// at the start of each pass and writes the closing startxref block as one formatted string.
    /// </summary>
    private async Task WriteLinearizedAsync(IByteWriter output, bool hasXmpMetadata, CancellationToken cancellationToken)
    {
        string tempPath = null;
        PrepareLayout(hasXmpMetadata, out int linearizationNumber, out int hintStreamNumber, out bool useXrefStreams, out int mainXrefStreamNumber, out int mainLastObject, out int mainSize, out int firstPageFirstObject, out int firstPageXrefStreamNumber, out int firstPageLastObject, out int firstPageSize, out int lastCatalogObject, out int lastFirstPageObject);
        long mainXrefOffset = 0L;
        long fileLength = 0L;
        long mainSectionStart = 0L;
        long mainXrefEnd = 0L;
        long firstXrefEnd = 0L;
        long firstPageEnd = 0L;
        int hintLength = 0;
        MemoryStream hintStream = new MemoryStream();
        try
        {
            for (int pass = 1; pass <= 2; pass++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                OpenPass(pass, output, ref tempPath);
                await WriteHeaderAsync().ConfigureAwait(false);
                await WriteDocumentAsync(mainWriter).ConfigureAwait(false);
                long sectionStart = GetPosition();
                BeginObject(linearizationNumber);
                await WriteTextAsync(BuildLinearizationDictionary(pass, linearizationNumber, fileLength, hintLength, hintStreamNumber, (int)firstPageEnd, mainXrefOffset)).ConfigureAwait(false);
                EndObject(linearizationNumber);
                long fill = sectionStart + 150L - GetPosition();
                WritePadding(fill);
                WriteText(StringDecoder2.GetString(1580706464));
                long startXrefOffset = GetPosition();
                long hintOffset = 0L;
                if (pass == 2)
                {
                    hintOffset = objectLocations[hintStreamNumber].GetOffset();
                }
                if (useXrefStreams)
                {
                    if (pass == 1)
                    {
                        firstPageEnd = 33554432L;
                    }
                    sectionStart = GetPosition();
                    await WriteXrefStreamAsync(firstPageXrefStreamNumber, firstPageLastObject, firstPageEnd, XrefMode.FirstPage, firstPageFirstObject, firstPageLastObject, firstPageSize, hintLength + mainSectionStart, hintStreamNumber, hintOffset, hintLength, pass == 1).ConfigureAwait(false);
                    long xrefEnd = GetPosition();
                    if (pass == 1)
                    {
                        WritePadding(EstimateXrefPadding(xrefEnd - sectionStart));
                        firstXrefEnd = GetPosition();
                    }
                    else
                    {
                        WritePadding(firstXrefEnd - xrefEnd);
                    }
                    WriteText(StringDecoder2.GetString(1580706464));
                }
                else
                {
                    await WriteXrefTableAsync(XrefMode.FirstPage, firstPageFirstObject, firstPageLastObject, (long)firstPageSize, hintLength + mainSectionStart, pass == 1, hintStreamNumber, hintOffset, hintLength).ConfigureAwait(false);
                    await WriteTextAsync(StringDecoder2.GetString(1581114482)).ConfigureAwait(false);
                }
                if (pass == 1)
                {
                    RenumberObjects();
                }
                int lastCatalogNumber = newObjectNumbers[lastCatalogObject];
                int lastFirstPageNumber = newObjectNumbers[lastFirstPageObject];
                foreach (IChannelState obj in writeOrder)
                {
                    await WriteObjectAsync(obj, -1).ConfigureAwait(false);
                    int number = obj.__n36ed031f86baed71a7a0b0b7();
                    if (number == lastCatalogNumber)
                    {
                        if (pass == 1)
                        {
                            objectLocations[hintStreamNumber] = new ObjectLocation(1, GetPosition(), 0);
                        }
                        else
                        {
                            await CopyStreamAsync(hintStream).ConfigureAwait(false);
                            hintStream.Dispose();
                        }
                    }
                    if (number == lastFirstPageNumber)
                    {
                        firstPageEnd = GetPosition();
                    }
                }
                if (padding != null)
                {
                    await WriteBytesAsync(padding).ConfigureAwait(false);
                }
                mainSectionStart = GetPosition();
                if (useXrefStreams)
                {
                    sectionStart = GetPosition();
                    mainXrefOffset = await WriteXrefStreamAsync(mainXrefStreamNumber, mainLastObject, mainSectionStart, XrefMode.Main, 0, mainLastObject, mainSize, 0L, 0L, 0L, 0L, pass == 1).ConfigureAwait(false);
                    long mainXrefStart = GetPosition();
                    if (pass == 1)
                    {
                        WritePadding(EstimateXrefPadding(mainXrefStart - sectionStart));
                        WriteText(StringDecoder2.GetString(1580706464));
                        mainXrefEnd = GetPosition();
                    }
                    else
                    {
                        long mainXrefPosition = GetPosition();
                        WritePadding(mainXrefEnd + hintLength - 1L - mainXrefPosition);
                        WriteText(StringDecoder2.GetString(1580706464));
                    }
                }
                else
                {
                    mainXrefOffset = await WriteXrefTableAsync(XrefMode.Main, 0, mainLastObject, mainSize).ConfigureAwait(false);
                }
                await WriteTextAsync(string.Format(StringDecoder2.GetString(1581114388), startXrefOffset)).ConfigureAwait(false);
                if (pass == 1)
                {
                    fileLength = GetPosition();
                    if (fileLength < 4096L)
                    {
                        long paddingLength = 4096L - fileLength;
                        padding = new byte[paddingLength];
                        for (int index = 0; index < padding.Length; index++)
                        {
                            padding[index] = 0;
                        }
                        await WriteBytesAsync(padding).ConfigureAwait(false);
                        fileLength = GetPosition();
                    }
                    long hintStreamOffset = objectLocations[hintStreamNumber].GetOffset();
                    BeginBufferedWrite(hintStream);
                    WriteHintStream(hintStreamNumber, hintStream);
                    RestoreWriter();
                    hintLength = (int)hintStream.Length;
                    objectLocations[hintStreamNumber] = new ObjectLocation(1, hintStreamOffset, 0);
                }
            }
        }
        finally
        {
            if (tempPath != null)
            {
                tempStream.Close();
                File.Delete(tempPath);
            }
        }
    }

    /// <summary>
    /// Pass 1 writes to a temporary file named by a new GUID in TempPath when options supply one,
    /// and to a BufferedStream2 otherwise. tempStream stays open so pass 2 can read object bytes
    /// back.
    /// </summary>
    private void OpenPass(int pass, IByteWriter output, ref string tempPath)
    {
        if (pass == 1)
        {
            if (saveOptions != null && !string.IsNullOrEmpty(saveOptions.TempPath))
            {
                string directory = saveOptions.TempPath;
                Guid name = Guid.NewGuid();
                tempPath = Path.Combine(directory, name.ToString());
                tempStream = new FileStream(tempPath, FileMode.Create, FileAccess.ReadWrite);
            }
            else
            {
                tempStream = new BufferedStream2();
            }
            writer = mainWriter = PdfObjectFactory.CreateStreamReader(tempStream);
            writer.Context().__n285e937651cea578f6066d61(writerFlag);
            return;
        }
        // Pass 2 writes straight to the output, which Prepare rewound to byte 0.
        writer = mainWriter = output;
        writer.Context().__n285e937651cea578f6066d61(false);
    }

    /// <summary>
    /// Moves every written object and every remaining object-stream member to its output number in
    /// the xref, then points each stream's members at it again. Once this has run, WriteValue stops
    /// numbering new objects.
    /// </summary>
    private void RenumberObjects()
    {
        int a, b;
        List<int> writtenNumbers = new List<int>();
        List<IChannelState> compressed;
        bool done;
        List<int> unusedStreams;
        int j, k;
        List<IIndexedCollection2> streams;
        IIndexedCollection2 stream;
        RecordHeader6 header;
        IChannelState member;
        int newStreamNumber;
        foreach (IChannelState obj in writeOrder)
        {
            writtenNumbers.Add(obj.__n36ed031f86baed71a7a0b0b7());
        }
        unusedStreams = new List<int>();
        // Object streams absent from writeOrder are never written; their members are dropped from
        // compressedObjects and the stream from objectStreamMembers, so later lookups treat those
        // members as uncompressed.
        foreach (int streamNumber in objectStreamMembers.Keys)
        {
            if (writtenNumbers.Contains(streamNumber))
            {
                continue;
            }
            unusedStreams.Add(streamNumber);
        }
        foreach (int streamNumber in unusedStreams)
        {
            foreach (int number in objectStreamMembers[streamNumber])
            {
                compressedObjects.Remove(number);
            }
            objectStreamMembers.Remove(streamNumber);
        }
        // Members are resolved before any renumbering, as generation 0. Their positions follow the
        // key order of compressedObjects, which the sweep below walks in the same order.
        compressed = new List<IChannelState>();
        foreach (int number in compressedObjects.Keys)
        {
            compressed.Add(GetXrefObject(number, 0));
        }
        done = false;
        // Full sweeps repeat until one sweep finds every object already at its output number.
        while (!done)
        {
            done = true;
            for (a = 0; a < writtenNumbers.Count; a++)
            {
                j = newObjectNumbers[writtenNumbers[a]];
                if (j != writeOrder[a].__n36ed031f86baed71a7a0b0b7())
                {
                    xref.InsertAt(writeOrder[a], j);
                    done = false;
                }
            }
            b = 0;
            foreach (int number in compressedObjects.Keys)
            {
                k = newObjectNumbers[number];
                if (compressed[b] != null && k != compressed[b].__n36ed031f86baed71a7a0b0b7())
                {
                    xref.InsertAt(compressed[b], k);
                    done = false;
                }
                b++;
            }
        }
        renumbered = true;
        if (objectStreamMembers.Count > 0)
        {
            // For each remaining stream, member entries get the stream's output number and the
            // stream collection gets each member. The xref is then reset and the updated streams
            // are inserted again.
            streams = new List<IIndexedCollection2>();
            foreach (int streamNumber in objectStreamMembers.Keys)
            {
                newStreamNumber = newObjectNumbers[streamNumber];
                stream = xref.GetItem(streamNumber);
                streams.Add(stream);
                foreach (int number in objectStreamMembers[streamNumber])
                {
                    header = xref.GetNode(newObjectNumbers[number], 0);
                    if (header != null)
                    {
                        header.SetQuaternary(newStreamNumber);
                        member = GetXrefObject(newObjectNumbers[number], 0);
                        if (member != null)
                        {
                            stream.SetCurrent(member);
                        }
                    }
                }
            }
            xref.Reset();
            foreach (IIndexedCollection2 item in streams)
            {
                xref.Insert(item);
            }
        }
    }

    /// <summary>
    /// List of PageGroup entries, one per page, indexed by page index.
    /// </summary>
    internal sealed class PageGroupList
    {
        private List<PageGroup> groups;

        internal PageGroupList()
        {
            SetGroups(new List<PageGroup>());
        }

        internal List<PageGroup> GetGroups()
        {
            return groups;
        }

        internal void SetGroups(List<PageGroup> value)
        {
            groups = value;
        }
    }

    /// <summary>
    /// Hint-table view of the first-page and shared sections. ObjectCount is the first-page count,
    /// SharedCount is first-page plus shared, objects lists original numbers in table order, and
    /// FirstSharedNumber is the first shared object's original number.
    /// </summary>
    internal sealed class PageObjectTable
    {
        private List<ObjectTableEntry> objects;
        private int firstSharedNumber;
        private int objectCount;
        private int sharedCount;

        internal PageObjectTable()
        {
            SetFirstSharedNumber(0);
            SetObjectCount(0);
            SetSharedCount(0);
            SetObjects(new List<ObjectTableEntry>());
        }

        internal List<ObjectTableEntry> GetObjects()
        {
            return objects;
        }

        internal void SetObjects(List<ObjectTableEntry> value)
        {
            objects = value;
        }

        internal int GetFirstSharedNumber()
        {
            return firstSharedNumber;
        }

        internal void SetFirstSharedNumber(int value)
        {
            firstSharedNumber = value;
        }

        internal int GetObjectCount()
        {
            return objectCount;
        }

        internal void SetObjectCount(int value)
        {
            objectCount = value;
        }

        internal int GetSharedCount()
        {
            return sharedCount;
        }

        internal void SetSharedCount(int value)
        {
            sharedCount = value;
        }
    }

    /// <summary>
    /// Used twice: trailerObjectsHeader holds an original first number and a count, and
    /// trailerObjectsHint holds the output number, offset, count and total length.
    /// </summary>
    internal sealed class SharedObjectHeader
    {
        private int firstObjectNumber;
        private long offset;
        private int length;
        private int count;

        internal SharedObjectHeader()
        {
            SetFirstObjectNumber(0);
            SetOffset(0L);
            SetCount(0);
            SetLength(0);
        }

        internal int GetFirstObjectNumber()
        {
            return firstObjectNumber;
        }

        internal void SetFirstObjectNumber(int value)
        {
            firstObjectNumber = value;
        }

        internal long GetOffset()
        {
            return offset;
        }

        internal void SetOffset(long value)
        {
            offset = value;
        }

        internal int GetLength()
        {
            return length;
        }

        internal void SetLength(int value)
        {
            length = value;
        }

        internal int GetCount()
        {
            return count;
        }

        internal void SetCount(int value)
        {
            count = value;
        }
    }

    /// <summary>
    /// Eight integer values with getters and setters. AssignObjectNumbers stores the page count in
    /// MinSharedRefs and the first page's object number in ContentOffsetBits.
    /// </summary>
    internal sealed class PageHintCounts
    {
        private int minObjectCount;
        private int objectCountBits;
        private int minPageLength;
        private int pageLengthBits;
        private int minContentOffset;
        private int contentOffsetBits;
        private int minSharedRefs;
        private int sharedRefBits;

        internal PageHintCounts()
        {
            SetMinPageLength(0);
            SetContentOffsetBits(0);
            SetMinContentOffset(0);
            SetMinSharedRefs(0);
            SetSharedRefBits(0);
            SetPageLengthBits(0);
            SetObjectCountBits(0);
            SetMinObjectCount(0);
        }

        internal int GetMinObjectCount()
        {
            return minObjectCount;
        }

        internal void SetMinObjectCount(int value)
        {
            minObjectCount = value;
        }

        internal int GetObjectCountBits()
        {
            return objectCountBits;
        }

        internal void SetObjectCountBits(int value)
        {
            objectCountBits = value;
        }

        internal int GetMinPageLength()
        {
            return minPageLength;
        }

        internal void SetMinPageLength(int value)
        {
            minPageLength = value;
        }

        internal int GetPageLengthBits()
        {
            return pageLengthBits;
        }

        internal void SetPageLengthBits(int value)
        {
            pageLengthBits = value;
        }

        internal int GetMinContentOffset()
        {
            return minContentOffset;
        }

        internal void SetMinContentOffset(int value)
        {
            minContentOffset = value;
        }

        internal int GetContentOffsetBits()
        {
            return contentOffsetBits;
        }

        internal void SetContentOffsetBits(int value)
        {
            contentOffsetBits = value;
        }

        internal int GetMinSharedRefs()
        {
            return minSharedRefs;
        }

        internal void SetMinSharedRefs(int value)
        {
            minSharedRefs = value;
        }

        internal int GetSharedRefBits()
        {
            return sharedRefBits;
        }

        internal void SetSharedRefBits(int value)
        {
            sharedRefBits = value;
        }
    }

    /// <summary>
    /// Cross-reference location of one object. Kind 0 (parameterless constructor) is an unused
    /// entry; kind 1 is a byte offset; kind 2 is a position inside an object stream, with the
    /// offset field holding the stream number. Reading a field that does not fit the kind throws.
    /// </summary>
    internal sealed class ObjectLocation
    {
        private readonly long offset;
        private readonly int index;
        private readonly int kind;

        internal ObjectLocation()
        {
            kind = 0;
            offset = 0L;
            index = 0;
        }

        internal ObjectLocation(int kind, long offset, int index)
        {
            this.kind = kind;
            this.offset = offset;
            this.index = index;
            // The kind is checked after the fields are set; anything but 1 or 2 throws, so kind 0
            // is only available through the parameterless constructor.
            if (kind < 1 || kind > 2)
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1581115200));
            }
        }

        internal int GetKind()
        {
            return kind;
        }

        internal long GetOffset()
        {
            if (kind != 1)
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1581115200));
            }
            return offset;
        }

        internal int GetStreamObjectNumber()
        {
            if (kind != 2)
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1581115200));
            }
            return (int)offset;
        }

        internal int GetStreamIndex()
        {
            if (kind != 2)
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1581115200));
            }
            return index;
        }
    }

    /// <summary>
    /// One usage of an object: a page or thumbnail by index, a trailer or root entry by name, or
    /// the root. It serves as a dictionary key with value equality, so its fields must not change
    /// once it is stored.
    /// </summary>
    internal sealed class OutlineKey
    {
        private string name;
        private OutlineKeyKind kind;
        private int index;

        internal OutlineKey(OutlineKeyKind kind)
        {
            SetKind(kind);
        }

        internal OutlineKey(OutlineKeyKind kind, int index)
        {
            SetKind(kind);
            SetIndex(index);
        }

        internal OutlineKey(OutlineKeyKind kind, string name)
        {
            SetKind(kind);
            SetName(name);
        }

        public string GetName()
        {
            return name;
        }

        public void SetName(string value)
        {
            name = value;
        }

        public OutlineKeyKind GetKind()
        {
            return kind;
        }

        public void SetKind(OutlineKeyKind value)
        {
            kind = value;
        }

        public int GetIndex()
        {
            return index;
        }

        public void SetIndex(int value)
        {
            index = value;
        }

        public override int GetHashCode()
        {
            // Kind, index and name are combined with the factor 397. For example, OuPage with
            // index 2 and no name gives (1 * 397 ^ 2) * 397 = 399 * 397 = 158403.
            return (GetKind().GetHashCode() * 397 ^ GetIndex()) * 397 ^ (GetName() != null ? GetName().GetHashCode() : 0);
        }

        public bool IsSameKey(OutlineKey other)
        {
            if (other == null)
            {
                return false;
            }
            // Keys are equal only when kind, index and name all match; index defaults to 0 and
            // name to null when a constructor does not set them.
            if (!object.Equals(other.GetKind(), GetKind()))
            {
                return false;
            }
            if (other.GetIndex() == GetIndex())
            {
                return object.Equals(other.GetName(), GetName());
            }
            return false;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Only exact OutlineKey instances compare equal.
            if (obj.GetType() != typeof(OutlineKey))
            {
                return false;
            }
            return IsSameKey((OutlineKey)obj);
        }

        internal enum OutlineKeyKind : int
        {
            /// <summary>
            /// AssignObjectNumbers rejects Invalid, the value a key would hold if its kind were
            /// never set.
            /// </summary>
            Invalid = 0,
            OuPage = 1,
            OuThumb = 2,
            OuTrailerKey = 3,
            OuRootKey = 4,
            OuRoot = 5,
        }
    }

    /// <summary>
    /// Hint data for one page. FirstObjectNumber holds the number of objects the page owns,
    /// including itself; ObjectCount and SharedRefs hold how many table objects it refers to and
    /// their table indices.
    /// </summary>
    internal sealed class PageGroup
    {
        private int firstObjectNumber;
        private int objectCount;
        private List<int> sharedRefs;

        internal PageGroup()
        {
            SetFirstObjectNumber(0);
            SetObjectCount(0);
            SetSharedRefs(new List<int>());
        }

        internal int GetFirstObjectNumber()
        {
            return firstObjectNumber;
        }

        internal void SetFirstObjectNumber(int value)
        {
            firstObjectNumber = value;
        }

        internal int GetObjectCount()
        {
            return objectCount;
        }

        internal void SetObjectCount(int value)
        {
            objectCount = value;
        }

        internal List<int> GetSharedRefs()
        {
            return sharedRefs;
        }

        internal void SetSharedRefs(List<int> value)
        {
            sharedRefs = value;
        }
    }

    /// <summary>
    /// Page-offset hint header plus per-page entries. Several names do not match what
    /// ComputePageOffsets stores, for example MaxPageLength holds a bit width and MaxObjectCount a
    /// minimum length, so read the setter calls there before changing any field.
    /// </summary>
    internal sealed class PageOffsetTable
    {
        private long firstPageOffset;
        private int minPageLength;
        private int minObjectCount;
        private int firstPageObjectNumber;
        private int maxObjectCount;
        private int pageOffsetBits;
        private int objectNumberBits;
        private int sharedOffsetBits;
        private int maxPageLength;
        private int maxSharedRefs;
        private int maxContentOffset;
        private int sharedRefBits;
        private int contentOffsetBits;
        internal List<PageHintEntry> Pages = new List<PageHintEntry>();

        internal PageOffsetTable()
        {
            SetFirstPageObjectNumber(0);
            SetFirstPageOffset(0L);
            SetSharedOffsetBits(0);
            SetMaxObjectCount(0);
            SetMaxPageLength(0);
            SetMinObjectCount(0);
            SetObjectNumberBits(0);
            SetMinPageLength(0);
            SetPageOffsetBits(0);
            SetMaxSharedRefs(0);
            SetMaxContentOffset(0);
            SetSharedRefBits(0);
            SetContentOffsetBits(0);
        }

        internal long GetFirstPageOffset()
        {
            return firstPageOffset;
        }

        internal void SetFirstPageOffset(long value)
        {
            firstPageOffset = value;
        }

        internal int GetMinPageLength()
        {
            return minPageLength;
        }

        internal void SetMinPageLength(int value)
        {
            minPageLength = value;
        }

        internal int GetMinObjectCount()
        {
            return minObjectCount;
        }

        internal void SetMinObjectCount(int value)
        {
            minObjectCount = value;
        }

        internal int GetFirstPageObjectNumber()
        {
            return firstPageObjectNumber;
        }

        internal void SetFirstPageObjectNumber(int value)
        {
            firstPageObjectNumber = value;
        }

        internal int GetMaxObjectCount()
        {
            return maxObjectCount;
        }

        internal void SetMaxObjectCount(int value)
        {
            maxObjectCount = value;
        }

        internal int GetPageOffsetBits()
        {
            return pageOffsetBits;
        }

        internal void SetPageOffsetBits(int value)
        {
            pageOffsetBits = value;
        }

        internal int GetObjectNumberBits()
        {
            return objectNumberBits;
        }

        internal void SetObjectNumberBits(int value)
        {
            objectNumberBits = value;
        }

        internal int GetSharedOffsetBits()
        {
            return sharedOffsetBits;
        }

        internal void SetSharedOffsetBits(int value)
        {
            sharedOffsetBits = value;
        }

        internal int GetMaxPageLength()
        {
            return maxPageLength;
        }

        internal void SetMaxPageLength(int value)
        {
            maxPageLength = value;
        }

        internal int GetMaxSharedRefs()
        {
            return maxSharedRefs;
        }

        internal void SetMaxSharedRefs(int value)
        {
            maxSharedRefs = value;
        }

        internal int GetMaxContentOffset()
        {
            return maxContentOffset;
        }

        internal void SetMaxContentOffset(int value)
        {
            maxContentOffset = value;
        }

        internal int GetSharedRefBits()
        {
            return sharedRefBits;
        }

        internal void SetSharedRefBits(int value)
        {
            sharedRefBits = value;
        }

        internal int GetContentOffsetBits()
        {
            return contentOffsetBits;
        }

        internal void SetContentOffsetBits(int value)
        {
            contentOffsetBits = value;
        }
    }

    /// <summary>
    /// Original object number of one entry in the first-page and shared hint table.
    /// </summary>
    internal sealed class ObjectTableEntry
    {
        private int objectNumber;

        internal ObjectTableEntry(int objectNumber)
        {
            SetObjectNumber(objectNumber);
        }

        internal int GetObjectNumber()
        {
            return objectNumber;
        }

        internal void SetObjectNumber(int value)
        {
            objectNumber = value;
        }
    }

    /// <summary>
    /// Object number and generation used as a dictionary key with value equality; a key must not be
    /// changed once stored.
    /// </summary>
    internal sealed class ObjectKey
    {
        private int generation;
        private int objectNumber;

        internal ObjectKey(int objectNumber, int generation)
        {
            SetObjectNumber(objectNumber);
            SetGeneration(generation);
        }

        internal int GetGeneration()
        {
            return generation;
        }

        internal void SetGeneration(int value)
        {
            generation = value;
        }

        internal int GetObjectNumber()
        {
            return objectNumber;
        }

        internal void SetObjectNumber(int value)
        {
            objectNumber = value;
        }

        public bool IsSameKey(ObjectKey other)
        {
            // other must not be null; Equals checks for null before calling this.
            if (other.GetObjectNumber() != GetObjectNumber())
            {
                return false;
            }
            return other.GetGeneration() == GetGeneration();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj.GetType() != typeof(ObjectKey))
            {
                return false;
            }
            return IsSameKey((ObjectKey)obj);
        }

        public override int GetHashCode()
        {
            // For example, object 10 with generation 0 hashes to 3970.
            return GetObjectNumber() * 397 ^ GetGeneration();
        }
    }

    /// <summary>
    /// One shared-object hint entry. StartOffset holds the object's length minus the smallest
    /// length, and Flag is written as a single bit.
    /// </summary>
    internal sealed class SharedObjectInfo
    {
        private int startOffset;
        private int length;
        private int flag;

        internal SharedObjectInfo()
        {
            SetStartOffset(0);
            SetFlag(0);
            SetLength(0);
        }

        internal int GetStartOffset()
        {
            return startOffset;
        }

        internal void SetStartOffset(int value)
        {
            startOffset = value;
        }

        internal int GetLength()
        {
            return length;
        }

        internal void SetLength(int value)
        {
            length = value;
        }

        internal int GetFlag()
        {
            return flag;
        }

        internal void SetFlag(int value)
        {
            flag = value;
        }
    }

    /// <summary>
    /// Start and exclusive end of one object's bytes in tempStream. The difference is the number of
    /// bytes pass 2 copies.
    /// </summary>
    internal sealed class ObjectExtent
    {
        private long start;
        private long end;

        internal long GetStart()
        {
            return start;
        }

        internal void SetStart(long value)
        {
            start = value;
        }

        internal long GetEnd()
        {
            return end;
        }

        internal void SetEnd(long value)
        {
            end = value;
        }
    }

    /// <summary>
    /// One page's hint values. Start and end offsets are stored relative to the minimums over all
    /// pages, and the shared indices and flags lists have one item per shared reference.
    /// </summary>
    internal sealed class PageHintEntry
    {
        private int length;
        private int contentLength;
        private int startOffset;
        private int endOffset;
        private int sharedCount;
        private List<int> sharedIndices;
        private List<int> sharedFlags;

        internal PageHintEntry()
        {
            SetStartOffset(0);
            SetEndOffset(0);
            SetSharedCount(0);
            SetContentLength(0);
            SetLength(0);
            SetSharedIndices(new List<int>());
            SetSharedFlags(new List<int>());
        }

        internal int GetLength()
        {
            return length;
        }

        internal void SetLength(int value)
        {
            length = value;
        }

        internal int GetContentLength()
        {
            return contentLength;
        }

        internal void SetContentLength(int value)
        {
            contentLength = value;
        }

        internal int GetStartOffset()
        {
            return startOffset;
        }

        internal void SetStartOffset(int value)
        {
            startOffset = value;
        }

        internal int GetEndOffset()
        {
            return endOffset;
        }

        internal void SetEndOffset(int value)
        {
            endOffset = value;
        }

        internal int GetSharedCount()
        {
            return sharedCount;
        }

        internal void SetSharedCount(int value)
        {
            sharedCount = value;
        }

        internal List<int> GetSharedIndices()
        {
            return sharedIndices;
        }

        internal void SetSharedIndices(List<int> value)
        {
            sharedIndices = value;
        }

        internal List<int> GetSharedFlags()
        {
            return sharedFlags;
        }

        internal void SetSharedFlags(List<int> value)
        {
            sharedFlags = value;
        }
    }

    /// <summary>
    /// Shared-object hint header plus entries. Checksum holds the offset of the first shared
    /// object, as set by ComputeSharedOffsets, and IndexBits is written as the width of the last
    /// per-entry array.
    /// </summary>
    internal sealed class SharedObjectTable
    {
        private int firstObjectNumber;
        private long checksum;
        private int minOffset;
        private int lengthBits;
        private int indexBits;
        private int objectTotal;
        private int count;
        internal List<SharedObjectInfo> Entries = new List<SharedObjectInfo>();

        internal SharedObjectTable()
        {
            SetFirstObjectNumber(0);
            SetChecksum(0L);
            SetObjectTotal(0);
            SetCount(0);
            SetIndexBits(0);
            SetMinOffset(0);
            SetLengthBits(0);
        }

        internal int GetFirstObjectNumber()
        {
            return firstObjectNumber;
        }

        internal void SetFirstObjectNumber(int value)
        {
            firstObjectNumber = value;
        }

        internal long GetChecksum()
        {
            return checksum;
        }

        internal void SetChecksum(long value)
        {
            checksum = value;
        }

        internal int GetMinOffset()
        {
            return minOffset;
        }

        internal void SetMinOffset(int value)
        {
            minOffset = value;
        }

        internal int GetLengthBits()
        {
            return lengthBits;
        }

        internal void SetLengthBits(int value)
        {
            lengthBits = value;
        }

        internal int GetIndexBits()
        {
            return indexBits;
        }

        internal void SetIndexBits(int value)
        {
            indexBits = value;
        }

        internal int GetObjectTotal()
        {
            return objectTotal;
        }

        internal void SetObjectTotal(int value)
        {
            objectTotal = value;
        }

        internal int GetCount()
        {
            return count;
        }

        internal void SetCount(int value)
        {
            count = value;
        }
    }
}
