/*
 * Holds a 2D float vector compared with a tolerance, with arithmetic, affine transform and
 * pooled-string formatting. Also holds small types that fill plain objects from XML attributes and
 * child elements, parse ids and path tokens, and expose element attributes and base-or-animated
 * values. FieldParser and StopItem build a fresh object in FromXml and copy matching values into
 * it, skipping names that don't match. ScopeHolder computes a level inside one binding scope, and
 * Dispose runs a saved restore step once inside another before clamping that level. Names and
 * defaults are looked up in StringTable5 by numeric key.
 */
#nullable enable
#pragma warning disable CS1591
#pragma warning disable CS1573

using System;
using System.Drawing;
using System.Text;

internal partial struct Vector2 : IEquatable<Vector2>
{
    public readonly float X;
    public readonly float Y;

    public Vector2(float xBy, float yBy)
    {
        X = xBy;
        Y = yBy;
    }


    /// <summary>
    /// Default-constructed, so both components are 0.
    /// </summary>
    public static readonly Vector2 Zero = new Vector2();

    public static readonly Vector2 One = new Vector2(1, 1);

    /// <summary>
    /// Explicit conversions to and from System.Drawing.PointF copy X and Y directly.
    /// </summary>
    public static explicit operator PointF(Vector2 vBy)=>new PointF(vBy.X, vBy.Y);


    public static explicit operator Vector2(PointF pBy)=>new Vector2(pBy.X, pBy.Y);


    public static Vector2 operator +(Vector2 aheb, Vector2 bheb) =>
        new Vector2(aheb.X + bheb.X, aheb.Y + bheb.Y);

    public static Vector2 operator -(Vector2 pheb, Vector2 qheb) => 
        new Vector2(pheb.X - qheb.X, pheb.Y - qheb.Y);


    public static Vector2 operator *(Vector2 aheb, Vector2 bheb) => 
        new Vector2(aheb.X * bheb.X, aheb.Y * bheb.Y);

    /// <summary>
    /// Scalar products spread the scalar into both components and reuse the componentwise product,
    /// so 2 * (3, -1) gives (6, -2).
    /// </summary>
    public static Vector2 operator *(float aheb, Vector2 bheb) => 
        new Vector2(aheb, aheb) * bheb;

    public static Vector2 operator *(Vector2 aheb, float bheb) => 
        aheb * new Vector2(bheb, bheb);


    public static Vector2 operator /(Vector2 thisBy, Vector2 otherBy) => 
        new Vector2(thisBy.X / otherBy.X, thisBy.Y / otherBy.Y);

    public static Vector2 operator /(Vector2 thisBy, float otherBy) => 
        thisBy / new Vector2(otherBy);


    /// <summary>
    /// Negation subtracts from Zero, so -(2, -3) gives (-2, 3).
    /// </summary>
    public static Vector2 operator -(Vector2 vBy)=>
        Zero - vBy;


    /// <summary>
    /// Goes through Equals, so == and != share its 0.0001 per-component tolerance rather than
    /// comparing floats exactly.
    /// </summary>
    public static bool operator ==(Vector2 a, Vector2 b) => a.Equals(b);


    public static bool operator !=(Vector2 thisBy, Vector2 otherBy) => 
        !(thisBy == otherBy);


    /// <summary>
    /// t = 0 returns v and t = 1 returns u; t is not clamped, so values outside 0..1 extrapolate.
    /// With v = (0, 0), u = (10, 4) and t = 0.25 the result is (2.5, 1).
    /// </summary>
    public static Vector2 Lerp(Vector2 v, Vector2 u, float t) => 
        new Vector2(v.X * (1f - t) + u.X * t, v.Y * (1f - t) + u.Y * t);

    public static float Dot(Vector2 a, Vector2 b) => a.X * b.X + a.Y * b.Y;


