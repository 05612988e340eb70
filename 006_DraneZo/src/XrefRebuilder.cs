/*
 * Reads and writes the cross-reference data of a PDF file. An XrefRebuilder holds the parsed
 * ObjectEntry list, the trailer dictionary and the positions recorded on save, and two nested
 * serializers read and write it. On load, either serializer's Deserialize calls
 * ReadIncrementalUpdate, which finds a section near the reader position, falling back to
 * LocateXrefStart, FindXrefByKeyword and RecoverXref. ReadXrefSection parses a text table and its
 * trailer, while ApplyXrefStream parses a binary stream through ParseXrefStream. Each path merges
 * new entries into the shared XrefTable() collection after RemoveDuplicates. On save, GetMetadata
 * picks a writer from the isStream flag, and for hybrid objects a stream is written before the
 * text table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DraneZo;
using DraneZo.Security;

internal sealed partial class XrefRebuilder : ObjectBase, IFileCursor, IPdfObject, INodeInfo, ICosObject
{
    /// <summary>
    /// Entries gathered while reading: ReadXrefTable, ReadCompressedObjects and ReadPlainObjects
    /// append whatever survives RemoveDuplicates. The stream writers also add an entry for the
    /// stream object they insert, and then build their output from this whole list.
    /// </summary>
    private readonly List<ObjectEntry> entries;
    private readonly INodeInfo nodeInfo;
    private IEncryptionInfo encryptionInfo;
    private bool isStream;
    private bool isHybrid;
    /// <summary>
    /// Object that carries the cross-reference stream. ApplyXrefStream stores the parsed stream
    /// object here. WriteXrefStreamObject and WriteHybridStream replace it with a newly numbered
    /// object, which the writers then serialize.
    /// </summary>
    private IListNode currentItem;
    private IDictionaryNode trailer;
    /// <summary>
    /// Returned by GetSize(). Readers set it to source positions. ObjectWriter stores the position
    /// its serializer returns, and ObjectStreamWriter stores the start of the text table.
    /// </summary>
    private long xrefPosition;
    private IAnnotationManager xrefTable;
    private ITextReader reader;
    /// <summary>
    /// Returned by GetCapacity(). On read it is set just after a subsection header. On write it is
    /// either the point after the first subsection's two header numbers or, for streams, the same
    /// value as xrefPosition.
    /// </summary>
    private long trailerPosition;
    /// <summary>
    /// Passed to BuildXrefTable, where it reaches gvmj, and added by BuildXrefStream to entry
    /// positions. The stream writers subtract it again afterwards, and ReadIncrementalUpdate resets
    /// it to 0.
    /// </summary>
    private long offset;
    /// <summary>
    /// -1 means unset. While it is negative, the writers put GetSize() after the position keyword;
    /// any value of 0 or more is written there instead.
    /// </summary>
    private long limit = -1;
    /// <summary>
    /// -1 lets WriteXrefStreamObject take the number from the xref table. SetForcedObjectNumber
    /// overrides this for that writer only, because WriteHybridStream does not read the field.
    /// </summary>
    private int forcedObjectNumber = -1;
    private ICustomSecurityHandler securityHandler;

    internal XrefRebuilder(IAnnotationManager pdfDoc, INodeInfo pdftypes)
        : base(pdftypes)
    {
        this.SetXrefTable(pdfDoc);

        // Starts with a new, empty trailer dictionary and no entries, and leaves the stream and
        // hybrid flags false.
        this.trailer = PdfObjectFactory.eirt(pdftypes);
        this.nodeInfo = pdftypes;
        this.entries = new List<ObjectEntry>();
    }

    internal XrefRebuilder(IEnumerable<ObjectEntry> elements, IDictionaryNode dict, tfs pdf)
        : base(pdf)
    {
        this.entries = new List<ObjectEntry>(elements);
        this.trailer = dict;
        this.nodeInfo = pdf;

        this.SetXrefTable(pdf.XrefTable());

        // The trailer must be assigned before this call, because SetStream adds or removes a key
        // on it. Stream mode is on when HasXrefType finds its key in the given dictionary.
        this.SetStream(this.HasXrefType(dict));

        // Marks the object hybrid when the source's dictionary has the key that FollowXrefStm
        // later reads as a stream position.
        if (((IStreamSource)pdf).__nf0768ef7f423b1580b341def().__n2df2806579443dbb33beeca3(StringDecoder.cnxq(-1297253168)))
        {
            this.SetHybrid(true);
        }
    }

    /// <summary>
    /// Same as the previous constructor, except that the caller chooses stream mode directly and
    /// hybrid stays false.
    /// </summary>
    internal XrefRebuilder(IEnumerable<ObjectEntry> elements, IDictionaryNode dict, tfs pdf, bool hasJnt)
        : base(pdf)
    {
        this.entries = new List<ObjectEntry>(elements);
        this.trailer = dict;
        this.nodeInfo = pdf;

        this.SetXrefTable(pdf.XrefTable());

        this.SetStream(hasJnt);
    }

    /// <summary>
    /// Passed through gvlx for the free head entry that BuildXrefTable and BuildXrefStream add.
    /// </summary>
    private static readonly int FreeEntryGeneration = 65535;

    internal ICustomSecurityHandler GetSecurityHandler()
    {
        return this.securityHandler;
    }

    /// <summary>
    /// The handler reaches EncryptionInfo only if it is set before that method's first call,
    /// because the result is cached.
    /// </summary>
    internal void SetSecurityHandler(ICustomSecurityHandler value)
    {
        this.securityHandler = value;
    }

    private bool HasXrefType(IDictionaryNode dict)
    {
        return dict.__n2df2806579443dbb33beeca3(StringDecoder.cnxq(-1297342835));
    }

    private bool IsHybrid()
    {
        return this.isHybrid;
    }

    private void SetHybrid(bool value)
    {
        this.isHybrid = value;
    }

    /// <summary>
    /// Reads a cross-reference stream and makes its dictionary the new trailer; it returns at once
    /// when the object has no stream container. Otherwise the decoded bytes are parsed by
    /// ParseXrefStream, and entries already held in the table's collection are dropped. The rest
    /// are merged in with cqgn, object streams for the dropped numbers are registered, and the kept
    /// entries are appended to entries.
    /// </summary>
    internal static void ReadCompressedObjects(XrefRebuilder xref, IPdfObject pdfDict)
    {
        ICompositeList stm = pdfDict.__n11f9af810e048921c2add9d6();
        if (stm == null)
        {
            return;
        }

        using (IStreamArchive stmStream = stm.GetItems2())
        {
            // Saved before the trailer is replaced, so that this value is copied into the stream
            // dictionary when that dictionary lacks the key. A value the new dictionary already
            // has is kept. ReadXrefSection carries over the same key.
            IPdfObject type = xref.trailer[StringDecoder.cnxq(-1297997563)];

            xref.trailer = stm.GetItems2().__n5c4f4e945f497e4f774806b4();

            if (!xref.trailer.__n2df2806579443dbb33beeca3(StringDecoder.cnxq(-1297997563)))
            {
                if (type != null)
                {
                    xref.trailer.AddByName(StringDecoder.cnxq(-1297997563), type);
                }
            }

            // Copies the whole decoded stream. The stream is rewound first, so a read position
            // left behind by earlier use cannot shorten the copy.
            byte[] data = new byte[stm.GetItems2().OpenRead().Length];

            stm.GetItems2().OpenRead().Seek(0, SeekOrigin.Begin);
            stm.GetItems2().OpenRead().Read(data, 0, (int)stm.GetItems2().OpenRead().Length);

            List<ObjectEntry> be = ParseXrefStream(data, stm.GetItems2().__n5c4f4e945f497e4f774806b4());

            // Order matters here. Duplicates must leave the list before cqgn merges it, and
            // RegisterRepeatedStreams needs the values that RemoveDuplicates collected.
            List<int> repeats = new List<int>();
            RemoveDuplicates(be, xref.XrefTable().__n30b627fc0724bbcfb27bc014(), repeats);
            xref.XrefTable().__n30b627fc0724bbcfb27bc014().cqgn(be);
            RegisterRepeatedStreams(xref, repeats);

            xref.entries.AddRange(be);
        }
    }

    /// <summary>
    /// Parses and merges exactly as ReadCompressedObjects does, but leaves the trailer untouched.
    /// ApplyXrefStream uses it for a stream reached from a table's trailer, so the trailer read
    /// with that table is kept.
    /// </summary>
    internal static void ReadPlainObjects(XrefRebuilder xref, IPdfObject pdfDict)
    {
        ICompositeList stm = pdfDict.__n11f9af810e048921c2add9d6();
        if (stm == null)
        {
            return;
        }

        using (IStreamArchive stmStream = stm.GetItems2())
        {
            byte[] data = new byte[stm.GetItems2().OpenRead().Length];

            stm.GetItems2().OpenRead().Seek(0, SeekOrigin.Begin);
            stm.GetItems2().OpenRead().Read(data, 0, (int)stm.GetItems2().OpenRead().Length);

            List<ObjectEntry> be = ParseXrefStream(data, stm.GetItems2().__n5c4f4e945f497e4f774806b4());

            List<int> repeats = new List<int>();
            RemoveDuplicates(be, xref.XrefTable().__n30b627fc0724bbcfb27bc014(), repeats);
            xref.XrefTable().__n30b627fc0724bbcfb27bc014().cqgn(be);
            RegisterRepeatedStreams(xref, repeats);

            xref.entries.AddRange(be);
        }
    }

    /// <summary>
    /// Drops from be every entry that objstm.Contains reports, and collects each distinct non-zero
    /// gvma() of the dropped entries in repeats. Then, for each collected value, the remaining
    /// entries with that gvma() get gvlz values 0, 1, 2 in list order. Example: if an entry with
    /// gvma() 7 is dropped while two others with gvma() 7 remain at list positions 1 and 4, those
    /// two get gvlz 0 and 1.
    /// </summary>
    private static void RemoveDuplicates(List<ObjectEntry> be, FieldCollection objstm, List<int> repeats)
    {
        List<ObjectEntry> toRemove = new List<ObjectEntry>();
        foreach (ObjectEntry entry in be)
        {
            if (objstm.Contains(entry))
            {
                toRemove.Add(entry);
            }
        }

        foreach (ObjectEntry remEntry in toRemove)
        {
            int idGen = remEntry.gvma();

            // Zero is never collected, and each value is collected once however many dropped
            // entries share it.
            if (idGen != 0 && !repeats.Contains(idGen))
            {
                repeats.Add(idGen);
            }

            be.Remove(remEntry);
        }

        foreach (int repeat in repeats)
        {
            int ogNum = 0;
            for (int i = 0; i < be.Count; i++)
            {
                ObjectEntry objInfo = be[i];
                if (objInfo.gvma() == repeat)
                {
                    objInfo.gvlz((int)ogNum);
                    ogNum++;
                }
            }
        }
    }

    /// <summary>
    /// For each collected value that the table's lookup returns null for, fetches object (value,
    /// 0), wraps it with PdfObjectFactory.eirp and registers the result. An exception for one value
    /// is discarded, and the loop goes on to the next.
    /// </summary>
    private static void RegisterRepeatedStreams(XrefRebuilder xref, List<int> repeats)
    {
        foreach (int repeat in repeats)
        {
            if (xref.XrefTable().__n79e8c88920545c84e911b6eb(repeat) != null)
            {
                continue;
            }

            try
            {
                IListNode obj = xref.XrefTable().__n9382bfdb30c5c4b095c9795a(repeat, 0);

                if (obj != null)
                {
                    IItemCollection objStm = PdfObjectFactory.eirp(obj);

                    xref.XrefTable().__ncecc31d8be7a2306bbb7495c(objStm);
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Decodes the binary rows of a cross-reference stream into entries. It returns an empty list
    /// when the width key is missing, when the width or range value is not an array, when any width
    /// is outside 0 to 8, or when the widths sum to 0. Rows are cut from data using the widths and
    /// then numbered through gvlv from the start/count pairs of the range array.
    /// </summary>
    internal static List<ObjectEntry> ParseXrefStream(byte[] data, IDictionaryNode xrefDict)
    {
        ObjectEntry entry;
        long[][] w;

        IObjectList ranges;
        if (xrefDict.__n2df2806579443dbb33beeca3(StringDecoder.cnxq(-1297342484)))
        {
            ranges = xrefDict.__n4c1d6aede4ea4afbe74f034e(StringDecoder.cnxq(-1297342484)) as IObjectList;
        }
        else
        {
            // Without a range array, a single range starting at 0 is built. Its count is the
            // integer under the second key, or 0 when that key is absent, in which case no row is
            // used.
            int num = (xrefDict.__n2df2806579443dbb33beeca3(StringDecoder.cnxq(-1297759361))) ? xrefDict.__n4c1d6aede4ea4afbe74f034e(StringDecoder.cnxq(-1297759361)).GetFilter().GetInt() : 0;
            ranges = PdfObjectFactory.eirx((INodeInfo)xrefDict);
            ranges.Add(PdfObjectFactory.eiru(0));
            ranges.Add(PdfObjectFactory.eiru(num));
        }
        List<ObjectEntry> enSeq = new List<ObjectEntry>();
        if (!xrefDict.__n2df2806579443dbb33beeca3(StringDecoder.cnxq(-1297641243)))
        {
            return enSeq;
        }

        IObjectList wos = xrefDict.__n4c1d6aede4ea4afbe74f034e(StringDecoder.cnxq(-1297641243)) as IObjectList;

        if (wos == null || ranges == null)
        {
            return enSeq;
        }

        // Each width must fit in 0 to 8 bytes so that a column fits in a long. lw is the byte
        // length of one row.
        int[] widths = new int[wos.GetCount()];
        int lw = 0;
        for (int i = 0; i < widths.Length; i++)
        {
            int width = (wos[i] as INumericValue).GetInt();
            if (width < 0 || width > 8)
            {
                return enSeq;
            }

            widths[i] = width;
            lw += width;
        }

        // When the first width is 0, the type column is absent from the data. No bytes are then
        // OR-ed into nums[0], so every row stays type 1.
        int dgStm = 0;
        if (widths.Length > 0)
        {
            if (widths[0] == 0)
            {
                dgStm = 1;
            }
        }

        if (lw == 0)
        {
            return enSeq;
        }

        // One row is made for each full lw bytes, and trailing bytes shorter than a row are
        // ignored. Example: 25 bytes with lw 4 give 6 rows.
        w = new long[data.Length / lw][];

        var ind = 0;
        for (int i = 0; i + lw <= data.Length;)
        {
            var nums = new long[3];

            nums[0] = dgStm;

            if (ind >= w.Length)
            {
                break;
            }

            // Columns are read big-endian and only the first three are kept; any further columns
            // are consumed and dropped. Example: widths [1, 2, 1] with the bytes 01 00 1A 00 give
            // nums [1, 26, 0].
            for (int j = 0; j < widths.Length; j++)
            {
                var maxWidth = widths[j];
                for (int k = 0; k < maxWidth; k++)
                {
                    long b = data[i++];
                    if (j < nums.Length)
                    {
                        nums[j] |= (b << ((maxWidth - k - 1) * 8));
                    }
                }
            }

            w[ind++] = nums;
        }

        var ind2 = 0;
        // Rows are handed out in order across the ranges. Example: ranges [0 3 10 2] with 5 rows
        // number rows 0 to 2 as 0, 1 and 2, and rows 3 and 4 as 10 and 11. A negative count stops
        // the walk.
        for (int j = 0; j + 1 < ranges.GetCount(); j += 2)
        {
            var start = (ranges[j] as INumericValue).GetInt();
            long count = (ranges[j + 1] as INumericValue).GetInt();
            if (count < 0)
            {
                break;
            }

            // Clamped to the number of rows actually read, so a count larger than the data does
            // not index past the row array.
            var endInd = (int)Math.Min(ind2 + count, ind);

            for (int i = ind2; i < endInd; i++)
            {
                entry = new ObjectEntry();

                var test = w[i][0];

                // Type 0 gives a free entry. Type 1 gives an ob.None entry with columns 2 and 3
                // passed to gvls and gvlx, or a free entry when column 2 is 0. Type 2 gives an
                // entry marked with gvmh(true), with its columns passed to gvmb and gvlz. Any
                // other type leaves a fresh ObjectEntry that only gets its number.
                switch (test)
                {
                    case 0:
                        entry.gvmf(ob.Free);
                        entry.gvmd((int)w[i][1]);
                        entry.gvlx((int)w[i][2]);
                        break;
                    case 1:
                        if (w[i][1] == 0)
                        {
                            entry.gvmf(ob.Free);
                            break;
                        }

                        entry.gvmf(ob.None);
                        entry.gvls(w[i][1]);
                        entry.gvlx((int)w[i][2]);
                        break;
                    case 2:
                        entry.gvmf(ob.None);
                        entry.gvmh(true);
                        entry.gvmb((int)w[i][1]);
                        entry.gvlz((int)w[i][2]);
                        break;
                }

                // An entry is kept only when gvlt() is non-zero after numbering.
                entry.gvlv(start++);

                if (entry.gvlt() != 0)
                {
                    enSeq.Add(entry);
                }
            }

            ind2 = endInd;
        }

        return enSeq;
    }

    /// <summary>
    /// Consumes sz characters starting at ind and fails at the first non-digit. ind also advances
    /// past that failing character.
    /// </summary>
    private static bool ReadDigits(char[] data, ref int ind, int sz)
    {
        for (int i = 0; i < sz; i++)
        {
            char awa = data[ind++];
            if (awa < '0' || awa > '9')
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// True when the first 17 characters are ten digits, a space, five digits and a space, as in
    /// "0000000017 00000 n". The 18th character is not checked.
    /// </summary>
    private static bool IsEntryLine(char[] data)
    {
        int ind = 0;
        if (!ReadDigits(data, ref ind, 10))
        {
            return false;
        }

        if (data[ind++] != ' ')
        {
            return false;
        }

        if (!ReadDigits(data, ref ind, 5))
        {
            return false;
        }

        if (data[ind++] != ' ')
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Parses a text cross-reference table at the reader position. After dropping a 4-byte keyword,
    /// it reads subsections, each a start number and a count followed by 18-character rows parsed
    /// with ObjectEntry.gvmi. It stops at the keyword ObjectStreamWriter writes after its rows, at
    /// the end of input, or at a second failed row. Entries then go through RemoveDuplicates, cqgn
    /// and RegisterRepeatedStreams before they are appended.
    /// </summary>
    internal static void ReadXrefTable(ITextReader source, XrefRebuilder resultXRefStrategy)
    {
        char[] word = new char[18];
        bool hasSecondDodge = false;
        long prevPos = 0;

        source.Skip();
        source.ReadBuffer(new byte[4], 0, 4);
        source.Skip();

        List<ObjectEntry> collected = new List<ObjectEntry>();
        while (!hasSecondDodge && !source.StartsWith(StringDecoder.cnxq(-1297908651)) && source.GetPosition() != source.GetLength())
        {
            long size = source.GetPosition();
            IPdfObject next_int = PdfObjectFactory.eiru(0);
            IPdfObject next_int2 = PdfObjectFactory.eiru(0);
            ContentSerializer.arwi().Deserialize(source, ref next_int);
            ContentSerializer.arwi().Deserialize(source, ref next_int2);

            source.Skip();

            int hunt = ((INumericValue)next_int2).GetInt();
            int startingNum = ((INumericValue)next_int).GetInt();
            // Overwritten for every subsection, so after the loop it holds the position after the
            // last subsection header read.
            resultXRefStrategy.SetTrailerPosition(source.GetPosition());

            for (int i = 0; i < hunt; i++)
            {
                var val = source.GetPosition();
                source.Read(word, 0, 18);
                source.Skip();

                ObjectEntry val2 = new ObjectEntry();
                int currNum = startingNum + i;
                // A row that gvmi cannot parse rewinds the reader to that row and ends the
                // subsection. The failing position is remembered, and another failure after one at
                // a non-zero position ends the whole table.
                try
                {
                    val2.gvmi(word, currNum);
                }
                catch (Exception)
                {
                    source.Seek(val, 0);
                    if (prevPos != 0)
                    {
                        hasSecondDodge = true;
                    }

                    prevPos = val;
                    break;
                }

                // Rows for which gvlt() is 0 are not collected here.
                if (val2.gvlt() != 0)
                {
                    collected.Add(val2);
                }
            }

            // Rows past the declared count that still pass IsEntryLine are parsed as well,
            // numbered on from start + count. Every row parsed here is collected, and the number
            // only advances after a row with non-zero gvlt().
            source.Skip();
            word = source.ReadString(18).ToCharArray();
            if (IsEntryLine(word))
            {
                int num = startingNum + hunt;

                while (true)
                {
                    var newpos = source.GetPosition();
                    source.Skip();

                    ObjectEntry val2 = new ObjectEntry();
                    try
                    {
                        val2.gvmi(word, num);
                    }
                    catch (Exception)
                    {
                        source.Seek(newpos, 0);
                        break;
                    }

                    collected.Add(val2);
                    source.Seek(18, SeekOrigin.Current);
                    source.Skip();
                    word = source.ReadString(18).ToCharArray();
                    if (!IsEntryLine(word))
                    {
                        break;
                    }

                    if (val2.gvlt() != 0)
                    {
                        num++;
                    }
                }
            }

            // If an iteration consumed nothing, one byte is dropped so the loop cannot spin on the
            // same position.
            if (source.GetPosition() == size)
            {
                source.ReadByte();
            }
        }

        List<int> repeats = new List<int>();
        RemoveDuplicates(collected, resultXRefStrategy.XrefTable().__n30b627fc0724bbcfb27bc014(), repeats);

        resultXRefStrategy.XrefTable().__n30b627fc0724bbcfb27bc014().cqgn(collected);

        RegisterRepeatedStreams(resultXRefStrategy, repeats);

        resultXRefStrategy.entries.AddRange(collected);

        // Consumes the 7 bytes after the table; ReadXrefSection starts its trailer search from
        // here.
        source.ReadBuffer(new byte[7], 0, 7);
    }

    /// <summary>
    /// Renders the entries as a text table. ind receives the length of the text up to and including
    /// the first subsection's count. Entries are merged by gvlt(), sorted with ObjectEntry.aayr and
    /// split into runs of consecutive gvlt() values, and each run is written as a header followed
    /// by its rows.
    /// </summary>
    internal static string BuildXrefTable(List<ObjectEntry> entries, long offset, out int ind)
    {
        StringBuilder st = new StringBuilder();

        var firstEntry = new ObjectEntry();

        firstEntry.gvmf(ob.Free);
        firstEntry.gvlv(0);
        firstEntry.gvls(0);
        firstEntry.gvlx((int)FreeEntryGeneration);
        // A free head entry for object 0 with generation 65535 is added to the caller's list
        // while the entries are merged, so the output always has a row 0.
        entries.Add(firstEntry);

        var entriesByNum = new Dictionary<int, ObjectEntry>();

        // For each gvlt(), the entry with the larger gvlw() wins. On a tie, an entry with non-zero
        // gvlr() replaces one whose gvlr() is 0; otherwise the earlier entry stays.
        for (var i = 0; i < entries.Count; i++)
        {
            var objNum0 = entries[i].gvlt();

            if (entriesByNum.ContainsKey(objNum0))
            {
                if (entriesByNum[objNum0].gvlw() < entries[i].gvlw())
                {
                    entriesByNum[objNum0] = entries[i];
                }
                else if (entriesByNum[objNum0].gvlw() == entries[i].gvlw()
                    && entriesByNum[objNum0].gvlr() == 0
                    && entries[i].gvlr() != 0)
                {
                    entriesByNum[objNum0] = entries[i];
                }
            }
            else
            {
                entriesByNum[objNum0] = entries[i];
            }
        }

        // From here on the caller's list is not touched: the head entry has been taken back out of
        // it, and the parameter now names a new list built from the merged values.
        entries.Remove(firstEntry);
        entries = new List<ObjectEntry>();

        foreach (var aop in entriesByNum)
        {
            entries.Add(aop.Value);
        }

        entries.Sort(new ObjectEntry.aayr());

        List<List<ObjectEntry>> objSections = new List<List<ObjectEntry>>();

        int sectionInd = 0;

        objSections.Add(new List<ObjectEntry>());

        long nextFreeObj = 0;

        // Free entries in one run are chained backwards: through gvls, each gets the gvlt() of the
        // previous free entry in its run. A gap in numbering starts a new run and resets the chain
        // to 0. Example: one run 0..5 with free entries 0, 3 and 5 sets them to 0, 0 and 3.
        for (int i = 0; i < entries.Count; i++)
        {
            objSections[sectionInd].Add(entries[i]);

            var elem = entries[i];

            if (elem.gvme() == ob.Free)
            {
                elem.gvls(nextFreeObj);
                nextFreeObj = elem.gvlt();
            }

            if (i + 1 < entries.Count && elem.gvlt() + 1 != entries[i + 1].gvlt())
            {
                nextFreeObj = 0;
                sectionInd++;
                objSections.Add(new List<ObjectEntry>());
            }
        }

        var isFirst = true;
        ind = 0;

        foreach (var section in objSections)
        {
            // The header is the section's first gvlt() and its count, as in "0 6". ind is taken
            // after the first header only, so "0 6" gives 3.
            st.Append(section[0].gvlt().ToString());
            st.Append(' ');
            st.Append(section.Count);

            if (isFirst)
            {
                ind = st.Length;
                isFirst = false;
            }

            st.Append(StringDecoder.cnxq(-1297787618));

            foreach (ObjectEntry cs in section)
            {
                // Rows with gvlt() above 0 are rendered with the offset passed to gvmj, and row 0
                // without it.
                if (cs.gvlt() > 0)
                {
                    st.Append(cs.gvmj(offset));
                }
                else
                {
                    st.Append(cs.gvmj());
                }
            }
        }

        entries.Remove(firstEntry);

        return st.ToString();
    }

    /// <summary>
    /// Builds a Flate-encoded cross-reference stream for the entries, using dict as the template
    /// for its dictionary. It changes the caller's list: the free head entry is appended and stays
    /// there, and when offset is positive every entry with gvlt() above 0 has offset added to
    /// gvlr(). WriteHybridStream subtracts the offset again from all shifted entries, and
    /// ObjectWriter from its new entry only.
    /// </summary>
    internal static IStreamArchive BuildXrefStream(List<ObjectEntry> entries, IDictionaryNode dict, long offset)
    {
        long maxObjPos = 0;
        long maxObjNum = 0;

        var firstEntry = new ObjectEntry();

        firstEntry.gvmf(ob.Free);
        firstEntry.gvlv(0);
        firstEntry.gvls(0);
        firstEntry.gvlx(FreeEntryGeneration);
        entries.Add(firstEntry);

        // The largest gvlw() and the largest shifted gvlr() set the byte widths of the third and
        // second columns.
        foreach (ObjectEntry cs in entries)
        {
            if (cs.gvlw() > maxObjNum)
            {
                maxObjNum = cs.gvlw();
            }

            if (offset > 0 && cs.gvlt() > 0)
            {
                cs.gvls(cs.gvlr() + offset);
            }

            if (cs.gvlr() > maxObjPos)
            {
                maxObjPos = cs.gvlr();
            }
        }

        entries.Sort(new ObjectEntry.aayr());
        // One more than the last gvlt() after sorting; it is written under the count key.
        int lastNum = entries[entries.Count - 1].gvlt() + 1;

        INodeInfo ctx = dict;

        IObjectList rngArr = PdfObjectFactory.eirx(ctx);

        IObjectList wArr = PdfObjectFactory.eirx(ctx);

        // Finds the smallest byte count, at least 1, that holds the largest value. Example: 70000
        // shifted right by 8 is 273, by 16 is 1 and by 24 is 0, so 3 bytes.
        int lnSizPar = 1;
        while ((maxObjNum >> (8 * lnSizPar)) > 0)
        {
            lnSizPar++;
        }

        int lnOffPar = 1;
        while ((maxObjPos >> (8 * lnOffPar)) > 0)
        {
            lnOffPar++;
        }

        // Column widths are 1 byte for the type, then lnOffPar, sized from gvlr(), then lnSizPar,
        // sized from gvlw(). gvmk receives the two widths in the opposite argument order.
        wArr.Add(PdfObjectFactory.eiru(1));
        wArr.Add(PdfObjectFactory.eiru(lnOffPar));
        wArr.Add(PdfObjectFactory.eiru(lnSizPar));

        // Ranges are start/count pairs for runs of consecutive gvlt() values in sorted order.
        // Example: 0, 1, 2, 7, 8 give [0 3 7 2]. The final run is added after the loop.
        int subsecCount = 1;

        int prevNumb = entries[0].gvlt();

        for (int i = 1; i < entries.Count; i++)
        {
            var prev = entries[i - 1];
            var next = entries[i];

            if (prev.gvlt() != next.gvlt() - 1)
            {
                rngArr.Add(PdfObjectFactory.eiru(prevNumb));
                rngArr.Add(PdfObjectFactory.eiru(subsecCount));

                subsecCount = 1;
                prevNumb = next.gvlt();
            }
            else
            {
                subsecCount++;
            }
        }

        rngArr.Add(PdfObjectFactory.eiru(prevNumb));
        rngArr.Add(PdfObjectFactory.eiru(subsecCount));

        // One row per entry, 1 + lnOffPar + lnSizPar bytes long, filled with each entry's gvmk
        // output in sorted order.
        byte[] finalStm = new byte[(lnOffPar + lnSizPar + 1) * entries.Count];

        int fsInd = 0;

        foreach (var entry in entries)
        {
            foreach (var b in entry.gvmk(lnSizPar, lnOffPar))
            {
                finalStm[fsInd++] = b;
            }
        }

        IDictionaryNode xrefStm = PdfObjectFactory.eirt(ctx);

        // All keys of dict are copied except five. Three of them are then set fresh under the keys
        // ParseXrefStream reads for widths, ranges and the count, so no template value for them
        // survives.
        foreach (var k in dict.GetKeys())
        {
            if (k == StringDecoder.cnxq(-1297641243) || k == StringDecoder.cnxq(-1297342484) || k == StringDecoder.cnxq(-1297759361) || k == StringDecoder.cnxq(-1297315715) || k == StringDecoder.cnxq(-1297996903))
            {
                continue;
            }

            xrefStm.AddByName(k, dict.__n4c1d6aede4ea4afbe74f034e(k));
        }

        xrefStm.AddByName(StringDecoder.cnxq(-1297641243), (IPdfObject)wArr);
        xrefStm.AddByName(StringDecoder.cnxq(-1297342484), (IPdfObject)rngArr);
        xrefStm.AddByName(StringDecoder.cnxq(-1297759361), PdfObjectFactory.eiru(lastNum));

        // The rows are compressed with the Flate filter and combined with the new dictionary into
        // the returned stream.
        IStreamTransform result = ObjectRegistry.asyu(NullMarker.FlateDecode);

        var dt = TransformFactory.freg(NullMarker.FlateDecode).__nf1dacc61ebcd46b96afa76b5(finalStm, xrefStm);

        return PdfObjectFactory.eirw(result, xrefStm, dt);
    }

    /// <summary>
    /// Membership test on the list of positions that the locating methods reject.
    /// </summary>
    private static bool ContainsPosition(List<long> repPlaces, long CurrPos)
    {
        List<long> proposedPlace = repPlaces;
        long item = CurrPos;
        return proposedPlace.Contains(item);
    }

    /// <summary>
    /// Searches backwards from the end of the input for one of three markers and moves the reader
    /// to where a section can be read; it returns whether one was found. Each hit is classified by
    /// its first byte, ASCII 's', 'x' or '/'. When nothing is accepted, the reader goes back to
    /// where it started.
    /// </summary>
    private static bool FindXrefByKeyword(ITextReader source, long currPos, long startPos, long endPos, List<long> repeatingPlaces)
    {
        ISerializer2 handler = null;

        long count;

        bool move = false;
        long startRead = source.GetPosition();
        long first = 0;

        handler = ContentSerializer.arwi();

        first = source.GetLength();

        while (first > endPos)
        {
            first = ptl.efje(source, new string[] { StringDecoder.cnxq(-1297746992), StringDecoder.cnxq(-1297739212), StringDecoder.cnxq(-1297342472) }, first);

            if (first == -1)
            {
                break;
            }

            source.Seek(first, 0);

            byte spec = source.PeekByte();

            // For the 's' keyword, the number 10 bytes later is read as a position. It is used
            // only when it lies inside the input, differs from currPos and is not in
            // repeatingPlaces, and only when the 'x' keyword is found at that position.
            if (spec == 115)
            {
                if (source.StartsWith(StringDecoder.cnxq(-1297908705)))
                {
                    source.Seek(source.GetPosition() + 9 + 1, 0);

                    IPdfObject k = PdfObjectFactory.eiru(0);

                    handler.Deserialize(source, ref k);
                    count = k.GetFilter().GetLong();
                    if (count > source.GetLength() || count == currPos || ContainsPosition(repeatingPlaces, count))
                    {
                        continue;
                    }

                    if (count >= source.GetLength())
                    {
                        continue;
                    }

                    if (count < 0)
                    {
                        continue;
                    }

                    source.Seek(count, 0);
                    if (source.StartsWith(StringDecoder.cnxq(-1297739212)))
                    {
                        startRead = count;
                        move = true;
                        break;
                    }
                }
            }

            // An 'x' hit is taken unless its position is in repeatingPlaces or the 's' keyword
            // starts five bytes before it.
            if (spec == 120)
            {
                if (!source.StartsWith(StringDecoder.cnxq(-1297739212)))
                {
                    continue;
                }

                if (ContainsPosition(repeatingPlaces, source.GetPosition()))
                {
                    continue;
                }

                source.Seek(source.GetPosition() - 5, 0);
                if (!source.StartsWith(StringDecoder.cnxq(-1297908705)))
                {
                    startRead = first;
                    move = true;
                    break;
                }
            }

            // A '/' hit walks backwards one byte per pass until bmja accepts the character and
            // PdfIndirectReference.ParseReferenceHeader succeeds, which leaves the reader after
            // the parsed header. A position found in repeatingPlaces ends the walk without a
            // result. Either way, the outer search stops after this hit.
            if (spec == 47)
            {
                if (!source.StartsWith(StringDecoder.cnxq(-1297342472)))
                {
                    continue;
                }

                PdfIndirectReference reh = new PdfIndirectReference();

                bool stop = false;

                while (!move && !stop)
                {
                    source.Seek(-1, SeekOrigin.Current);

                    source.Advance();
                    source.__n57957c9c4f3d16dded004278();

                    if (ByteMatcher.bmja(source.PeekChar()))
                    {
                        long st = source.GetPosition();

                        source.Skip();

                        if (reh.ParseReferenceHeader(source, true, out var fs, out var nm))
                        {
                            if (ContainsPosition(repeatingPlaces, source.GetPosition()))
                            {
                                stop = true;
                                continue;
                            }

                            startRead = source.GetPosition();
                            move = true;
                        }
                        else
                        {
                            source.Seek(st, 0);
                        }
                    }
                }

                break;
            }
        }

        source.Seek(startRead, 0);
        return move;
    }

    /// <summary>
    /// Reads a text table with ReadXrefTable, then the dictionary that follows it, and switches
    /// stream mode off. The value under one key of the old trailer is captured first. It is added
    /// to the parsed dictionary when the key is missing there, or written over the parsed value
    /// when bmiu accepts the string taken from its first array element.
    /// </summary>
    private static void ReadXrefSection(ITextReader source, XrefRebuilder resultXRefStrategy)
    {
        ReadXrefTable(source, resultXRefStrategy);

        IPdfObject result = resultXRefStrategy.trailer;
        IPdfObject val = resultXRefStrategy.trailer[StringDecoder.cnxq(-1297997563)];

        if (source.GetPosition() != source.GetLength())
        {
            // Skips forward byte by byte to the next match of the decoded keyword before
            // deserializing; this whole step is skipped when the table ended exactly at the end of
            // input.
            while (source.GetPosition() < source.GetLength() && !source.StartsWith(StringDecoder.cnxq(-1297910484)))
            {
                source.Seek(1L, SeekOrigin.Current);
            }

            ISerializer2 obj = ContentSerializer.arwi();

            obj.Deserialize(source, ref result);
        }

        // GetParent() of the parsed object gives the dictionary that is reconciled below; a null
        // val leaves it as parsed.
        IDictionaryNode mrgd = result.GetParent();

        if (!mrgd.__n2df2806579443dbb33beeca3(StringDecoder.cnxq(-1297997563)) && val != null)
        {
            mrgd.AddByName(StringDecoder.cnxq(-1297997563), val);
        }
        else if (mrgd.__n2df2806579443dbb33beeca3(StringDecoder.cnxq(-1297997563)) && val != null)
        {
            IObjectList kids = mrgd.__n4c1d6aede4ea4afbe74f034e(StringDecoder.cnxq(-1297997563)).GetRect();

            string resVal = string.Empty;

            if (kids.GetCount() > 0)
            {
                resVal = (kids[0] as IPdfObject).__n67f2fc4b19f4833b32badae0().__n012f9b1b6e7a2b875c53ad31();
            }

            if (ByteMatcher.bmiu(resVal))
            {
                mrgd.SetItem(StringDecoder.cnxq(-1297997563), val);
            }
        }

        // Clearing stream mode also removes the key that SetStream manages from the trailer.
        resultXRefStrategy.SetStream(false);
    }

    /// <summary>
    /// Looks for the 'x' keyword in a window around the reader position, from 300 bytes before it
    /// (at least 1) to 250 bytes after it (at most length - 4). It returns the first 'x' hit not
    /// preceded by the 's' keyword five bytes earlier. Meeting the 's' keyword first, or finding
    /// nothing, returns time, the caller's position. Example: position 1000 in a 5000-byte input
    /// scans 700 to 1249.
    /// </summary>
    private static long LocateXrefStart(ITextReader source, long time)
    {
        long realStart = 0;
        long startSeek = source.GetPosition() - ((long)250 + 50) < 1 ? 1 : source.GetPosition() - ((long)250 + 50);
        long endSeek = source.GetPosition() + 250 > source.GetLength() - 4 ? source.GetLength() - 4 : source.GetPosition() + 250;

        for (realStart = startSeek; realStart < endSeek; realStart++)
        {
            source.Seek(realStart, 0);
            byte specia = source.PeekByte();

            if (System.Convert.ToByte('s') == specia && source.StartsWith(StringDecoder.cnxq(-1297908705)))
            {
                return time;
            }

            if (System.Convert.ToByte('x') == specia && source.StartsWith(StringDecoder.cnxq(-1297739212)))
            {
                source.Seek(-5, SeekOrigin.Current);

                if (!source.StartsWith(StringDecoder.cnxq(-1297908705)))
                {
                    return realStart;
                }
            }
        }

        return time;
    }

    /// <summary>
    /// Loads the cross-reference section at or near the reader position into xrefStream, which must
    /// be an XrefRebuilder. A text table is read with ReadXrefSection; when its trailer holds a
    /// stream position, FollowXrefStm jumps there and the stream is applied as the hybrid part.
    /// Otherwise an object is parsed and applied as a cross-reference stream, and RecoverXref
    /// handles one specific parse failure.
    /// </summary>
    internal static void ReadIncrementalUpdate(ITextReader source, IPdfObject xrefStream)
    {
        try
        {
            long rng = source.GetPosition();

            // The reader flag is switched off for the whole load and back on in finally, even when
            // the load fails.
            source.GetReader().__n5983afec7bf29cf9d9485bf7(false);

            source.Skip();

            XrefRebuilder resultXRefStrategy = (XrefRebuilder)xrefStream;

            resultXRefStrategy.SetOffset(0);
            resultXRefStrategy.SetXrefPosition(source.GetPosition());
            resultXRefStrategy.SetTrailerPosition(source.GetPosition());

            ContentSerializer instance = ContentSerializer.arwi();

            long xrefStart = source.GetPosition();

            // Positions in this list are avoided: no table is read while the reader sits on one,
            // and FindXrefByKeyword rejects them.
            List<long> repeatingPlaces = GetRepeatingPlaces(source.GetReader());

            long beginning, lastXref = -1;

            bool first = true;
            bool isAdditional = false;

            // When the reader is not on the 'x' keyword, the window search runs; it leaves the
            // position unchanged if it finds nothing.
            if (!source.StartsWith(StringDecoder.cnxq(-1297739212)))
            {
                beginning = LocateXrefStart(source, xrefStart);

                source.Seek(beginning, 0);
            }

            if (source.StartsWith(StringDecoder.cnxq(-1297739212)))
            {
                if (!repeatingPlaces.Contains(source.GetPosition()))
                {
                    ReadXrefSection(source, resultXRefStrategy);

                    // A table that put at least one entry into the shared collection ends the
                    // load, unless FollowXrefStm finds a stream position and sets first back to
                    // true.
                    if (resultXRefStrategy.XrefTable().__n30b627fc0724bbcfb27bc014().Count > 0)
                    {
                        first = false;
                    }

                    lastXref = FollowXrefStm(source, resultXRefStrategy, lastXref, ref first, ref isAdditional);
                }
            }

            if (!first)
            {
                return;
            }

            // On a listed position, searches backwards from the end of the input for another
            // section instead.
            if (repeatingPlaces.Contains(source.GetPosition()))
            {
                FindXrefByKeyword(source, rng, source.GetLength() - 9, 1, repeatingPlaces);
            }

            IPdfObject weirdDict = PdfObjectFactory.eiro((INodeInfo)resultXRefStrategy);

            bool needJustPriorLoad = true;
            try
            {
                xrefStart = source.GetPosition();

                source.Advance();
                source.__n57957c9c4f3d16dded004278();

                instance.Deserialize(source, ref weirdDict);
            }
            catch (Exception booom)
            {
                // Only an exception whose message equals one decoded string is recovered, and only
                // if RecoverXref also reports success; otherwise the original exception is
                // rethrown.
                if (booom.Message != StringDecoder.cnxq(-1297343008) || !RecoverXref(source, isAdditional, rng, repeatingPlaces, resultXRefStrategy, instance, ref weirdDict, ref xrefStart, ref needJustPriorLoad))
                {
                    throw;
                }
            }

            // RecoverXref clears this flag after reading a text table, which needs no stream
            // handling.
            if (!needJustPriorLoad)
            {
                return;
            }

            ApplyXrefStream(source, isAdditional, resultXRefStrategy, weirdDict, lastXref);
        }
        catch (InvalidCastException s)
        {
            throw new InvalidObjectException(s.Message);
        }
        catch (InvalidPasswordException)
        {
            // A wrong password ends the load silently, keeping whatever was read so far.
            return;
        }
        finally
        {
            source.GetReader().__n5983afec7bf29cf9d9485bf7(true);
        }
    }

    /// <summary>
    /// Recovers after a failed object parse. xrefStart here is the caller's rng, the position the
    /// load began at, and startOfDictionary is where the failed parse began. It tries, in order: a
    /// text table at the current or searched position; then an indirect object header whose object
    /// is parsed into weirdDict for stream handling; and last, re-reading a table from 4 bytes
    /// before xrefStart.
    /// </summary>
    private static bool RecoverXref(ITextReader source, bool isAdditional, long xrefStart, List<long> repeatingPlaces, XrefRebuilder resultXRefStrategy, ISerializer2 instance, ref IPdfObject weirdDict, ref long startOfDictionary, ref bool needJustPriorLoad)
    {
        source.Seek(startOfDictionary, 0);

        // The backward search runs only when the stream was not reached through FollowXrefStm.
        if (!isAdditional)
        {
            FindXrefByKeyword(source, xrefStart, source.GetLength() - 9, 1, repeatingPlaces);
        }

        if (source.StartsWith(StringDecoder.cnxq(-1297739212)))
        {
            resultXRefStrategy.SetXrefPosition(source.GetPosition());
            ReadXrefSection(source, resultXRefStrategy);

            needJustPriorLoad = false;

            return true;
        }

        PdfIndirectReference reh = new PdfIndirectReference();

        if (reh.ParseReferenceHeader(source, true, out var fs, out var nm))
        {
            resultXRefStrategy.SetXrefPosition(source.GetPosition());

            startOfDictionary = source.GetPosition();

            instance.Deserialize(source, ref weirdDict);

            return true;
        }

        try
        {
            resultXRefStrategy.XrefTable().__n598ebd8082e826301b301cd6();

            // With 2 or fewer entries in the collection, the caller rethrows its original
            // exception.
            if (resultXRefStrategy.XrefTable().__n30b627fc0724bbcfb27bc014().Count <= 2)
            {
                return false;
            }

            resultXRefStrategy.SetXrefPosition(xrefStart);

            source.Seek(xrefStart - 4, 0);

            ReadXrefSection(source, resultXRefStrategy);

            needJustPriorLoad = false;

            return true;
        }
        catch (Exception)
        {
            // Any failure in this last attempt is reported as plj with a fixed decoded message.
            throw new plj(StringDecoder.cnxq(-1297342524));
        }
    }

    /// <summary>
    /// Applies a parsed stream object. When it was reached from a table's trailer (isAdditional),
    /// only its entries are merged, the reader returns to lastXref after the table, and the object
    /// becomes hybrid. Otherwise the object becomes the current item, its dictionary replaces the
    /// trailer, and stream mode is set.
    /// </summary>
    private static void ApplyXrefStream(ITextReader source, bool isAdditional, XrefRebuilder resultXRefStrategy, IPdfObject weirdDict, long lastXref)
    {
        if (isAdditional)
        {
            ReadPlainObjects(resultXRefStrategy, weirdDict);

            if (lastXref != -1)
            {
                source.Seek(lastXref, 0);
            }

            resultXRefStrategy.SetHybrid(true);
            return;
        }

        resultXRefStrategy.SetCurrentItem((IListNode)weirdDict);
        ReadCompressedObjects(resultXRefStrategy, weirdDict);

        resultXRefStrategy.SetStream(true);

        if (weirdDict == null)
        {
            return;
        }

        // If GetDefaultColorSpace() gives an object from this same table that has no entry there,
        // or only a free one, that object is registered in the table.
        if (weirdDict.GetDefaultColorSpace() == null)
        {
            return;
        }

        if (weirdDict.GetDefaultColorSpace().XrefTable() != resultXRefStrategy.XrefTable())
        {
            return;
        }

        ObjectEntry objInfo = resultXRefStrategy.XrefTable().__n445dbef256dbe5f324124ad2(weirdDict.GetDefaultColorSpace());

        if (objInfo == null || objInfo.gvme() == ob.Free)
        {
            resultXRefStrategy.XrefTable().__ncecc31d8be7a2306bbb7495c(weirdDict.GetDefaultColorSpace());
        }
    }

    /// <summary>
    /// When the trailer has the key holding a stream position, this records the current position as
    /// lastXref, sets both flags and seeks to that position, so the caller parses the stream next.
    /// Without the key, nothing changes.
    /// </summary>
    private static long FollowXrefStm(ITextReader source, XrefRebuilder xref, long lastXref, ref bool first, ref bool isAdditional)
    {
        if (xref.GetEntry()[StringDecoder.cnxq(-1297253168)] == null)
        {
            return lastXref;
        }

        lastXref = source.GetPosition();
        var w = xref.GetEntry()[StringDecoder.cnxq(-1297253168)].GetFilter().GetInt();

        first = true;
        isAdditional = true;

        source.Seek(w, 0);
        return lastXref;
    }

    /// <summary>
    /// Takes the position list from the first item of the reader state and calls GetItem()
    /// afterwards; with no items the list is empty.
    /// </summary>
    private static List<long> GetRepeatingPlaces(IBooleanState sr)
    {
        if (sr.GetCount() <= 0)
        {
            return new List<long>();
        }

        var repeater = sr.GetItemAt(0).__n8fe24404484a510093c461c5();

        sr.GetItem();

        return repeater;
    }

    public PdfTokenType Kind() => PdfTokenType.Trailer;

    /// <summary>
    /// Recognizes this object by the keyword the writers put after the position number, either at
    /// the reader position or at the start of a byte array.
    /// </summary>
    bool ICosObject.__na00e035b048b4beee2dacef4(ITextReader source)
    {
        return source.StartsWith(StringDecoder.cnxq(-1297915131));
    }

    bool ICosObject.__na00e035b048b4beee2dacef4(byte[] data)
    {
        return ByteMatcher.bmit(data, StringDecoder.cnxq(-1297915131));
    }

    public bool __n2fcd3592ab256b3ddea9585a(ContentWriter writer)
    {
        return true;
    }

    public IDictionaryNode GetHeader() => this.trailer;

    public void SetHeader(IDictionaryNode value)
    {
        this.trailer = value;
    }

    /// <summary>
    /// A hybrid object becomes a plain stream object, so GetMetadata picks ObjectWriter for the
    /// next write.
    /// </summary>
    public void Flush()
    {
        if (this.IsHybrid())
        {
            this.SetStream(true);
        }

        this.SetHybrid(false);
    }

    public override string GetTypeName()
        => this.__n68e0f558125e68d4add5da61() ? StringDecoder.cnxq(-1297342570) : StringDecoder.cnxq(-1297342588);

    public override PdfTokenType GetStyle() => PdfTokenType.Trailer;

    protected override IPdfObject Clone()
        => new XrefRebuilder((INodeInfo)this);

    public IListNode GetCurrentItem() => this.currentItem;

    private void SetCurrentItem(IListNode value)
    {
        this.currentItem = value;
    }

    public long GetOffset() => this.offset;

    public void SetOffset(long value)
    {
        this.offset = value;
    }

    public long GetLimit() => this.limit;

    public void SetLimit(long value)
    {
        this.limit = value;
    }

    /// <summary>
    /// Despite their names, GetSize returns the xref position and GetCapacity the trailer position.
    /// </summary>
    public long GetSize() => this.xrefPosition;

    public long GetCapacity() => this.trailerPosition;

    internal void SetTrailerPosition(long value)
    {
        this.trailerPosition = value;
    }

    internal void SetXrefPosition(long value)
    {
        this.xrefPosition = value;
    }

    public override IAnnotationManager XrefTable() => this.xrefTable;

    internal void SetXrefTable(IAnnotationManager value)
    {
        this.xrefTable = value;
    }

    public ITextReader __n61c4facb54e199aa17e433a8() => this.reader;

    public bool __n68e0f558125e68d4add5da61() => this.isStream;

    /// <summary>
    /// True adds a name value under the managed key only when the key is absent, so an existing
    /// value is kept. False removes the key. Because the trailer is changed, it must be set before
    /// this is called.
    /// </summary>
    private void SetStream(bool value)
    {
        this.isStream = value;
        if (this.isStream)
        {
            if (!this.trailer.__n2df2806579443dbb33beeca3(StringDecoder.cnxq(-1297759484)))
            {
                this.trailer.AddByName(StringDecoder.cnxq(-1297759484), PdfObjectFactory.eirm(StringDecoder.cnxq(-1297342835)));
            }
        }
        else if (!this.isStream)
        {
            this.trailer.__ndb5b43bdc1ffed4529f544cd(StringDecoder.cnxq(-1297759484));
        }
    }

    /// <summary>
    /// Built once and cached. Whichever of EncryptionInfo or GetEncryptionInfo runs first fixes the
    /// string and handler used, and later arguments are ignored.
    /// </summary>
    public override IEncryptionInfo EncryptionInfo()
    {
        if (this.encryptionInfo == null)
        {
            this.encryptionInfo = PdfObjectFactory.eiti(this.nodeInfo, this.GetEntry(), null, this.GetSecurityHandler());
        }

        return this.encryptionInfo;
    }

    /// <summary>
    /// Resolves the trailer value under one key with ObjectResolver.gvpw and returns its
    /// GetParent(). It returns null when the key is missing or resolution gives null.
    /// </summary>
    public override IDictionaryNode DocumentInfo()
    {
        IDictionaryNode root_catalog = null;

        if (this.GetEntry().__n2df2806579443dbb33beeca3(StringDecoder.cnxq(-1297342624)))
        {
            var root = ObjectResolver.gvpw(this.GetEntry().__n4c1d6aede4ea4afbe74f034e(StringDecoder.cnxq(-1297342624)));

            if (root != null)
            {
                root_catalog = root.GetParent();
            }
        }

        return root_catalog;
    }

    public IListNode Slice(int num, int gen)
        => this.XrefTable().__n9382bfdb30c5c4b095c9795a(num, gen);

    public IDictionaryNode GetEntry() => this.trailer;

    IDictionaryNode INodeInfo.DocumentInfo() => this.DocumentInfo();

    /// <summary>
    /// This interface method returns nodeInfo's table, while the public XrefTable() returns the
    /// field set by SetXrefTable.
    /// </summary>
    IAnnotationManager INodeInfo.XrefTable() => this.nodeInfo.XrefTable();

    INodeInfo INodeInfo.__n5a73a4081cef5c5ad9dbf696() => this;

    string INodeInfo.__nf86f9bd235c9d02a9f5db052() => this.nodeInfo.__nf86f9bd235c9d02a9f5db052();

    IEncryptionInfo INodeInfo.EncryptionInfo() => this.EncryptionInfo();

    /// <summary>
    /// In stream mode, ObjectWriter writes one cross-reference stream built by BuildXrefStream.
    /// Otherwise ObjectStreamWriter writes a text table from BuildXrefTable, plus a stream when the
    /// object is hybrid.
    /// </summary>
    public override ISerializer2 GetMetadata()
    {
        if (this.__n68e0f558125e68d4add5da61())
        {
            return new ObjectWriter();
        }

        return new ObjectStreamWriter();
    }

    public IEncryptionInfo GetEncryptionInfo(string sa, ICustomSecurityHandler chandler)
    {
        if (this.encryptionInfo == null)
        {
            this.encryptionInfo = PdfObjectFactory.eiti(this.nodeInfo, this.GetEntry(), sa, chandler);
        }

        return this.encryptionInfo;
    }

    internal void SetForcedObjectNumber(int v)
    {
        this.forcedObjectNumber = v;
    }

    /// <summary>
    /// Writes the object as a single stream object, followed by the position keyword, a number and
    /// the closing keyword. Deserialize reads either output form through ReadIncrementalUpdate.
    /// </summary>
    private sealed class ObjectWriter : ISerializer2
    {
        public long Serialize(ContentWriter writer, IPdfObject obj)
        {
            return this.WriteObjectValue(writer, obj, true);
        }

        public long WriteObjectValue(ContentWriter writer, IPdfObject obj, bool returnSize)
        {
            var xref = (XrefRebuilder)obj;

            try
            {
                ISerializer2 serializer = PdfObjectFactory.eisy();

                var cha = new string('\n', 1);

                var insertionObject = WriteXrefStreamObject(writer, xref);

                // The position the serializer returns becomes the xref position, and the trailer
                // position is set to the same value.
                var ea = serializer.Serialize(writer, xref.GetCurrentItem());

                xref.SetXrefPosition(ea);
                xref.SetTrailerPosition(xref.GetSize());

                // BuildXrefStream added the offset to this entry. Removing it must give the
                // serializer's position, or an InvalidOperationException is raised; the catch
                // below wraps that in ObjectParseException like any other failure.
                insertionObject.gvls(insertionObject.gvlr() - xref.GetOffset());

                if (xref.GetSize() != insertionObject.gvlr())
                {
                    throw new InvalidOperationException(StringDecoder.cnxq(-1297342928));
                }

                writer.__n102ec957cba1eabacb4417b0(StringDecoder.cnxq(-1297908705) + cha);

                if (xref.GetLimit() < 0)
                {
                    serializer.Serialize(writer, PdfObjectFactory.eiru(xref.GetSize()));
                }
                else
                {
                    serializer.Serialize(writer, PdfObjectFactory.eiru(xref.GetLimit()));
                }

                writer.__n102ec957cba1eabacb4417b0(cha + StringDecoder.cnxq(-1297915131));

                if (returnSize)
                {
                    return xref.GetSize();
                }
            }
            catch (Exception e)
            {
                throw new ObjectParseException(e);
            }
            finally
            {
                writer.GetReader().__n5983afec7bf29cf9d9485bf7(true);
            }

            return 0;
        }

        /// <summary>
        /// Appends a new entry for the stream object. Its number comes from forcedObjectNumber, or
        /// from the table when that is -1; gvlx gets 0; and its position is the writer position
        /// after the leading separator. The entry joins entries before BuildXrefStream runs, so the
        /// stream lists itself.
        /// </summary>
        private ObjectEntry WriteXrefStreamObject(ContentWriter writer, XrefRebuilder xtr)
        {
            writer.__n102ec957cba1eabacb4417b0(StringDecoder.cnxq(-1297787618));

            var newObj = new ObjectEntry();

            newObj.gvmf(ob.None);

            if (xtr.forcedObjectNumber == -1)
            {
                newObj.gvlv(xtr.XrefTable().__n35b0b83e9e824984a916efc6());
            }
            else
            {
                newObj.gvlv(xtr.forcedObjectNumber);
            }

            newObj.gvlx(0);

            xtr.SetCurrentItem(PdfObjectFactory.eiro(xtr.nodeInfo, newObj.gvlt(), newObj.gvlw()));

            xtr.nodeInfo.XrefTable().__ncecc31d8be7a2306bbb7495c(xtr.GetCurrentItem());

            newObj.gvls(writer.GetPosition());

            xtr.entries.Add(newObj);

            var container = PdfObjectFactory.eirv((INodeInfo)xtr);

            container.SetPermissions(BuildXrefStream(xtr.entries, xtr.GetEntry(), xtr.GetOffset()));

            xtr.GetCurrentItem().SetPrevious(container);

            // The writer's reader flag stays off until the finally block in WriteObjectValue turns
            // it back on.
            writer.GetReader().__n5983afec7bf29cf9d9485bf7(false);

            return newObj;
        }

        public void Deserialize(ITextReader setter, ref IPdfObject pdfResource)
        {
            try
            {
                setter.GetReader().__n5983afec7bf29cf9d9485bf7(false);

                ReadIncrementalUpdate(setter, pdfResource);
            }
            finally
            {
                setter.GetReader().__n5983afec7bf29cf9d9485bf7(true);
            }
        }
    }

    /// <summary>
    /// Writes the text form: an optional hybrid stream first, then the table, the trailer, the
    /// keyword and the position. For hybrid objects it adds a second, empty section whose trailer
    /// records where the stream and the table start.
    /// </summary>
    private sealed class ObjectStreamWriter : ISerializer2
    {
        /// <summary>
        /// Works like WriteXrefStreamObject, but the number always comes from the table, and the
        /// built stream gets the same name value SetStream uses. posHolder receives the position
        /// where the stream object starts, which is later stored under the key FollowXrefStm reads.
        /// </summary>
        private void WriteHybridStream(ContentWriter co, XrefRebuilder xre, bool TypeEncryption, ref long posHolder, out IListNode z)
        {
            var handler = PdfObjectFactory.eisy();

            co.__n102ec957cba1eabacb4417b0(StringDecoder.cnxq(-1297787618));

            var insertionObject = new ObjectEntry();

            insertionObject.gvmf(ob.None);

            insertionObject.gvlv(xre.XrefTable().__n35b0b83e9e824984a916efc6());

            insertionObject.gvlx(0);

            z = PdfObjectFactory.eiro(xre.nodeInfo, insertionObject.gvlt(), insertionObject.gvlw());

            xre.SetCurrentItem(z);

            xre.nodeInfo.XrefTable().__ncecc31d8be7a2306bbb7495c(z);

            insertionObject.gvls(co.GetPosition());

            xre.entries.Add(insertionObject);

            var temporaryContainer = PdfObjectFactory.eirv((INodeInfo)xre);

            IDictionaryNode mrgd = xre.GetEntry();

            temporaryContainer.SetPermissions(BuildXrefStream(xre.entries, mrgd, xre.GetOffset()));

            z.SetPrevious(temporaryContainer);

            posHolder = co.GetPosition();

            co.GetReader().__n5983afec7bf29cf9d9485bf7(false);

            ((IDictionaryNode)temporaryContainer).SetItem(StringDecoder.cnxq(-1297759484), new NameObject2(StringDecoder.cnxq(-1297342835)));

            var offPar = handler.Serialize(co, z);

            xre.SetXrefPosition(offPar);
            xre.SetTrailerPosition(xre.GetSize());

            // BuildXrefStream shifted positions by the offset. The shift is undone for every other
            // entry with gvlt() above 0, then for this entry, before the consistency check.
            foreach (var e in xre.entries)
            {
                if (!ReferenceEquals(e, insertionObject) && xre.GetOffset() > 0 && e.gvlt() > 0)
                {
                    e.gvls(e.gvlr() - xre.GetOffset());
                }
            }

            insertionObject.gvls(insertionObject.gvlr() - xre.GetOffset());

            if (xre.GetSize() != insertionObject.gvlr())
            {
                throw new InvalidOperationException(StringDecoder.cnxq(-1297342928));
            }
        }

        public long Serialize(ContentWriter co, IPdfObject rt)
        {
            return this.WriteObjectValue(co, rt, true);
        }

        public long WriteObjectValue(ContentWriter co, IPdfObject rt, bool TypeEncrypt)
        {
            long rt2 = 0;

            try
            {
                co.GetReader().__n5983afec7bf29cf9d9485bf7(false);

                var xre = (XrefRebuilder)rt;

                var handler = PdfObjectFactory.eisy();

                var cha = new string('\n', 1);

                long posHolder = 0;

                if (xre.IsHybrid())
                {
                    WriteHybridStream(co, xre, TypeEncrypt, ref posHolder, out var z);
                }

                var startPos = co.GetPosition();

                // The table's start replaces the position set by the hybrid stream, so the number
                // written after the trailer points at the table unless a limit is set.
                xre.SetXrefPosition(co.GetPosition());
                co.__n102ec957cba1eabacb4417b0(StringDecoder.cnxq(-1297739212) + cha);

                string stAdd = BuildXrefTable(xre.entries, xre.GetOffset(), out int entryOff);

                // entryOff from BuildXrefTable makes the trailer position the point just after the
                // first subsection's count in the written text.
                xre.SetTrailerPosition(co.GetPosition() + entryOff);

                co.__n102ec957cba1eabacb4417b0(stAdd);

                co.__n102ec957cba1eabacb4417b0(StringDecoder.cnxq(-1297908651) + cha);

                // The count key gets one more than __ne3880ab002e1ed5a6a860437() of the table.
                xre.GetEntry().SetItem(StringDecoder.cnxq(-1297759361), PdfObjectFactory.eiru(xre.XrefTable().__ne3880ab002e1ed5a6a860437() + 1));

                IDictionaryNode mrgd = xre.GetHeader().GetParent();

                this.MarkKids(mrgd);

                handler.Serialize(co, xre.GetHeader());

                co.__n102ec957cba1eabacb4417b0(cha + StringDecoder.cnxq(-1297908705) + cha);

                if (xre.GetLimit() < 0)
                {
                    handler.Serialize(co, PdfObjectFactory.eiru(xre.GetSize()));
                }
                else
                {
                    handler.Serialize(co, PdfObjectFactory.eiru(xre.GetLimit()));
                }

                co.__n102ec957cba1eabacb4417b0(cha + StringDecoder.cnxq(-1297915131) + cha);

                // Writes the hybrid tail: an empty subsection whose trailer gets posHolder under
                // the key FollowXrefStm follows and startPos under another key. Its position
                // number is startOfPrev, so the last position written points at this section.
                if (xre.IsHybrid())
                {
                    var startOfPrev = co.GetPosition();

                    co.__n102ec957cba1eabacb4417b0(StringDecoder.cnxq(-1297739212) + cha);

                    long bpb = 0, sht = 0;

                    // The subsection header is two zeros around a decoded separator.
                    co.__n102ec957cba1eabacb4417b0(bpb + StringDecoder.cnxq(-1297775976) + sht + cha);
                    co.__n102ec957cba1eabacb4417b0(StringDecoder.cnxq(-1297908651) + cha);

                    xre.GetHeader().GetParent().SetItem(StringDecoder.cnxq(-1297253168), new NumberValue(posHolder));
                    xre.GetHeader().GetParent().SetItem(StringDecoder.cnxq(-1297997324), new NumberValue(startPos));

                    handler.Serialize(co, xre.GetHeader());

                    co.__n102ec957cba1eabacb4417b0(cha + StringDecoder.cnxq(-1297908705) + cha);

                    handler.Serialize(co, PdfObjectFactory.eiru(startOfPrev));

                    co.__n102ec957cba1eabacb4417b0(cha + StringDecoder.cnxq(-1297915131) + cha);
                }

                // TypeEncrypt decides whether the table position is returned; otherwise the method
                // returns 0.
                if (TypeEncrypt)
                {
                    rt2 = xre.GetSize();
                }
            }
            catch (InvalidCastException e)
            {
                throw new InvalidObjectException(e.Message);
            }
            finally
            {
                co.GetReader().__n5983afec7bf29cf9d9485bf7(true);
            }

            return rt2;
        }

        /// <summary>
        /// For each array element under the key that ReadXrefSection carries over, calls
        /// __nb3965ed19d51186cb69014c5(true) on its __n67f2fc4b19f4833b32badae0() result, skipping
        /// nulls. A missing key or a missing array leaves everything unchanged.
        /// </summary>
        private void MarkKids(IDictionaryNode adt)
        {
            if (adt == null)
            {
                return;
            }

            if (!adt.__n2df2806579443dbb33beeca3(StringDecoder.cnxq(-1297997563)))
            {
                return;
            }

            var tmpVal = adt[StringDecoder.cnxq(-1297997563)];

            if (tmpVal.GetRect() == null)
            {
                return;
            }

            foreach (IPdfObject obj in tmpVal.GetRect())
            {
                if (obj.__n67f2fc4b19f4833b32badae0() == null)
                {
                    continue;
                }

                obj.__n67f2fc4b19f4833b32badae0().__nb3965ed19d51186cb69014c5(true);
            }
        }

        /// <summary>
        /// Takes the same load path as ObjectWriter.Deserialize; the format found in the input, not
        /// the choice of writer, decides between text and stream.
        /// </summary>
        public void Deserialize(ITextReader setter, ref IPdfObject pdfResource)
        {
            try
            {
                setter.GetReader().__n5983afec7bf29cf9d9485bf7(false);

                ReadIncrementalUpdate(setter, pdfResource);
            }
            finally
            {
                setter.GetReader().__n5983afec7bf29cf9d9485bf7(true);
            }
        }
    }
}
