/*
 * Lays out text that contains superscript and subscript runs, and converts rows of pixel bytes
 * between layouts. It also exposes several model types to a scripting layer through binder
 * classes, and models an arc path element. In TextLayoutEngine, AddTextSegment drives the layout:
 * it lays out one group through LayoutScripts and merges the result into the caller's running list
 * of groups. It keeps pendingOffset and nextIndex as instance state between calls, so calls for
 * the groups of one string must come in order. The binders register property names with bwad, and
 * the ones that override InvokeMember route getters and setters by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;

internal sealed partial class TextLayoutEngine : amm
{
    /// <summary>
    /// Always reports enabled. CanHandle below refuses every string, and the four-argument
    /// AddTextSegment returns null, so layout work happens in the seven-argument overload.
    /// </summary>
    [SpecialName]
    public override bool IsDisabled()
    {
        return false;
    }

    public override bool CanHandle(string a)
    {
        return false;
    }

    /// <summary>
    /// Lays out the segment text in b, found at index g of the full string d, and returns the
    /// element list that continues a. When b begins with '^' or '_', the elements already in a are
    /// the base for the script, and the new group replaces the last group in c. Otherwise b is laid
    /// out from the current position and its group is appended to c. On return, f.fxaj holds the
    /// advanced position and nextIndex points past the consumed text.
    /// </summary>
    public System.Collections.Generic.List<anz> AddTextSegment(System.Collections.Generic.List<anz> a, System.Text.StringBuilder b, System.Collections.IList c, string d, eoy e, xtu.xtv f, int g)
    {
        // When b is a script, its last character selects the rule GetScriptBaseline applies.
        int num1 = (int) b[b.Length - 1];
        bool flag = b[0] == '_' || b[0] == '^';
        string str = d.Substring(g + 1);
        // f.fxak is saved here and written back before returning, so this call leaves it unchanged
        // for the caller.
        float fxak = f.fxak;
        // The value ezr.bkya returns is added to g at the end to set nextIndex.
        int startIndex = ezr.bkya(str, b, true);
        System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
        System.Collections.IList list1 = null;
        if (flag)
        {
            // Example: for d = "x^{2}_{i}" with g at the '_', the backward scan finds the group
            // "{2}" preceded by '^'. The subscript counts as attached, so pendingOffset keeps the
            // start set by the previous call and both scripts begin at the same position. An
            // unattached script starts at the current cursor.
            if (!IsAttachedToScript(d, g - 1))
                this.pendingOffset = f.fxaj;
            if (a.Count > 0)
                GetScriptBaseline(a, (char) num1);
            list1 = a;
            // objs receives the existing elements through idx.cbup, so LayoutScripts measures the
            // script against them. arrayList itself stays empty on this path.
            System.Collections.IList objs = new System.Collections.ArrayList((System.Collections.ICollection) arrayList);
            idx.cbup(objs, list1);
            a = this.LayoutScripts(b.ToString(), new eoy(e), new xtu.xtv(this.pendingOffset, f.fxak), objs);
            // The cursor moves to the larger of its current position and the end of the new
            // script, so a stacked pair advances by its longer member.
            f.fxaj = Math.Max(f.fxaj, this.pendingOffset + idx.cbuz((System.Collections.IList) a));
        }
        else
        {
            // On this path arrayList collects the base runs that LayoutScripts lays out before the
            // first script character. The cursor then moves to the right edge of the result.
            a = this.LayoutScripts(b.ToString(), new eoy(e), f, (System.Collections.IList) arrayList);
            f.fxaj = idx.cbva((System.Collections.IList) a, idx.idz.Right);
        }
        System.Collections.IList anzList = new System.Collections.ArrayList((ICollection) arrayList);
        idx.cbup(anzList, (System.Collections.IList) a);
        if (flag)
        {
            // The last group in c is the script's base. It is removed and merged so that base and
            // script form one group. An xtu.xtx group is flattened one level by copying its
            // members, and any other element is added as it is. The exact-type test means
            // subclasses of xtu.xtx are not flattened.
            int index = ((ICollection) c).Count - 1;
            anz t = (anz) c[index];
            c.RemoveAt(index);
            if (t.GetType() == typeof (xtu.xtx))
            {
                xtu.xtx xtx = (xtu.xtx) t;
                for (int index1 = 0; index1 < xtx.ermk(); ++index1)
                {
                    anz anz = xtx[index1];
                    anzList.Add(anz);
                }
            }
            else
                anzList.Add(t);
            c.Add(new xtu.xtx(anzList, false));
        }
        else
            c.Add(new xtu.xtx(anzList, false));

        // pendingOffset becomes the cursor minus idx.cbuz of a, the start of what was just laid
        // out. The next call reuses it when its script is attached to this one.
        this.pendingOffset = f.fxaj - idx.cbuz((System.Collections.IList) a);
        f.fxak = fxak;
        // The returned list also carries the base runs and, for scripts, the previous elements, so
        // a keeps everything laid out so far.
        if (((ICollection) arrayList).Count > 0)
            idx.cbup(a, (System.Collections.IList) arrayList);
        if (list1 != null)
            idx.cbup(a, list1);
        g += startIndex;
        this.nextIndex = g;
        return a;
    }

    public override List<anz> AddTextSegment(string a, eoy b, xtu.xtv c, int d)
    {
        return null;
    }

    /// <summary>
    /// Gives three less than a, but never less than quw.dzeh(b). Example: a = 12 gives 9 unless
    /// that minimum is larger; a = 5 gives 2, raised to the minimum if the minimum exceeds 2.
    /// </summary>
    internal static float ComputeOffset(float a, float b)
    {
        float num = a - 3f;
        float minimum = quw.dzeh(b);
        if ((double) num <= (double) minimum)
            return minimum;
        return num;
    }

    /// <summary>
    /// Scans a backward from b to decide whether the group ending at b is itself a script argument.
    /// Spaces are skipped, '}' raises a depth count and '{' lowers it, and the first non-space
    /// position at depth zero ends the scan. The result is true when the trimmed text before that
    /// position ends in '_' or '^'. It is false when that position is 0 or any other character
    /// precedes it. It is true if depth zero is never reached, for example when b is below 0 or
    /// only spaces lie before it.
    /// </summary>
    private static bool IsAttachedToScript(string a, int b)
    {
        bool flag = true;
        int num1 = 0;
        for (int index = b; index >= 0; --index)
        {
            int num2 = (int) a[index];
            if (num2 != 32)
            {
                if (num2 != 125)
                {
                    if (num2 == 123)
                        --num1;
                }
                else
                    ++num1;
                if (num1 == 0)
                {
                    string str = a.Substring(0, index).Trim();
                    char ch1 = '?';
                    // When the group starts at index 1, ch1 stays '?', so a single leading
                    // character is never read as a script marker.
                    if (str.Length > 0)
                        ch1 = index > 1 ? str[str.Length - 1] : '?';
                    if (index == 0)
                    {
                        flag = false;
                        break;
                    }
                    if (ch1 == '_' || ch1 == '^')
                        break;
                    else
                    {
                        flag = false;
                        break;
                    }
                }
            }
        }
        return flag;
    }

    /// <summary>
    /// Returns the lower edge without descent that a script lines up with. For '^' it is the
    /// largest value over elements that are not iev, starting from the first element's value even
    /// when that element is iev, so a must not be empty. For '_' it is the value measured over the
    /// whole list. Any other character throws ArgumentException.
    /// </summary>
    private static float GetScriptBaseline(System.Collections.IList a, char b)
    {
        switch (b)
        {
            case '^':
                float num = idx.cbva((anz) a[0], idx.idz.DownWithOutDescent);
                foreach (anz anz in (IEnumerable) a)
                {
                    if (!(anz is iev))
                    {
                        float num2 = idx.cbva(anz, idx.idz.DownWithOutDescent);
                        if ((double) num2 > (double) num)
                            num = num2;
                    }
                }
                return num;
            case '_':
                return idx.cbva(a, idx.idz.DownWithOutDescent);
            default:
                throw new ArgumentException(StringPool.aabf(-969703657) + b.ToString() + StringPool.aabf(-969695435));
        }
    }

    /// <summary>
    /// Walks a up to the first '^' or '_', lays out the text before it as the base, and adds that
    /// base to d. It then lays out the script's argument at a reduced size and offsets it
    /// vertically from the base, returning only the script elements. It returns at the first script
    /// character; if a has none, the gathered text is never laid out and null is returned. b is
    /// changed in place and keeps the reduced size.
    /// </summary>
    private List<anz> LayoutScripts(string a, eoy b, xtu.xtv c, System.Collections.IList d)
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        List<anz> result = null;
        float offsetX = c.fxaj;
        rga rga = null;
        for (int index = 0; index < a.Length; ++index)
        {
            char ch = a[index];
            if (ch == '^' || ch == '_')
            {
                if (stringBuilder.Length > 0)
                {
                    xtu.xtv xtv1 = new xtu.xtv(offsetX, c.fxak);
                    System.Collections.IList objs = ahdu.fwzg(stringBuilder.ToString(), b, xtv1, true);
                    // A superscript that follows a letter starts a further 3/30 of b's size to the
                    // right: at size 30 that is 3 units.
                    if (ch == '^' && char.IsLetter(stringBuilder.ToString()[stringBuilder.ToString().Length - 1]))
                        xtv1.fxaj += 3f * b.__n70a6093e8010dcc39b1f7d00() / 30f;
                    offsetX = xtv1.fxaj;
                    stringBuilder.Remove(0, stringBuilder.Length);
                    idx.cbup(d, objs);
                }
                else
                    rga = idx.cbwv(offsetX, c.fxak, b);
                float scriptSize;
                System.Text.StringBuilder stringBuilder1;
                float a1;
                switch (ch)
                {
                    case '^':
                        scriptSize = ComputeOffset(b.__n70a6093e8010dcc39b1f7d00(), ahdu.fwzd());
                        b.__n6f89c85f51342760e12b708b(scriptSize);
                        b.__n84d34a719e8e58c914daa1e1();
                        stringBuilder1 = new System.Text.StringBuilder();
                        // ezr.bkya extracts the script's argument from the text after the marker
                        // into stringBuilder1.
                        ezr.bkya(a.Substring(index + 1), stringBuilder1, false);
                        result = ahdu.fwzg(stringBuilder1.ToString(), b, new xtu.xtv(offsetX, c.fxak), false);
                        // The base's upper edge comes from d when d has elements, otherwise from
                        // rga, otherwise from c.fxak.
                        float val1 = ((ICollection) d).Count > 0 ? idx.cbva(d, idx.idz.UpLogical) : (rga == null ? c.fxak : idx.cbva((anz) rga, idx.idz.UpLogical));
                        float a2 = idx.cbva((System.Collections.IList) result, idx.idz.DownWithOutDescent) - val1;
                        // The offset passed to idx.cbvl is the distance that moves the script's
                        // lower edge without descent from its laid-out value to val1 + num1.
                        // Example with scriptSize 9: 1.5 × |9 − 7| = 3, under the cap of 4, so
                        // num1 = 4.5 − 1.5 = 3.
                        float num1 = scriptSize / 2f - (float) (Math.Min(4.0, 1.5 * Math.Abs(scriptSize - 7f)) / 2.0);
                        float num2 = a2 - num1;
                        idx.cbvl((System.Collections.IList) result, -num2);
                        return result;
                    case '_':
                        scriptSize = ComputeOffset(b.__n70a6093e8010dcc39b1f7d00(), ahdu.fwzd());
                        b.__n6f89c85f51342760e12b708b(scriptSize);
                        b.__n84d34a719e8e58c914daa1e1();
                        stringBuilder1 = new System.Text.StringBuilder();
                        ezr.bkya(a.Substring(index + 1), stringBuilder1, false);
                        result = ahdu.fwzg(stringBuilder1.ToString(), b, new xtu.xtv(offsetX, c.fxak), false);
                        a1 = idx.cbva((System.Collections.IList) result, idx.idz.UpLogical);
                        float val2 = ((ICollection) d).Count > 0 ? idx.cbva(d, idx.idz.DownWithOutDescent) : (rga == null ? c.fxak : idx.cbva((anz) rga, idx.idz.DownWithOutDescent));
                        // The offset a3 takes the script's upper edge a1 to val2 − scriptSize/2 +
                        // num4. Example with scriptSize 9: min(5, 4)/2 = 2, so num4 = 2.5 and the
                        // target is val2 − 2.
                        float num3 = val2 - a1 - scriptSize / 2f;
                        float num4 = 0.5f + Math.Min(5f, scriptSize - 5f) / 2f;
                        float a3 = num3 + num4;
                        idx.cbvl((System.Collections.IList) result, a3);
                        return result;
                    default:
                        throw new ArgumentException(StringPool.aabf(-969703640) + ch.ToString());
                }
            }
            else
                stringBuilder.Append(ch);
        }
        return result;
    }
}

/// <summary>
/// Packs three-byte pixels into 16-bit values with 5 bits per channel, writing the low byte first.
/// It processes e rows of d pixels each. Source rows start at b plus cjnl per row, and destination
/// rows start at g plus h per row.
/// </summary>
internal sealed class Rgb555Converter : ChannelConverterBase
{
    protected override void PackRgb555(byte[] a, int b, int c, int d, int e, byte[] f, int g, int h)
    {
        for (int index1 = 0; index1 < e; ++index1)
        {
            int destinationIndex = b + this.cjnl * index1;
            int num1 = index1 * h + g;
            for (int index2 = 0; index2 < d; ++index2)
            {
                int num2 = index2 * 3 + destinationIndex;
                byte num3 = a[num2++];
                byte num4 = a[num2++];
                byte num5 = a[num2];
                // Each byte is divided by 8.2258… and rounded, which maps 0–255 onto 0–31. The
                // third byte fills bits 0–4, the second bits 5–9 and the first bits 10–14, and bit
                // 15 stays 0. Example: bytes 255, 128, 0 give 31, 16, 0, so the value is 31<<10 |
                // 16<<5 = 0x7E00, written as 0x00 then 0x7E.
                int num6 = 31 & (int) ((double) num5 / 8.225806451612904 + 0.5) | (31 & (int) ((double) num4 / 8.225806451612904 + 0.5)) << 5 | (31 & (int) ((double) num3 / 8.225806451612904 + 0.5)) << 10;
                f[num1++] = (byte) num6;
                // The mask 65280 keeps only the high byte before the shift.
                f[num1++] = (byte) ((num6 & 65280) >> 8);
            }
        }
    }
}

[JsName("Int32Array")]
[Exposed]
internal sealed partial class Int32ArrayAccessor : TypedArrayBase<int>
{
    static Int32ArrayAccessor()
    {
        elementSize = 4;
    }

    /// <summary>
    /// Element a is read and written at byte offset dnqj() + 4·a in dnqh(). Index 3, for example,
    /// lies 12 bytes past dnqj().
    /// </summary>
    [IndexerName("gfdd")]
    public override int this[int a]
    {
        get
        {
            return MemoryBuffer.atqe(this.dnqh(), this.dnqj() + a * elementSize);
        }
        set
        {
            MemoryBuffer.atqa(this.dnqh(), this.dnqj() + a * elementSize, value);
        }
    }
}

internal sealed partial class DataBinder : FormatBinderBase
{
    /// <summary>
    /// Binds oce objects. The static constructor sets the type that TargetType returns.
    /// </summary>
    static DataBinder()
    {
        itemType = typeof (oce);
    }

    /// <summary>
    /// Registers five properties by pooled name; four of these ids are also registered by
    /// NumericBinder.
    /// </summary>
    public override void RegisterProperties()
    {
        this.bwad(StringPool.aabf(-969674827), MemberKind.Property);
        this.bwad(StringPool.aabf(-969456225), MemberKind.Property);
        this.bwad(StringPool.aabf(-969284929), MemberKind.Property);
        this.bwad(StringPool.aabf(-969442374), MemberKind.Property);
        this.bwad(StringPool.aabf(-969094863), MemberKind.Property);
    }

    [SpecialName]
    public override System.Type TargetType()
    {
        return itemType;
    }

    [SpecialName]
    protected override System.Type ReferenceType()
    {
        return ObjectTypes.dnij;
    }

    /// <summary>
    /// Each getter and each setter answers to two pooled names. Getters return dknj of oce.dkeb().
    /// Setters pass the first argument's text to oce.dkec and return dkne() without calling the
    /// base. A null name or any other name goes to the base implementation.
    /// </summary>
    protected override Value InvokeMember(string a, Value b, Value[] c)
    {
        oce oce = (oce) b.__n1b976109f03409da601ea17b();
        if (a != null)
        {
            if (a == StringPool.aabf(-969674939) || a == StringPool.aabf(-969211502))
                return this.dknj(oce.dkeb());
            if (a == StringPool.aabf(-969674927) || a == StringPool.aabf(-969211486))
            {
                oce.dkec(c[0].ToString());
                return this.dkne();
            }
        }
        return base.InvokeMember(a, b, c);
    }
}

internal sealed partial class NumericBinder : MemberBinder
{
    static NumericBinder()
    {
        itemType = typeof(hzz);
    }

    public override void RegisterProperties()
    {
        this.bwad(StringPool.aabf(-969674827), MemberKind.Property);
        this.bwad(StringPool.aabf(-969284929), MemberKind.Property);
        this.bwad(StringPool.aabf(-969442374), MemberKind.Property);
        this.bwad(StringPool.aabf(-969094863), MemberKind.Property);
    }

    [SpecialName]
    public override System.Type TargetType()
    {
        return itemType;
    }

    [SpecialName]
    protected override System.Type ReferenceType()
    {
        return ObjectTypes.dnij;
    }

    /// <summary>
    /// Unlike the other binders, names not handled here throw UnsupportedOperationException instead
    /// of reaching the base. Setters apply the value first and then still call the base with the
    /// same name.
    /// </summary>
    protected override Value InvokeMember(string a, Value b, Value[] c)
    {
        hzz hzz = (hzz)b.__n1b976109f03409da601ea17b();
        if (a == StringPool.aabf(-969674939))
        {
            // A null target gives dknf() for this getter.
            if (hzz == null)
                return this.dknf();
            float? value = hzz.cbcg();
            // An unset width, like a null target, gives the undefined-style result.
            if (!value.HasValue)
                return this.dknf();
            return this.dknl(value.Value);
        }
        if (a == StringPool.aabf(-969674927))
        {
            // The argument's numeric value arrives as a double and is narrowed to float.
            hzz.cbch(new float?((float)c[0].__ne9b6fd1a484ef8e6fdfa95a1()));
            return base.InvokeMember(a, b, c);
        }
        if (a == StringPool.aabf(-969674899))
            return this.dknj(hzz.cbci());
        if (a == StringPool.aabf(-969674893))
        {
            hzz.cbcj(c[0].ToString());
            return base.InvokeMember(a, b, c);
        }
        if (a == StringPool.aabf(-969675007))
            return this.dknj(hzz.cbck());
        if (a == StringPool.aabf(-969674989))
        {
            hzz.cbcl(c[0].ToString());
            return base.InvokeMember(a, b, c);
        }
        // Returns the same value as text, formatted with the invariant culture; an unset value
        // formats as "0".
        if (a == StringPool.aabf(-969211502))
        {
            if (hzz == null)
                return this.dknf();
            float? width = hzz.cbcg();
            float valueOrDefault = width.GetValueOrDefault();
            return this.dknj(valueOrDefault.ToString((IFormatProvider)CultureInfo.InvariantCulture));
        }
        if (a == StringPool.aabf(-969211486))
        {
            // Parsing uses NumberStyles.Any and the invariant culture, so "1,234.5" reads as
            // 1234.5. Text that does not parse throws FormatException.
            hzz.cbch(new float?(float.Parse(c[0].ToString(), NumberStyles.Any, (IFormatProvider)CultureInfo.InvariantCulture)));
            return base.InvokeMember(a, b, c);
        }
        throw new UnsupportedOperationException(StringPool.aabf(-969674963));
    }
}

internal sealed partial class ItemBinder : FormatBinderBase
{
    /// <summary>
    /// Binds jiw objects through three registered properties. The type is kept in modelType, not
    /// itemType, and InvokeMember is left to the base.
    /// </summary>
    static ItemBinder()
    {
        modelType = typeof (jiw);
    }

    public override void RegisterProperties()
    {
        this.bwad(StringPool.aabf(-969420818), MemberKind.Property);
        this.bwad(StringPool.aabf(-969284929), MemberKind.Property);
        this.bwad(StringPool.aabf(-969442374), MemberKind.Property);
    }

    [SpecialName]
    public override System.Type TargetType()
    {
        return modelType;
    }

    [SpecialName]
    protected override System.Type ReferenceType()
    {
        return ObjectTypes.dnij;
    }
}

/// <summary>
/// Scales a combined magnitude by a percentage. The two components read from a through
/// dwus(gnx.bsmk) are combined as sqrt(x² + y²)/√2. Example: components 3 and 4 give 5/1.414 ≈
/// 3.536, and with b = 50 the value passed to eoa.biab is about 1.768.
/// </summary>
internal sealed class ColorDifferenceCalculator : qrw
{
    protected override qkl ComputeColorDifference(dxk a, double b)
    {
        double num = b / 100.0;
        double first = Math.Pow(a.__nb05872e35eb14097bdefc1ba().bcbj().dwus(gnx.bsmk), 2.0);
        return eoa.biab(num * (Math.Sqrt(first + Math.Pow(a.__nb05872e35eb14097bdefc1ba().bcbl().dwus(gnx.bsmk), 2.0)) / Math.Sqrt(2.0)));
    }
}

internal sealed partial class ArcElement : PathSegment2
{
    /// <summary>
    /// g goes to the base constructor; the other arguments set position, size, radius, the filled
    /// flag and direction.
    /// </summary>
    internal ArcElement(Document2 a, System.Drawing.PointF b, System.Drawing.SizeF c, float d, bool e, PathSegment2.cbz f, bool g = true)
      : base(a, g)
    {
        position = b;
        size = c;
        radius = d;
        isFilled = e;
        direction = f;
    }

    /// <summary>
    /// Reads five attributes, each with the flag true, before the base reads its own.
    /// </summary>
    internal override void LoadFromXml(System.Xml.XmlElement a)
    {
        position = AttributeReader.cyqj(a, StringPool.aabf(-969346283), true);
        size = AttributeReader.cyqk(a, StringPool.aabf(-969105182), true, null);
        radius = AttributeReader.cyqd(a, StringPool.aabf(-969186687), true);
        isFilled = AttributeReader.cyqh(a, StringPool.aabf(-969186659), true);
        direction = AttributeReader.cyqi<PathSegment2.cbz>(a, StringPool.aabf(-969186644), true);
        base.LoadFromXml(a);
    }

    internal override void Accept(ElementVisitor a)
    {
        a.__n2ce3630845d7f20495d135ac(this);
    }

    public System.Drawing.PointF GetPosition()
    {
        return this.position;
    }

    public void SetPosition(System.Drawing.PointF a)
    {
        this.position = a;
    }

    public System.Drawing.SizeF GetSize()
    {
        return this.size;
    }

    public void SetSize(System.Drawing.SizeF a)
    {
        this.size = a;
    }

    public float GetRadius()
    {
        return this.radius;
    }

    public void SetRadius(float a)
    {
        this.radius = a;
    }

    public bool IsFilled()
    {
        return this.isFilled;
    }

    public void SetFilled(bool a)
    {
        this.isFilled = a;
    }

    public PathSegment2.cbz GetDirection()
    {
        return this.direction;
    }

    public void SetDirection(PathSegment2.cbz a)
    {
        this.direction = a;
    }

    /// <summary>
    /// Appends the arc parameters to a: width and height, radius, the two flags (each as one of two
    /// pooled strings), then position. When dfum() is true the position is written relative to b.
    /// Afterwards b becomes this arc's absolute position, so the next segment measures from it.
    /// Example: position (10, 5) with b = (4, 1) writes 6 and 4 in relative form.
    /// </summary>
    internal override string BuildPathData(string a, ref System.Drawing.PointF b)
    {
        System.Drawing.SizeF sizeF = this.GetSize();
        System.Drawing.PointF pointF = this.GetPosition();
        string pathData = a + sdb.egkz(sizeF.Width) + StringPool.aabf(-969088453) + sdb.egkz(sizeF.Height) + StringPool.aabf(-969088026) + sdb.egkz(this.GetRadius()) + StringPool.aabf(-969088026) + (this.IsFilled() ? StringPool.aabf(-969100212) : StringPool.aabf(-969096433)) + StringPool.aabf(-969088026) + (this.GetDirection() == PathSegment2.cbz.Clockwise ? StringPool.aabf(-969100212) : StringPool.aabf(-969096433)) + StringPool.aabf(-969088026) + sdb.egkz(pointF.X - (this.dfum() ? b.X : 0.0f)) + StringPool.aabf(-969088453) + sdb.egkz(pointF.Y - (this.dfum() ? b.Y : 0.0f));
        b = this.GetPosition();
        return pathData;
    }

    public ArcElement Clone()
    {
        return (ArcElement)this.__n6554472e479db30f5939fa03(true, this.cdeq, null, -1);
    }

    /// <summary>
    /// The copy is attached to c before its fields are filled: appended when d is −1, inserted at
    /// index d otherwise, and left unattached when c is null. CopyFrom then copies this arc's
    /// values and the base state.
    /// </summary>
    internal override IElement CreateCopy(bool a, Document2 b, IElement c, int d)
    {
        ArcElement copy = new ArcElement(b);
        if (c != null)
        {
            if (d == -1)
                c.cdfi(copy);
            else
                c.cdfm(d, copy);
        }
        copy.CopyFrom(this);
        return copy;
    }

    internal override void CopyFrom(IElement a)
    {
        // The cast throws InvalidCastException if a is not an ArcElement.
        ArcElement source = (ArcElement)a;
        this.position = source.position;
        this.size = source.size;
        this.radius = source.radius;
        this.isFilled = source.isFilled;
        this.direction = source.direction;
        base.CopyFrom((IElement)source);
    }
}

internal sealed partial class FormBinder : FormatBinderBase
{
    /// <summary>
    /// Binds wem objects through four registered properties; InvokeMember stays with the base.
    /// </summary>
    static FormBinder()
    {
        itemType = typeof (wem);
    }

    public override void RegisterProperties()
    {
        this.bwad(StringPool.aabf(-969095976), MemberKind.Property);
        this.bwad(StringPool.aabf(-969284929), MemberKind.Property);
        this.bwad(StringPool.aabf(-969442374), MemberKind.Property);
        this.bwad(StringPool.aabf(-969128591), MemberKind.Property);
    }

    [SpecialName]
    public override System.Type TargetType()
    {
        return itemType;
    }

    [SpecialName]
    protected override System.Type ReferenceType()
    {
        return ObjectTypes.dnij;
    }
}

internal sealed partial class PathSegment : utd
{
    internal override void Accept(ElementVisitor a)
    {
        a.__nc4d44a061fc330d30b2cb65b(this);
    }

    [SpecialName]
    internal override int ElementKind()
    {
        return 2;
    }

    public PathSegment Clone()
    {
        return (PathSegment)this.__n6554472e479db30f5939fa03(true, this.cdeq, null, -1);
    }

    /// <summary>
    /// Uses the same attach-then-copy order as ArcElement.CreateCopy; only base state is copied.
    /// </summary>
    internal override IElement CreateCopy(bool a, Document2 b, IElement c, int d)
    {
        PathSegment copy = new PathSegment(b);
        if (c != null)
        {
            if (d == -1)
                c.cdfi(copy);
            else
                c.cdfm(d, copy);
        }
        copy.CopyFrom(this);
        return copy;
    }
}

internal sealed class YuvConverter : drj
{
    /// <summary>
    /// Reads a as consecutive byte triples from index 0 and writes four bytes per triple into f
    /// from index 0, so f needs four thirds of a's length. Parameters b through e, g and h are not
    /// read. Each output byte is looked up in bdeh.azpd(), at an index built from bdeh.azpb(), the
    /// triple's first byte, and table offsets chosen by the other two bytes. The fourth byte is
    /// always 255.
    /// </summary>
    protected override void ConvertYuvToRgba(byte[] a, int b, int c, int d, int e, byte[] f, int g, int h)
    {
        int index1 = 0;
        int num1 = bdeh.azpb();
        for (int index2 = 0; index2 < a.Length; index2 += 3)
        {
            byte num2 = a[index2];
            byte index3 = a[index2 + 1];
            byte index4 = a[index2 + 2];
            int index5 = num1 + (int) num2;
            byte num3 = bdeh.azpd()[index5 + drj.bdel[(int) index4]];
            // The middle output sums two table entries and shifts the sum right 16 bits before
            // using it as an offset.
            byte num4 = bdeh.azpd()[index5 + (drj.bdej[(int) index3] + drj.bdek[(int) index4] >> 16)];
            byte num5 = bdeh.azpd()[index5 + drj.bdei[(int) index3]];
            f[index1++] = num5;
            f[index1++] = num4;
            f[index1++] = num3;
            f[index1++] = byte.MaxValue;
        }
    }

    /// <summary>
    /// Reads three planes in b through one shared index, starting at c + a.cyax() + a.cyaz()·j.
    /// Each of the f rows covers columns a.cyax() up to a.cybb(), and after each row the index
    /// jumps by j − a.cyat(). Output goes contiguously into g from 0, four bytes per pixel.
    /// Example: with j = 100, columns 10 to 30 and a.cyat() = 20, a row reads 20 samples and the
    /// jump of 80 lands on column 10 of the next row.
    /// </summary>
    protected override void ConvertYuvToRgba(luq a, byte[][] b, int c, int d, int e, int f, byte[] g, int h, int i, int j)
    {
        int index1 = 0;
        int index2 = c + a.cyax() + a.cyaz() * j;
        int length = j - a.cyat();
        int num = bdeh.azpb();
        byte[] numArray1 = bdeh.azpd();
        byte[] numArray2 = b[0];
        byte[] numArray3 = b[1];
        byte[] numArray4 = b[2];
        for (int index3 = 0; index3 < f; ++index3)
        {
            for (int cyax = a.cyax(); cyax < a.cybb(); ++cyax)
            {
                byte index4 = numArray2[index2];
                byte index5 = numArray3[index2];
                byte index6 = numArray4[index2];
                int index7 = num + (int)index4;
                byte numArray5 = numArray1[index7 + drj.bdel[(int)index6]];
                byte numArray6 = numArray1[index7 + (drj.bdej[(int)index5] + drj.bdek[(int)index6] >> 16)];
                byte numArray7 = numArray1[index7 + drj.bdei[(int)index5]];
                g[index1++] = numArray7;
                g[index1++] = numArray6;
                g[index1++] = numArray5;
                g[index1++] = byte.MaxValue;
                ++index2;
            }
            index2 += length;
        }
    }
}

internal sealed partial class ReferenceBinder : FormatBinderBase
{
    /// <summary>
    /// Binds elm objects through four registered properties.
    /// </summary>
    static ReferenceBinder()
    {
        itemType = typeof (elm);
    }

    public override void RegisterProperties()
    {
        this.bwad(StringPool.aabf(-969444291), MemberKind.Property);
        this.bwad(StringPool.aabf(-969094863), MemberKind.Property);
        this.bwad(StringPool.aabf(-969284929), MemberKind.Property);
        this.bwad(StringPool.aabf(-969442374), MemberKind.Property);
    }

    [SpecialName]
    public override System.Type TargetType()
    {
        return itemType;
    }

    [SpecialName]
    protected override System.Type ReferenceType()
    {
        return ObjectTypes.dnij;
    }

    /// <summary>
    /// One pooled name reads elm.bhns() as dknj and another writes the first argument's text
    /// through elm.bhnt, returning dkne(). A null name or any other name goes to the base.
    /// </summary>
    protected override Value InvokeMember(string a, Value b, Value[] c)
    {
        elm elm = (elm)b.__n1b976109f03409da601ea17b();
        if (a != null)
        {
            if (a == StringPool.aabf(-969211502))
                return this.dknj(elm.bhns());
            if (a == StringPool.aabf(-969211486))
            {
                elm.bhnt(c[0].ToString());
                return this.dkne();
            }
        }
        return base.InvokeMember(a, b, c);
    }
}

internal sealed partial class BoundsBinder : FormatBinderBase
{
    /// <summary>
    /// Binds fix objects through two registered properties; InvokeMember stays with the base.
    /// </summary>
    static BoundsBinder()
    {
        itemType = typeof (fix);
    }

    public override void RegisterProperties()
    {
        this.bwad(StringPool.aabf(-969284929), MemberKind.Property);
        this.bwad(StringPool.aabf(-969442374), MemberKind.Property);
    }

    [SpecialName]
    public override System.Type TargetType()
    {
        return itemType;
    }

    [SpecialName]
    protected override System.Type ReferenceType()
    {
        return ObjectTypes.dnij;
    }
}

internal sealed class GrayAlphaConverter : ChannelConverterBase
{
    /// <summary>
    /// Takes the first byte of each source triple and writes it with 255 as a two-byte pair. Six
    /// source bytes give four output bytes, and only a and f are read.
    /// </summary>
    protected override void ConvertGrayAlpha(byte[] a, int b, int c, int d, int e, byte[] f, int g, int h)
    {
        int index1 = 0;
        int index2 = 0;
        while (index2 < a.Length)
        {
            f[index1] = a[index2];
            f[index1 + 1] = byte.MaxValue;
            index1 += 2;
            index2 += 3;
        }
    }
}
