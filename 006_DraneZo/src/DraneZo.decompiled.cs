/*
 * Compares two font objects and reports whether they are equal, equal apart from glyph widths, or
 * different. The checks run from cheap header tests to descriptors, encodings, Unicode maps,
 * embedded table bytes and widths, and stop at the first mismatch. The file also holds a script
 * function that wraps a two-argument Action, and a page selector that collects eligible records
 * and groups them into batches under new page reference streams. The remaining types are stack
 * operators that read typed operands and push a result, and accessor descriptors that store two
 * script values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

internal static partial class ShapeComparer
{
    /// <summary>
    /// Each gate returns NotEqual on the first failure. Both fonts must be SpectrumChannel but not
    /// ResourceElement, must not be symbolic, and must have matching layer text and descriptors
    /// before the more costly typed comparison runs.
    /// </summary>
    public static ComparisonResult Compare(IFontHost a, IFontHost b)
    {
        if (a == null || b == null) return ComparisonResult.NotEqual;
        if (a is ResourceElement || b is ResourceElement) return ComparisonResult.NotEqual;
        if (!(a is SpectrumChannel) || !(b is SpectrumChannel)) return ComparisonResult.NotEqual;
        if (a.IsSymbolic() || b.IsSymbolic()) return ComparisonResult.NotEqual;
        // Empty or missing layer text on both sides still counts as NotEqual, so two unnamed fonts
        // never match.
        if (a.GetLayer() == null || b.GetLayer() == null || string.IsNullOrEmpty(a.GetLayer().GetText())
            || string.IsNullOrEmpty(b.GetLayer().GetText()))
            return ComparisonResult.NotEqual;
        // string.Compare without a comparison type uses the current culture, so names that differ
        // only in ways that culture treats as equal pass this check.
        if (string.Compare(a.GetLayer().GetText(), b.GetLayer().GetText()) != 0)
            return ComparisonResult.NotEqual;
        if (a.GetDescriptor() == null || b.GetDescriptor() == null)
            return ComparisonResult.NotEqual;
        else if (!CompareDescriptors(a.GetDescriptor(), b.GetDescriptor()))
            return ComparisonResult.NotEqual;
        return Compare(a as SpectrumChannel, b as SpectrumChannel);
    }

    /// <summary>
    /// Widths are checked last, so WidthsDiffer means every other check passed. A caller can then
    /// tell fonts that differ only in widths from fonts that differ in structure.
    /// </summary>
    public static ComparisonResult Compare(SpectrumChannel a, SpectrumChannel b)
    {
        if (!CompareEncodings(a, b))
            return ComparisonResult.NotEqual;
        if (!CompareUnicodeMaps(a, b))
            return ComparisonResult.NotEqual;
        if (!CompareFontFiles(a.GetFontInfo(), b.GetFontInfo()))
            return ComparisonResult.NotEqual;
        if (!CompareWidths(a, b))
            return ComparisonResult.WidthsDiffer;
        return ComparisonResult.Equal;
    }

    /// <summary>
    /// A missing font file on both sides gives false, not true. Family name, format and table count
    /// must match, and tables are then compared by position, byte by byte.
    /// </summary>
    private static bool CompareFontFiles(FontFile2 a, FontFile2 b)
    {
        int num;
        int num2;
        bool bothNull;
        // CheckNulls returns true when both objects are null, so bothNull is tested as well to
        // reject that case.
        if (!CheckNulls(a, b, out bothNull) || bothNull) return false;
        if (!a.GetFamilyName().Equals(b.GetFamilyName())) return false;
        if (a.GetFormat() != b.GetFormat()) return false;
        if (!CheckNulls(a.GetTables(), b.GetTables(), out bothNull) || bothNull) return false;
        if (a.GetTables().Length != b.GetTables().Length)
            return false;
        for (num = 0; num < a.GetTables().Length; num++)
        {
            // Table content is read fresh for each index, and missing content on both sides also
            // fails the comparison.
            byte[] array = CommonHelpers.ReadContentBytes(a.GetTables()[num]);
            byte[] array2 = CommonHelpers.ReadContentBytes(b.GetTables()[num]);
            if (!CheckNulls(array, array2, out bothNull) || bothNull)
                return false;
            if (array.Length != array2.Length)
                return false;
            for (num2 = 0; num2 < array.Length; num2++)
                if (array[num2] != array2[num2])
                    return false;
        }

        return true;
    }

    /// <summary>
    /// An owner map is taken only from a host that is an INodeRange with a non-null owner. With no
    /// map on either side, this check passes. With maps on both sides, the maps are compared entry
    /// by entry. With a map on one side only, the other font must reproduce it from its base
    /// encoding.
    /// </summary>
    private static bool CompareUnicodeMaps(IFontHost a, IFontHost b)
    {
        ChartHost map = null;
        ChartHost map2 = null;
        if (a is INodeRange && ((INodeRange)a).GetOwner() != null)
            map = ((INodeRange)a).GetOwner();
        if (b is INodeRange && ((INodeRange)b).GetOwner() != null)
            map2 = ((INodeRange)b).GetOwner();
        // CheckNulls returns false here exactly when one map is present and the other is missing.
        if (!CheckNulls(map, map2, out var bothNull))
        {
            // The map came from a, so the font without a map, b, is checked against it.
            if (map != null) return MatchesBaseEncoding(b as BoundElement, map);
            return MatchesBaseEncoding(a as BoundElement, map2);
        }

        return bothNull || CompareCodeMaps(map, map2);
    }

    /// <summary>
    /// Passes only when a's base encoding parses as Standard and its text layout is a
    /// TextKeyResolver with a key table. Every code in the map must then map to exactly one unit,
    /// and that unit must equal the character read from the key table's name for the same code.
    /// </summary>
    private static bool MatchesBaseEncoding(BoundElement a, ChartHost b)
    {
        if (a == null)
            return false;
        if (GetBaseFormat(a) != ImageFormat2.Standard)
            return false;
        TextKeyResolver resolver = a.GetTextLayout() as TextKeyResolver;
        if (resolver == null || resolver.GetKeyTable() == null)
            return false;
        foreach (uint code in ((IObjectIdPool)b.GetContext()).GetAllIds())
        {
            List<int> units = b.GetContext().GetUnits(code);
            // A code that maps to two units, such as [102, 105], fails here, because one name per
            // code can only give back a single unit.
            if (units.Count != 1)
                return false;
            if (CharacterMapper3.ReadCharLocked(resolver.GetKeyTable().GetName((int)code)) != units[0])
                return false;
        }

        return true;
    }

    /// <summary>
    /// Only the base encoding name is used; the differences list that ReadKeyNames returns is
    /// ignored.
    /// </summary>
    private static ImageFormat2 GetBaseFormat(FontResource a)
    {
        string name;
        IMutableNodeList differences;
        TextKeyResolver.ReadKeyNames(a, out name, out differences);
        return PdfUtility.ParseImageFormat(name);
    }

    private static bool CompareEncodings(SpectrumChannel a, SpectrumChannel b)
    {
        string name;
        IMutableNodeList differences;
        TextKeyResolver.ReadKeyNames(a, out name, out differences);
        string name2;
        IMutableNodeList differences2;
        TextKeyResolver.ReadKeyNames(b, out name2, out differences2);
        ImageFormat2 format = PdfUtility.ParseImageFormat(name);
        ImageFormat2 format2 = PdfUtility.ParseImageFormat(name2);
        // Without differences arrays on either side, only the base encoding names are compared; if
        // either side has differences, the names are ignored and codes 0 to 255 are compared glyph
        // by glyph.
        if (differences == null && differences2 == null)
            return format == format2;
        // The per-code comparison runs even if only one side has differences, so a font that
        // relies on its base encoding is checked against explicit entries on the other side.
        for (int i = 0; i < 256; i++)
            if (!CompareGlyphs(a.GetTextLayout().GetSpan(i), b.GetTextLayout().GetSpan(i)))
                return false;
        return true;
    }

    /// <summary>
    /// The index range must be identical. Child widths are then compared by position, each within
    /// the 0.1 tolerance passed to IsWithinTolerance, and the first difference returns false.
    /// </summary>
    private static bool CompareWidths(BoundElement a, BoundElement b)
    {
        if (a.GetStartIndex() != b.GetStartIndex() || a.GetEndIndex() != b.GetEndIndex()) return false;
        int count = a.GetChildren().Count;
        if (count != b.GetChildren().Count)
            return false;
        for (int i = 0; i < count; i++)
            if (!CommonHelpers.IsWithinTolerance(a.GetChildren()[i].GetSm().Precision(), b.GetChildren()[i].GetSm().Precision(), 0.1))
                return false;
        return true;
    }

    /// <summary>
    /// Offset, MarginLeft and the bounds use the 0.1 tolerance. MarginTop is compared as an integer
    /// and PaddingLeft as an unsigned value. The other unsigned fields go through CompareUnsigned,
    /// where two missing values count as equal.
    /// </summary>
    private static bool CompareDescriptors(IDocumentElement a, IDocumentElement b)
    {
        if (a.GetStyle() != b.GetStyle())
            return false;
        if (!CommonHelpers.IsWithinTolerance(a.GetOffset().DoubleValue(), b.GetOffset().DoubleValue(), 0.1))
            return false;
        if (!CommonHelpers.IsWithinTolerance(a.GetMarginLeft().DoubleValue(), b.GetMarginLeft().DoubleValue(), 0.1))
            return false;
        if (!CompareBounds(a.GetAttributes(), b.GetAttributes()))
            return false;
        if (a.GetMarginTop().IntValue() != b.GetMarginTop().IntValue())
            return false;
        if (!CompareUnsigned(a.GetMarginRight(), b.GetMarginRight()))
            return false;
        if (!CompareUnsigned(a.GetPaddingTop(), b.GetPaddingTop()))
            return false;
        if (!CompareUnsigned(a.GetPaddingBottom(), b.GetPaddingBottom()))
            return false;
        if (a.GetPaddingLeft().UIntValue() != b.GetPaddingLeft().UIntValue())
            return false;
        if (!CompareUnsigned(a.GetPaddingRight(), b.GetPaddingRight()))
            return false;
        return true;
    }

    /// <summary>
    /// The four edges are checked in the order left, top, right, bottom, and the first edge outside
    /// the tolerance ends the check.
    /// </summary>
    private static bool CompareBounds(IAxisRange a, IAxisRange b)
    {
        if (!CommonHelpers.IsWithinTolerance(a.GetLeft(), b.GetLeft(), 0.1))
            return false;
        if (!CommonHelpers.IsWithinTolerance(a.GetTop(), b.GetTop(), 0.1))
            return false;
        if (!CommonHelpers.IsWithinTolerance(a.GetRight(), b.GetRight(), 0.1))
            return false;
        return CommonHelpers.IsWithinTolerance(a.GetBottom(), b.GetBottom(), 0.1);
    }

    /// <summary>
    /// There are three outcomes. Both null gives true with bothNull set. Exactly one null gives
    /// false. Both present gives true with bothNull cleared. Callers that need both objects present
    /// must also reject bothNull.
    /// </summary>
    private static bool CheckNulls(object a, object b, out bool bothNull)
    {
        if (a == null && b == null)
        {
            bothNull = true;
            return true;
        }

        bothNull = false;
        return a != null && b != null;
    }

    /// <summary>
    /// Two missing values count as equal and a single missing value as different. Only when both
    /// are present are their unsigned values compared.
    /// </summary>
    private static bool CompareUnsigned(INumericValue a, INumericValue b)
    {
        if (!CheckNulls(a, b, out var bothNull))
            return false;
        if (bothNull)
            return true;
        return a.UIntValue() == b.UIntValue();
    }

    /// <summary>
    /// Two null glyphs are equal. Two SymbolKey glyphs compare by raw value and two LabelValue2
    /// glyphs by text. Any other pairing, such as one key and one label, returns false.
    /// </summary>
    private static bool CompareGlyphs(GlyphInfo a, GlyphInfo b)
    {
        if (a == null && b == null)
            return true;
        if (a == null || b == null)
            return false;
        SymbolKey key = a as SymbolKey;
        SymbolKey key2 = b as SymbolKey;
        if (key != null && key2 != null)
            return key.GetRawValue() == key2.GetRawValue();
        LabelValue2 label = a as LabelValue2;
        LabelValue2 label2 = b as LabelValue2;
        if (label != null && label2 != null)
            return label.GetText().Equals(label2.GetText());
        return false;
    }

    /// <summary>
    /// Equal key counts, together with every key of the first map being found in the second, mean
    /// the key sets are identical, so no reverse pass is needed. Unit lists are compared with
    /// CodeMap2.SequenceComparer.
    /// </summary>
    private static bool CompareCodeMaps(ChartHost a, ChartHost b)
    {
        CodeMap2 map = a.GetContext() as CodeMap2;
        CodeMap2 map2 = b.GetContext() as CodeMap2;
        // Both hosts' contexts must be CodeMap2. The as cast yields null for any other type, and
        // the dereference below depends on it.
        if (map.CodeToUnits.Keys.Count != map2.CodeToUnits.Keys.Count)
            return false;
        CodeMap2.SequenceComparer comparer = new CodeMap2.SequenceComparer();
        foreach (uint code in map.CodeToUnits.Keys)
        {
            if (!map2.CodeToUnits.ContainsKey(code))
                return false;
            List<int> units = map.CodeToUnits[code];
            List<int> units2 = map2.CodeToUnits[code];
            if (!comparer.Equals(units, units2))
                return false;
        }

        return true;
    }
}

/// <summary>
/// Supplies its style name from StringDecoder2 and adds nothing else to StyleDefinition2.
/// </summary>
internal sealed class ProviderName : StyleDefinition2
{
    protected override string GetStyleName()
    {
        return StringDecoder2.GetString(1580692076);
    }
}

/// <summary>
/// Exposes a two-argument Action to scripts as a function object. The object is high priority,
/// typed as a function, and uses the realm's Function prototype.
/// </summary>
internal sealed class ActionFunction<T0, T1> : BindingResult2
{
    private readonly Action<T0, T1> action;

    public ActionFunction(Action<T0, T1> action, Context6 context)
        : base(context, context.GetRealm(), new InternedText(StringDecoder2.GetString(1580458527)), Priority2.High, ScriptValueType.Function)
    {
        this.action = action;
        // The prototype is set after the base constructor has run, from the realm of the supplied
        // context.
        SetPrototype(context.GetRealm().GetIntrinsics().GetFunctionConstructor().GetPrototype());
    }

    public override ScriptValue2 Invoke(ScriptValue2 thisValue, ScriptValue2[] arguments)
    {
        // Only the first two arguments are converted with ToObject and any further arguments are
        // ignored. With fewer than two, the missing slots stay null before the casts. The call
        // always returns Undefined.
        int num = Math.Min(2, arguments.Length);
        object[] array = new object[2];
        for (int i = 0; i < num; i++) array[i] = arguments[i].ToObject();
        action((T0)array[0], (T1)array[1]);
        return ScriptValue2.Undefined;
    }
}

/// <summary>
/// Selects records from the document cursor and packs them into new page reference streams.
/// CollectPages decides which records qualify, and ProcessPages writes the batches.
/// </summary>
internal sealed class PageSelector
{
    private readonly DocumentContext documentContext;
    private readonly INamedValueMap ownerMap;
    private readonly int batchSize;
    private readonly IPdfDocument document;

    /// <summary>
    /// The count is clamped to the range 1 to 100: 250 becomes 100, and 0 or -5 becomes 1.
    /// </summary>
    public PageSelector(IPdfDocument document, int count = 100)
    {
        if (document == null) throw new ArgumentNullException(StringDecoder2.GetString(1580953687));
        batchSize = count > 100 ? 100 : count;
        if (batchSize < 1) batchSize = 1;
        this.document = document;
        documentContext = document.GetForms();
        ownerMap = (document.GetAnnotations().GetTrailer() as IDataStreamSource).GetOwner();
    }

    /// <summary>
    /// Marks the trailer as compressed, then walks the collected list in batches. Each batch gets a
    /// new stream, and the stream is inserted into the cursor once its batch is filled.
    /// </summary>
    public void ProcessPages()
    {
        document.GetAnnotations().GetTrailer().SetCompressed(true);
        IDocumentCursor cursor = documentContext.GetCursor();
        List<RecordHeader6> list = CollectPages(document.IsEncrypted());
        int i = 0;
        while (i < list.Count)
        {
            IIndexedCollection2 stream = PdfObjectFactory.CreatePageReference(documentContext, out var streamNumber);
            // The loop breaks as soon as the list is used up, so the last batch can be short. For
            // 250 records with a batch size of 100, three streams are created, holding 100, 100
            // and 50 records. An empty list creates no stream.
            for (int j = 0; j < batchSize; j++)
            {
                stream.SetCurrent(cursor.Slice(list[i]));
                // These two flags are exactly what CollectPages skips on, so a record that has
                // been placed in a stream is not collected again by a later call.
                list[i].SetBigEndian(true);
                list[i].SetQuaternary(streamNumber);
                i++;
                if (i == list.Count) break;
            }

            cursor.Insert(stream);
        }
    }

    /// <summary>
    /// Builds a set of excluded object numbers and then scans every cursor record. The set includes
    /// the root child, the information entry, and, when encrypted, the encryption entry and the
    /// objects that LinearizedPdfSaver.CollectPages finds under the root. Records are keyed by
    /// object number, so a later record with the same number replaces an earlier one.
    /// </summary>
    public List<RecordHeader6> CollectPages(bool encrypted)
    {
        Dictionary<int, RecordHeader6> dictionary = new Dictionary<int, RecordHeader6>();
        HashSet<int> hashSet = new HashSet<int>();
        IChannelState root = ownerMap.GetChild(StringDecoder2.GetString(1580247978)).GetWav();
        if (root != null) hashSet.Add(root.GetObjectNumber());
        if (encrypted)
        {
            IPropertyHolder encryption = document.GetAnnotations().GetTrailer().GetEncryption();
            if (encryption != null)
                hashSet.Add(encryption.GetWav().GetObjectNumber());
            List<INamedValueMap> list = new List<INamedValueMap>();
            if (root != null) LinearizedPdfSaver.CollectPages(root.AsMap().GetChild(StringDecoder2.GetString(1580717382)).AsMap(), ref list);
            foreach (INamedValueMap map in list)
                hashSet.Add(map.GetPdfValue().GetObjectNumber());
        }

        INamedValueMap information = document.GetAnnotations().GetTrailer().GetInformation();
        if (information != null && information.GetWav() != null)
            hashSet.Add(information.GetWav().GetObjectNumber());
        foreach (RecordHeader6 item in documentContext.GetCursor().GetRange())
        {
            // A record is skipped if it is already flagged, has a nonzero quaternary or secondary
            // value, has Invalid status, or has a sequence in the excluded set.
            if (item.IsBigEndian() || item.GetQuaternary() != 0 || item.GetValueKind() == CertificateStatus.Invalid || item.GetSecondary() != 0 || hashSet.Contains(item.GetSequence()))
                continue;
            IChannelState state = documentContext.GetCursor().Slice(item);
            if (state != null && state.Resolve().HasAbma())
            {
                INamedValueMap map = state.AsMap();
                if (map != null && map.ContainsKey(StringDecoder2.GetString(1580350018)) && map[StringDecoder2.GetString(1580350018)].HasWav())
                {
                    int num = map[StringDecoder2.GetString(1580350018)].GetWav().GetObjectNumber();
                    hashSet.Add(num);
                    // The referenced object is added to the exclusion set. It is also removed from
                    // the dictionary in case it was added before the record that references it was
                    // reached.
                    dictionary.Remove(num);
                }
            }
            else if (state != null)
            {
                dictionary[state.GetObjectNumber()] = item;
            }
        }

        // The list follows Dictionary enumeration order, which the Dictionary contract leaves
        // unspecified.
        return new List<RecordHeader6>(dictionary.Values);
    }
}

/// <summary>
/// Reads a count operand and pushes an array built from that many popped items. A negative count
/// sends a LabelProvider12 error instead. Process returns true in either case.
/// </summary>
[Serializable]
internal sealed class FlagOperation : ItemProvider5
{
    private bool initialized = false;

    public FlagOperation()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public FlagOperation(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581230005);
    }

    private void InitializeTypes()
    {
        allowedTypes = new Type[1] { typeof(IntegerValue6) };
    }

    public override bool Process(ExecutionContext context)
    {
        IntegerValue6 count = context.PeekSsp();
        if (count.GetIntValue() < 0) ProtocolMessage.SendError(context, new LabelProvider12());
        else
        {
            ProtocolMessage[] array = new ProtocolMessage[count.GetIntValue()];
            // Filling from the last index down keeps the push order. With items x, y, z under a
            // count of 3, the array is [x, y, z].
            for (int num = count.GetIntValue() - 1; num >= 0; num--)
            {
                ProtocolMessage item = context.PopTyped();
                array[num] = item;
            }

            context.Append(new ArrayNode(array, context.GetAllocator()));
        }

        return true;
    }
}

/// <summary>
/// Reads a payload operand, overwrites its six doubles with the identity matrix, and pushes the
/// payload back.
/// </summary>
[Serializable]
internal sealed class TransformOperation : ComponentRegistry
{
    private bool initialized = false;

    public TransformOperation()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public TransformOperation(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580235658);
    }

    private void InitializeTypes()
    {
        allowedTypes = new Type[1] { typeof(PayloadNode2) };
    }

    public override bool Process(ExecutionContext context)
    {
        PayloadNode2 payload = context.PeekOpn();
        payload.SetDoubles(new double[6] { 1.0, 0.0, 0.0, 1.0, 0.0, 0.0 });
        context.Append(payload);
        return true;
    }
}

/// <summary>
/// Picks a slice routine from the three operand types: payload, array or text, each with two
/// integers. Any other combination sends a NameOnlyHandler error.
/// </summary>
[Serializable]
internal sealed class CreateObjectOperation : ArrayOperationBase
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580224209);
    }

    public override bool Process(ExecutionContext context)
    {
        if (context.MatchesTypes(typeof(PayloadNode2), typeof(IntegerValue6), typeof(IntegerValue6)))
            ProcessPayload(context);
        else if (context.MatchesTypes(typeof(ArrayNode), typeof(IntegerValue6), typeof(IntegerValue6)))
            ProcessArray(context);
        else if (context.MatchesTypes(typeof(TextSegment2), typeof(IntegerValue6), typeof(IntegerValue6)))
            ProcessText(context);
        else ProtocolMessage.SendError(context, new NameOnlyHandler());
        return true;
    }

    private void ProcessPayload(ExecutionContext context)
    {
        // Operands are read top-down, so the last pushed integer is the length and the one beneath
        // it is the start. A null slice is reported as a LabelProvider12 error.
        IntegerValue6 length = context.PeekSsp();
        IntegerValue6 start = context.PeekSsp();
        PayloadNode2 payload = context.PeekOpn();
        PayloadNode2 slice = payload.Slice2(start.GetIntValue(), length.GetIntValue());
        if (slice == null)
            ProtocolMessage.SendError(context, new LabelProvider12());
        else
            context.Append(slice);
    }

    private void ProcessArray(ExecutionContext context)
    {
        // The same top-down order applies here: length first, then start, then the array.
        IntegerValue6 length = context.PeekSsp();
        IntegerValue6 start = context.PeekSsp();
        ArrayNode array = context.PeekAnb();
        ArrayNode slice = array.Slice(start.GetIntValue(), length.GetIntValue());
        if (slice == null)
            ProtocolMessage.SendError(context, new LabelProvider12());
        else context.Append(slice);
    }

    private void ProcessText(ExecutionContext context)
    {
        // Text slicing follows the same order and error path as the payload and array variants.
        IntegerValue6 length = context.PeekSsp();
        IntegerValue6 start = context.PeekSsp();
        TextSegment2 text = context.PeekAbei();
        TextSegment2 slice = text.Slice(start.GetIntValue(), length.GetIntValue());
        if (slice == null)
            ProtocolMessage.SendError(context, new LabelProvider12());
        else
            context.Append(slice);
    }
}

/// <summary>
/// Takes six numeric operands and writes them into a TextItem found in the current scope's metrics
/// table.
/// </summary>
[Serializable]
internal sealed class SetRectangleOperation : FontSubsetter4
{
    private bool initialized = false;

    public SetRectangleOperation()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public SetRectangleOperation(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581231173);
    }

    private void InitializeTypes()
    {
        allowedTypes = new Type[6]
        {
            typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3),
            typeof(NumericValue3)
        };
    }

    public override bool Process(ExecutionContext context)
    {
        ConfigTable table = context.GetCurrentScope().GetMetrics();
        // When the top-level table has no entries under the looked-up key, the item is read from a
        // child table instead.
        if (table.GetCount(StringDecoder2.GetString(1580472787)) == 0)
            table = table.GetChildTable(StringDecoder2.GetString(1580233674));
        TextItem item = (TextItem)table.GetItem(StringDecoder2.GetString(1580233697));
        // Values are read top-down, so the last pushed operand becomes Bottom. For operands pushed
        // as 600 0 10 20 500 700, the result is Advance 600, Baseline 0, Left 10, Top 20, Right
        // 500 and Bottom 700.
        item.Bottom = context.PeekDnh().ToSingle();
        item.Right = context.PeekDnh().ToSingle();
        item.Top = context.PeekDnh().ToSingle();
        item.Left = context.PeekDnh().ToSingle();
        item.Baseline = context.PeekDnh().ToSingle();
        item.Advance = context.PeekDnh().ToSingle();
        return true;
    }
}

/// <summary>
/// An accessor-style descriptor that stores two script values, returned by GetPrimary and
/// GetSecondary, which the setters can replace in place.
/// </summary>
internal sealed class LinkedShape : ValueDescriptor
{
    private ScriptValue2 source;
    private ScriptValue2 target;

    public LinkedShape(ScriptValue2 source, ScriptValue2 target, bool? enumerable = null, bool? configurable = null)
        : base(null, null, enumerable, configurable)
    {
        flags |= BindingFlags2.Accessor;
        this.source = source;
        this.target = target;
    }

    internal LinkedShape(ScriptValue2 source, ScriptValue2 target, BindingFlags2 options)
        : base(null, options)
    {
        flags |= BindingFlags2.Accessor;
        // An accessor descriptor has no value and no writability, so these flags are cleared even
        // when the supplied options included them.
        flags &= ~BindingFlags2.HasValue;
        flags &= ~BindingFlags2.Writable;
        this.source = source;
        this.target = target;
    }

    public LinkedShape(ValueDescriptor other)
        : base(other)
    {
        flags |= BindingFlags2.Accessor;
        flags &= ~BindingFlags2.HasValue;
        flags &= ~BindingFlags2.Writable;
        // The stored values are taken from whatever the other descriptor returns as its primary
        // and secondary values.
        source = other.GetPrimary();
        target = other.GetSecondary();
    }

    internal override ScriptValue2 GetPrimary()
    {
        return source;
    }

    internal override ScriptValue2 GetSecondary()
    {
        return target;
    }

    internal void SetSource(ScriptValue2 value)
    {
        source = value;
    }

    internal void SetTarget(ScriptValue2 value)
    {
        target = value;
    }

    /// <summary>
    /// A restricted accessor whose primary and secondary values are both the realm's thrower
    /// function. Setting a value through it always raises an invalid-operation error.
    /// </summary>
    internal sealed class ShapeProxy : ValueDescriptor
    {
        private readonly Context6 context;
        private ScriptValue2 thrower;

        public ShapeProxy(Context6 context, BindingFlags2 options)
            : base(options | BindingFlags2.Restricted)
        {
            flags |= BindingFlags2.Accessor;
            this.context = context;
        }

        internal override ScriptValue2 GetPrimary()
        {
            // The thrower is looked up on the first call to either getter and cached, so later
            // calls share the same instance and skip the realm lookup.
            if (thrower == null) thrower = context.GetRealm().GetIntrinsics().GetThrowerFunction();
            return thrower;
        }

        internal override ScriptValue2 GetSecondary()
        {
            if (thrower == null) thrower = context.GetRealm().GetIntrinsics().GetThrowerFunction();
            return thrower;
        }

        protected internal override void NotifyValueSet(ScriptValue2 value)
        {
            ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579515468), null);
        }
    }
}