    /// <summary>
    /// True only when both components are within 0.0001 of zero: (0.00005, 0) counts as zero,
    /// (0.0002, 0) does not.
    /// </summary>
    internal bool IsZero()
    {
        if (Math.Abs(X) < 0.0001f)
        {
            if (Math.Abs(Y) < 0.0001f)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Computed through Math.Sqrt's double and narrowed to float; (3, 4) gives 5.
    /// </summary>
    internal float Length() => 
        (float) Math.Sqrt(X * X + Y * Y);


    /// <summary>
    /// Applies x' = x·A + y·C + E and y' = x·B + y·D + F, so E and F translate. With A = D = 1, B =
    /// C = 0, E = 5 and F = -2, the point (1, 1) maps to (6, -1).
    /// </summary>
    public static Vector2 Transform(Vector2 valueBy, IMatrix matrix) => 
        new Vector2(valueBy.X * matrix.GetA() + valueBy.Y * matrix.GetC() + matrix.GetE(), valueBy.X * matrix.GetB() + valueBy.Y * matrix.GetD() + matrix.GetF());



    /// <summary>
    /// Mixes the exact float hashes, multiplying X's by 397 before the XOR so that (1, 2) and (2,
    /// 1) don't combine the same way.
    /// </summary>
    public override int GetHashCode()
    {
        int num = X.GetHashCode() * 397;
        num ^= Y.GetHashCode();
        return num;
    }

    /// <summary>
    /// Absolute tolerance of 0.0001 per component: (1, 2) equals (1.00005, 2), but (1, 2.001) does
    /// not.
    /// </summary>
    public bool Equals(Vector2 otherBy)
    {
        if (Math.Abs(X - otherBy.X) < 0.0001f)
        {
            if (Math.Abs(Y - otherBy.Y) < 0.0001f)
                return true;
        }
        return false;
    }

    public override bool Equals(object objBy)
    {
        // Any argument that isn't a Vector2, including null, is unequal.
        if (!(objBy is Vector2))
            return false;
        return Equals((Vector2) objBy);
    }

    public override string ToString()
    {
        // Uses the current culture, so the decimal mark and the separator follow the thread's
        // culture.
        return this.Format(System.Globalization.CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// Writes '&lt;', X, the provider's number group separator, a space, Y and '&gt;'. With the
    /// invariant culture, (1.5, 2) becomes "&lt;1.5, 2&gt;". The string is copied out before the
    /// builder goes back through StringBuilderPool.func.
    /// </summary>
    public string Format(IFormatProvider formatProviderBy)
    {
        StringBuilder builder = StringBuilderPool.funb();
        string numberGroupSeparator = System.Globalization.NumberFormatInfo.GetInstance(formatProviderBy).NumberGroupSeparator;
        builder.Append('<');
        builder.Append(X.ToString(formatProviderBy));
        builder.Append(numberGroupSeparator);
        builder.Append(' ');
        builder.Append(Y.ToString(formatProviderBy));
        builder.Append('>');
        string result = builder.ToString();
        StringBuilderPool.func(builder);
        return result;
    }
}

internal sealed class Packet3 : ValueBase3 {

    /// <summary>
    /// Stays -1 until SetId or ParseId assigns it.
    /// </summary>
    private int id = -1;
    public override string GetKind()=>StringTable5.Lookup(-844200046);

    public int GetId()
    {
        return this.id;
    }

    public void SetId(int withUdpValue)
    {
        id = withUdpValue;
    }

    /// <summary>
    /// Drops the first two characters and the last one, parses the rest as an int, and stores and
    /// returns it: "xx42y" yields 42. Input shorter than three characters makes Substring throw,
    /// and non-numeric content makes int.Parse throw, in both cases before id changes.
    /// </summary>
    public override int ParseId(string attributes)
    {
        id = int.Parse(attributes.Substring(2, attributes.Length - 1 - 2));
        return id;
    }

    public override void Dispatch(RenderContext2 context)
    {
        // Only ids 0 and 0x0302 reach LutCodec.ReadPalette; any other id, including the initial
        // -1, does nothing.
        if (id == 0 || id == 0x0302)
            LutCodec.ReadPalette(__n5514c7aa17a58222ba8d7ef4(), context.__n99dfdd8e2c56169f37111975());
    }

    public override string ToString()
    {
        // Starts from ValueBase3.bmms and appends a looked-up template in which a looked-up
        // placeholder is replaced by the decimal id.
        string returnString = ValueBase3.bmms;
        returnString += StringTable5.Lookup(-844200040).Replace(StringTable5.Lookup(-844751025), id.ToString());
        return returnString;
    }
}

internal sealed class FieldParser
{
    private string label;
    private string href;
    private string rel;
    internal string GetLabel() => this.label;
    internal void SetLabel(string useNValue) => label = useNValue;

    internal string GetHref() => this.href;
    internal void SetHref(string withBody) => href = withBody;

    internal string GetRel() => this.rel;
    internal void SetRel(string withUdpValue) =>rel = withUdpValue;


    /// <summary>
    /// Fields whose attribute is absent stay null.
    /// </summary>
    internal static FieldParser FromXml(System.Xml.XmlNode withNeSwiftNode)
    {
        FieldParser withUdpValue = new FieldParser();
        ReadAttributes(withNeSwiftNode, withUdpValue);
        return withUdpValue;
    }

    private static void ReadAttributes(System.Xml.XmlNode node, FieldParser target)
    {
        // Local names are matched case-insensitively against three looked-up names; unmatched
        // attributes are skipped, and a repeated name keeps its last value. XmlNode.Attributes is
        // null for non-element nodes, so the node is expected to be an element.
        foreach (System.Xml.XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringTable5.Lookup(-845039258), System.StringComparison.OrdinalIgnoreCase))
            {
                target.SetLabel(attribute.Value);
                continue;
            }
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844457261), System.StringComparison.OrdinalIgnoreCase))
                target.SetHref(attribute.Value);
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844739671), System.StringComparison.OrdinalIgnoreCase))
                target.SetRel(attribute.Value);
        }
    }
}

