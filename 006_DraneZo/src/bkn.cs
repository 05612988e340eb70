/*
 * Supplies lookup and bookkeeping types for a document and styling pipeline: node-type bit flags,
 * an empty scope, interning pools for names and references, an index of known and runtime-added
 * bindings, a two-value parameter rule, a grid allocator and a line text formatter.
 * ReferenceResolver wraps a NameTable5 and passes strings and keys through its pools' Intern
 * calls, returning the fmfy member of each result. SymbolIndex fills a fixed array from
 * ComponentCatalog at construction. When the PreserveNewlineNode flag is set, it also appends
 * further entries on demand with rising indexes. TextFormatter collects ValueHolder15 entries in a
 * stack of line buffers that callers open and close in pairs, merges closed buffers outward, and
 * normalizes the flat result in Clear before BuildText joins it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.ComVisible(true)]
[ScopeAttribute(ElementKind.Class)]
internal abstract class NodeFlagSource : ObservableModel, INodeFilter
{
    #region Static Members

    internal static readonly NodeFlagSource Default = new DefaultNodeFlag();
    /// <summary>
    /// Maps a node's NodeType to a single-bit long, so the values for several types can be OR'd
    /// into one mask and tested with AND. For example, ElementNode gives 1 and CommentNode gives
    /// 128. Any type not listed falls to 0 and so sets no bit.
    /// </summary>
    internal static long GetNodeFlags(Node4 a)
    {
        return a.NodeType switch
        {
            ivf.TextNode => (long)4,
            ivf.CommentNode => (long)128,
            ivf.ElementNode => (long)1,
            ivf.DocumentNode => (long)256,
            ivf.DocumentTypeNode => (long)512,
            ivf.DocumentFragmentNode => (long)1024,
            ivf.CDataNode => (long)8,
            ivf.EntityNode => (long)32,
            ivf.EntityReferenceNode => (long)16,
            ivf.NotationNode => (long)2048,
            ivf.ProcessingInstructionNode => (long)64,
            _ => (long)0,
        };
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Subclasses decide the short result for a node; DefaultNodeFlag, reached through Default,
    /// answers 1 for every node.
    /// </summary>
    public abstract short ResolveKind(Node4 node);

    /// <summary>
    /// Returns the INodeFilter type object rather than the concrete class's type.
    /// </summary>
    public override Type __n3f812deee7c3ee41e296e983()
    {
        return typeof(INodeFilter);
    }

    #endregion

    #region Nested Types

    private sealed class DefaultNodeFlag : NodeFlagSource
    {
        #region Public Methods

        /// <summary>
        /// Never reads the argument, so any node, even null, yields 1.
        /// </summary>
        public override short ResolveKind(Node4 a)
        {
            return 1;
        }

        #endregion
    }

    #endregion
}

internal abstract class SymbolScope : IDisposable
{
    #region Static Members

    public static readonly SymbolScope Empty = new EmptySymbolScope();

    #endregion

    #region Public Methods

    public abstract string Prefix();

    public abstract ChainableBuilder ResolveLocal(string uri);

    public abstract ChainableBuilder ResolveGlobal(string prefix);

    public abstract ChainableBuilder GetDefault();

    public abstract void Register(ChainableBuilder ns);

    /// <summary>
    /// Standard dispose pattern: subclasses release their state by overriding ReleaseResources, and
    /// SuppressFinalize keeps a finalizer from running after an explicit Dispose.
    /// </summary>
    public void Dispose()
    {
        ReleaseResources(disposing: true);
        GC.SuppressFinalize(this);
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Empty in the base class, so disposing a scope that does not override it, such as Empty, has
    /// no effect.
    /// </summary>
    protected virtual void ReleaseResources(bool disposing)
    {
    }

    #endregion

    #region Nested Types

    /// <summary>
    /// Answers every lookup with ChainableBuilder.avor and keeps nothing registered, so it can
    /// stand in where no real scope is present.
    /// </summary>
    private sealed class EmptySymbolScope : SymbolScope
    {
        internal static readonly EmptySymbolScope Instance = new EmptySymbolScope();

        #region Public Methods

        public override string Prefix()
        {
            return string.Empty;
        }

        public override ChainableBuilder ResolveLocal(string uri)
        {
            return ChainableBuilder.avor;
        }

        public override ChainableBuilder ResolveGlobal(string prefix)
        {
            return ChainableBuilder.avor;
        }

        public override ChainableBuilder GetDefault()
        {
            return ChainableBuilder.avor;
        }

        public override void Register(ChainableBuilder ns)
        {
        }

        #endregion
    }

    #endregion
}

/// <summary>
/// Each instance owns its own NigCache and FhqCache, so keys looked up through different resolvers
/// go to different pools; the name and text pools come from the NameTable5 passed in.
/// </summary>
internal sealed class ReferenceResolver
{
    private readonly NameTable5 _nameTable;
    private readonly NigCache _keyCache;
    private readonly FhqCache _referenceCache;
    private readonly StringComparerHolder _names;
    private readonly StringInterner2 _texts;

    #region Constructors

    public ReferenceResolver(NameTable5 nameTable)
    {
        _nameTable = nameTable;
        _keyCache = new NigCache();
        _referenceCache = new FhqCache();
        // Both pools are fetched once here, so later calls do not go back to the name table.
        _names = nameTable.criz();
        _texts = nameTable.criy();
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Null passes straight through; otherwise the name goes through the name pool and its fmfy
    /// member is returned.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public string ResolveName(string name)
    {
        if(name == null)
        {
            return null;
        }

        return _names.Intern(name).fmfy;
    }

    /// <summary>
    /// Interns the name in the name pool first and hands that result to the text pool, so the text
    /// pool receives the name pool's value. Null yields NullableText.Null instead of throwing.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public NullableText ResolveKind(string name)
    {
        if(name == null)
        {
            return NullableText.Null;
        }

        name = _names.Intern(name).fmfy;
        return _texts.GetOrAdd(name).fmfy;
    }

    public CacheKey2 Lookup(CacheKey2 key)
    {
        return _keyCache.Intern(key).fmfy;
    }

    public ReferenceInfo Lookup(ReferenceInfo reference)
    {
        return _referenceCache.Intern(reference).fmfy;
    }

    public NameTable5 GetContext()
    {
        return _nameTable;
    }

    public StringInterner2 GetCodeTable()
    {
        return _texts;
    }

    /// <summary>
    /// Forwards the three strings unchanged to the name table's criu.
    /// </summary>
    public QualifiedName CreateReference(string first, string second, string third)
    {
        return _nameTable.criu(first, second, third);
    }

    #endregion

    #region Nested Types

    /// <summary>
    /// Typed intern pools for the two lookup kinds; each holds a static EquatableComparer for its
    /// element type.
    /// </summary>
    private sealed class FhqCache : InternPool<ReferenceInfo>
    {
        #region Static Members

        private static readonly IEqualityComparer<ReferenceInfo> Comparer = new EquatableComparer<ReferenceInfo>();

        #endregion
    }

    private sealed class NigCache : InternPool<CacheKey2>
    {
        #region Static Members

        private static readonly IEqualityComparer<CacheKey2> Comparer = new EquatableComparer<CacheKey2>();

        #endregion
    }

    #endregion
}

/// <summary>
/// Index of bindings by integer and by name. Slots below _knownCount come from ComponentCatalog.
/// Only when dynamic entries are kept do names outside the catalog get new indexes starting at
/// _knownCount.
/// </summary>
internal sealed class SymbolIndex
{
    private readonly BindingInfo2[] _knownEntries;
    private readonly Dictionary<string, int> _indexByName;
    private readonly Dictionary<int, int> _pairs = new Dictionary<int, int>();

    private readonly bool _keepDynamic;
    private readonly List<BindingInfo2> _dynamicEntries;
    private readonly int _knownCount;
    private int _nextIndex;

    #region Constructors

    public SymbolIndex(Document4 flags)
    {
        var nodeTypes = ComponentCatalog.GetUniqueItems();
        // The array length is the largest value type plus one, so every catalog entry has a slot
        // at its own numeric value. For example, value types 0, 3 and 7 give 8 slots, with slots
        // 1, 2, 4, 5 and 6 left null.
        _knownCount = (int)nodeTypes.Max(a => a.GetValueType()) + 1;

        _knownEntries = new BindingInfo2[_knownCount];
        _indexByName = new Dictionary<string, int>(_knownCount);

        {
            var nodes = nodeTypes.Count;
            for(var i = 0; i < nodes; i++)
            {
                var node = nodeTypes[i];
                var index = (int)node.GetValueType();
                var key = node.GetKeyName();
                // A repeated key name makes Dictionary.Add throw, while a repeated value type just
                // overwrites the earlier array slot.
                _knownEntries[index] = new BindingInfo2(node.GetValueType(), node.GetKeyName(), node);
                _indexByName.Add(key, index);
            }
        }

        // Dynamic indexes begin right after the highest catalog slot so they never collide with
        // it.
        _nextIndex = _knownCount;
        // Only this flag enables dynamic entries; without it _dynamicEntries stays null and every
        // dynamic branch below is skipped.
        _keepDynamic = (flags & Document4.PreserveNewlineNode) == Document4.PreserveNewlineNode;

        if(_keepDynamic)
        {
            _dynamicEntries = new List<BindingInfo2>();
        }

        _pairs.Add(235, 331);
        _pairs.Add(331, 235);
    }

    #endregion

    #region Public Methods

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public string GetName(int index)
    {
        // Unused catalog slots and unmatched dynamic indexes both come back as a null name.
        var result = GetEntry(index);
        return result != null ? result.GetName() : null;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public int GetIndex(string key)
    {
        var result = GetEntry(key);
        // Returns -1 for unknown names, so callers must check the result before using it as an
        // index.
        return result != null ? (int)result.GetSource() : -1;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public BindingInfo2 GetEntry(int index)
    {
        // Negative indexes and indexes above _nextIndex throw. Those below _knownCount are read
        // directly from the array. The rest are found by a scan of dynamic entries, or give null.
        if(index < 0 || index > _nextIndex)
        {
            throw new IndexOutOfRangeException();
        }

        if(index < _knownCount)
        {
            return _knownEntries[index];
        }

        // If the entry is not in the well-known list and dynamic entries are kept,
        // search them for a match.
        if(_keepDynamic)
        {
            // Linear search by source value, so its cost grows with the number of names added at
            // runtime.
            for(int i = _dynamicEntries.Count, j = 0; j < i; j++)
            {
                var a = _dynamicEntries[j];

                if((int)a.GetSource() == index)
                {
                    return a;
                }
            }
        }

        return null;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public BindingInfo2 GetEntry(string key)
    {
        // Catalog names are checked through the dictionary first, so a dynamic entry can never
        // shadow a catalog name.
        var success = _indexByName.TryGetValue(key, out var index);

        if(success)
        {
            return _knownEntries[index];
        }

        // If the entry is not in the well-known list and dynamic entries are kept,
        // search them for a match.
        if(_keepDynamic)
        {
            for(int i = _dynamicEntries.Count, j = 0; j < i; j++)
            {
                var a = _dynamicEntries[j];

                // String == is ordinal and case-sensitive, so names differing only in case are
                // distinct entries.
                if(a.GetName() == key)
                {
                    return a;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Performs the same lookup as GetEntry(string). A name found nowhere gets a new BindingInfo2
    /// whose value kind is the next free index and whose function is a ValueFunction for that name.
    /// With dynamic entries off, it returns null instead.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public BindingInfo2 GetOrAddEntry(string key)
    {
        var success = _indexByName.TryGetValue(key, out var index);

        if(success)
        {
            return _knownEntries[index];
        }

        // If the entry is not in the well-known list and dynamic entries are kept,
        // search them for a match.
        if(_keepDynamic)
        {
            for(int i = _dynamicEntries.Count, j = 0; j < i; j++)
            {
                var a = _dynamicEntries[j];

                if(a.GetName() == key)
                {
                    return a;
                }
            }

            // Example: with 10 catalog slots, the first new name gets index 10 and _nextIndex
            // becomes 11, so GetEntry(10) then finds it by scan.
            index = _nextIndex;

            var result = new BindingInfo2((ValueKind2)index, key, new ValueFunction(key));
            _nextIndex++;

            _dynamicEntries.Add(result);

            return result;
        }

        return null;
    }

    public int GetNextIndex()
    {
        return _nextIndex;
    }

    #endregion
}

/// <summary>
/// Parameter rule with exactly two keys: one argument fills both keys, and two arguments fill them
/// in order.
/// </summary>
internal sealed class PairedKeyRule : DependencyResolver
{
    #region Public Methods

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580654744);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.PairedKey;
    }

    public override bool __n9d64a99af659c8417d6daca9()
    {
        return false;
    }

    /// <summary>
    /// Splits args with TokenSplitter. A single member x maps both keys to x. Members x and y map
    /// the first key to x and the second to y. A third member makes it throw the exception built by
    /// CharUtils.DuplicateName from that member's text.
    /// </summary>
    protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(StyleEngine context, IMeasurement args)
    {
        IList<IMeasurement> members = TokenSplitter.dlsn(args);

        if(members.Count > 2)
        {
            throw CharUtils.DuplicateName(members[2].ToString());
        }

        if(members.Count == 1)
        {
            // Adds to the list returned by the splitter, so that list is changed in place.
            members.Add(members[0]);
        }

        return new Dictionary<string, IList<IMeasurement>>
        {
            { StringDecoder2.GetString(1580654754), new List<IMeasurement> { members[0] } },
            { StringDecoder2.GetString(1580654738), new List<IMeasurement> { members[1] } }
        };
    }

    /// <summary>
    /// Lists the same two keys, in the same order, as BuildParameterMap; a new key must be added in
    /// both places to keep them in step.
    /// </summary>
    public override List<string> GetDependencyKeys()
    {
        return new List<string> { StringDecoder2.GetString(1580654754), StringDecoder2.GetString(1580654738) };
    }

    #endregion
}

/// <summary>
/// Mutable state holder whose fields, apart from the reader, are read and written through paired
/// Get and Set methods; the reader from the constructor is handed to every cell it creates.
/// </summary>
internal sealed class GridBuilder
{
    private readonly BitStreamReader3 _reader;
    private int[] _indexes;
    private int _currentIndex;
    private FrameBuffer2 _writer;
    private GridCell[][] _grid;
    private int _rowCount;
    private int _columnCount;
    private Cursor2 _cursor;
    private int _depth;

    #region Constructors

    public GridBuilder(BitStreamReader3 reader)
    {
        _reader = reader;
    }
    #endregion

    #region Properties

    internal int[] GetIndexes()
    {
        return _indexes;
    }

    internal void SetIndexes(int[] value)
    {
        _indexes = value;
    }

    internal int GetCurrentIndex()
    {
        return _currentIndex;
    }

    internal void SetCurrentIndex(int value)
    {
        _currentIndex = value;
    }

    internal FrameBuffer2 GetWriter()
    {
        return _writer;
    }

    internal void SetWriter(FrameBuffer2 value)
    {
        _writer = value;
    }

    internal GridCell[][] GetGrid()
    {
        return _grid;
    }

    internal void SetGrid(GridCell[][] value)
    {
        _grid = value;
    }

    internal int GetRowCount()
    {
        return _rowCount;
    }

    internal void SetRowCount(int value)
    {
        _rowCount = value;
    }

    internal int GetColumnCount()
    {
        return _columnCount;
    }

    internal void SetColumnCount(int value)
    {
        _columnCount = value;
    }

    internal Cursor2 GetCursor()
    {
        return _cursor;
    }

    internal void SetCursor(Cursor2 value)
    {
        _cursor = value;
    }

    internal int GetDepth()
    {
        return _depth;
    }

    internal void SetDepth(int value)
    {
        _depth = value;
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Needs SetWriter to have been called first; both values are forwarded with PlaneFlags.None.
    /// </summary>
    public void WriteCell(int value1, int value2)
    {
        GetWriter().Configure(value1, value2, PlaneFlags.None);
    }

    /// <summary>
    /// Builds a jagged array of GetColumnCount() inner arrays with value cells each, so
    /// SetColumnCount must be called first. For example, 3 columns and value 4 give 12 cells, each
    /// a new GridCell over the shared reader. Zero columns yield an empty outer array.
    /// </summary>
    public void AllocateGrid(int value)
    {
        SetGrid(new GridCell[GetColumnCount()][]);
        for (int a = 0; a < GetColumnCount(); a++)
        {
            GetGrid()[a] = new GridCell[value];
            for (int b = 0; b < value; b++)
            {
                GetGrid()[a][b] = new GridCell(_reader);
            }
        }
    }
    #endregion
}

/// <summary>
/// Collects entries in nested line buffers: SetFlag opens a buffer, SetEnabled closes it, and calls
/// in between add to the innermost open buffer. Peek and Pop throw when no buffer is open.
/// </summary>
internal sealed class TextFormatter : IStateWriter
{
    private List<ValueHolder15> _entries;
    private Stack<List<ValueHolder15>> _lineBuffers;
    private Document8 _document;
    private ToggleState _lineMode;
    private bool _finalized;

    #region Constructors

    public TextFormatter(ToggleState tcLineMode, Document8 streamProcessor)
    {
        _lineMode = tcLineMode;
        _document = streamProcessor;
        _entries = new List<ValueHolder15>();
        _lineBuffers = new Stack<List<ValueHolder15>>();
    }
    #endregion

    #region Properties

    internal bool IsFinalized()
    {
        return _finalized;
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Joins the first text of each entry in order, using a pooled builder that is returned after
    /// ToString. Entries not yet normalized by Clear are joined as they are.
    /// </summary>
    public string BuildText()
    {
        var buffer = StringBuilderPool.Rent();

        foreach(var currentLineFormatLogEntry in _entries)
        {
            buffer.Append(currentLineFormatLogEntry.GetFirstText());
        }

        var result = buffer.ToString();
        StringBuilderPool.Return(buffer);

        return result;
    }

    /// <summary>
    /// Each call pushes one empty buffer, which a later SetEnabled call pops.
    /// </summary>
    public void SetFlag(bool reset)
    {
        _lineBuffers.Push(new List<ValueHolder15>());
    }

    /// <summary>
    /// Adds a newline marker to the innermost open buffer; Clear later turns it into text.
    /// </summary>
    public void Reset()
    {
        _lineBuffers.Peek().Add(new ValueHolder15(ValueHolder15.ValueKind.NewLine));
    }

    /// <summary>
    /// Pops the innermost buffer. In strict mode, the first and last text entries that differ from
    /// the fixed string compared here lose leading and trailing whitespace, but only when
    /// IsDefaultText holds for them.
    /// </summary>
    public void SetEnabled(bool strict)
    {
        List<ValueHolder15> lineBuffer = _lineBuffers.Pop();

        if(lineBuffer.Count > 0)
        {
            int index;

            if(strict)
            {
                // If there's at least one non-space character in the buffer,
                // trim all leading space characters.
                index = lineBuffer.FindIndex(0, a => a.GetKind() == ValueHolder15.ValueKind.Text && a.GetFirstText() != StringDecoder2.GetString(1580706464));

                if(index >= 0 && lineBuffer[index].IsDefaultText())
                {
                    // TrimStart with an empty array trims all white-space characters; the second
                    // text is carried over unchanged.
                    var newString = lineBuffer[index].GetFirstText().TrimStart(System.Array.Empty<char>());

                    lineBuffer[index] = new ValueHolder15(newString, lineBuffer[index].GetSecondText());
                }

                // If there's at least one non-space character in the buffer,
                // trim all trailing space characters.
                index = lineBuffer.FindLastIndex(lineBuffer.Count - 1, a => a.GetKind() == ValueHolder15.ValueKind.Text && a.GetFirstText() != StringDecoder2.GetString(1580706464));

                if(index >= 0 && lineBuffer[index].IsDefaultText())
                {
                    var newString = lineBuffer[index].GetFirstText().TrimEnd(System.Array.Empty<char>());

                    lineBuffer[index] = new ValueHolder15(newString, lineBuffer[index].GetSecondText());
                }
            }

            // Add the buffer to the buffer below it in the stack.
            if(_lineBuffers.Count > 0)
            {
                // Nested buffers merge into their parent and stop here, so the newline trimming
                // below runs only when the outermost buffer closes.
                _lineBuffers.Peek().AddRange(lineBuffer);
                return;
            }

            index = 0;

            // Each newline marker moves index just past itself. If the next entry is a default
            // text entry that differs from the fixed string, its leading whitespace is trimmed and
            // its second text is cleared. For example, [Text "a", NewLine, Text "  b"] becomes
            // [Text "a", NewLine, Text "b"].
            using(ScopeHelpers.ScopeFactory.CreateScope(lineBuffer, _document, index))
            {
                while(true)
                {
                    index = lineBuffer.FindIndex(index, a => a.GetKind() == ValueHolder15.ValueKind.NewLine);

                    if(index >= 0)
                    {
                        index++;
                    }
                    else
                    {
                        break;
                    }

                    // This code trims all leading space characters from lines that follow a newline character.
                    if(index < lineBuffer.Count)
                    {
                        if(lineBuffer[index].GetKind() == ValueHolder15.ValueKind.Text)
                        {
                            if(lineBuffer[index].GetFirstText() != StringDecoder2.GetString(1580706464))
                            {
                                if(lineBuffer[index].IsDefaultText())
                                {
                                    var newString = lineBuffer[index].GetFirstText().TrimStart(System.Array.Empty<char>());

                                    lineBuffer[index] = new ValueHolder15(newString, string.Empty);
                                }
                            }
                        }
                    }
                }
            }

            // Only the outermost buffer reaches _entries, and only if it was non-empty.
            _entries.AddRange(lineBuffer);
        }
    }

    /// <summary>
    /// Adds a text pair to the innermost buffer untrimmed; trimming happens when that buffer
    /// closes.
    /// </summary>
    public void SetAttribute(string name, string value)
    {
        _lineBuffers.Peek().Add(new ValueHolder15(name, value));
    }

    public void SetName(string text)
    {
        int index;

        // When line mode is off the call does nothing. Otherwise the text, joined with a fixed
        // suffix, goes before the first text entry, or at the front when the buffer has none.
        if(_lineMode.IsEnabled())
        {
            List<ValueHolder15> lineBuffer = _lineBuffers.Peek();
            index = lineBuffer.FindIndex(a => a.GetKind() == ValueHolder15.ValueKind.Text);
            lineBuffer.Insert(index != -1 ? index : 0, new ValueHolder15(text + StringDecoder2.GetString(1580706615), string.Empty));
        }
    }

    public void SetIndex(int increment)
    {
        // Wraps the current buffer's contents with two entries built from the same increment, one
        // first and one last.
        List<ValueHolder15> lineBuffer = _lineBuffers.Peek();

        lineBuffer.Insert(0, new ValueHolder15(increment));
        lineBuffer.Add(new ValueHolder15(increment));
    }

    /// <summary>
    /// Final normalization of _entries; marks the formatter finalized once all passes have run.
    /// </summary>
    public void Clear()
    {
        int index;

        // Remove all empty text entries.
        _entries.RemoveAll(a => a.GetKind() == ValueHolder15.ValueKind.Text && string.IsNullOrEmpty(a.GetFirstText()));

        // Remove all leading space markers.
        index = _entries.FindIndex(a => a.GetKind() != ValueHolder15.ValueKind.Space);

        // FindIndex returns -1 only when the list is empty or holds nothing but space markers, and
        // then nothing is removed here.
        if(index != -1)
        {
            _entries.RemoveRange(0, index);
        }

        // Remove all trailing space markers.
        index = _entries.FindLastIndex(_entries.Count - 1, a => a.GetKind() != ValueHolder15.ValueKind.Space);

        if(index != -1)
        {
            _entries.RemoveRange(index + 1, _entries.Count - index - 1);
        }

        // Replace each run of space markers by the largest count of spaces it asks for.
        {
            // Example: [Text a, Space 2, Space 3, Text b] becomes [Text a, fixed string, fixed
            // string, fixed string, Text b], since a run takes the largest count, not the sum. k
            // counts the runs found.
            var newList = new List<ValueHolder15>();
            int j, i = 0;
            int k = 0;

            while(true)
            {
                j = _entries.FindIndex(i, a => a.GetKind() == ValueHolder15.ValueKind.Space);

                // Stops before copying anything when the list has no space marker at all, so the
                // original list is kept.
                if(k == 0 && j == -1)
                {
                    break;
                }

                var c = i;
                while(c < (j != -1 ? j : _entries.Count))
                {
                    newList.Add(_entries[c]);
                    c++;
                }

                // After the last run, the tail up to the end has been copied into newList, and the
                // loop ends.
                if(j == -1)
                {
                    break;
                }

                k++;

                var l = 0;
                while(_entries[j].GetKind() == ValueHolder15.ValueKind.Space)
                {
                    if(_entries[j].GetNumber() > l)
                    {
                        l = _entries[j].GetNumber();
                    }

                    j++;

                    // Stops at the end of the list, so a run reaching the last entry does not
                    // index past it.
                    if(j >= _entries.Count)
                    {
                        break;
                    }
                }

                for(int m = 0; m < l; m++)
                {
                    newList.Add(new ValueHolder15(StringDecoder2.GetString(1580706464), string.Empty));
                }

                i = j;
            }

            if(k > 0)
            {
                _entries = newList;
            }
        }

        // Replace all newline markers by text entries.
        {
            int j, i = 0;
            while(true)
            {
                j = _entries.FindIndex(i, a => a.GetKind() == ValueHolder15.ValueKind.NewLine);

                if(j == -1)
                {
                    break;
                }

                // Leaving i at j does not loop forever, because the replaced entry is no longer a
                // newline marker and the next search moves past it.
                _entries[j] = new ValueHolder15(StringDecoder2.GetString(1580706464), string.Empty);
                i = j;
            }
        }

        _finalized = true;
    }
    #endregion
}

internal sealed partial class MetricsNode : SerializableGroup, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
    /// <summary>
    /// Chains to the two-argument constructor for width and height. It then hands fcco one group
    /// holding four keyed subgroups with the character width, x offset, y offset and pitch values,
    /// in that order.
    /// </summary>
    public MetricsNode(int docViewWidth, int defChHeight, int defChWidth, int defChXOffset, int defChYOffset, int defChPitch) : this(docViewWidth, defChHeight)
    {
        fcco(new INamed3[]
        {
            new SerializableGroup(StringDecoder2.GetString(1581248697),
                new SerializableGroup(StringDecoder2.GetString(1581249345), new IndexedItem8(defChWidth)),
                new SerializableGroup(StringDecoder2.GetString(1581249391), new IndexedItem8(defChXOffset)),
                new SerializableGroup(StringDecoder2.GetString(1581249396), new IndexedItem8(defChYOffset)),
                new SerializableGroup(StringDecoder2.GetString(1581249282), new IndexedItem8(defChPitch)))
        });
    }
}
