/*
 * Maps string keys to resolver objects that turn an element's CSS property values into drawing
 * values, and also holds a text placement record and a type registration entry. The static
 * constructor of StyleValueResolver fills a shared registry through eei<StyleValueResolver>.bbiu,
 * and the static ResolveValue<T> later finds a resolver by key and casts what it returns.
 * Subclasses use the protected helpers, which read a property from the edit session's element or
 * computed style and convert it to paints, dash arrays, fill modes, joins, caps, colours or
 * lengths. TextPlacement keeps a matrix with nesting, absolute and order values, and
 * TypeRegistrationEntry registers two types and forwards a brush context.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal abstract partial class StyleValueResolver
{
    /// <summary>
    /// Runs once before the type is first used, so every key is registered before
    /// ResolveValue&lt;T&gt; can look one up. Several keys share a resolver class, but each
    /// registration creates its own new instance.
    /// </summary>
    static StyleValueResolver()
    {
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391547291), new LookupValueResolver());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391276888), new ahs());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391514461), new npb());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391534576), new kwx());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391532576), new kwx());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391533038), new fsp());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391542985), new fsp());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391542994), new fsp());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391314376), new fsp());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391587013), new fsp());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391315737), new SelectorRule());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391315734), new fys());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391540776), new fsp());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391314970), new bfm());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391313415), new bfm());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391314369), new fsp());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391315892), new hvo());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391315934), new xb());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391315875), new aabi());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391315867), new fsp());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391534131), new fsp());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391534124), new fsp());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391315824), new jgi());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391534563), new oha());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391532989), new oha());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391315447), new xb());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391315942), new xb());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391316469), new xb());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391313911), new nuh());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391316326), new djn());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391316305), new djn());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391316288), new djn());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391534336), new pmt());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391316143), new lix());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391315121), new oha());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391532973), new oha());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391534092), new oha());
        eei<StyleValueResolver>.bbiu(StringTable.bjbg(391545857), new wbf());
    }

    /// <summary>
    /// Implementations return the converted value of property p1 for the session p0. The static
    /// ResolveValue&lt;T&gt; casts this object, so its runtime type must match the T callers
    /// request.
    /// </summary>
    public abstract object ResolveValue(IEditSession p0, string p1);
    /// <summary>
    /// Casts the property value to a list, so a non-list value throws InvalidCastException. Returns
    /// each item's CSSText in list order, and an empty list gives an empty array.
    /// </summary>
    protected string[] ReadStringList(IEditSession a, string b)
    {
        IValueList2 valueList = (IValueList2)a.GetElement().GetPropertyCSSValue(b);
        string[] array = new string[valueList.Length];
        for (int i = 0; i < valueList.Length; i++)
        {
            array[i] = valueList[i].CSSText;
        }
        return array;
    }

    /// <summary>
    /// Delegates to ReadPaintWithAlpha with a factor of 1f.
    /// </summary>
    protected BrushPaint ReadPaint(IEditSession a, string b)
    {
        return ReadPaintWithAlpha(a, b, 1f);
    }

    /// <summary>
    /// Only a single primitive value (value type 1) whose primitive type is 22 is followed. Its
    /// reference is resolved against the selection's document, and an image is built only when the
    /// resource's element name equals glfk. Every other case returns null.
    /// </summary>
    protected RenderableElement ReadImageUrl(IEditSession a, string b)
    {
        Element3 value = a.GetElement().GetPropertyCSSValue(b);
        if (value.CSSValueType == 1)
        {
            IPrimitiveValue primitive = (IPrimitiveValue)value;
            if (primitive.PrimitiveType == 22)
            {
                IResource resource = FindResource(primitive.__n85e49fefb1dd097b72b1b833(), a.GetSelection());
                if (resource != null && ElementNames.zoj.glfk.Equals(ElementUtil.blyn((Element2)resource).dddb))
                {
                    // The using block disposes the stream once gkhw returns, including when it
                    // throws.
                    using (IStream stream = IStream.cxiw(null, a.GetSelection()))
                    {
                        return new ImageLoader(stream).gkhw(resource, a);
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Value type 1 is converted directly. For value type 2 the first list item is tried and, only
    /// if czsg yields null, the second item is tried. Any other value type gives null.
    /// </summary>
    protected BrushPaint ReadPaintWithAlpha(IEditSession a, string b, float c)
    {
        return a.GetElement().GetPropertyCSSValue(b).CSSValueType switch
        {
            1 => czsg(a, (IPrimitiveValue)a.GetElement().GetPropertyCSSValue(b), c),
            2 => czsg(a, (IPrimitiveValue)((IValueList2)a.GetElement().GetPropertyCSSValue(b))[0], c) ?? czsg(a, (IPrimitiveValue)((IValueList2)a.GetElement().GetPropertyCSSValue(b))[1], c),
            _ => null,
        };
    }

    /// <summary>
    /// Returns zero when both the property and c's own property are gmun. Otherwise it uses the
    /// property's value, falling back to c.SelectPrimary when only the property is gmun. For a glhc
    /// element the result is capped at half of SelectSecondary: a secondary of 30 caps at 15, so 20
    /// becomes 15 while 10 stays 10.
    /// </summary>
    protected Calc ReadLength(IEditSession a, string b, IPropertyInfo c)
    {
        Element3 value = a.GetElement().GetPropertyCSSValue(b);
        Element3 fallbackValue = a.GetElement().GetPropertyCSSValue(c.Name());
        if (value == FieldCatalog.FieldKinds.gmun && fallbackValue == FieldCatalog.FieldKinds.gmun)
        {
            return IValue.evsw(0.0);
        }
        Calc result = ((value != FieldCatalog.FieldKinds.gmun) ? LengthFactory.aqqt(value, a, b) : c.SelectPrimary(a));
        if (ElementUtil.blyn(a.__n438d52bd41e29ed7bbab05d0()).dddb.Equals(ElementNames.zoj.glhc))
        {
            double half = c.SelectSecondary(a).gcel(Currency.aipt) / 2.0;
            if (result.gcel(Currency.aipt) > half)
            {
                return IValue.evsw(half);
            }
        }
        return result;
    }

    /// <summary>
    /// gmuo yields null rather than an empty array. Otherwise the value is treated as a list, and
    /// each item is measured in Currency.aipt units and narrowed to float in list order.
    /// </summary>
    protected float[] ReadFloatArray(IEditSession a, string b)
    {
        Element3 value = a.GetElement().GetPropertyCSSValue(b);
        if (value == FieldCatalog.FieldKinds.gmuo)
        {
            return null;
        }
        List<float> list = new List<float>();
        foreach (Element3 item in (IValueList2)value)
        {
            list.Add((float)LengthFactory.aqqt(item, a, b).gcel(Currency.aipt));
        }
        return list.ToArray();
    }

    /// <summary>
    /// Reads like ReadFloatArray, but an odd count is made even by appending the whole list once
    /// more.
    /// </summary>
    protected float[] ReadDashArray(IEditSession a, string b)
    {
        Element3 value = a.GetElement().GetPropertyCSSValue(b);
        if (value == FieldCatalog.FieldKinds.gmuo)
        {
            return null;
        }
        List<float> list = new List<float>();
        foreach (Element3 item in (IValueList2)value)
        {
            list.Add((float)LengthFactory.aqqt(item, a, b).gcel(Currency.aipt));
        }
        // For example [5, 3, 2] becomes [5, 3, 2, 5, 3, 2]. An empty list has count 0, which is
        // even, so it stays empty.
        if (list.Count % 2 != 0)
        {
            list.AddRange(list);
        }
        return list.ToArray();
    }

    /// <summary>
    /// Only gnwt maps to Winding. Every other value, including an unset one, maps to Alternate.
    /// </summary>
    protected FillMode ReadFillMode(IEditSession a, string b)
    {
        if (a.GetElement().GetPropertyCSSValue(b) == FieldCatalog.FieldKinds.gnwt)
        {
            return FillMode.Winding;
        }
        return FillMode.Alternate;
    }

    /// <summary>
    /// Casts to a primitive value, so a list value throws, and reads it through
    /// __nfb167260dd3a09dcface8021 with argument 1.
    /// </summary>
    protected float ReadFloat(IEditSession a, string b)
    {
        return ((IPrimitiveValue)a.GetElement().GetPropertyCSSValue(b)).__nfb167260dd3a09dcface8021(1);
    }

    /// <summary>
    /// Tests the value against four known identifiers with ==. gnxk and any unrecognised value both
    /// give MiterClipped.
    /// </summary>
    protected LineJoin ReadLineJoin(IEditSession a, string b)
    {
        Element3 value = a.GetElement().GetPropertyCSSValue(b);
        if (value == FieldCatalog.FieldKinds.gnxk)
        {
            return LineJoin.MiterClipped;
        }
        if (value == FieldCatalog.FieldKinds.gnxj)
        {
            return LineJoin.Miter;
        }
        if (value == FieldCatalog.FieldKinds.gmvp)
        {
            return LineJoin.Round;
        }
        if (value == FieldCatalog.FieldKinds.gnxl)
        {
            return LineJoin.Bevel;
        }
        return LineJoin.MiterClipped;
    }

    /// <summary>
    /// gnxi and any unrecognised value give Flat. gmvp is the same identifier that ReadLineJoin
    /// maps to Round.
    /// </summary>
    protected LineCap ReadLineCap(IEditSession a, string b)
    {
        Element3 value = a.GetElement().GetPropertyCSSValue(b);
        if (value == FieldCatalog.FieldKinds.gnxi)
        {
            return LineCap.Flat;
        }
        if (value == FieldCatalog.FieldKinds.gmvp)
        {
            return LineCap.Round;
        }
        if (value == FieldCatalog.FieldKinds.gnau)
        {
            return LineCap.Square;
        }
        return LineCap.Flat;
    }

    protected Color ReadColor(IEditSession a, string b)
    {
        // Throws InvalidCastException when the property is not a primitive value.
        return ReadColorValue((IPrimitiveValue)a.GetElement().GetPropertyCSSValue(b));
    }

    protected Color ReadColorValue(IPrimitiveValue a)
    {
        // The conversion to Color is done by atzt on the value returned from
        // __n18b52203d561b3bc45aeb190.
        return a.__n18b52203d561b3bc45aeb190().atzt();
    }

    /// <summary>
    /// Reads from the computed style of the node returned by __n438d52bd41e29ed7bbab05d0, not from
    /// GetElement as most helpers do. A gmun value resolves gmug as a length for a glek element and
    /// becomes zero for any other element.
    /// </summary>
    protected Calc ReadLengthOrAuto(IEditSession a, string b)
    {
        Element3 value = a.GetWindow().GetComputedStyle(a.__n438d52bd41e29ed7bbab05d0()).GetPropertyCSSValue(b);
        if (value == FieldCatalog.FieldKinds.gmun)
        {
            if (ElementNames.zoj.glek.Equals(ElementUtil.blyn(a.__n438d52bd41e29ed7bbab05d0()).dddb))
            {
                return LengthFactory.aqqt(FieldCatalog.FieldKinds.gmug, a, b);
            }
            return IValue.evsw(0.0);
        }
        return LengthFactory.aqqt(value, a, b);
    }

    protected Calc ReadLengthExcludingAuto(IEditSession a, string b)
    {
        // The three identifiers gmvi, gmvj and gmvk become zero instead of being passed to the
        // length factory.
        Element3 value = a.GetWindow().GetComputedStyle(a.__n438d52bd41e29ed7bbab05d0()).GetPropertyCSSValue(b);
        if (value == FieldCatalog.FieldKinds.gmvi || value == FieldCatalog.FieldKinds.gmvj || value == FieldCatalog.FieldKinds.gmvk)
        {
            return IValue.evsw(0.0);
        }
        return LengthFactory.aqqt(value, a, b);
    }

    protected Calc ReadLengthFromStyle(IEditSession a, string b)
    {
        // Passes the computed value on with no special cases, so handling of identifiers is left
        // to LengthFactory.aqqt.
        return LengthFactory.aqqt(a.GetWindow().GetComputedStyle(a.__n438d52bd41e29ed7bbab05d0()).GetPropertyCSSValue(b), a, b);
    }

    protected BrushPaint CreateGraphic(IObjectFactory2 a, IControllerProvider b)
    {
        // The kind reported by b decides which interface b is cast to, so b must implement that
        // interface or the cast throws. Any kind not listed falls back to a solid fill using the
        // brush created from the dcjq standard handle.
        switch (b.__na7d25bcfeda86014ba72646c())
        {
            case vfa.Solid:
                return new SolidFill(a, (ISettingsHolder)b);
            case vfa.Picture:
                return new jct(a, (IPictureSource)b);
            case vfa.Gradient:
                return new rkn(a, (IBoundsBox)b);
            case vfa.Pattern:
                return new soh((nzu)b);
            default:
                return new SolidFill(a, a.CreateBrush(mea.StandardHandles.dcjq));
        }
    }

    protected Element3 ReadIdent(IEditSession a, string b)
    {
        // Returns the raw property value with no conversion.
        return a.GetElement().GetPropertyCSSValue(b);
    }

    /// <summary>
    /// Reads two properties whose keys come from the string table. If either equals gmym or gmul
    /// the result is gmym; otherwise it is gnag.
    /// </summary>
    protected Element3 ReadDisplayFlag(IEditSession a)
    {
        Element3 first = a.GetElement().GetPropertyCSSValue(StringTable.bjbg(391532770));
        Element3 second = a.GetElement().GetPropertyCSSValue(StringTable.bjbg(391532787));
        if (first == FieldCatalog.FieldKinds.gmym || second == FieldCatalog.FieldKinds.gmym || first == FieldCatalog.FieldKinds.gmul || second == FieldCatalog.FieldKinds.gmul)
        {
            return FieldCatalog.FieldKinds.gmym;
        }
        return FieldCatalog.FieldKinds.gnag;
    }

    /// <summary>
    /// Follows the same reference path as ReadImageUrl, but needs the element name glgt. The as
    /// cast returns null when the resource is not an SvgMarkerElement.
    /// </summary>
    protected SvgMarkerElement ReadUrlResource(IEditSession a, string b)
    {
        Element3 value = a.GetElement().GetPropertyCSSValue(b);
        if (value.CSSValueType == 1)
        {
            IPrimitiveValue primitive = (IPrimitiveValue)value;
            if (primitive.PrimitiveType == 22)
            {
                IResource resource = FindResource(primitive.__n85e49fefb1dd097b72b1b833(), a.GetSelection());
                if (resource != null && ElementNames.zoj.glgt.Equals(ElementUtil.blyn((Element2)resource).dddb))
                {
                    return resource as SvgMarkerElement;
                }
            }
        }
        return null;
    }

    protected IValueList2 ReadValueList(IEditSession a, string b)
    {
        // Throws InvalidCastException when the value is not a list.
        return (IValueList2)a.GetElement().GetPropertyCSSValue(b);
    }

    private IResource FindResource(string a, Document3 b)
    {
        // A null or empty reference never reaches the pattern parsing below.
        if (string.IsNullOrEmpty(a))
        {
            return null;
        }
        // The reference is taken relative to the document's BaseURI, then checked with dlui
        // against the document before any lookup.
        IPattern pattern = new IPattern(a, b.BaseURI);
        if (IPattern.FileNameHelper.dlui(Document3.DocumentHelper.euqc(b), pattern, true))
        {
            if (pattern.Hash == string.Empty)
            {
                return null;
            }
            // Drops the first character of Hash before the lookup, so a Hash of "#m1" looks up
            // "m1". An object that is not an IResource becomes null through the as cast.
            return b.__ncef703bbff8e00e8b5d607ac(pattern.Hash.Substring(1)) as IResource;
        }
        return null;
    }

    public static T ResolveValue<T>(IEditSession a, string b)
    {
        // If the resolver's result does not match T, the cast throws InvalidCastException.
        return (T)eei<StyleValueResolver>.bbit(b).ResolveValue(a, b);
    }
}
/// <summary>
/// Holds a matrix with nesting, absolute and order values. Nothing in the class changes them after
/// construction.
/// </summary>
internal sealed class TextPlacement
{
    private Matrix2 matrix;

    private bool isNested;

    private bool isAbsolute;

    private int order;

    public TextPlacement(IStyleSource a, sgd b)
    {
        matrix = BuildMatrix(a, b);
        // isNested is true only when the code from cayj() is 32.
        isNested = a.cayj().__n0fd6ea84ebaf174b1a0d59e1() == 32;
        Node node = a.cayi();
        // When the node has a value here, it becomes the order and isAbsolute stays false.
        // Otherwise the order is 0 and isAbsolute depends on the node's code being 53.
        if (node.__ne1cc7e55f5c48ded4289d24f() != null)
        {
            order = (int)node.__ne1cc7e55f5c48ded4289d24f();
            isAbsolute = false;
        }
        else
        {
            isAbsolute = node.__n0fd6ea84ebaf174b1a0d59e1() == 53;
            order = 0;
        }
    }

    public TextPlacement(Matrix2 a, bool b, bool c, int d)
    {
        matrix = a;
        isNested = b;
        isAbsolute = c;
        order = d;
    }

    private static Matrix2 BuildMatrix(IStyleSource a, sgd b)
    {
        // The three integers come from awyr, awyt and awys. Each is cast to IBoxMetrics and
        // measured against b, then passed to djhw in that order.
        int first = ((IBoxMetrics)a.awyr(b).__n2619af5c101541b0209ff154()).__n86ec2dfa1ee071e59e6eacaa(b);
        int second = ((IBoxMetrics)a.awyt(b).__n2619af5c101541b0209ff154()).__n86ec2dfa1ee071e59e6eacaa(b);
        int third = ((IBoxMetrics)a.awys(b).__n2619af5c101541b0209ff154()).__n86ec2dfa1ee071e59e6eacaa(b);
        return Matrix2.djhw(first, second, third);
    }

    public static TextPlacement CreateRotated(Node a, TextPlacement b, IGraphicsContext3 c)
    {
        // A node with code 97 gets an offset matrix built from the width of a space, combined with
        // djij(2) of b's matrix. It is always marked nested and absolute with order 0.
        if (a.__n0fd6ea84ebaf174b1a0d59e1() == 97)
        {
            int spaceWidth = c.gbot(' ');
            // Unary minus applies before the integer division, which truncates toward zero: a
            // width of 12 gives (-4, 0, 6), and a width of 10 gives (-3, 0, 5).
            return new TextPlacement(Matrix2.djhw(-spaceWidth / 3, 0, spaceWidth / 2).djic(b.GetMatrix().djij(2)), true, true, 0);
        }
        // Other nodes build their placement from the node's style source, with a null second
        // argument.
        return new TextPlacement(a.__n4f040f0bef20a431bdf7be76(), null);
    }

    public static TextPlacement FromStyleLookup(Node a)
    {
        // Like CreateRotated, but a code-97 node uses Matrix2.djhr directly, with no offset and no
        // combination with another matrix.
        if (a.__n0fd6ea84ebaf174b1a0d59e1() == 97)
        {
            return new TextPlacement(Matrix2.djhr, true, true, 0);
        }
        return new TextPlacement(a.__n4f040f0bef20a431bdf7be76(), null);
    }

    public bool IsNested()
    {
        return isNested;
    }

    public bool IsAbsolute()
    {
        return isAbsolute;
    }

    public int GetOrder()
    {
        return order;
    }

    public Matrix2 GetMatrix()
    {
        return matrix;
    }

    public override string ToString()
    {
        // Prefixes the matrix text with a string from the table.
        return StringTable.bjbg(390333416) + GetMatrix().ToString();
    }
}
/// <summary>
/// Registers kpk and rns into the inherited dbrt array on construction, reports a fixed type key,
/// and forwards a brush context to shy.eneu.
/// </summary>
[Serializable]
internal sealed class TypeRegistrationEntry : agd
{
    private bool typesRegistered = false;

    public TypeRegistrationEntry()
    {
        // typesRegistered starts false for each new instance, so the parameterless constructor
        // calls RegisterTypes every time.
        if (!typesRegistered)
        {
            RegisterTypes();
            typesRegistered = true;
        }
    }

    /// <summary>
    /// Sets nothing, so an instance created by deserialization does not get dbrt from
    /// RegisterTypes.
    /// </summary>
    public TypeRegistrationEntry(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }

    public override string GetTypeKey()
    {
        return StringTable.bjbg(391229360);
    }

    private void RegisterTypes()
    {
        // Replaces any earlier dbrt array with a new two-element array.
        dbrt = new Type[2]
        {
            typeof(kpk),
            typeof(rns)
        };
    }

    public override bool VisitWith(BrushContext context)
    {
        // Passes the context and a fresh lfd to shy.eneu, then returns true in every case.
        shy.eneu(context, new lfd());
        return true;
    }
}
