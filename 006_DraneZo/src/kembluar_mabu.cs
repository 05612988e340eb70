/*
 * Bundles unrelated helpers from a styling, graphics and PDF pipeline. PixelMath supplies static
 * unit conversions between points, twips, EMU and pixels, plus rounding, comparison and hex
 * formatting helpers. Several small classes plug into base classes: a style property with one
 * keyword, a list-valued property capped at two items, match rules and a repeat count. The rest
 * are self-contained: an exception that carries an error code, a dictionary-backed entry map, a
 * boolean flag that serializes to one entry, and a graphics operator that records and replays a
 * writing-mode binding.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Collections;

using System.Runtime.CompilerServices;

internal sealed class PixelMath : DynamicMemberBase
{
    public static double Tolerance = 0.01;

    public static int EmuPerPoint = 12700;

    public static double PixelToPoint = 0.75;

    /// <summary>
    /// Computed once when the class initializes (1 / 0.75 ≈ 1.333), so assigning PixelToPoint later
    /// does not update it.
    /// </summary>
    public static double PointToPixel = 1 / PixelToPoint;

    static PixelMath()
    {
    }

    public PixelMath()
    {
        Initialize(this);
    }

    protected static void Initialize(PixelMath a)
    {
    }

    /// <summary>
    /// Negative input is clamped to zero before flooring, so -3 gives 0, and 1.26 gives floor(25.2)
    /// = 25.
    /// </summary>
    public static int ToTwips(double a)
    {
        double num = 0.0;

        double num2 = a;
        return (int)System.Math.Floor(System.Math.Max(num, num2 * 20.0));
    }

    /// <summary>
    /// Multiplies points by 12700 and rounds with MathUtil2.RoundHalfAway, for example 1.5 gives
    /// 19050.
    /// </summary>
    public static int ToEmu(double a)
    {
        double num = a;
        return MathUtil2.RoundHalfAway(num * 12700.0);
    }

    /// <summary>
    /// The comparison is inclusive, and an absent tolerance falls back to the static Tolerance, so
    /// 1.0 and 1.005 count as equal.
    /// </summary>
    public static bool AreApproximatelyEqual(double a, double b, OptionalValue<double> c)
    {
        if (!c.HasValue)
        {
            c = new OptionalValue<double>(Tolerance, true);
        }

        double num = a;
        double num2 = b;
        return System.Math.Abs(num - num2) <= c.Value;
    }

    public static int Min(int a, int b)
    {
        int num = a;
        int num2 = b;
        if (num > num2)
        {
            return a;
        }

        return b;
    }

    public static double RoundToHalf(double a)
    {
        double num = a;
        // Doubles the value, adds 0.175 and floors before halving, so 1.3 gives floor(2.775)/2 =
        // 1.0 and 1.45 gives floor(3.075)/2 = 1.5.
        return System.Math.Floor(num * 2.0 + 0.174999999999999988897769753748) / 2.0;
    }

    public static string FormatRoundedTenths(double a)
    {
        // Scales to tenths and rounds, so 12.34 becomes 123. The digits are then split into "12"
        // and the last digit "3", with a decoded separator placed between them unless the last
        // digit matches a decoded string.
        a = MathUtil2.RoundHalfAway(a * 10.0);
        string text = string.Empty + System.Convert.ToString(a);
        int length = text.Length;
        if (length <= 1)
        {
            // A result of one character or less gets a decoded prefix instead of being split.
            return string.Concat(StringDecoder2.GetString(1579508947), text);
        }

        string text2 = StringFunctions.SubstringOptional(text, 0, new OptionalValue<int>(length - 1, true));
        string strB = StringFunctions.SubstringOptional(text, length - 1, default(OptionalValue<int>));
        if (strB != StringDecoder2.GetString(1580706923))
        {
            return string.Concat(new string[3] { text2, StringDecoder2.GetString(1580704052), strB });
        }

        return text2;
    }

    /// <summary>
    /// Equal inputs return 0, which avoids dividing by zero. Otherwise the larger value is divided
    /// by the distance, so (10, 6) gives 10 / 4 = 2.5.
    /// </summary>
    public static double ComputeSpreadRatio(int a, int b)
    {
        int num = a;
        int num2 = b;
        if (num == num2)
        {
            return 0.0;
        }

        return (double)(a > b ? a : b) / (double)Abs(a - b);
    }

    public static int Max(int a, int b)
    {
        int num = a;
        int num2 = b;
        if (num < num2)
        {
            return a;
        }

        return b;
    }

    public static int Abs(int a)
    {
        int num = a;
        if (num >= 0)
        {
            return a;
        }

        return -a;
    }

    public static double RoundToPrecision(double a, OptionalValue<int> b)
    {
        int num = !b.HasValue ? 2 : b.Value;
        a *= System.Math.Pow(10.0, num);
        return MathUtil2.RoundHalfAway(a) / System.Math.Pow(10.0, num);
    }

    public static bool IsWithinPercent(double a, double b, double c)
    {
        double num = a;
        double num2 = b;
        // Measures the spread relative to the larger value, so 95 and 100 with c = 5 gives 0.05 <=
        // 0.05, which is true. When both values are zero, the division yields NaN and the result
        // is false.
        return (System.Math.Max(num, num2) - System.Math.Min(a, b)) / System.Math.Max(a, b) <= c / 100.0;
    }

    public static double Average(double a, double b)
    {
        return (a + b) / 2.0;
    }

    public static double GetSpread(double a, double b)
    {
        double num = a;
        return System.Math.Max(num, b) - System.Math.Min(a, b);
    }

    /// <summary>
    /// Builds the digits from the low nibble up by indexing a decoded digit table with a &amp; 0xF.
    /// The loop body runs once before testing, so zero still produces one digit.
    /// </summary>
    public static string ToHexString(int a, OptionalValue<int> b)
    {
        string text = string.Empty;
        string text2 = StringDecoder2.GetString(1579485194);
        while (true)
        {
            text = StringFunctions.SubstringOptional(text2, a & 0xF, new OptionalValue<int>(1, true)) + text;
            // The unsigned shift lets a negative value reach zero after eight nibbles instead of
            // looping forever on sign bits.
            a >>>= 4;
            if (a <= 0)
            {
                break;
            }
        }

        if (b.HasValue)
        {
            while (text.Length < b.Value)
            {
                text = StringDecoder2.GetString(1580706923) + text;
            }
        }

        // An eight-character result, such as any negative input gives, loses its first two
        // characters unless exactly 8 was requested.
        if (text.Length == 8 && !object.Equals(b.ValueOrNull(), 8))
        {
            return StringFunctions.SubstringOptional(text, 2, default(OptionalValue<int>));
        }

        return text;
    }
}

internal sealed class ValueThresholdRule : ValueMatchRule
{
    /// <summary>
    /// Matches when the resolver's value is at least the element's style length for
    /// TagKind.Option15.
    /// </summary>
    public override bool Evaluate(ValueContext a)
    {
        return GetResolver().GetValue() >= a.GetElement().GetStyle().GetLength(TagKind.Option15);
    }
}

internal sealed class DefaultStyleProvider : ResolverBase4
{
    private static Registry2<CssValue3> keywords;

    /// <summary>
    /// The keyword registry is built once and shared by all instances. Its single decoded keyword
    /// maps to the same palette value used as the initial value.
    /// </summary>
    static DefaultStyleProvider()
    {
        Registry2<CssValue3> registry = new Registry2<CssValue3>();
        keywords = registry;
        registry.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Fallback);
    }

    [SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580697898);
    }

    [SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Identifier;
    }

    [SpecialName]
    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Fallback;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}

internal sealed class ListValueHandler : ValueParserBase
{
    [SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580376075);
    }

    [SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.ValueList;
    }

    [SpecialName]
    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return new CssValueList(new CssValue3[1] { ValueCatalog.Palette.Standard2 });
    }

    /// <summary>
    /// Walks the measurement chain through Floor() until it reaches null, computing each link with
    /// the base parser. A chain longer than two is rejected by throwing the exception built from
    /// the list's CSS text.
    /// </summary>
    public override CssValue3 ComputeValue(IMeasurement a, StyleEngine b)
    {
        CssValueList list = new CssValueList();
        for (; a != null; a = a.Floor())
        {
            list.AddItem(base.ComputeValue(a, b));
        }

        if (list.Length > 2)
        {
            throw CharUtils.DuplicateName(list.CSSText);
        }

        return list;
    }

    /// <summary>
    /// A one-item list is padded in place by repeating its item, so [x] becomes [x, x] before the
    /// base resolves it. The caller's list object is modified.
    /// </summary>
    public override CssValue3 ResolveValue(Element6 a, StyleEngine b, TextBoundary c, CssStyleDeclaration d, CssValue3 e, int f)
    {
        CssValueList list = (CssValueList)e;
        if (list.Length == 1)
        {
            list.AddItem(list[0]);
        }

        return base.ResolveValue(a, b, c, d, list, f);
    }
}

internal sealed class OwnerMatchFilter : BoolExpression<ScopeContext2>
{
    private readonly NodeKind2 kind;

    public OwnerMatchFilter(NodeKind2 a)
    {
        kind = a;
    }

    public override bool Evaluate222(ScopeContext2 a)
    {
        return a.GetTarget().GetKind() == kind;
    }
}

internal sealed class FixedLevelRule : NodeEmitterBase
{
    [SpecialName]
    protected override int GetRepeatCount()
    {
        return 2;
    }
}

internal sealed class ErrorCodeException : DraneZo.PdfException
{
    private readonly int errorCode;

    /// <summary>
    /// Without an explicit code, GetErrorCode reports -1.
    /// </summary>
    internal ErrorCodeException(string a)
        : base(a)
    {
        errorCode = -1;
    }

    internal ErrorCodeException(string a, int b)
        : base(a)
    {
        errorCode = b;
    }

    internal int GetErrorCode()
    {
        return errorCode;
    }
}

internal sealed class EntryCollection4 : IAttributeMap2, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, NamedEntity>>, System.Collections.IEnumerable
{
    private System.Collections.Generic.Dictionary<string, NamedEntity> entries;

    public EntryCollection4()
    {
        entries = new System.Collections.Generic.Dictionary<string, NamedEntity>();
    }

    /// <summary>
    /// Uses Dictionary.Add, so storing an existing key throws instead of replacing the entry.
    /// </summary>
    public NamedEntity Set(string a, NamedEntity b)
    {
        entries.Add(a, b);
        return b;
    }

    public void Remove(string a)
    {
        entries.Remove(a);
    }

    public NamedEntity Get(string a)
    {
        if (!entries.ContainsKey(a))
        {
            return null;
        }

        return entries[a];
    }

    /// <summary>
    /// Built on Get, so a key stored with a null entity reports false, just like a missing key.
    /// </summary>
    public bool TryGetValue(string a, out NamedEntity b)
    {
        b = Get(a);
        return b != null;
    }

    [SpecialName]
    public int Count()
    {
        return entries.Count;
    }

    /// <summary>
    /// Returns a copied list, so later changes to the map do not affect the values already handed
    /// out.
    /// </summary>
    [SpecialName]
    public System.Collections.Generic.IEnumerable<NamedEntity> GetValues()
    {
        System.Collections.Generic.List<NamedEntity> list = new System.Collections.Generic.List<NamedEntity>();
        list.AddRange(entries.Values);
        return list;
    }

    /// <summary>
    /// Iterates over a snapshot, so the map can be modified during enumeration without invalidating
    /// the enumerator.
    /// </summary>
    public System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<string, NamedEntity>> GetEnumerator()
    {
        System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, NamedEntity>> list = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, NamedEntity>>();
        foreach (System.Collections.Generic.KeyValuePair<string, NamedEntity> item in entries)
        {
            list.Add(item);
        }

        return list.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}

internal sealed class BoolFlagValue : IResources, IIdentified2
{
    private bool enabled;

    /// <summary>
    /// Only 1 enables the flag; 0, 2 and negative values all leave it disabled.
    /// </summary>
    internal BoolFlagValue(int a)
    {
        enabled = a == 1;
    }

    internal BoolFlagValue(bool a)
    {
        enabled = a;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool a)
    {
        enabled = a;
    }

    /// <summary>
    /// Yields a single descriptor pairing a decoded key with ToValueString, while BuildLinkEntries
    /// contributes nothing.
    /// </summary>
    public ItemDescriptor2[] BuildEntries()
    {
        return new ItemDescriptor2[1]
        {
            new ItemDescriptor2(StringDecoder2.GetString(1580719538), ToValueString())
        };
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[0];
    }

    public string ToValueString()
    {
        if (enabled)
        {
            return StringDecoder2.GetString(1580672082);
        }

        return StringDecoder2.GetString(1580672088);
    }
}

internal sealed class WritingModeProperty : GraphicsObjectBase
{
    private NodeBinding2 writingModeNode;

    /// <summary>
    /// Does nothing until a writing-mode binding has been captured. Otherwise it reads the
    /// binding's integer and applies it as the render mode of the context's current row, which
    /// requires the context to be an ITableModel.
    /// </summary>
    public override void Accept(IGraphicsContext3 a)
    {
        if (writingModeNode != null)
        {
            int associatedNameID = GraphicsObjectBase.GetIntScalar(writingModeNode);
            ((ITableModel)a).CurrentRow().SetRenderMode((RenderMode)associatedNameID);
        }
    }

    [SpecialName]
    public override string GetKey()
    {
        return GraphicsObjectBase.ToHexString(86);
    }

    /// <summary>
    /// Writes the stored attribute before the operator byte 86, the same code that GetKey renders
    /// as hex.
    /// </summary>
    public override void Write(CompactBinaryWriter a)
    {
        GraphicsObjectBase.WriteAttribute(writingModeNode, a);
        a.WriteByte(86);
    }

    /// <summary>
    /// Ignores bindings for any other parameter. A later writing-mode binding replaces the earlier
    /// one.
    /// </summary>
    protected internal override void ApplyAttribute(NodeBinding2 a)
    {
        if (a.GetLink() == PclParameter.WritingMode)
        {
            writingModeNode = a;
        }
    }

    public NodeBinding2 GetWritingModeNode()
    {
        return writingModeNode;
    }

    public void SetWritingModeNode(NodeBinding2 a)
    {
        writingModeNode = a;
    }
}