internal sealed class StopItem
{
    private string text;
    private int width;
    private int height;
    private int depth;

    internal string GetText() => this.text;
    internal void SetText(string withString) => text = withString;
    internal int GetWidth() => this.width;
    internal void SetWidth(int withNNNNN) =>width = withNNNNN;
    internal int GetHeight() => this.height;
    internal void SetHeight(int withNumofNn) => height = withNumofNn;
    internal int GetDepth() => this.depth;
    internal void SetDepth(int withTypeByte) =>depth = withTypeByte;


    internal static StopItem FromXml(System.Xml.XmlNode withType)
    {
        StopItem usedHead = new StopItem();
        ReadChildren(withType, usedHead);
        ReadAttributes(withType, usedHead);
        return usedHead;
    }

    private static void ReadChildren(System.Xml.XmlNode value, StopItem target)
    {
        // Text is set from every child whose local name matches, so the last match wins; with no
        // match, text stays null.
        foreach (System.Xml.XmlNode child in value.ChildNodes)
        {
            if (!child.LocalName.Equals(StringTable5.Lookup(-845079878), System.StringComparison.OrdinalIgnoreCase))
                continue;
            target.SetText(child.InnerText);
        }
    }

    private static void ReadAttributes(System.Xml.XmlNode startNode, StopItem target)
    {
        foreach (System.Xml.XmlAttribute attribute in startNode.Attributes)
        {
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844455531), System.StringComparison.OrdinalIgnoreCase))
            {
                int parsedWidth;
                // An unparsable value leaves width at its current value (0 by default) instead of
                // throwing.
                if (int.TryParse(attribute.Value, out parsedWidth))
                    target.SetWidth(parsedWidth);
                continue;
            }
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844455518), System.StringComparison.OrdinalIgnoreCase))
            {
                int parsedHeight;
                if (int.TryParse(attribute.Value, out parsedHeight))
                    target.SetHeight(parsedHeight);
            }
            else
            {
                int parsedDepth;
                // The && short-circuit runs TryParse only for the depth attribute, and depth is
                // set only when parsing succeeds.
                if (attribute.LocalName.Equals(StringTable5.Lookup(-844455502), System.StringComparison.OrdinalIgnoreCase) && int.TryParse(attribute.Value, out parsedDepth))
                    target.SetDepth(parsedDepth);
            }
        }
    }
}

