/*
 * Holds several separate helpers for a document and report model. Two formula classes turn an
 * expression on a report element into a result string, and a float list value parses, writes and
 * prints itself. A font resource subclass and a range selector read entries from a backing
 * dictionary the first time a getter asks and keep them in fields. A pattern color space only
 * carries its base space, and a stack is built on List. A reader loads a whole TextReader into a
 * growing char buffer, and a binary record reads and writes a fixed header followed by optional
 * sections in one fixed order.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Computes a result string from an expression bound to a report element: a percentage of the
/// element's size, a parsed numeric length, or nothing.
/// </summary>
internal sealed class PercentageFormula2 : ModelBase
{
    /// <summary>
    /// Unlike EmptyFormula, this constructor sets both the active and enabled flags.
    /// </summary>
    public PercentageFormula2(string expression, ReportElement target)
    {
        this.expression = expression;
        this.target = target;
        isActive = true;
        isEnabled = true;
    }

    public override void Evaluate()
    {
        // The sentinel expression is first swapped for an attribute value from the target's
        // context, so that value then goes through the same percentage and numeric checks below.
        if (expression.Equals(StringDecoder2.GetString(1580722336)))
        {
            expression = MarkupLoader.GetAttributeValue(target.context, StringDecoder2.GetString(1580719559));
        }
        //automatic percentage conversion
        if (UtilityHelpers.Contains(expression, StringDecoder2.GetString(1580711229), true))
        {//percentage string
            //1.get orig size
            int orig_size = MarkupLoader.GetLineCount(target);
            ReportElement parent;
            // On this branch the parent lookup runs and the method returns without assigning
            // result, so any earlier result stays.
            if (MarkupLoader.IsEnabled(target))
            {
                MarkupLoader.FindParentOfType(target, StringDecoder2.GetString(1580663370), out parent);
                return;
            }
            //2. calculate px val
            int percent = Convert.ToInt32(expression.Replace(StringDecoder2.GetString(1580711229), string.Empty).Trim());
            // The product is a decimal and is rounded before the int conversion; for example, size
            // 200 at 25 gives 50. Math.Round on a decimal rounds halves to even, so size 5 at 50
            // gives 2.5 and then 2. Text that is not an integer after the marker is stripped makes
            // Convert.ToInt32 throw a FormatException.
            result = Convert.ToString(Convert.ToInt32(Math.Round(Convert.ToDecimal(orig_size) * (Convert.ToDecimal(percent) / Convert.ToDecimal(100)))));
            return;
        }
        // Reached only when the percentage marker is absent, so the two result paths never both
        // run.
        if (MarkupLoader.IsNumeric(expression))
        {
            result = UnitParser.ParseLength(StringDecoder2.GetString(1580719559), expression).ToString();
        }
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
}


/// <summary>
/// Holds an expression and target but never produces a result. Evaluate leaves result untouched,
/// and the active and enabled flags are not set here.
/// </summary>
internal sealed class EmptyFormula : ModelBase
{
    public EmptyFormula(string expression, ReportElement target)
    {
        this.expression = expression;
        this.target = target;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void Evaluate()
    {
    }
}


/// <summary>
/// Float list value that reads its numbers from text, writes them through a graphics context, and
/// prints them back with the key as a prefix.
/// </summary>
internal sealed class FloatArrayValue : NumberFormatterBase
{
    private float[] _values;

    [global::System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581197138);
    }

    public float[] GetValues()
    {
        return _values;
    }

    public void SetValues(float[] values)
    {
        _values = values;
    }

    /// <summary>
    /// Skips the first two characters of input and splits the rest with the tokenizer. The array is
    /// sized from the token count before any token is read. Input of two characters or fewer leaves
    /// _values as it was.
    /// </summary>
    public override int Parse(string input)
    {
        if (input.Length > 2)
        {
            Tokenizer st = new Tokenizer(input.Substring(2), StringDecoder2.GetString(1581196675));
            // Create float array
            _values = new float[st.RemainingCount()];
            int j = 0;
            while (st.HasNext())
            {
                // float.Parse uses NumberFormat and throws on a token it cannot read, so one bad
                // token aborts the whole parse.
                _values[j++] = float.Parse(st.NextToken(), NumberFormat);
            }
        }
        // The return value is 0 on every path, including the skip path.
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        // The true flag is written even when _values is null, in which case no float data follows
        // it.
        context.GetWriter().WriteBoolean(true);
        if (_values != null)
        {
            context.GetWriter().WriteFloats(_values);
        }
    }

    /// <summary>
    /// Prints the key, the values separated by commas and a closing ';'. For example, values {1, 2}
    /// give the key, then the two values as formatted by FormatNumber with a comma between them,
    /// then ';'.
    /// </summary>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder(StringDecoder2.GetString(1581197138));

        // A null array is treated as empty, so only the key and ';' are printed.
        foreach (float value in GetValues() ?? new float[0])
        {
            sb.Append(FormatNumber(value, null));
            sb.Append(',');
        }
        // remove last ','
        if (sb[sb.Length - 1] == ',')
            sb.Remove(sb.Length - 1, 1);

        sb.Append(';');
        return sb.ToString();
    }
}


/// <summary>
/// Font resource subclass whose text, children, parent, owner and index range come from entries of
/// its resource dictionary. Most of these are read on first use and then cached in fields.
/// </summary>
internal abstract class BoundElement : FontResource, INodeRange, IFontHost, IChannelState, IStreamObject, DocumentContext
{
    private ChartHost _owner;
    private string _text;
    private List<IStreamObject> _children;
    /// <summary>
    /// int.MinValue marks an index that has not been read yet. Once read, a missing entry is stored
    /// as 0.
    /// </summary>
    private int _startIndex = int.MinValue;
    private int _endIndex = int.MinValue;

    protected BoundElement(IChannelState source)
        : base(source)
    {
    }

    /// <summary>
    /// The cache is filled only when the entry exists. While it is absent, every call repeats the
    /// dictionary lookup and returns null.
    /// </summary>
    public string GetText()
    {
        if (_text == null)
        {
            IStreamObject entry = GetResourceDict().GetChild(StringDecoder2.GetString(1580722739));
            if (entry != null)
            {
                _text = entry.GetYuv().GetValue();
            }
        }
        return _text;
    }

    /// <summary>
    /// Returns the items of the children entry when it holds a list. Otherwise it returns null, and
    /// the lookup runs again on the next call.
    /// </summary>
    public List<IStreamObject> GetChildren()
    {
        if (_children == null)
        {
            IStreamObject entry = GetResourceDict().GetChild(StringDecoder2.GetString(1580230278));
            if (entry != null)
            {
                if (entry.GetSdl() != null)
                {
                    _children = entry.GetSdl().GetItems();
                }
            }
        }
        return _children;
    }

    public IStreamObject GetParent()
    {
        // Not cached: the dictionary is queried on every call.
        return GetResourceDict().GetChild(StringDecoder2.GetString(1580571784));
    }

    /// <summary>
    /// Resolves the owner entry lazily. An indirect reference is first followed to its value. A
    /// stream entry is decoded and parsed into a ChartHost that remembers the stream as its layout.
    /// A name entry is loaded through the CMapFactory singleton, either directly or wrapped by
    /// Create, depending on the prefix check.
    /// </summary>
    public ChartHost GetOwner()
    {
        if (_owner == null && GetResourceDict().ContainsKey(StringDecoder2.GetString(1580228946)))
        {
            IStreamObject entry = GetResourceDict().GetChild(StringDecoder2.GetString(1580228946));
            if (entry.HasWav())
            {
                entry = entry.GetWav().Value();
            }
            if (entry.HasAbma())
            {
                PdfStream stream = entry.GetAbma();
                using (stream.GetDecodedStream())
                {
                    _owner = (ChartHost)CMapFactory.Create(RuleSetBase.Builder2.Encoding, stream.GetDecodedStream().GetContent());
                    // Keeping the source stream as the layout lets SetOwner later compare the
                    // stored stream by reference.
                    _owner.SetLayout(stream);
                }
            }
            else if (entry.HasYuv())
            {
                string name = entry.GetYuv().GetValue();
                // The prefix test picks which CMapFactory call builds the owner from the name.
                // Both calls pass the same encoding.
                if (!CharUtilities.StartsWithIgnoreCase(name))
                {
                    _owner = (ChartHost)CMapFactory.Instance().Load(name, RuleSetBase.Builder2.Encoding);
                }
                else
                {
                    _owner = (ChartHost)CMapFactory.Create(RuleSetBase.Builder2.Encoding, CMapFactory.Instance().Load(name));
                }
            }
        }
        return _owner;
    }

    /// <summary>
    /// Throws on a null owner, and on an owner whose layout or layout value is missing, because
    /// that value is what gets stored in the dictionary.
    /// </summary>
    public void SetOwner(ChartHost owner)
    {
        if (owner == null)
        {
            throw new ArgumentNullException();
        }
        if (owner.GetLayout() == null || owner.GetLayout().GetPdfValue() == null)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581149309));
        }
        // A previously stored owner object is removed from the document only when it differs from
        // the new owner's stream.
        if (GetResourceDict().ContainsKey(StringDecoder2.GetString(1580228946)) && !object.ReferenceEquals(owner.GetLayout(), GetResourceDict().GetChild(StringDecoder2.GetString(1580228946)).GetAbma()))
        {
            GetDocument().RemoveObject(GetResourceDict().GetChild(StringDecoder2.GetString(1580228946)).GetWav());
        }
        _owner = owner;
        // Overwrites the dictionary entry, so GetOwner and the dictionary stay in step after this
        // call.
        GetResourceDict().AddChild(StringDecoder2.GetString(1580228946), (IStreamObject)_owner.GetLayout().GetPdfValue());
    }

    /// <summary>
    /// Start index comes from its dictionary entry and is 0 when the entry is absent.
    /// </summary>
    public int GetStartIndex()
    {
        if (_startIndex == int.MinValue)
        {
            _startIndex = 0;
            IStreamObject entry = GetResourceDict().GetChild(StringDecoder2.GetString(1580230369));
            if (entry != null)
            {
                _startIndex = entry.GetSm().IntValue();
            }
        }
        return _startIndex;
    }

    /// <summary>
    /// Both branches read the same entry, so the result is that entry's integer value, or 0 when it
    /// is missing, whatever the layout direction.
    /// </summary>
    public int GetEndIndex()
    {
        if (_endIndex == int.MinValue)
        {
            _endIndex = 0;
            if (!IsVerticalLayout())
            {
                if (GetResourceDict().ContainsKey(StringDecoder2.GetString(1580230385)))
                {
                    _endIndex = GetResourceDict().GetChild(StringDecoder2.GetString(1580230385)).GetSm().IntValue();
                }
            }
            if (GetResourceDict().ContainsKey(StringDecoder2.GetString(1580230385)))
            {
                _endIndex = GetResourceDict().GetChild(StringDecoder2.GetString(1580230385)).GetSm().IntValue();
            }
        }
        return _endIndex;
    }

    /// <summary>
    /// Refines the base lookup. It fails when the read token contains a NUL character, or when any
    /// nonzero code in the key has a width of zero.
    /// </summary>
    public override bool TryGetSpan(NamedBuffer key, out ITextCursor cursor, IReadable reader = null)
    {
        if (!base.TryGetSpan(key, out cursor, null))
        {
            return false;
        }
        if (cursor.ReadToken().IndexOf('\0') != -1)
        {
            return false;
        }
        List<IStreamObject> widths = GetChildren();
        if (widths != null)
        {
            int first = GetStartIndex();
            for (int i = 0; i < key.Key.Length; i++)
            {
                // Codes are offsets from the start index. With first 32 and code 65, widths[33] is
                // checked. Codes below first, codes past the end of the list and code 0 are
                // skipped rather than failing.
                if (key.Key[i] != 0 && key.Key[i] >= first && widths.Count > key.Key[i] - first && widths[key.Key[i] - first].GetSm().DoubleValue() == 0d)
                {
                    return false;
                }
            }
        }
        // For symbolic fonts whose metrics are a Binder2, each glyph of the span is added to the
        // observer list once. The Contains check keeps duplicates out.
        if (IsSymbolic() && (object)GetMetrics() is Binder2)
        {
            GlyphInfo[] glyphs = GetTextLayout().GetGlyphs(cursor);
            Binder2 binder = (Binder2)(object)GetMetrics();
            foreach (GlyphInfo glyph in glyphs)
            {
                if (!binder.GetObservers().Contains(glyph))
                {
                    binder.GetObservers().Add(glyph);
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Falls back to 800 when there is no descriptor, no measure entry, or the entry reports
    /// HasFme. Otherwise it uses the entry's number.
    /// </summary>
    public override double GetMeasure()
    {
        if (GetDescriptor() == null || GetDescriptor().GetMeasureEntry() == null || GetDescriptor().GetMeasureEntry().HasFme())
        {
            return 800d;
        }
        return GetDescriptor().GetMeasureEntry().DoubleValue();
    }

    public override string GetSubstring(ITextCursor cursor, bool flag)
    {
        // A null line ends decoding and returns null. Otherwise the text layout decodes the line,
        // with the cursor's end-of-input state passed along.
        string line = cursor.ReadLine();
        if (line == null)
        {
            return null;
        }
        return ((IStringOps)GetTextLayout()).Decode(line, cursor.IsAtEnd(), flag);
    }
}


internal sealed partial class PatternCombiner : ColorConverterBase
{
    /// <summary>
    /// _resources is the full array this space was built from. _lookup is the base color space, or
    /// null when it could not be built.
    /// </summary>
    private readonly IMutableNodeList _resources;
    private readonly IImageProcessor _lookup;

    /// <summary>
    /// The second array entry chooses the base name. A list with more than one item gives its first
    /// item. A list with one item or none gives a fixed reference. A non-list entry gives its own
    /// name.
    /// </summary>
    public PatternCombiner(IMutableNodeList resources, INamedValue name)
        : this()
    {
        _resources = resources;
        lookupTable = name;
        // With one entry or none, _lookup stays null.
        if (resources.GetCount() > 1)
        {
            INamedValue baseName = null;
            IMutableNodeList list = resources[1].GetSdl();
            if (list != null)
            {
                if (list.GetCount() > 1)
                {
                    baseName = list[0].GetYuv();
                }
                else
                {
                    baseName = new PathReference(StringDecoder2.GetString(1581161714));
                }
            }
            if (baseName == null)
            {
                baseName = resources[1].GetYuv();
            }
            // Any failure while resolving or creating the base space is swallowed and leaves
            // _lookup null, so callers must check GetLookup for null.
            try
            {
                _lookup = PdfObjectFactory.CreateColorSpaceByKind(PdfUtility.ResolveColorSpace(baseName));
            }
            catch
            {
                _lookup = null;
            }
        }
    }

    /// <summary>
    /// None of the three conversion overloads converts colors. Each one throws
    /// NotSupportedException.
    /// </summary>
    public override double[] ConvertColor(double[] source, double[] target)
    {
        throw new NotSupportedException(StringDecoder2.GetString(1581161601));
    }

    public override double[] ConvertColors(double[] source, double[] target, int count)
    {
        throw new NotSupportedException(StringDecoder2.GetString(1581161601));
    }

    public override byte[] ConvertColors(byte[] source, byte[] target, int count)
    {
        throw new NotSupportedException(StringDecoder2.GetString(1581161601));
    }

    public IImageProcessor GetLookup()
    {
        return _lookup;
    }

    public override ColorSpaceKind2 GetHeader()
    {
        return ColorSpaceKind2.Pattern;
    }

    public override ColorSpaceKind GetFilter()
    {
        return ColorSpaceKind.Pattern;
    }

    /// <summary>
    /// Always reports 1 bit per component and no decode parameters.
    /// </summary>
    public override int GetBitsPerComponent()
    {
        return 1;
    }

    public override IDataSource2 GetDecodeParms()
    {
        return null;
    }

    public override IStreamObject GetResources()
    {
        return _resources;
    }
}


/// <summary>
/// Dictionary-backed object holding functions, a domain array and a data array. It either builds
/// these entries from constructor arguments or reads them lazily from existing entries.
/// </summary>
internal sealed class RangeSelector : OperandList
{
    private double[] _domain;
    private IDoubleSeries[] _functionArray;
    private IMutableNodeList _data;

    /// <summary>
    /// Functions are required and cached right away. A fixed number entry of 1 is also written into
    /// the dictionary.
    /// </summary>
    internal RangeSelector(DocumentContext context, IDoubleSeries[] functions, IImageProcessor colorSpace, IDataSource2 background)
        : base(context, colorSpace, background, functions)
    {
        if (functions == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581160960));
        }
        _functionArray = functions;
        SetChild(StringDecoder2.GetString(1580231911), PdfObjectFactory.CreateNumber(1));
    }

    /// <summary>
    /// Demands exactly 4 domain numbers and exactly 6 data items, and writes both into the
    /// dictionary. Later getters then return the cached copies instead of re-reading.
    /// </summary>
    internal RangeSelector(DocumentContext context, IDoubleSeries[] functions, IImageProcessor colorSpace, IDataSource2 background, double[] domain, IMutableNodeList data)
        : this(context, functions, colorSpace, background)
    {
        if (domain == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581160981));
        }
        if (data == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581161006));
        }
        if (domain.Length != 4)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581160648));
        }
        if (data.GetCount() != 6)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581160995));
        }

        _domain = domain;
        _data = data;

        // The domain is copied into a new array of reals. The data list is stored as the same
        // object that was passed in.
        IMutableNodeList domainArray = PdfObjectFactory.CreateArray(context);
        foreach (double item in domain)
        {
            domainArray.Add(PdfObjectFactory.CreateRealNumber(item));
        }

        SetChild(StringDecoder2.GetString(1580231831), domainArray);
        SetChild(StringDecoder2.GetString(1580336656), _data);
    }

    /// <summary>
    /// When no domain was given, reads it from the dictionary with no length check, so a stored
    /// array of any size is returned. With no entry, the default {0, 1, 0, 1} is used.
    /// </summary>
    public double[] GetBounds()
    {
        if (_domain == null)
        {
            if (ContainsKey(StringDecoder2.GetString(1580231831)))
            {
                IMutableNodeList list = GetChild(StringDecoder2.GetString(1580231831)).GetSdl();
                _domain = new double[list.GetCount()];
                int i = 0;

                foreach (IStreamObject item in list)
                {
                    _domain[i++] = item.GetSm().DoubleValue();
                }
            }
            else
            {
                _domain = new double[] { 0, 1, 0, 1 };
            }
        }

        return _domain;
    }

    /// <summary>
    /// Reads the data list from the dictionary, or builds the default of 1, 0, 0, 1, 0, 0. Either
    /// result is cached in _data.
    /// </summary>
    public IMutableNodeList GetData()
    {
        if (_data == null)
        {
            if (ContainsKey(StringDecoder2.GetString(1580336656)))
            {
                _data = GetChild(StringDecoder2.GetString(1580336656)).GetSdl();
            }
            else
            {
                // The default list is created against this object as its document context and is
                // not written back into the dictionary.
                _data = PdfObjectFactory.CreateArray((DocumentContext)this);
                _data.Add(PdfObjectFactory.CreateNumber(1));
                _data.Add(PdfObjectFactory.CreateNumber(0));
                _data.Add(PdfObjectFactory.CreateNumber(0));
                _data.Add(PdfObjectFactory.CreateNumber(1));
                _data.Add(PdfObjectFactory.CreateNumber(0));
                _data.Add(PdfObjectFactory.CreateNumber(0));
            }
        }

        return _data;
    }

    /// <summary>
    /// Loads the functions lazily from their entry. A missing entry throws
    /// InvalidOperationException, and an entry that is neither a list nor a reference throws
    /// NotSupportedException.
    /// </summary>
    public IDoubleSeries[] GetInputs()
    {
        if (_functionArray == null)
        {
            IStreamObject entry = GetChild(StringDecoder2.GetString(1580461394));
            if (entry == null)
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1581161399));
            }
            if (entry.HasSdl())
            {
                IMutableNodeList list = entry.GetSdl();
                _functionArray = new IDoubleSeries[list.GetCount()];
                for (int i = 0; i < list.GetCount(); i++)
                {
                    _functionArray[i] = PdfObjectFactory.CreateFunctionFromType(list[i].GetWav());
                    // In a list, each function must report 2 dimensions and an upper bound count
                    // of 1.
                    if (_functionArray[i].DimensionCount() != 2 || _functionArray[i].UpperBoundCount() != 1)
                    {
                        throw new InvalidOperationException(StringDecoder2.GetString(1581161051));
                    }
                }
            }
            else if (entry.HasWav())
            {
                // A single function is checked only for 2 dimensions.
                _functionArray = new IDoubleSeries[1];
                _functionArray[0] = PdfObjectFactory.CreateFunctionFromType(entry.GetWav());
                if (_functionArray[0].DimensionCount() != 2)
                {
                    throw new InvalidOperationException(StringDecoder2.GetString(1581161051));
                }
            }
            else
            {
                throw new NotSupportedException(StringDecoder2.GetString(1581161059));
            }
        }

        return _functionArray;
    }
}


/// <summary>
/// LIFO stack over List, with the top as the last element. Because it is a List, indexing and
/// enumeration still work in insertion order.
/// </summary>
internal sealed class SimpleStack<T> : List<T>
{
    public void Push(T item)
    {
        Add(item);
    }

    /// <summary>
    /// On an empty stack, the List indexer in Pop and Peek throws ArgumentOutOfRangeException.
    /// </summary>
    public T Pop()
    {
        T item = this[Count - 1];
        RemoveAt(Count - 1);
        return item;
    }

    public T Peek()
    {
        return this[Count - 1];
    }
}


/// <summary>
/// Reads all text from a TextReader into the inherited buffer and length fields.
/// </summary>
internal class TextBufferReader : CharScanner
{
    public static readonly int DefaultReadSize = 1024;
    public static readonly int DefaultBufferLength = 1024;

    /// <summary>
    /// A null reader returns at once and leaves the buffer and length as they were. Sizes of zero
    /// or less fall back to 1024.
    /// </summary>
    public virtual void Load(TextReader reader, int bufferSize, int readSize)
    {
        if (reader == null)
        {
            return;
        }
        if (bufferSize <= 0)
        {
            bufferSize = DefaultBufferLength;
        }
        if (readSize <= 0)
        {
            readSize = DefaultReadSize;
        }
        try
        {
            buffer = new char[bufferSize];
            int read = 0;
            int total = 0;
            do
            {
                // Doubles the buffer until readSize more characters fit after total. With both
                // sizes at 1024, the first read fits, and after it fills 1024 characters the
                // buffer grows to 2048.
                while (total + readSize > buffer.Length)
                {
                    char[] grown = new char[buffer.Length * 2];
                    Array.Copy(buffer, 0, grown, 0, buffer.Length);
                    buffer = grown;
                }
                // Reading stops only when Read returns 0. A short read that is not 0 just loops
                // again.
                read = reader.Read(buffer, total, readSize);
                total += read;
            } while (read != 0);
            // length counts the characters actually read and can be smaller than buffer.Length.
            length = total;
        }
        finally
        {
            // The reader is closed even when reading or growing the buffer throws.
            reader.Close();
        }
    }
}


/// <summary>
/// Binary record with a fixed header, a required metadata section and optional sections, each
/// detected on read by a template header match. Reading and writing walk the sections in the same
/// order.
/// </summary>
internal sealed class FileRecord : BinaryRecord10
{
    private DefaultPenProvider _digest;
    private BinaryRecord9 _sizes;
    private Attributes _attributes;
    private TableSerializer _timestamps;
    private Labels _labels;
    private BinaryHeaderRecord2 _links;
    private RecordSerializer2 _notes;
    private HeaderSection _keys;
    private RecordChunk _tags;
    private TableSerializer _trailer;
    private Labels _footer;
    /// <summary>
    /// Header and metadata are created up front and always written. Every other section is null
    /// until read or set.
    /// </summary>
    private PackedHeader3 _header = new PackedHeader3();
    private StateRecord _metadata = new StateRecord();

    public FileRecord()
    {
    }

    public PackedHeader3 GetHeader()
    {
        return _header;
    }

    public void SetHeader(PackedHeader3 header)
    {
        _header = header;
    }

    public DefaultPenProvider GetDigest()
    {
        return _digest;
    }

    public void SetDigest(DefaultPenProvider digest)
    {
        _digest = digest;
    }

    public StateRecord GetMetadata()
    {
        return _metadata;
    }

    public void SetMetadata(StateRecord metadata)
    {
        _metadata = metadata;
    }

    public BinaryRecord9 GetSizes()
    {
        return _sizes;
    }

    public void SetSizes(BinaryRecord9 sizes)
    {
        _sizes = sizes;
    }

    public Attributes GetAttributes()
    {
        return _attributes;
    }

    public void SetAttributes(Attributes attributes)
    {
        _attributes = attributes;
    }

    public TableSerializer GetTimestamps()
    {
        return _timestamps;
    }

    public void SetTimestamps(TableSerializer timestamps)
    {
        _timestamps = timestamps;
    }

    public Labels GetLabels()
    {
        return _labels;
    }

    public void SetLabels(Labels labels)
    {
        _labels = labels;
    }

    public BinaryHeaderRecord2 GetLinks()
    {
        return _links;
    }

    public void SetLinks(BinaryHeaderRecord2 links)
    {
        _links = links;
    }

    public RecordSerializer2 GetNotes()
    {
        return _notes;
    }

    public void SetNotes(RecordSerializer2 notes)
    {
        _notes = notes;
    }

    public HeaderSection GetKeys()
    {
        return _keys;
    }

    public void SetKeys(HeaderSection keys)
    {
        _keys = keys;
    }

    public RecordChunk GetTags()
    {
        return _tags;
    }

    public void SetTags(RecordChunk tags)
    {
        _tags = tags;
    }

    public TableSerializer GetTrailer()
    {
        return _trailer;
    }

    public void SetTrailer(TableSerializer trailer)
    {
        _trailer = trailer;
    }

    public Labels GetFooter()
    {
        return _footer;
    }

    public void SetFooter(Labels footer)
    {
        _footer = footer;
    }

    /// <summary>
    /// Template for this record's header: second short 15, first short 0, int 61444.
    /// </summary>
    public static RecordFilter CreateDefaultHeader()
    {
        RecordFilter filter = new RecordFilter();
        filter.SetSecondShort(15);
        filter.SetFirstShort(0);
        filter.SetInt(61444);
        return filter;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        // A header that does not match the template aborts with a FormatException before anything
        // is read.
        if (!RecordFilter.Matches(CreateDefaultHeader(), reader))
        {
            throw new FormatException(StringDecoder2.GetString(1579472418));
        }
        GetHeader().ReadFrom(reader);
        if (RecordFilter.Matches(DefaultPenProvider.CreateDefaultPen(), reader))
        {
            SetDigest(new DefaultPenProvider());
            GetDigest().ReadFrom(reader);
        }
        GetMetadata().ReadFrom(reader);
        // The sizes section is read only when metadata flag bit 8 is set and bit 2 is clear.
        // Writing emits it whenever it is non-null.
        if (GetMetadata().GetFlagBit8() && !GetMetadata().GetFlagBit2())
        {
            SetSizes(new BinaryRecord9());
            GetSizes().ReadFrom(reader);
        }
        if (RecordFilter.Matches(Attributes.CreateHeaderTemplate(), reader))
        {
            SetAttributes(new Attributes());
            GetAttributes().ReadFrom(reader);
        }
        // TableSerializer and Labels headers each appear twice. The first match fills timestamps
        // or labels, and a later match fills the trailer or footer, so this order must stay the
        // same.
        if (RecordFilter.Matches(TableSerializer.CreateHeader(), reader))
        {
            SetTimestamps(new TableSerializer());
            GetTimestamps().ReadFrom(reader);
        }
        if (RecordFilter.Matches(Labels.CreateHeader(), reader))
        {
            SetLabels(new Labels());
            GetLabels().ReadFrom(reader);
        }
        if (RecordFilter.Matches(BinaryHeaderRecord2.CreateDefaults(), reader))
        {
            SetLinks(new BinaryHeaderRecord2());
            GetLinks().ReadFrom(reader);
        }
        if (RecordFilter.Matches(RecordSerializer2.CreateHeader(), reader))
        {
            SetNotes(new RecordSerializer2());
            GetNotes().ReadFrom(reader);
        }
        if (RecordFilter.Matches(HeaderSection.CreateDefaultHeader(), reader))
        {
            SetKeys(new HeaderSection());
            GetKeys().ReadFrom(reader);
        }
        if (RecordFilter.Matches(RecordChunk.CreateHeader(), reader))
        {
            SetTags(new RecordChunk());
            GetTags().ReadFrom(reader);
        }
        if (RecordFilter.Matches(TableSerializer.CreateHeader(), reader))
        {
            SetTrailer(new TableSerializer());
            GetTrailer().ReadFrom(reader);
        }
        if (RecordFilter.Matches(Labels.CreateHeader(), reader))
        {
            SetFooter(new Labels());
            GetFooter().ReadFrom(reader);
        }
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        // Writing always starts from a fresh default header, which replaces any header held
        // before.
        SetHeader(CreateDefaultHeader().Build());
        // The header is written once as a placeholder, and its length field is patched after the
        // sections have been written.
        long start = writer.BaseStream.Position;
        GetHeader().WriteTo(writer);
        if (GetDigest() != null)
        {
            GetDigest().WriteTo(writer);
        }
        GetMetadata().WriteTo(writer);
        if (GetSizes() != null)
        {
            GetSizes().WriteTo(writer);
        }
        if (GetAttributes() != null)
        {
            GetAttributes().WriteTo(writer);
        }
        if (GetTimestamps() != null)
        {
            GetTimestamps().WriteTo(writer);
        }
        if (GetLabels() != null)
        {
            GetLabels().WriteTo(writer);
        }
        if (GetLinks() != null)
        {
            GetLinks().WriteTo(writer);
        }
        if (GetNotes() != null)
        {
            GetNotes().WriteTo(writer);
        }
        if (GetKeys() != null)
        {
            GetKeys().WriteTo(writer);
        }
        if (GetTags() != null)
        {
            GetTags().WriteTo(writer);
        }
        if (GetTrailer() != null)
        {
            GetTrailer().WriteTo(writer);
        }
        if (GetFooter() != null)
        {
            GetFooter().WriteTo(writer);
        }
        long end = writer.BaseStream.Position;
        writer.BaseStream.Position = start;
        // The length stored is the number of bytes from start to end minus 8. For example, 108
        // bytes written gives 100. Seeking back needs a seekable stream.
        GetHeader().SetExtra(end - start - 8L);
        GetHeader().WriteTo(writer);
        // The position is restored to the end so that later writes follow this record.
        writer.BaseStream.Position = end;
    }
}
