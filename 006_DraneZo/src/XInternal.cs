/*
 * Several independent helpers live here. Two are script values: one stores a text property, the
 * other describes a spec with a name, a binder and a list of item strings. ParameterBundle splits
 * an ASN element into its parts. BitStreamReader reads bits most significant first and decodes
 * table-driven codes that carry extra bits. CodeLengthEncoder run-length codes a code-length table
 * into symbol/extra pairs using repeat symbols 16, 17 and 18. RenderKey is a value key with
 * field-wise equality and hashing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.IO;

/// <summary>
/// Script value that keeps one string under a fixed property key. It wraps the string through the
/// context's DOM implementation on write and reads it back with ToString.
/// </summary>
[Serializable]
internal sealed class ValueBinding2 : ScriptValue
{
    private IRenderContext3 context;
    /// <summary>
    /// The base prototype comes from the context's first child. The context must be assigned before
    /// SetText runs, because SetText uses it to wrap the string.
    /// </summary>
    public ValueBinding2(IRenderContext3 context, string text)
        : base(context.GetFirstChild().GetValueNode())
    {
        this.context = context;
        this.SetText(text);
    }
    private string GetText()
    {
        // Reads the same key that SetText writes, so GetValue and ToString return the stored text.
        return this[StringDecoder2.GetString(1580488351)].ToString();
    }
    private void SetText(string text)
    {
        this[StringDecoder2.GetString(1580488351)] = (Operand) this.context.GetDomImplementation().WrapString(text);
    }

    [SpecialName]
    public override object GetValue()
    {
        return this.GetText();
    }

    [SpecialName]
    public override string GetLabel()
    {
        return StringDecoder2.GetString(1580487510);
    }

    public override string ToString()
    {
        return this.GetValue().ToString();
    }
}

/// <summary>
/// The element must have at least three children: header, tagged operand and tag. A fourth child is
/// kept when present and stays null otherwise.
/// </summary>
internal sealed class ParameterBundle
{
    private readonly frh header;
    private readonly TaggedOperand operand;
    private readonly AsnElement tag;
    private readonly AsnElement optional;

    public ParameterBundle(AsnElement element)
    {
        this.header = new frh(element[0]);
        this.operand = new TaggedOperand(element[1]);
        this.tag = element[2];
        // The count check keeps index 3 from being read on three-child elements.
        if (element.GetChildCount() > 3)
        {
            this.optional = element[3];
        }
    }

    public frh GetHeader()
    {
        return this.header;
    }

    public AsnElement GetTag()
    {
        return this.tag;
    }
}

/// <summary>
/// Script value carrying a name, a binder and a list of item strings. It also has a value node
/// stored under ValueKey, alongside the other static key names.
/// </summary>
[Serializable]
internal class PropertySpec : ScriptValue
{
    public static string DefaultKey = StringDecoder2.GetString(1580244356);
    public static string ListKey = StringDecoder2.GetString(1580891019);
    public static string SourceKey = StringDecoder2.GetString(1580891039);
    public static string ValueKey = StringDecoder2.GetString(1580461430);

    private string name;
    private ElementBase5 binder;
    private List<string> items;
    private ChainedScope policy;

    /// <summary>
    /// Chains to the prototype constructor, which installs a default VisitTarget binder, and then
    /// replaces that binder with the one given.
    /// </summary>
    public PropertySpec(IRenderContext3 context, ElementBase5 binder)
        : this(context.__n8f66053aaba4c8de5e2f9200().GetValueNode())
    {
        this.SetBinder(binder);
    }

    public PropertySpec(ScriptValue prototype)
        : base(prototype)
    {
        this.SetItems(new List<string>());
        this.SetBinder(new VisitTarget());
        // Adds the value slot with DontEnum so it does not show up when properties are enumerated.
        // The slot starts as NullSource.bvon.
        this.AddWithFlags(ValueKey, NullSource.bvon, Descriptor.DontEnum);
    }

    public string GetName()
    {
        return this.name;
    }

    public void SetName(string value)
    {
        this.name = value;
    }

    public ElementBase5 GetBinder()
    {
        return this.binder;
    }

    public void SetBinder(ElementBase5 value)
    {
        this.binder = value;
    }

    public List<string> GetItems()
    {
        return this.items;
    }

    public void SetItems(List<string> value)
    {
        this.items = value;
    }

    public ChainedScope GetPolicy()
    {
        return this.policy;
    }

    public void SetPolicy(ChainedScope value)
    {
        this.policy = value;
    }

    /// <summary>
    /// The entry count comes only from the item list. SetEntryCount does nothing, so the count
    /// changes only when the list itself is edited.
    /// </summary>
    [SpecialName]
    public override int EntryCount()
    {
        return this.GetItems().Count;
    }

    [SpecialName]
    public override void SetEntryCount(int count)
    {
    }

    /// <summary>
    /// Because of the as-cast, this returns null when the stored value is not a ScriptValue.
    /// </summary>
    public ScriptValue GetValueNode()
    {
        return this[ValueKey] as ScriptValue;
    }

    public void SetValueNode(ScriptValue value)
    {
        this[ValueKey] = value;
    }

    /// <summary>
    /// Returns false for null or NullSource.bvon. Otherwise it is true only when this spec's value
    /// node descends from the target.
    /// </summary>
    public virtual bool CanAttach(ScriptValue target)
    {
        return target != null && !ReferenceEquals(target, NullSource.bvon) && !ReferenceEquals(target, NullSource.bvon) && this.GetValueNode().IsDescendantOf(target);
    }

    /// <summary>
    /// Builds a new object from the value node through the call's namespaces and hands this spec,
    /// the new object and the arguments to the call info. It then returns the call info's result if
    /// that is a ScriptValue, and falls back to the created object otherwise.
    /// </summary>
    public virtual ScriptValue Materialize(Operand[] arguments, Type[] types, CallInfo callInfo)
    {
        var created = callInfo.__n3d10cfcd31aeb7b96c559e3f().GetNamespaces().frgq(this.GetValueNode());

        callInfo.__n28ee4c80d8a147d1df36f80d(this, created, arguments);

        return callInfo.__n519ffedfc2637b01f4fcee41() as ScriptValue ?? created;
    }

    [SpecialName]
    public override object GetValue()
    {
        return null;
    }

    [SpecialName]
    public override void SetValue(object value)
    {
    }

    /// <summary>
    /// Lets the binder visit the call info, which must implement IElementVisitor or the cast
    /// throws. The scope is returned unchanged.
    /// </summary>
    public virtual Operand Bind(CallInfo callInfo, VariableScope scope, Operand[] arguments)
    {
        this.GetBinder().__n8434553e4cedd6c23429b2a2((IElementVisitor)callInfo);

        return scope;
    }

    /// <summary>
    /// Every call throws a ScopeException, whatever the arguments.
    /// </summary>
    public virtual Operand BindWithTypes(CallInfo callInfo, VariableScope scope, Operand[] arguments, System.Type[] types)
    {
        throw new ScopeException(StringDecoder2.GetString(1580891049));
    }

    [SpecialName]
    public override string GetLabel()
    {
        return StringDecoder2.GetString(1580461394);
    }

    /// <summary>
    /// Formats the name, the items joined by a separator and the suffix. Subclasses change only the
    /// trailing part by overriding GetSuffix.
    /// </summary>
    public override string ToText()
    {
        return string.Format(StringDecoder2.GetString(1580890718), this.GetName(), string.Join(StringDecoder2.GetString(1580704150), this.GetItems().ToArray()), this.GetSuffix());
    }

    public virtual string GetSuffix()
    {
        return StringDecoder2.GetString(1580890741);
    }

    public override string ToString()
    {
        return this.ToText();
    }

    /// <summary>
    /// Always truthy, and AsDouble always gives 1.0.
    /// </summary>
    public override bool IsTruthy()
    {
        return true;
    }

    public override double AsDouble()
    {
        return 1.0;
    }
}

/// <summary>
/// Reads a stream bit by bit, most significant bit first. A bitIndex of -1 means the next bit needs
/// a new byte.
/// </summary>
internal sealed class BitStreamReader
{
    private uint currentByte;
    private System.IO.Stream stream;
    private int bitIndex = -1;

    internal BitStreamReader(System.IO.Stream stream) 
    {
        this.stream = stream;
    }
    /// <summary>
    /// Drops the unread bits of the current byte, so the next read starts on a byte boundary.
    /// </summary>
    internal void ResetBitIndex()
    {
        bitIndex = -1;
    }

    private uint ReadBit()
    {
        if (bitIndex == -1)
        {
            bitIndex = 7;
            // At end of stream ReadByte returns -1. Cast to uint that is 4294967295, which fails
            // the check below and throws.
            currentByte = (uint) stream.ReadByte();

            if (currentByte > 255U)
            {
                throw new System.Exception(StringDecoder2.GetString(1581141866));
            }
        }
        // For byte 0xA0 (10100000) the successive bits are 1, 0, 1, 0, and so on.
        uint result = (currentByte >> bitIndex) & 1U;
        {
            bitIndex -= 1;
        }
        return result;
    }
    /// <summary>
    /// Appends one bit at a time and looks up (length, code) after each bit. For bits 1 then 0, the
    /// lookups are (1, 1) and then (2, 2). If no entry ever matches, reading continues until the
    /// stream runs out and ReadBit throws.
    /// </summary>
    public bool TryDecode(HuffmanCodeTable table, out int value)
    {
        uint num = 0U;
        int num2 = 0;
        HuffmanCodeTable.CodeEntry entry = null;
        do
        {
            num = ((num << 1) | ReadBit());
            num2++;
            entry = table.FindEntry(num2, num);
        }
        while (entry == null);

        if (entry.GetKind() == HuffmanCodeTable.EntryKind.OutOfBand)
        {
            value = -1;
            return false;
        }
        // Extra bits are read most significant first. Base 10 with the two extra bits 11 gives 13,
        // or 7 for LowerRange.
        uint num3 = 0U;
        for (int i = 0; i < entry.GetExtraBits(); i++)
        {
            num3 = ((num3 << 1) | ReadBit());
        }
        value = entry.GetBase();
        if (entry.GetKind() == HuffmanCodeTable.EntryKind.LowerRange)
        {
            value -= (int) num3;
        }
        else
        {
            value += (int) num3;
        }
        return true;
    }

    /// <summary>
    /// Returns count bits as an unsigned number, so bits 101 give 5 and a count of 0 gives 0.
    /// Beyond 32 bits, the earliest bits are shifted out.
    /// </summary>
    public uint ReadBits(int count)
    {
        uint num = 0U;

        for (int i = 0; i < count; i++)
        {
            num = ((num << 1) | ReadBit());
        }
        return num;
    }
}

/// <summary>
/// Reader with UseFirst turned off that accepts only chunks tagged MultiFunctionAtoB and throws
/// InvalidFormatException for any other tag.
/// </summary>
internal sealed class SignatureCheckedSection : ObjectReader
{
    public SignatureCheckedSection()
    {
        UseFirst = false;
    }

    protected override void ValidateKind()
    {
        if (gisd != ChunkTag.MultiFunctionAtoB)
        {
            throw new InvalidFormatException();
        }
    }
}

/// <summary>
/// Holds a code length per symbol and the number of symbols to encode. Encode compresses those
/// lengths into (symbol, extra) pairs.
/// </summary>
internal sealed class CodeLengthEncoder
{
    private int symbolCount;
    private byte[] codeLengths;
    private short[] codes;
    internal int GetSymbolCount()
    {
        return this.symbolCount;
    }

    internal void SetSymbolCount(int value)
    {
        this.symbolCount = value;
    }

    internal byte[] GetCodeLengths()
    {
        return this.codeLengths;
    }

    internal void SetCodeLengths(byte[] value)
    {
        codeLengths = value;
    }
    internal short[] GetCodes()
    {
        return this.codes;
    }

    internal void SetCodes(short[] value)
    {
        codes = value;
    }
    /// <summary>
    /// Splits the first symbolCount lengths into runs of equal values and writes pairs from index
    /// 0. It returns the number of pairs written. For lengths 0,0,0,0,5,5,5,5 it writes (17,1),
    /// (5,0) and (16,0), and returns 3.
    /// </summary>
    public int Encode(BytePair2[] codeItems, int offset)
    {
        int i, j, n, value;

        // codeLengths must hold at least symbolCount entries, and codeItems needs room for up to
        // one pair per symbol.
        int maxCount = GetSymbolCount();
        // A zero run sets previousValue to 0, so after a zero run a non-zero length is sent as a
        // literal before any 16.
        int previousValue = -1;
        i = 0;
        offset = 0;

        while (i < maxCount)
        {
            value = GetCodeLengths()[i];

            // 将相同的值放在一起
            for (j = i + 1; j < maxCount && GetCodeLengths()[j] == value; j++)
            {
            }
            n = j - i;
            if (value == 0)
            {
                //COMPRESSING NO VALUE LENGTHS
                offset = EncodeZeroRun(n, codeItems, offset);
                previousValue = 0;
            }
            else
            {
                offset = EncodeValueRun(n, codeItems, offset, value, previousValue);
                previousValue = value;
            }

            i += n;
        }

        return offset;
    }
    /// <summary>
    /// Writes one literal first unless the value repeats the previous run, since 16 means repeat
    /// the previous length. After that, leftovers of 1-2 become literals, 3-6 become (16, len-3),
    /// and longer runs take (16,3) for six at a time. A run of 10 after a different value gives a
    /// literal, then (16,3), then (16,0).
    /// </summary>
    private int EncodeValueRun(int len, BytePair2[] codeItems, int offset, int value, int previousValue)
    {

        if (value != previousValue)
        {
            codeItems[offset].SetFirst((byte) value);
            codeItems[offset].SetSecond(0);
            offset++;
            // The literal counts as one of the run's entries.
            len--;
        }

        while (len >= 1)
        {
            if (len < 3)
            {
                for (int i = 0; i < len; i++)
                {
                    codeItems[offset].SetFirst((byte) value);
                    codeItems[offset].SetSecond(0);
                    offset++;
                }
                //exit early as the loop is now done
                break;
            }
            else if (len < 7)
            {
                codeItems[offset].SetFirst(16);
                codeItems[offset].SetSecond((byte) (len - 3));
                offset++;
                //exit early as the loop is now down
                break;
            }

            codeItems[offset].SetFirst(16);
            codeItems[offset].SetSecond(3);
            offset++;
            len = len - 6;
        }

        return offset;
    }
    /// <summary>
    /// Zero runs of 1-2 become literal zeros, 3-10 become (17, len-3), and 11-138 become (18,
    /// len-11). Longer runs take (18,127) for 138 at a time, so a run of 150 gives (18,127) and
    /// then (18,1).
    /// </summary>
    private int EncodeZeroRun(int len, BytePair2[] codeItems, int offset)
    {
        while (len >= 1)
        {
            if (len < 3)
            {
                for (int i = 0; i < len; i++)
                {
                    codeItems[offset].SetFirst(0);
                    codeItems[offset].SetSecond(0);
                    offset++;
                }
                //exit early as the loop is now down
                break;
            }
            else if (len < 3 + 8)
            {
                codeItems[offset].SetFirst(17);
                codeItems[offset].SetSecond((byte) (len - 3));
                offset++;
                break;
            }
            else if (len < 11 + 128)
            {
                codeItems[offset].SetFirst(18);
                codeItems[offset].SetSecond((byte) (len - 11));
                offset++;
                break;
            }

            codeItems[offset].SetFirst(18);
            codeItems[offset].SetSecond(127);
            offset++;

            len = len - 138;
        }
        return offset;
    }
}

/// <summary>
/// Value-type key over four endpoint pairs, two overflow modes, an outline node and a path builder,
/// used for equality and hashing.
/// </summary>
internal struct RenderKey : IEquatable<RenderKey>
{
    public EndpointPair firstPart;
    public EndpointPair secondPart;
    public EndpointPair thirdPart;
    public EndpointPair fourthPart;
    public IOutlineNode extra;
    public IPathBuilder4 context;
    public OverflowMode primary;
    public OverflowMode secondary;
    /// <summary>
    /// Copies all eight fields from another key, and the reference-typed members end up shared
    /// between the two keys.
    /// </summary>
    public RenderKey(RenderKey borderInfo)
    {
        this.firstPart = borderInfo.firstPart;
        this.secondPart = borderInfo.secondPart;
        this.thirdPart = borderInfo.thirdPart;
        this.fourthPart = borderInfo.fourthPart;
        this.primary = borderInfo.primary;
        this.secondary = borderInfo.secondary;
        this.extra = borderInfo.extra;
        this.context = borderInfo.context;
    }
    public bool Equals(RenderKey other)
    {
        // The pairs are compared with MatchesPair. extra uses object.Equals and context uses the
        // default comparer, so two null values count as equal.
        return this.firstPart.MatchesPair(other.firstPart) && this.secondPart.MatchesPair(other.secondPart) && this.thirdPart.MatchesPair(other.thirdPart) && this.fourthPart.MatchesPair(other.fourthPart) && this.primary.Equals(other.primary) && this.secondary.Equals(other.secondary) && object.Equals(this.extra, other.extra) && EqualityComparer<IPathBuilder4>.Default.Equals(this.context, other.context);
    }
    public override int GetHashCode()
    {
        // Folds the eight hashes with multiply-by-397 and XOR, using 0 for a null extra or
        // context.
        return ((((((((this.firstPart.GetHashCode() * 397) ^ this.secondPart.GetHashCode()) * 397 ^ this.thirdPart.GetHashCode()) * 397 ^ this.fourthPart.GetHashCode()) * 397 ^ this.primary.GetHashCode()) * 397 ^ this.secondary.GetHashCode()) * 397 ^ ((this.extra != null) ? this.extra.GetHashCode() : 0)) * 397) ^ ((this.context != null) ? this.context.GetHashCode() : 0);
    }
}
