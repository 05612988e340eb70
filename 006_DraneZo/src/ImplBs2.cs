/*
 * Defines several largely independent internal types: fixed-size cipher state arrays, a parser
 * command that either emits a string or changes parser state, a span record, a cloneable tree
 * element base, a CMYK colour with conversion to and from RGB, a code-point mapping table, and a
 * contrast analyzer. ContrastAnalyzer carries most of the logic. It gathers text-bearing elements
 * under the document body and resolves their computed background, walking up to ancestors while
 * the value is a catalog sentinel. It also resolves foreground, font size and weight, then
 * compares a luminance-based contrast ratio with a threshold fixed at construction. Its delegate
 * cache and rule filter feed LINQ queries, and FindMatchingRules returns a deferred sequence that
 * is evaluated against the document when enumerated.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;

/// <summary>
/// Holds arrays that the constructor allocates once with fixed sizes. Every getter returns the live
/// array, so a caller writing into it changes this state directly. Every setter swaps the reference
/// without copying or checking lengths.
/// </summary>
internal sealed class CipherState3
{
    private short[][][] keyTable;

    private short[] stateWords;

    private byte[][] blockTable;

    private byte[] nonceBytes;

    private byte[] counterBytes;

    /// <summary>
    /// The constructor does not allocate this, so it stays null until SetStreams is called.
    /// </summary>
    private ByteTriplet[] streams;

    /// <summary>
    /// Starts at zero, and nothing in this class changes it except SetRoundCount.
    /// </summary>
    private int roundCount;

    public CipherState3()
    {
        // The sizes are fixed: 9 nonce bytes, a 6 by 4 table of 16-short rows, 16 state words, 6
        // blocks of 4 bytes and 672 counter bytes. Every element starts at zero, as C# arrays do.
        SetNonceBytes(new byte[9]);
        SetKeyTable(new short[6][][]);
        // new short[6][][] creates only the outer array, so each of its six entries, and each of
        // their four rows, stays null until it is set here.
        for (int i = 0; i < GetKeyTable().Length; i++)
        {
            GetKeyTable()[i] = new short[4][];
            for (int j = 0; j < GetKeyTable()[i].Length; j++)
            {
                GetKeyTable()[i][j] = new short[16];
            }
        }
        SetStateWords(new short[16]);
        SetBlockTable(new byte[6][]);
        // Each of the six block rows must be created here; without this loop GetBlockTable()[k]
        // would be null.
        for (int k = 0; k < GetBlockTable().Length; k++)
        {
            GetBlockTable()[k] = new byte[4];
        }
        SetCounterBytes(new byte[672]);
    }

    internal short[][][] GetKeyTable()
    {
        return keyTable;
    }

    internal void SetKeyTable(short[][][] value)
    {
        keyTable = value;
    }

    internal short[] GetStateWords()
    {
        return stateWords;
    }

    internal void SetStateWords(short[] value)
    {
        stateWords = value;
    }

    internal byte[][] GetBlockTable()
    {
        return blockTable;
    }

    internal void SetBlockTable(byte[][] value)
    {
        blockTable = value;
    }

    internal byte[] GetNonceBytes()
    {
        return nonceBytes;
    }

    internal void SetNonceBytes(byte[] value)
    {
        nonceBytes = value;
    }

    internal byte[] GetCounterBytes()
    {
        return counterBytes;
    }

    internal void SetCounterBytes(byte[] value)
    {
        counterBytes = value;
    }

    internal ByteTriplet[] GetStreams()
    {
        return streams;
    }

    internal void SetStreams(ByteTriplet[] value)
    {
        streams = value;
    }

    internal int GetRoundCount()
    {
        return roundCount;
    }

    internal void SetRoundCount(int value)
    {
        roundCount = value;
    }
}
/// <summary>
/// Parser command that examines the current code point and either sends output or hands control to
/// another state.
/// </summary>
internal sealed class SegmentValidator : CommandBase4
{
    public override void Apply(TemplateParser parser, CharCursor3 cursor)
    {
        // When CharClass.hakd accepts the current code point with the arguments 47 and 92, a
        // decoded string is sent to the parser and the current state is kept.
        if (CharClass.hakd(cursor.CurrentCodePoint(), 47, 92))
        {
            parser.Send(StringDecoder2.GetString(1580254441));
            return;
        }
        // Otherwise the parser is switched to Handler01 and only then is Retreat called on the
        // cursor. Nothing is sent in this branch.
        parser.SetCurrentState(Handler01);
        cursor.Retreat();
    }
}
/// <summary>
/// Plain record of a start index, a length and a size class. Nothing checks that the values are
/// non-negative or that they fit any buffer.
/// </summary>
internal sealed class SpanInfo3
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private SizeClass kind;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int startIndex;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int length;

    internal SpanInfo3(int startIndex, int length)
    {
        SetStartIndex(startIndex);
        // Every new span starts with the kind SizeClass.gtty, and callers change it afterwards
        // through SetKind.
        SetKind(SizeClass.gtty);
        SetLength(length);
    }

    internal SizeClass GetKind()
    {
        return kind;
    }

    internal void SetKind(SizeClass value)
    {
        kind = value;
    }

    internal int GetStartIndex()
    {
        return startIndex;
    }

    internal void SetStartIndex(int value)
    {
        startIndex = value;
    }

    internal int GetLength()
    {
        return length;
    }

    internal void SetLength(int value)
    {
        length = value;
    }
}
/// <summary>
/// Base for tree elements that carry a name, a flag and a dictionary of attribute rules, and that
/// can deep-copy themselves through Clone.
/// </summary>
internal abstract class ElementBase8 : TreeNode3, IObjectProvider
{
    private bool flagged;

    private string name;

    private bool isCopy;

    /// <summary>
    /// Keyed by rule name. Clone fills the copy's own dictionary with values produced by each
    /// rule's ekhi, rather than sharing this dictionary instance.
    /// </summary>
    private Dictionary<string, AttributeRule> items = new Dictionary<string, AttributeRule>();

    protected ElementBase8()
    {
    }

    public bool IsFlagged()
    {
        return flagged;
    }

    public void SetFlagged(bool value)
    {
        flagged = value;
    }

    public Dictionary<string, AttributeRule> GetItems()
    {
        return items;
    }

    /// <summary>
    /// Returns null instead of throwing when the name is absent. A null name still throws
    /// ArgumentNullException from the dictionary's ContainsKey.
    /// </summary>
    internal AttributeRule FindItem(string instrStlName)
    {
        if (!items.ContainsKey(instrStlName))
        {
            return null;
        }
        return items[instrStlName];
    }

    public string GetName5()
    {
        return name;
    }

    public void SetName3(string value)
    {
        name = value;
    }

    public bool IsCopy()
    {
        return isCopy;
    }

    /// <summary>
    /// Subclasses supply the empty instance through CreateEmpty. The three names and the parent are
    /// copied, rules are duplicated with ekhi, and each child is cloned recursively, so one call
    /// walks the whole subtree.
    /// </summary>
    public virtual object Clone()
    {
        ElementBase8 copy = CreateEmpty();
        copy.SetName(GetName());
        copy.SetName2(GetName4());
        copy.SetName3(GetName5());
        copy.SetParent(GetParent());
        // Both the copy and this original are marked as copies, so IsCopy cannot tell them apart
        // afterwards.
        copy.isCopy = true;
        isCopy = true;
        // A named element has its copy stored in the enclosing container's ehdp() map under that
        // name. The cast through object needs the copy to be a ConfigNode at runtime, or an
        // InvalidCastException follows.
        if (!string.IsNullOrEmpty(GetName5()))
        {
            GetEnclosingContainer().ehdp()[GetName5()] = (ConfigNode)(object)copy;
        }
        // Clearing first discards anything CreateEmpty put into the new element's dictionary
        // before the original's rules are copied in.
        copy.items.Clear();
        foreach (KeyValuePair<string, AttributeRule> item in items)
        {
            copy.items.Add(item.Key, (AttributeRule)item.Value.ekhi());
        }
        // Each child copy is re-parented to the new element before it is added, so the cloned
        // subtree points at the copy. The copy itself keeps the original's parent, and Clone does
        // not add it to that parent's children.
        foreach (ElementBase8 child in GetChildren().gfqj())
        {
            ElementBase8 childCopy = (ElementBase8)child.Clone();
            childCopy.SetParent(copy);
            copy.GetChildren().gfql(childCopy);
        }
        return copy;
    }

    internal virtual bool IsEnabledByDefault()
    {
        return true;
    }

    internal virtual bool IsHiddenByDefault()
    {
        return false;
    }

    internal virtual ElementBase8 GetParent2()
    {
        return null;
    }

    /// <summary>
    /// Subclasses return a fresh instance of their own type, and Clone relies on this to keep the
    /// concrete type of every copied node.
    /// </summary>
    public abstract ElementBase8 CreateEmpty();
}
/// <summary>
/// Colour stored as four weights in cyan, magenta, yellow, black order, plus one value passed to
/// the base constructor.
/// </summary>
internal sealed class CmykColor : WeightedVector
{
    public CmykColor(float a, float b, float c, float d, float e)
        : base(e)
    {
        // The weights are stored as given, with no range check on a to d.
        SetWeights([a, b, c, d]);
    }

    /// <summary>
    /// Converts RGB components in the 0 to 1 range into CMYK weights and passes alpha both to the
    /// base constructor and to SetMagnitude.
    /// </summary>
    public CmykColor(float[] rgba, float alpha)
        : base(alpha)
    {
        SetMagnitude(alpha);
        float cyan;
        float magenta;
        float yellow;
        float red = rgba[0];
        float green = rgba[1];
        float blue = rgba[2];
        // Black is one minus the largest element of the whole array, so elements after index 2
        // also take part in the maximum. For red 1, green 0.5 and blue 0 the maximum is 1 and
        // black is 0, and the formulas below give cyan 0, magenta 0.5 and yellow 1.
        float black = 1f - rgba.Max();
        // Pure black input gives black 1, which would make 1 - black a zero divisor, so the three
        // colour weights are set to 0 instead.
        if (black == 1f)
        {
            cyan = (magenta = (yellow = 0f));
        }
        else
        {
            cyan = (1f - red - black) / (1f - black);
            magenta = (1f - green - black) / (1f - black);
            yellow = (1f - blue - black) / (1f - black);
        }
        SetWeights([cyan, magenta, yellow, black]);
    }

    /// <summary>
    /// Converts back to RGB with channel = 1 - min(1, weight * (1 - black) + black). For weights 0,
    /// 0.5, 1, 0 this gives 1, 0.5, 0, reversing the constructor's example. The Min stops a channel
    /// from going below 0 when the sum exceeds 1.
    /// </summary>
    public override RgbaColor2 GetColorSpace()
    {
        float num = __nada32e77c53a4ce181ff14df()[0];
        float num2 = __nada32e77c53a4ce181ff14df()[1];
        float num3 = __nada32e77c53a4ce181ff14df()[2];
        float num4 = __nada32e77c53a4ce181ff14df()[3];
        float m = 1f - Math.Min(1f, num * (1f - num4) + num4);
        float m2 = 1f - Math.Min(1f, num2 * (1f - num4) + num4);
        float m3 = 1f - Math.Min(1f, num3 * (1f - num4) + num4);
        // GetThreshold supplies the fourth component of the resulting colour.
        return new RgbaColor2(m, m2, m3, GetThreshold());
    }

    protected override string GetPrefix()
    {
        return StringDecoder2.GetString(1580338656);
    }

    protected override ColorSpace2 ReadMode()
    {
        return ColorSpace2.hwhh;
    }
}
/// <summary>
/// Table of 100 entries keyed by code point. Each IndexComparer entry maps one code point to one
/// replacement, and the single RangeValidator entry marks a span as disallowed.
/// </summary>
internal sealed class MathSymbolTable : RangeTableBase<MathSymbolTable>
{
    protected override ResolvedBinding[] __n82bae9c6fbde1dd25cf41f2f()
    {
        // Keys rise from 120391 to 120491. Targets cycle through 97 to 122, first a partial run
        // starting at 108 and then three full runs of 26, up to key 120483. Then come the single
        // mappings for 120484 and 120485, the disallowed pair 120486 to 120487, and four mappings
        // to 945 through 948.
        return new ResolvedBinding[100]
        {
            new ResolvedBinding(new IndexComparer(120391), EntryFlags.Mapped, new int[1] { 108 }),
            new ResolvedBinding(new IndexComparer(120392), EntryFlags.Mapped, new int[1] { 109 }),
            new ResolvedBinding(new IndexComparer(120393), EntryFlags.Mapped, new int[1] { 110 }),
            new ResolvedBinding(new IndexComparer(120394), EntryFlags.Mapped, new int[1] { 111 }),
            new ResolvedBinding(new IndexComparer(120395), EntryFlags.Mapped, new int[1] { 112 }),
            new ResolvedBinding(new IndexComparer(120396), EntryFlags.Mapped, new int[1] { 113 }),
            new ResolvedBinding(new IndexComparer(120397), EntryFlags.Mapped, new int[1] { 114 }),
            new ResolvedBinding(new IndexComparer(120398), EntryFlags.Mapped, new int[1] { 115 }),
            new ResolvedBinding(new IndexComparer(120399), EntryFlags.Mapped, new int[1] { 116 }),
            new ResolvedBinding(new IndexComparer(120400), EntryFlags.Mapped, new int[1] { 117 }),
            new ResolvedBinding(new IndexComparer(120401), EntryFlags.Mapped, new int[1] { 118 }),
            new ResolvedBinding(new IndexComparer(120402), EntryFlags.Mapped, new int[1] { 119 }),
            new ResolvedBinding(new IndexComparer(120403), EntryFlags.Mapped, new int[1] { 120 }),
            new ResolvedBinding(new IndexComparer(120404), EntryFlags.Mapped, new int[1] { 121 }),
            new ResolvedBinding(new IndexComparer(120405), EntryFlags.Mapped, new int[1] { 122 }),
            new ResolvedBinding(new IndexComparer(120406), EntryFlags.Mapped, new int[1] { 97 }),
            new ResolvedBinding(new IndexComparer(120407), EntryFlags.Mapped, new int[1] { 98 }),
            new ResolvedBinding(new IndexComparer(120408), EntryFlags.Mapped, new int[1] { 99 }),
            new ResolvedBinding(new IndexComparer(120409), EntryFlags.Mapped, new int[1] { 100 }),
            new ResolvedBinding(new IndexComparer(120410), EntryFlags.Mapped, new int[1] { 101 }),
            new ResolvedBinding(new IndexComparer(120411), EntryFlags.Mapped, new int[1] { 102 }),
            new ResolvedBinding(new IndexComparer(120412), EntryFlags.Mapped, new int[1] { 103 }),
            new ResolvedBinding(new IndexComparer(120413), EntryFlags.Mapped, new int[1] { 104 }),
            new ResolvedBinding(new IndexComparer(120414), EntryFlags.Mapped, new int[1] { 105 }),
            new ResolvedBinding(new IndexComparer(120415), EntryFlags.Mapped, new int[1] { 106 }),
            new ResolvedBinding(new IndexComparer(120416), EntryFlags.Mapped, new int[1] { 107 }),
            new ResolvedBinding(new IndexComparer(120417), EntryFlags.Mapped, new int[1] { 108 }),
            new ResolvedBinding(new IndexComparer(120418), EntryFlags.Mapped, new int[1] { 109 }),
            new ResolvedBinding(new IndexComparer(120419), EntryFlags.Mapped, new int[1] { 110 }),
            new ResolvedBinding(new IndexComparer(120420), EntryFlags.Mapped, new int[1] { 111 }),
            new ResolvedBinding(new IndexComparer(120421), EntryFlags.Mapped, new int[1] { 112 }),
            new ResolvedBinding(new IndexComparer(120422), EntryFlags.Mapped, new int[1] { 113 }),
            new ResolvedBinding(new IndexComparer(120423), EntryFlags.Mapped, new int[1] { 114 }),
            new ResolvedBinding(new IndexComparer(120424), EntryFlags.Mapped, new int[1] { 115 }),
            new ResolvedBinding(new IndexComparer(120425), EntryFlags.Mapped, new int[1] { 116 }),
            new ResolvedBinding(new IndexComparer(120426), EntryFlags.Mapped, new int[1] { 117 }),
            new ResolvedBinding(new IndexComparer(120427), EntryFlags.Mapped, new int[1] { 118 }),
            new ResolvedBinding(new IndexComparer(120428), EntryFlags.Mapped, new int[1] { 119 }),
            new ResolvedBinding(new IndexComparer(120429), EntryFlags.Mapped, new int[1] { 120 }),
            new ResolvedBinding(new IndexComparer(120430), EntryFlags.Mapped, new int[1] { 121 }),
            new ResolvedBinding(new IndexComparer(120431), EntryFlags.Mapped, new int[1] { 122 }),
            new ResolvedBinding(new IndexComparer(120432), EntryFlags.Mapped, new int[1] { 97 }),
            new ResolvedBinding(new IndexComparer(120433), EntryFlags.Mapped, new int[1] { 98 }),
            new ResolvedBinding(new IndexComparer(120434), EntryFlags.Mapped, new int[1] { 99 }),
            new ResolvedBinding(new IndexComparer(120435), EntryFlags.Mapped, new int[1] { 100 }),
            new ResolvedBinding(new IndexComparer(120436), EntryFlags.Mapped, new int[1] { 101 }),
            new ResolvedBinding(new IndexComparer(120437), EntryFlags.Mapped, new int[1] { 102 }),
            new ResolvedBinding(new IndexComparer(120438), EntryFlags.Mapped, new int[1] { 103 }),
            new ResolvedBinding(new IndexComparer(120439), EntryFlags.Mapped, new int[1] { 104 }),
            new ResolvedBinding(new IndexComparer(120440), EntryFlags.Mapped, new int[1] { 105 }),
            new ResolvedBinding(new IndexComparer(120441), EntryFlags.Mapped, new int[1] { 106 }),
            new ResolvedBinding(new IndexComparer(120442), EntryFlags.Mapped, new int[1] { 107 }),
            new ResolvedBinding(new IndexComparer(120443), EntryFlags.Mapped, new int[1] { 108 }),
            new ResolvedBinding(new IndexComparer(120444), EntryFlags.Mapped, new int[1] { 109 }),
            new ResolvedBinding(new IndexComparer(120445), EntryFlags.Mapped, new int[1] { 110 }),
            new ResolvedBinding(new IndexComparer(120446), EntryFlags.Mapped, new int[1] { 111 }),
            new ResolvedBinding(new IndexComparer(120447), EntryFlags.Mapped, new int[1] { 112 }),
            new ResolvedBinding(new IndexComparer(120448), EntryFlags.Mapped, new int[1] { 113 }),
            new ResolvedBinding(new IndexComparer(120449), EntryFlags.Mapped, new int[1] { 114 }),
            new ResolvedBinding(new IndexComparer(120450), EntryFlags.Mapped, new int[1] { 115 }),
            new ResolvedBinding(new IndexComparer(120451), EntryFlags.Mapped, new int[1] { 116 }),
            new ResolvedBinding(new IndexComparer(120452), EntryFlags.Mapped, new int[1] { 117 }),
            new ResolvedBinding(new IndexComparer(120453), EntryFlags.Mapped, new int[1] { 118 }),
            new ResolvedBinding(new IndexComparer(120454), EntryFlags.Mapped, new int[1] { 119 }),
            new ResolvedBinding(new IndexComparer(120455), EntryFlags.Mapped, new int[1] { 120 }),
            new ResolvedBinding(new IndexComparer(120456), EntryFlags.Mapped, new int[1] { 121 }),
            new ResolvedBinding(new IndexComparer(120457), EntryFlags.Mapped, new int[1] { 122 }),
            new ResolvedBinding(new IndexComparer(120458), EntryFlags.Mapped, new int[1] { 97 }),
            new ResolvedBinding(new IndexComparer(120459), EntryFlags.Mapped, new int[1] { 98 }),
            new ResolvedBinding(new IndexComparer(120460), EntryFlags.Mapped, new int[1] { 99 }),
            new ResolvedBinding(new IndexComparer(120461), EntryFlags.Mapped, new int[1] { 100 }),
            new ResolvedBinding(new IndexComparer(120462), EntryFlags.Mapped, new int[1] { 101 }),
            new ResolvedBinding(new IndexComparer(120463), EntryFlags.Mapped, new int[1] { 102 }),
            new ResolvedBinding(new IndexComparer(120464), EntryFlags.Mapped, new int[1] { 103 }),
            new ResolvedBinding(new IndexComparer(120465), EntryFlags.Mapped, new int[1] { 104 }),
            new ResolvedBinding(new IndexComparer(120466), EntryFlags.Mapped, new int[1] { 105 }),
            new ResolvedBinding(new IndexComparer(120467), EntryFlags.Mapped, new int[1] { 106 }),
            new ResolvedBinding(new IndexComparer(120468), EntryFlags.Mapped, new int[1] { 107 }),
            new ResolvedBinding(new IndexComparer(120469), EntryFlags.Mapped, new int[1] { 108 }),
            new ResolvedBinding(new IndexComparer(120470), EntryFlags.Mapped, new int[1] { 109 }),
            new ResolvedBinding(new IndexComparer(120471), EntryFlags.Mapped, new int[1] { 110 }),
            new ResolvedBinding(new IndexComparer(120472), EntryFlags.Mapped, new int[1] { 111 }),
            new ResolvedBinding(new IndexComparer(120473), EntryFlags.Mapped, new int[1] { 112 }),
            new ResolvedBinding(new IndexComparer(120474), EntryFlags.Mapped, new int[1] { 113 }),
            new ResolvedBinding(new IndexComparer(120475), EntryFlags.Mapped, new int[1] { 114 }),
            new ResolvedBinding(new IndexComparer(120476), EntryFlags.Mapped, new int[1] { 115 }),
            new ResolvedBinding(new IndexComparer(120477), EntryFlags.Mapped, new int[1] { 116 }),
            new ResolvedBinding(new IndexComparer(120478), EntryFlags.Mapped, new int[1] { 117 }),
            new ResolvedBinding(new IndexComparer(120479), EntryFlags.Mapped, new int[1] { 118 }),
            new ResolvedBinding(new IndexComparer(120480), EntryFlags.Mapped, new int[1] { 119 }),
            new ResolvedBinding(new IndexComparer(120481), EntryFlags.Mapped, new int[1] { 120 }),
            new ResolvedBinding(new IndexComparer(120482), EntryFlags.Mapped, new int[1] { 121 }),
            new ResolvedBinding(new IndexComparer(120483), EntryFlags.Mapped, new int[1] { 122 }),
            new ResolvedBinding(new IndexComparer(120484), EntryFlags.Mapped, new int[1] { 305 }),
            new ResolvedBinding(new IndexComparer(120485), EntryFlags.Mapped, new int[1] { 567 }),
            new ResolvedBinding(new RangeValidator(120486, 120487), EntryFlags.Disallowed),
            new ResolvedBinding(new IndexComparer(120488), EntryFlags.Mapped, new int[1] { 945 }),
            new ResolvedBinding(new IndexComparer(120489), EntryFlags.Mapped, new int[1] { 946 }),
            new ResolvedBinding(new IndexComparer(120490), EntryFlags.Mapped, new int[1] { 947 }),
            new ResolvedBinding(new IndexComparer(120491), EntryFlags.Mapped, new int[1] { 948 })
        };
    }
}
/// <summary>
/// Checks elements of one document for text colour contrast against a threshold fixed at
/// construction.
/// </summary>
internal sealed class ContrastAnalyzer
{
    /// <summary>
    /// Holds instance-method delegates for the LINQ calls below. Each static field is filled on
    /// first use and reused afterwards.
    /// </summary>
    [Serializable]
    private sealed class DelegateCache
    {
        public static readonly DelegateCache Instance = new DelegateCache();

        public static Func<Node4, bool> ElementFilter;

        public static Func<Node4, DomElement> ElementSelector;

        public static Func<Node4, bool> TextFilter;

        public static Func<Node4, bool> NonEmptyTextFilter;

        public static Func<ICssRule, bool> RuleNodeFilter;

        public static Func<ICssRule, ICssStyleRule> RuleNodeSelector;

        internal bool IsElementNode(Node4 node)
        {
            return node is DomElement;
        }

        internal DomElement AsElementNode(Node4 node)
        {
            return node as DomElement;
        }

        /// <summary>
        /// True when StringSlices.djvi rejects the node's text content; text nodes it accepts are
        /// skipped as content.
        /// </summary>
        internal bool HasVisibleText(Node4 node)
        {
            return !StringSlices.djvi(node.TextContent);
        }

        /// <summary>
        /// Only rules whose hqzu is 1 pass, and FindMatchingRules then casts those to
        /// ICssStyleRule.
        /// </summary>
        internal bool IsStyleRuleNode(ICssRule rule)
        {
            return rule.hqzu == 1;
        }
    }

    /// <summary>
    /// Captures the document for FindMatchingRules. A rule matches when its hqzs selector finds at
    /// least one node, and Any stops at the first one.
    /// </summary>
    private sealed class RuleFilter
    {
        public Document8 document;

        internal bool Matches(ICssStyleRule rule)
        {
            return document.QuerySelectorAll(rule.hqzs).Any();
        }
    }

    private readonly Document8 document;

    /// <summary>
    /// Ratios are compared with &gt; against this value, so a ratio exactly equal to it does not
    /// count.
    /// </summary>
    private readonly double threshold;

    public ContrastAnalyzer(Document8 document, double threshold)
    {
        this.document = document;
        this.threshold = threshold;
    }

    /// <summary>
    /// Linearises one 0 to 255 channel with the sRGB transfer curve. Scaled values up to 0.03928
    /// are divided by 12.92, and larger ones go through the power of 2.4. For 255 the scaled value
    /// is 1, (1 + 0.055) / 1.055 = 1, and the result is 1.
    /// </summary>
    private double ToLinear(byte channel)
    {
        double num = (double)(int)channel / 255.0;
        if (num <= 0.03928)
        {
            return num / 12.92;
        }
        return Math.Pow((num + 0.055) / 1.055, 2.4);
    }

    /// <summary>
    /// Weighted sum of the linear channels. The weights add up to 1, so black gives 0 and white
    /// gives 1; alpha is ignored.
    /// </summary>
    private double GetRelativeLuminance(Color color)
    {
        double num = ToLinear(color.R);
        double num2 = ToLinear(color.G);
        double num3 = ToLinear(color.B);
        return 0.2126 * num + 0.7152 * num2 + 0.0722 * num3;
    }

    /// <summary>
    /// Ratio of the lighter to the darker luminance, each offset by 0.05, so the result is at least
    /// 1; black on white gives 1.05 / 0.05 = 21. A value that is missing, not primitive type 27, or
    /// without a colour keeps the default: black for the foreground and white for the background.
    /// </summary>
    private double GetContrastRatio(CssValue3 background, CssValue3 foreground)
    {
        object obj = null;
        // Despite its name this variable holds the foreground colour, and color holds the
        // background.
        Color black = Color.Black;
        Color color = Color.White;
        if (foreground != null)
        {
            obj = foreground as CssPrimitiveValue;
            if (obj != null && (obj as CssPrimitiveValue).PrimitiveType == 27)
            {
                RgbColor4 foregroundColor = (obj as CssPrimitiveValue).GetRGBColorValue();
                if (foregroundColor != null)
                {
                    black = foregroundColor.ToDrawingColor();
                }
            }
        }
        if (background != null)
        {
            // A non-null background that is not a CssPrimitiveValue gives null here, so the
            // white default is kept.
            CssPrimitiveValue primitive = background as CssPrimitiveValue;
            if (primitive != null && primitive.PrimitiveType == 27)
            {
                RgbColor4 backgroundColor = primitive.GetRGBColorValue();
                if (backgroundColor != null)
                {
                    color = backgroundColor.ToDrawingColor();
                }
            }
        }
        double num = GetRelativeLuminance(color);
        double num2 = GetRelativeLuminance(black);
        // Ordering by luminance makes the result the same whichever colour is the text and
        // whichever is the background.
        if (num > num2)
        {
            return (num + 0.05) / (num2 + 0.05);
        }
        return (num2 + 0.05) / (num + 0.05);
    }

    /// <summary>
    /// A null value falls back to 16. Any other value must be a CssPrimitiveValue, because the cast
    /// throws otherwise.
    /// </summary>
    private double GetFontSize(CssValue3 value, TagKind kind)
    {
        if (value != null)
        {
            return MeasureTextWidth((CssPrimitiveValue)value, kind);
        }
        return 16.0;
    }

    /// <summary>
    /// Looks up the computed value of one property. While that value equals the catalog value agpr,
    /// the lookup moves to the parent element, and at the root agpr itself is returned.
    /// </summary>
    private CssValue3 GetBackgroundColor(DomElement element)
    {
        CssValue3 value = ((BrowserWindow)element.OwnerDocument.Context.Window).Resolve(element).GetPropertyCssValue(StringDecoder2.GetString(1580725482));
        if (value == ValueCatalog.Palette.agpr)
        {
            if (element.ParentElement != null)
            {
                return GetBackgroundColor((DomElement)element.ParentElement);
            }
            return value;
        }
        return value;
    }

    /// <summary>
    /// Collects elements under the body that carry text or alt text and for which IsIllegible
    /// returns false. That means the background image equals the checked value, the font size is on
    /// the side of the limit that largeText asks for, and the contrast ratio is not above the
    /// threshold.
    /// </summary>
    internal List<ContentWrapper2> FindLowContrastNodes(bool largeText)
    {
        List<ContentWrapper2> list = new List<ContentWrapper2>();
        // IsElementNode drops every node that is not a DomElement before AsElementNode casts, so
        // the loop only sees elements.
        IEnumerable<Node4> nodes = document.Body.QuerySelectorAll(StringDecoder2.GetString(1580707054));
        Func<Node4, bool> func;
        if ((func = DelegateCache.ElementFilter) == null)
        {
            func = (DelegateCache.ElementFilter = DelegateCache.Instance.IsElementNode);
        }
        IEnumerable<Node4> elementNodes = nodes.Where(func);
        Func<Node4, DomElement> func2;
        if ((func2 = DelegateCache.ElementSelector) == null)
        {
            func2 = (DelegateCache.ElementSelector = DelegateCache.Instance.AsElementNode);
        }
        foreach (DomElement elem in elementNodes.Select(func2))
        {
            // An element qualifies through a text node in its child node list that has visible
            // text, or through non-empty alt text.
            if (Node4.NodeAccess.GetChildNodeList(elem).Where((Node4 node) => node is TextNode5).ToList().Any(DelegateCache.NonEmptyTextFilter ?? (DelegateCache.NonEmptyTextFilter = DelegateCache.Instance.HasVisibleText)) || !string.IsNullOrEmpty(ElementHelper.GetAltText(elem)))
            {
                if (!IsIllegible(elem, largeText))
                {
                    list.Add(new ContentWrapper2(elem));
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Uses the caller's style for the foreground but resolves the background from the element
    /// itself. The cast requires element to be a DomElement.
    /// </summary>
    internal bool IsLowContrast(ICssStyleDeclaration style, Element6 element)
    {
        CssValue3 value = style.GetPropertyCssValue(StringDecoder2.GetString(1580696711));
        return GetContrastRatio(GetBackgroundColor((DomElement)element), value) > threshold;
    }

    /// <summary>
    /// Returns true at the first check that fails, in this order: background image, font size,
    /// contrast. The contrast step runs only when the first two pass.
    /// </summary>
    internal bool IsIllegible(DomElement element, bool largeText)
    {
        ICssStyleDeclaration style = ((BrowserWindow)element.OwnerDocument.Context.Window).Resolve(element);
        CssValue3 background = GetBackgroundColor(element);
        // Any background image value other than this decoded string counts at once, before size or
        // contrast are examined.
        if (style.BackgroundImage2 != StringDecoder2.GetString(1580699529))
        {
            return true;
        }
        CssValue3 fontSize = style.GetPropertyCssValue(StringDecoder2.GetString(1580726158));
        CssValue3 foreground = style.GetPropertyCssValue(StringDecoder2.GetString(1580696711));
        CssValue3 fontWeight = style.GetPropertyCssValue(StringDecoder2.GetString(1580726202));
        // The size limit is 18, lowered to 14 when the weight matches one of three catalog values.
        double num = 18.0;
        if (fontWeight == ValueCatalog.Palette.afmt || fontWeight == ValueCatalog.Palette.afmu || fontWeight == ValueCatalog.Palette.afmv)
        {
            num = 14.0;
        }
        double num2 = GetFontSize(fontSize, TagKind.Option14);
        // With largeText a size below the limit fails, and without it a size above the limit
        // fails. For an unmatched weight and size 20 with largeText false, 20 > 18 returns true. A
        // size exactly at the limit passes in both cases.
        if (largeText ? (num2 < num) : (num2 > num))
        {
            return true;
        }
        return GetContrastRatio(background, foreground) > threshold;
    }

    /// <summary>
    /// Turns a primitive value into a number. Unit types 1 and 5 to 10 build a Measurement quantity
    /// and convert it to kind. Types 2 to 4 and any type not listed return the float in the value's
    /// own type, unconverted.
    /// </summary>
    internal static double MeasureTextWidth(CssPrimitiveValue value, TagKind kind)
    {
        Quantity2 quantity = null;
        switch (value.PrimitiveType)
        {
            case 2:
            case 3:
            case 4:
                break;
            // Types 1 and 5 share one branch, and both read the float as type 5.
            case 1:
            case 5:
                quantity = Measurement.CreateHzmSeventh(value.GetFloatValue(5));
                break;
            case 6:
                quantity = Measurement.CreateHzmFirst(value.GetFloatValue(6));
                break;
            case 7:
                quantity = Measurement.CreateHzmSecond(value.GetFloatValue(7));
                break;
            case 8:
                quantity = Measurement.CreateHzmFourth(value.GetFloatValue(8));
                break;
            case 10:
                quantity = Measurement.CreateHzmFifth(value.GetFloatValue(8));
                break;
            case 9:
                quantity = Measurement.CreateHzmSixth(value.GetFloatValue(9));
                break;
        }
        if (quantity == null)
        {
            return value.GetFloatValue(value.PrimitiveType);
        }
        return quantity.ConvertTo(kind);
    }

    /// <summary>
    /// Returns a deferred query: rules are filtered and matched against the document only when the
    /// result is enumerated, and again on each enumeration.
    /// </summary>
    internal static IEnumerable<ICssStyleRule> FindMatchingRules(StyleSheet styleSheet, Document8 document)
    {
        RuleFilter filter = new RuleFilter();
        filter.document = document;
        IEnumerable<ICssRule> rules = styleSheet.hqvm;
        Func<ICssRule, bool> func;
        if ((func = DelegateCache.RuleNodeFilter) == null)
        {
            func = (DelegateCache.RuleNodeFilter = DelegateCache.Instance.IsStyleRuleNode);
        }
        // Filtering runs in order, rule kind first and then the selector query, so only rules that
        // pass IsStyleRuleNode cost a document query.
        return rules.Where(func).Select((ICssRule rule) => rule as ICssStyleRule).Where(filter.Matches);
    }
}