internal sealed class ScopeHolder : System.IDisposable
{

    /// <summary>
    /// Captured in the constructor; Dispose runs it at most once and then clears it.
    /// </summary>
    private System.Action restore;
    private int level;
    /// <summary>
    /// level starts at 42. Inside the BindPredicate scope for the entry (kind, true), it becomes
    /// PickLevel(44) = 24 when the entry's first value is 0, otherwise 42 &lt;&lt; 1 = 84.
    /// </summary>
    public ScopeHolder(ScopeKind2 kind)
    {
        ScopeState state = new ScopeState();
        state.Owner = this;
        this.level = 42;
        state.Entry = new Pair<ScopeKind2, bool>(kind, true);
        using (Subscriptions.StreamBindings.BindPredicate(state.Entry))
        {
            this.level = state.Entry.GetFirst() == 0 ? PickLevel(44) : this.level << 1;
        }
        this.restore = new System.Action(state.RestoreState);
    }

    /// <summary>
    /// Any level up to 15 maps to 17 and anything larger maps to 24: 10 gives 17, 44 gives 24.
    /// </summary>
    private static int PickLevel(int ccur)
    {
        int csize = ccur;
        if (csize <= 15)
            return 17;
        return 24;
    }

    /// <summary>
    /// The restore step runs only on the first call. Every call then replaces level with
    /// PickLevel(level), so a level of 84 or 24 ends as 24.
    /// </summary>
    public void Dispose()
    {
        if (this.restore != null)
        {
            this.restore();
            this.restore = null;
        }
        this.level = PickLevel(this.level);
    }

    private sealed class ScopeState
    {
        public ScopeHolder Owner;
        public Pair<ScopeKind2, bool> Entry;

        internal void RestoreState()
        {
            using (Subscriptions.StreamBindings.BindPredicateAlt(this.Entry))
            {
                ScopeHolder owner = Owner;
                // When the entry's second value is true, as the constructor builds it, level is
                // kept; otherwise it drops by 10, for example from 84 to 74.
                int restored = this.Entry.GetSecond() ? Owner.level : Owner.level - 10;

                owner.level = restored;
            }
        }
    }
}

internal sealed class PathDataParser : ObjectFactoryBase<System.Collections.Generic.List<SourceDescriptor>>
{
    /// <summary>
    /// Returns a fresh rza on each call; the class is sealed, so ReadSegments can cast the result
    /// back to rza.
    /// </summary>
    public override Builder<System.Collections.Generic.List<SourceDescriptor>> CreateReader(CreationContext context)
    {
        rza reader = new rza(context);
        return reader;
    }

