/*
 * Two builders used while reading and writing a document. BlockTree turns a flat sequence of
 * AddEntry calls, each carrying a number, into a tree of TreeNode objects under a fixed root, and
 * keeps each labeled element by its index key. WriteTo then emits a header for the root, walks the
 * root's chain of nodes and finally writes every stored element. StyleRecordReader takes a block
 * segment's bytes and branches on the context's wcf() number. It either hands a trimmed copy to a
 * line-style serializer, or splits the block into typed records using a directory at its end,
 * running a reader for each record and appending it to the caller's record list.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Aspose.Diagram;

internal sealed class BlockTree
{
    /// <summary>
    /// Handed to the root and to every node AddEntry creates.
    /// </summary>
    private readonly BlockContext _context;
    private readonly TreeNode _root;
    /// <summary>
    /// The most recently added node; AddEntry starts its placement search from here, so the shape
    /// of the tree depends on the order of AddEntry calls.
    /// </summary>
    private TreeNode _current;
    /// <summary>
    /// Keyed by each element's GetIndexKey(); a later element with the same key replaces the
    /// earlier one, so each key is written once.
    /// </summary>
    private Hashtable _entries;

    /// <summary>
    /// Initializes a new instance of the <see cref="BlockTree"/> class.
    /// </summary>
    internal BlockTree(BlockContext w)
    {
        _context = w;
        // The root gets -1 where AddEntry passes park, and no element. It starts as _current, so
        // the first entry is compared against it.
        _root = new TreeNode(_context, StringTable.GetString2(-231469465), -1, null, true);
        _current = _root;
        _entries = new Hashtable();
    }

    /// <summary>
    /// Add an entry.
    /// </summary>
    internal void AddEntry(String act, int park, LabeledElement tr, Boolean pt)
    {
        _entries[tr.GetIndexKey()] = tr;
        TreeNode cur = new TreeNode(_context, act, park, tr, pt);
        // The new node's ojx is compared with that of the last node added. Greater nests it under
        // that node, smaller closes one or more nodes first, and equal makes it a sibling.
        if (cur.ojx > _current.ojx)
        {
            _current.okf(cur);
        }
        else if (cur.ojx < _current.ojx)
        {
            // Walks up through okg() until it reaches a node whose ojx is below the new one's,
            // then attaches there. For example, with a chain of ojx 0, 1, 2 ending at _current and
            // a new value of 1, the walk passes 2 and 1 and attaches under 0.
            while (_current.ojx >= cur.ojx)
            {
                _current = _current.okg();
            }
            _current.okf(cur);
        }
        else
        {
            // Equal ojx: the node is attached one okg() step above _current, the same step the
            // loop above takes.
            _current.okg().okf(cur);
        }
        // Whichever branch placed it, the new node becomes the reference point for the next call.
        _current = cur;
        return;
    }

    /// <summary>
    /// Write the tree and its entries.
    /// </summary>
    /// <param name="X">Writer</param>
    internal void WriteTo(StringTableWriter X)
    {
        // Output order is the root through AddEntry, then a block between mow and mox, then
        // WriteEnd, then the node chain, then the stored elements. The block holds a fixed
        // name/value pair plus the keys of the root's oki and okj nodes when those exist.
        X.AddEntry(_root);
        X.mow();
        X.mov(StringTable.GetString2(-231352829), StringTable.GetString2(-231353328));
        if (_root.oki() != null)
            X.mov(StringTable.GetString2(-231357966), _root.oki().GetIndexKey());
        if (_root.okj() != null)
            X.mov(StringTable.GetString2(-231358009), _root.okj().GetIndexKey());
        X.mox();
        X.WriteEnd();
        // Starts at the root's oki and follows okh links, writing each node until okh returns
        // null.
        for (TreeNode cur = _root.oki(); cur != null; cur = cur.okh())
        {
            cur.Write(X);
        }
        // Hashtable enumeration order is unspecified, so elements are not guaranteed to be written
        // in the order they were added.
        foreach (string key in _entries.Keys)
        {
            LabeledElement val = (LabeledElement)_entries[key];
            val.Write(X);
        }
    }
    /// <summary>
    /// Determine if the tree is empty.
    /// </summary>
    /// <returns>boolean</returns>
    internal Boolean IsEmpty()
    {
        // Empty means the root has no oki node, the same node WriteTo starts its chain from.
        return _root.oki() == null;
    }
    /// <summary>
    /// Return the key of the root node.
    /// </summary>
    /// <returns>root key</returns>
    internal String GetRootName()
    {
        return _root.GetIndexKey();
    }
}
internal sealed class StyleRecordReader : FormulaRecordReader
{
    private StyleSheet _styleSheet;
    /// <summary>
    /// The same array given to the base reader; the parsing below reads the directory and record
    /// bytes from it directly.
    /// </summary>
    private byte[] _data;
    private int _version;
    private DocumentContext2 _context;
    /// <summary>
    /// Supplied by the caller; every record reader created here is appended after it has run.
    /// </summary>
    private ItemList2 _records;

    /// <summary>
    /// Initializes a new instance of the <see cref="StyleRecordReader"/> class.
    /// </summary>
    /// <param name="util">Document context</param>
    /// <param name="st">StyleSheet</param>
    /// <param name="data">Block segment</param>
    /// <param name="rangeList">Record list</param>
    public StyleRecordReader(DocumentContext2 util, StyleSheet st, BlockSegment data, ItemList2 rangeList) : base(util, data.GetData(), st.afvw(), 35)
    {
        _context = util;
        _styleSheet = st;
        _data = data.GetData();
        _version = util.wcf();
        _records = rangeList;
    }
    protected override void OnEndRead()
    {
    }

    protected override void __n7fb7938691605ba2e77dbec2()
    {
        bool hasStyle;
        int i;
        short type, start, stop;
        byte[] content;
        short end;
        int position, size;
        byte[] data;
        // Numbers below 5 and exactly 5 take different paths; any higher wcf() leaves the block
        // unparsed.
        if (_context.wcf() < 5)
        {
            // Blocks of 64 bytes or fewer are ignored. Longer ones lose their first 36 bytes, and
            // the rest is read as line style without adding anything to _records.
            if (_data.Length > 64)
            {
                content = new byte[_data.Length - 36];
                System.Array.Copy(_data, 36, content, 0, _data.Length - 36);
                FormulaRecordReader reader = new LineStyleSerializer(_context, _styleSheet.Line, content);
                reader.ProcessMode(ExecutionMode.Default);
                return;
            }
        }
        else if (_context.wcf() == 5)
        {
            int length = _data.Length;

            // The last four bytes hold two Int16 values: the record count, then the end offset of
            // the final record.
            short count = BinaryConverter.ReadInt16(_data, length - 4);
            end = BinaryConverter.ReadInt16(_data, length - 2);
            if (count == 0)
                return;
            // The directory sits just before those four bytes, one 4-byte entry per record; if the
            // block is too short for it, nothing is read. A negative count passes this check, but
            // the loop then runs zero times.
            int minLength = 4 + count * 4;
            if (length < minLength)
                return;
            hasStyle = false;
            for (i = 0; i < count; i++)
            {
                // Entries run backwards: entry 0 is the 4 bytes just before the trailer, entry 1
                // the 4 before that, and so on, each holding a type and then a start offset. In a
                // 40-byte block, entry 0 is at 32 and entry 1 at 28.
                position = length - 4 - (i + 1) * 4;
                type = BinaryConverter.ReadInt16(_data, position);
                start = BinaryConverter.ReadInt16(_data, position + 2);
                // When the first record is type 147, the second record's start moves 3 bytes on,
                // and a third record of type 134 starts 2 bytes on.
                if (i == 0 && type == 147)
                {
                    hasStyle = true;
                }
                if (i == 1)
                {
                    if (hasStyle)
                    {
                        start += 3;
                    }
                }
                if (i == 2)
                {
                    if (hasStyle && type == 134)
                    {
                        start += 2;
                    }
                }

                // A record ends where the next entry starts, read fresh from the directory, so the
                // shifts above never shorten the previous record. The last record ends at the
                // trailer's end offset. In the 40-byte example, record 0 ends at the start stored
                // at offset 30.
                if (i == (count - 1))
                {
                    stop = end;
                }
                else
                {
                    int next = length - 4 - (i + 2) * 4;
                    stop = BinaryConverter.ReadInt16(_data, next + 2);
                }

                // The first entry that breaks these bounds stops the whole loop; records already
                // dispatched stay in _records.
                if (start < 0 || start > end || start >= stop || stop > length)
                    return;
                size = stop - start;
                data = new byte[size];
                System.Array.Copy(_data, (int)start, data, 0, size);
                DispatchRecord(type, data);
            }
        }
    }

    public void DispatchRecord(short cty, byte[] data)
    {
        // Types 147, 133, 134 and 135 select the style-sheet part to read into; any other type is
        // dropped.
        if (cty == 147)
        {
            ProcessStyleRecord(data);
        }
        else if (cty == 133)
        {
            ProcessLineRecord(data);
        }
        else if (cty == 134)
        {
            ProcessFillRecord(data);
        }
        else if (cty == 135)
        {
            ProcessTextRecord(data);
        }
    }

    public void ProcessLineRecord(byte[] value)
    {
        // Each Process method runs its reader at once and only then adds it to _records, so the
        // list holds readers in directory order.
        FormulaRecordReader converter = new LineStyleApplier(_context, _styleSheet.Line, value);
        converter.ProcessMode(ExecutionMode.Default);
        _records.Add(converter);
    }

    public void ProcessFillRecord(byte[] value)
    {
        FormulaRecordReader converter = new FillStyleRecord(_context, _styleSheet.Fill, value);
        converter.ProcessMode(ExecutionMode.Default);
        _records.Add(converter);

    }

    public void ProcessTextRecord(byte[] value)
    {
        FormulaRecordReader converter = new TextBlockRecord3(_context, _styleSheet.TextBlock, value);
        converter.ProcessMode(ExecutionMode.Default);
        _records.Add(converter);

    }

    public void ProcessStyleRecord(byte[] value)
    {
        FormulaRecordReader converter = new StylePropertyRecord(_context, _styleSheet.StyleProp, value);
        converter.ProcessMode(ExecutionMode.Default);
        _records.Add(converter);

    }
}