    /// <summary>
    /// Feeds tokens to the reader until IsResolved reports false, then returns the reader's result;
    /// a null first node returns that result at once. Parsing uses CultureHolder2.Culture, and
    /// malformed text throws.
    /// </summary>
    public override System.Collections.Generic.List<SourceDescriptor> ReadSegments(CreationContext context, ParseInput input)
    {
        SourceNode node = input.guuk();
        rza reader = (rza) this.CreateReader(context);
        if (node == null)
            return reader.__n642c00bee1d6863e2a6a4881();
        ValueAdapter adapter = ValueAdapter.Wrap(node);
        do
        {
            switch (adapter.GetTarget().__n6c0d7585d199cf8cc3e324c5())
            {
                // Kind 0x11 is parsed as float and kind 0x18 as long, both for eumv; kind 0x0f
                // drops its first character before being parsed as long for eumw.
                case 0x11:
                    reader.eumv(float.Parse(adapter.GetTarget().__n3fa42495cfe84c89006a5741(), CultureHolder2.Culture));

                    break;
                case 0x18:
                    reader.eumv(long.Parse(adapter.GetTarget().__n3fa42495cfe84c89006a5741(), CultureHolder2.Culture));

                    break;
                case 0x0f:
                    reader.eumw(long.Parse(adapter.GetTarget().__n3fa42495cfe84c89006a5741().Substring(1), CultureHolder2.Culture));

                    break;
                // Any other kind stops reading at once and returns what the reader has gathered so
                // far.
                default:
                    return reader.__n642c00bee1d6863e2a6a4881();
            }
        } while (adapter.IsResolved());
        return reader.__n642c00bee1d6863e2a6a4881();
    }
}

[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("SVGStyleElement")]
[Priority(PriorityLevel.High)]
internal  sealed class ElementKind60 : SvgElement, sul
{
    private readonly IDrawingHolder drawingHolder;
    [DomName("type")]
    public string Type
    {
        get
        {
            // Reads the attribute when fgrg reports it and otherwise returns a looked-up default.
            // The setter throws through ErrorHelper.ThrowErrorCode7 while IsRendering is true.
            if (!this.fgrg(StringTable5.Lookup(-844747364)))
                return StringTable5.Lookup(-844747359);
            string elementGroup = this.fgra(StringTable5.Lookup(-844747364));
            return elementGroup;
        }
        set
        {
            if (IsRendering())
                ErrorHelper.ThrowErrorCode7();
            this.fgrc(StringTable5.Lookup(-844747364), value);
        }
    }

    [DomName("media")]
    public string Media
    {
        get
        {
            // Same pattern as Type, with its own looked-up key and default.
            if (!this.fgrg(StringTable5.Lookup(-845007488)))
                return StringTable5.Lookup(-844785155);
            string elementGroup = this.fgra(StringTable5.Lookup(-845007488));
            return elementGroup;
        }
        set
        {
            if (IsRendering())
                ErrorHelper.ThrowErrorCode7();
            this.fgrc(StringTable5.Lookup(-845007488), value);
        }
    }

    [DomName("title")]
    public string Title
    {
        get
        {
            // Unlike Type and Media, an absent title yields an empty string.
            if (!this.fgrg(StringTable5.Lookup(-844728507)))
                return string.Empty;
            string elementGroup = this.fgra(StringTable5.Lookup(-844728507));
            return elementGroup;
        }
        set
        {
            if (IsRendering())
                ErrorHelper.ThrowErrorCode7();
            this.fgrc(StringTable5.Lookup(-844728507), value);
        }
    }

    public eru Sheet
    {
        get
        {
            // Passes on the drawing holder's result without caching it.
            IReadyNotifier sheet = this.drawingHolder.__neab10f2d979ecf90008ddc8d();
            return sheet;
        }
    }

    internal static class StyleSheetAccess
    {
        /// <summary>
        /// Lets code outside the element reach its private drawing holder.
        /// </summary>
        public static IDrawingHolder GetOwner(ElementKind60 element)
        {
            IDrawingHolder holder = element.drawingHolder;
            return holder;
        }
    }
}

internal sealed class AnimatedValueResolver2 : TypedSerializerBase<aadf>
{
    public override string __nd8419cefb82214596d461213(aadf end, FormatProvider keyIndex)
    {
        esa result;
        // Formats BaseVal when keyIndex.ecqi() is false and AnimVal when it is true, passing the
        // chosen value to ConverterRegistry.FormatValue.
        if (!keyIndex.ecqi())
        {
            result = end.BaseVal;
        }
        else
        {
            result = end.AnimVal;
        }
        return ConverterRegistry.FormatValue(result);
    }
}
