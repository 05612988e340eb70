/*
 * Defines nodes that expose their fields as two tables through IGlyphTables: named property
 * entries from GetTablesA and named child nodes from GetTablesB, each name taken from
 * StringDecoder2 by numeric key. It also holds a colour and target pair, a scope factory pulled
 * from TypeRegistry7, a reader of short triples, and a graphics-state operator. The operator gets
 * its resource name through SetOperators, writes it back through WriteOperands and AppendTo, and
 * in ExecuteCore looks that name up in the renderer's current content. It then copies the
 * resource's entries into the canvas graphics state, the text state and the soft mask.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Exposes its three single-value fields and defaultFlag as property entries, and each operand pair
/// as a child node.
/// </summary>
internal sealed class SettingsNode
    : IGlyphTables
{
    private BooleanFlag2 flag;
    private Coordinate2 coordinate;
    private CounterHolder counter;
    /// <summary>
    /// May stay null; GetTablesB then returns an empty array instead of throwing.
    /// </summary>
    private OperandPair2[] operands;
    /// <summary>
    /// The only field given a value at construction, so it is non-null in GetTablesA unless
    /// replaced.
    /// </summary>
    private BooleanFlag2 defaultFlag = new BooleanFlag2(0);

    public SettingsNode()
    {
    }

    /// <summary>
    /// Entries come out in a fixed order: flag, coordinate, counter, defaultFlag. A null field
    /// still yields an entry, because casting null to INameProvider succeeds.
    /// </summary>
    public PropertyEntry2[] GetTablesA()
    {
        List<PropertyEntry2> entries = new List<PropertyEntry2>();
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580719107), (INameProvider)this.flag));
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580719199), (INameProvider)this.coordinate));
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580719122), (INameProvider)this.counter));
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580719140), (INameProvider)this.defaultFlag));
        return entries.ToArray();
    }

    public ConfigNode2[] GetTablesB()
    {
        List<ConfigNode2> nodes = new List<ConfigNode2>();
        if (this.operands != null)
        {
            foreach (OperandPair2 operand in this.operands)
            {
                // Every operand gets the same decoded name, so readers of this table see repeated
                // names, in array order.
                nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580719166), (IGlyphTables)operand));
            }
        }

        return nodes.ToArray();
    }
}

internal sealed partial class DocumentStyle
    : IGlyphTables
{
    private NamedTextValue header;
    private PropertyBag5 body;
    private BooleanFlag2 left;
    private BooleanFlag2 flagA;
    private BooleanFlag2 top;
    private BooleanFlag2 flagB;
    private BooleanFlag2 width;
    private BooleanFlag2 height;
    private BooleanFlag2 offsetX;
    private BooleanFlag2 offsetY;
    private BooleanFlag2 flagC;
    private BooleanFlag2 flagD;
    private BooleanFlag2 flagE;
    private BooleanFlag2 flagF;
    private BooleanFlag2 flagG;
    private BooleanFlag2 flagH;
    private BooleanFlag2 flagI;
    private BooleanFlag2 flagJ;
    private RgbColor2 border;
    private IntegerPropertyProvider brush;
    private CounterHolder counterA;
    private CounterValue counterValueA;
    private IntegerValue5 fill;
    private CounterValue pen;
    private CounterValue counterValueB;
    private EnumPropertyProvider gradient;
    private PixelFormatInfo pattern;
    private ExternalReference externalReference;
    private BindingHolder clip;
    private TransformObject transform;
    private ModeValue dash;
    private BooleanFlag2 flagK;
    private BooleanFlag2 flagL;
    private BooleanFlag2 flagM;
    private Coordinate2 coordinate;
    private ProfileRecord style;
    private DocumentSettings settings;
    private BooleanFlag2 flagN;
    private NamedTextValue tooltip;
    private CounterHolder counterB;
    private CounterHolder counterC;
    /// <summary>
    /// Not a child node like the other fields; GetTablesB turns it into a name through
    /// KindConverter.ToName.
    /// </summary>
    private Kind kind = Kind.Default;
    /// <summary>
    /// Starts at 65535, the largest ushort value.
    /// </summary>
    private ushort reservedId = 65535;

    public DocumentStyle()
    {
    }

    /// <summary>
    /// These accessors read or replace a field directly, with no checks, so null is accepted and
    /// stored as given.
    /// </summary>
    internal BooleanFlag2 GetLeft()
    {
        return this.left;
    }

    internal void SetLeft(BooleanFlag2 value)
    {
        this.left = value;
    }

    internal BooleanFlag2 GetTop()
    {
        return this.top;
    }

    internal void SetTop(BooleanFlag2 value)
    {
        this.top = value;
    }

    internal BooleanFlag2 GetWidth()
    {
        return this.width;
    }

    internal void SetWidth(BooleanFlag2 value)
    {
        this.width = value;
    }

    internal BooleanFlag2 GetHeight()
    {
        return this.height;
    }

    internal void SetHeight(BooleanFlag2 value)
    {
        this.height = value;
    }

    internal BooleanFlag2 GetOffsetX()
    {
        return this.offsetX;
    }

    internal void SetOffsetX(BooleanFlag2 value)
    {
        this.offsetX = value;
    }

    internal BooleanFlag2 GetOffsetY()
    {
        return this.offsetY;
    }

    internal void SetOffsetY(BooleanFlag2 value)
    {
        this.offsetY = value;
    }

    internal RgbColor2 GetBorder()
    {
        return this.border;
    }

    internal void SetBorder(RgbColor2 value)
    {
        this.border = value;
    }

    internal IntegerPropertyProvider GetBrush()
    {
        return this.brush;
    }

    internal void SetBrush(IntegerPropertyProvider value)
    {
        this.brush = value;
    }

    internal IntegerValue5 GetFill()
    {
        return this.fill;
    }

    internal void SetFill(IntegerValue5 value)
    {
        this.fill = value;
    }

    internal CounterValue GetPen()
    {
        return this.pen;
    }

    internal void SetPen(CounterValue value)
    {
        this.pen = value;
    }

    internal EnumPropertyProvider GetGradient()
    {
        return this.gradient;
    }

    internal void SetGradient(EnumPropertyProvider value)
    {
        this.gradient = value;
    }

    internal PixelFormatInfo GetPattern()
    {
        return this.pattern;
    }

    internal void SetPattern(PixelFormatInfo value)
    {
        this.pattern = value;
    }

    internal BindingHolder GetClip()
    {
        return this.clip;
    }

    internal void SetClip(BindingHolder value)
    {
        this.clip = value;
    }

    internal ModeValue GetDash()
    {
        return this.dash;
    }

    internal void SetDash(ModeValue value)
    {
        this.dash = value;
    }

    internal NamedTextValue GetTooltip()
    {
        return this.tooltip;
    }

    internal void SetTooltip(NamedTextValue value)
    {
        this.tooltip = value;
    }

    internal ProfileRecord GetStyle()
    {
        return this.style;
    }

    internal void SetStyle(ProfileRecord value)
    {
        this.style = value;
    }

    internal NamedTextValue GetHeader()
    {
        return this.header;
    }

    internal void SetHeader(NamedTextValue value)
    {
        this.header = value;
    }

    internal PropertyBag5 GetBody()
    {
        return this.body;
    }

    internal void SetBody(PropertyBag5 value)
    {
        this.body = value;
    }

    /// <summary>
    /// Returns an empty array: every field of this type is exposed as a child node in GetTablesB.
    /// </summary>
    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[0];
    }

    public ConfigNode2[] GetTablesB()
    {
        // The list order is fixed and is the order consumers receive. Null fields still produce
        // nodes, since the casts to IGlyphTables accept null.
        List<ConfigNode2> nodes = new List<ConfigNode2>()
        {
            new ConfigNode2(StringDecoder2.GetString(1580674388), (IGlyphTables)this.header),
            new ConfigNode2(StringDecoder2.GetString(1580674411), (IGlyphTables)this.body),
            new ConfigNode2(StringDecoder2.GetString(1580711592), (IGlyphTables)this.left),
            new ConfigNode2(StringDecoder2.GetString(1580674430), (IGlyphTables)this.flagA),
            new ConfigNode2(StringDecoder2.GetString(1580674416), (IGlyphTables)this.top),
            new ConfigNode2(StringDecoder2.GetString(1580674312), (IGlyphTables)this.flagB),
            new ConfigNode2(StringDecoder2.GetString(1580674306), (IGlyphTables)this.width),
            new ConfigNode2(StringDecoder2.GetString(1580674327), (IGlyphTables)this.height),
            new ConfigNode2(StringDecoder2.GetString(1580674343), (IGlyphTables)this.offsetX),
            new ConfigNode2(StringDecoder2.GetString(1580674362), (IGlyphTables)this.offsetY),
            new ConfigNode2(StringDecoder2.GetString(1580674504), (IGlyphTables)this.flagC),
            new ConfigNode2(StringDecoder2.GetString(1580719187), (IGlyphTables)this.flagD),
            new ConfigNode2(StringDecoder2.GetString(1580674526), (IGlyphTables)this.flagE),
            new ConfigNode2(StringDecoder2.GetString(1580674541), (IGlyphTables)this.flagF),
            new ConfigNode2(StringDecoder2.GetString(1580674531), (IGlyphTables)this.flagG),
            new ConfigNode2(StringDecoder2.GetString(1580672518), (IGlyphTables)this.flagH),
            new ConfigNode2(StringDecoder2.GetString(1580674545), (IGlyphTables)this.flagI),
            new ConfigNode2(StringDecoder2.GetString(1580674436), (IGlyphTables)this.flagJ),
            new ConfigNode2(StringDecoder2.GetString(1580696711), (IGlyphTables)this.border),
            new ConfigNode2(StringDecoder2.GetString(1580672529), (IGlyphTables)this.brush),
            new ConfigNode2(StringDecoder2.GetString(1580719115), (IGlyphTables)this.counterA),
            new ConfigNode2(StringDecoder2.GetString(1580674452), (IGlyphTables)this.counterValueA),
            new ConfigNode2(StringDecoder2.GetString(1580724516), (IGlyphTables)this.fill),
            new ConfigNode2(StringDecoder2.GetString(1580719172), (IGlyphTables)this.pen),
            new ConfigNode2(StringDecoder2.GetString(1580674473), (IGlyphTables)this.counterValueB),
            new ConfigNode2(StringDecoder2.GetString(1580674466), (IGlyphTables)this.gradient),
            new ConfigNode2(StringDecoder2.GetString(1580674482), (IGlyphTables)this.pattern),
            new ConfigNode2(StringDecoder2.GetString(1580674122), KindConverter.ToName(this.kind)),
            new ConfigNode2(StringDecoder2.GetString(1580674137), (IGlyphTables)this.externalReference),
            new ConfigNode2(StringDecoder2.GetString(1580672978), (IGlyphTables)this.clip),
            new ConfigNode2(StringDecoder2.GetString(1580674131), (IGlyphTables)this.transform),
            new ConfigNode2(StringDecoder2.GetString(1580674145), (IGlyphTables)this.dash),
            new ConfigNode2(StringDecoder2.GetString(1580674161), (IGlyphTables)this.flagK),
            new ConfigNode2(StringDecoder2.GetString(1580719262), (IGlyphTables)this.flagL),
            new ConfigNode2(StringDecoder2.GetString(1580722358), (IGlyphTables)this.flagM),
            new ConfigNode2(StringDecoder2.GetString(1580671622), (IGlyphTables)this.coordinate),
            new ConfigNode2(StringDecoder2.GetString(1580674059), (IGlyphTables)this.style),
            new ConfigNode2(StringDecoder2.GetString(1580674076), (IGlyphTables)this.settings),
            new ConfigNode2(StringDecoder2.GetString(1580674094), (IGlyphTables)this.flagN),
            new ConfigNode2(StringDecoder2.GetString(1580674105), (IGlyphTables)this.tooltip)
        };
        // The two counter nodes are added last, and only they get SetPrefix before being added.
        ConfigNode2 counterBNode = new ConfigNode2(StringDecoder2.GetString(1580671842), (IGlyphTables)this.counterB);
        counterBNode.SetPrefix(StringDecoder2.GetString(1580716327));
        nodes.Add(counterBNode);
        ConfigNode2 counterCNode = new ConfigNode2(StringDecoder2.GetString(1580719004), (IGlyphTables)this.counterC);
        counterCNode.SetPrefix(StringDecoder2.GetString(1580718986));
        nodes.Add(counterCNode);
        return nodes.ToArray();
    }
}

/// <summary>
/// Exposes the text as a plain string entry and the flag as an INameProvider entry; it has no
/// children.
/// </summary>
internal sealed class TextStyleNode
    : IGlyphTables
{
    private string text;
    private BooleanFlag2 value;

    internal string GetText()
    {
        return this.text;
    }

    internal void SetText(string text)
    {
        this.text = text;
    }

    internal BooleanFlag2 GetValue()
    {
        return this.value;
    }

    internal void SetValue(BooleanFlag2 value)
    {
        this.value = value;
    }

    public PropertyEntry2[] GetTablesA()
    {
        List<PropertyEntry2> entries = new List<PropertyEntry2>();
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580719538), this.text));
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580709356), (INameProvider)this.value));
        return entries.ToArray();
    }

    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}

internal class ColorStyle2 : RenderOptions5
{
    private IReaderSource target;
    /// <summary>
    /// Defaults to black; target has no default and stays null until SetTarget is called.
    /// </summary>
    private System.Drawing.Color background = System.Drawing.Color.Black;
    public ColorStyle2()
    {
    }

    public System.Drawing.Color GetBackground()
    {
        return this.background;
    }

    public void SetBackground(System.Drawing.Color background)
    {
        this.background = background;
    }

    internal IReaderSource GetTarget()
    {
        return this.target;
    }

    internal void SetTarget(IReaderSource target)
    {
        this.target = target;
    }
}
internal static class GraphicsStateScopes
{
    /// <summary>
    /// Looks up a factory delegate of this exact signature in TypeRegistry7, with short as the type
    /// argument, and returns whatever IDisposable that factory builds from the three arguments.
    /// </summary>
    public static System.IDisposable CreateScope(bool enabled, int level, DocumentSession2 session)
    {
        System.Func<bool, int, DocumentSession2, System.IDisposable> factory = TypeRegistry7<System.Func<bool, int, DocumentSession2, System.IDisposable>>.Get<short>();
        return factory.Invoke(enabled, level, session);
    }
}

/// <summary>
/// Fields are declared in the order Second, First, Third, but the constructor assigns them by name,
/// so field order does not affect the values held.
/// </summary>
internal struct ShortTriple
{
    public readonly short Second;
    public readonly short First;
    public readonly short Third;

    public static ShortTriple FromArray(short[] values, int index)
    {
        // Elements are stored three per entry, so index 2 gives offset 6 and reads values[6],
        // values[7] and values[8]. An index whose offset + 2 is past the array end throws
        // IndexOutOfRangeException.
        int offset = index * 3;
        return new ShortTriple(values[offset], values[offset + 1], values[offset + 2]);
    }

    public ShortTriple(short first, short second, short third)
    {
        this.First = first;
        this.Second = second;
        this.Third = third;
    }
}

internal sealed partial class ExtGStateOperator : OperatorBase
{
    private string name;

    /// <summary>
    /// Runs the parameterless constructor first, then stores the resource name.
    /// </summary>
    public ExtGStateOperator(string name)
        : this()
    {
        this.SetName(name);
    }

    public string GetName7()
    {
        return this.name;
    }

    private void SetName(string name)
    {
        this.name = name;
    }

    /// <summary>
    /// Each entry of the named resource is applied only when present, so missing entries leave the
    /// current graphics state as it was. Soft-mask handling comes last, and either applies a mask
    /// or clears the current one.
    /// </summary>
    protected override void ExecuteCore(PageRenderer2 renderer)
    {
        // The resource is found by this operator's name among the ExtGStates of the renderer's
        // current content, then wrapped in an IPropertyBag.
        IPropertyBag state = PdfObjectFactory.CreatePattern(renderer.GetContent().GetExtGStates().GetChild(this.GetName7()).GetDictionary());
        IDocumentNode5 graphicsState = renderer.GetCanvas().GetGraphicsState();

        IMutableNodeList dashArray = state.GetPrimaryColor();
        if (dashArray != null)
        {
            // Allocates the dash array to the entry's length before filling it element by element.
            // For example, a two-number entry [3 2] produces float[2] { 3, 2 }.
            graphicsState.SetDashArray(new float[dashArray.GetCount()]);
            for (int i = 0; i < dashArray.GetCount(); i++)
            {
                graphicsState.GetDashArray()[i] = dashArray[i].GetSm().FloatValue();
            }
        }

        INumericValue lineWidth = state.GetPrimaryBrush();
        if (lineWidth != null)
        {
            graphicsState.SetLineWidth(lineWidth.DoubleValue());
        }

        if (state.GetActiveColor() != null)
        {
            IMutableNodeList font = state.GetActiveColor();
            // Element 0 is resolved to a font host and element 1 holds the size. The font is
            // changed only when resolution succeeds, but the size is set either way.
            IFontHost fontHost = PdfObjectFactory.ResolveFontDescriptor(font[0].GetWav());
            INumericValue fontSize = font[1].GetSm();
            if (fontHost != null)
            {
                renderer.GetCanvas().GetTextState().SetFont(fontHost.GetMetrics());
            }

            renderer.GetCanvas().GetTextState().SetFontSize(fontSize.DoubleValue());
        }

        INumericValue lineCap = state.GetSecondaryStyle();
        if (lineCap != null)
        {
            // The integer is cast straight to the enum with no range check, so 1 becomes the
            // member whose value is 1.
            graphicsState.SetLineCap((LineCapKind2)lineCap.IntValue());
        }

        INumericValue lineJoin = state.GetTertiaryStyle();
        if (lineJoin != null)
        {
            graphicsState.SetLineJoin((BrushInfo)lineJoin.IntValue());
        }

        INumericValue miterLimit = state.GetMiterLimit();
        if (miterLimit != null)
        {
            graphicsState.SetAlpha(miterLimit.FloatValue());
        }

        INumericValue flatness = state.GetInheritedStyle();
        if (flatness != null)
        {
            graphicsState.SetFlatness(flatness.FloatValue());
        }

        INamedValue intent = state.GetPrimaryDefinition();
        if (intent != null)
        {
            // Starting from AbsoluteColorimetric means any unrecognised intent name falls back to
            // it. The first branch only confirms that default.
            RenderingIntent2 renderingIntent = RenderingIntent2.AbsoluteColorimetric;
            string intentName = intent.GetValue();
            if (intentName == StringDecoder2.GetString(1580222391))
            {
                renderingIntent = RenderingIntent2.AbsoluteColorimetric;
            }
            else if (intentName == StringDecoder2.GetString(1580222255))
            {
                renderingIntent = RenderingIntent2.Perceptual;
            }
            else if (intentName == StringDecoder2.GetString(1580222403))
            {
                renderingIntent = RenderingIntent2.RelativeColorimetric;
            }
            else if (intentName == StringDecoder2.GetString(1580222339))
            {
                renderingIntent = RenderingIntent2.Saturation;
            }

            graphicsState.SetParent(renderingIntent);
        }

        IStreamObject blend = state.GetTertiaryNode();
        if (blend != null)
        {
            // Starts as the same decoded name that maps to Normal below, so a blend object with
            // neither form resolves to Normal.
            string blendName = StringDecoder2.GetString(1580714667);
            // The single-name form takes precedence; for the array form only element 0 is read.
            if (blend.HasYuv())
            {
                blendName = blend.GetYuv().GetValue();
            }
            else if (blend.HasSdl())
            {
                blendName = blend.GetSdl()[0].GetYuv().GetValue();
            }

            BlendMode2 blendMode;
            if (blendName == StringDecoder2.GetString(1580714667))
            {
                blendMode = BlendMode2.Normal;
            }
            else if (blendName == StringDecoder2.GetString(1581203484))
            {
                blendMode = BlendMode2.Multiply;
            }
            else if (blendName == StringDecoder2.GetString(1581219232))
            {
                blendMode = BlendMode2.Screen;
            }
            else if (blendName == StringDecoder2.GetString(1581179738))
            {
                blendMode = BlendMode2.Overlay;
            }
            else if (blendName == StringDecoder2.GetString(1581179719))
            {
                blendMode = BlendMode2.Darken;
            }
            else if (blendName == StringDecoder2.GetString(1581179752))
            {
                blendMode = BlendMode2.Lighten;
            }
            else if (blendName == StringDecoder2.GetString(1581179774))
            {
                blendMode = BlendMode2.ColorDodge;
            }
            else if (blendName == StringDecoder2.GetString(1581179672))
            {
                blendMode = BlendMode2.ColorBurn;
            }
            else if (blendName == StringDecoder2.GetString(1581179688))
            {
                blendMode = BlendMode2.HardLight;
            }
            else if (blendName == StringDecoder2.GetString(1581179704))
            {
                blendMode = BlendMode2.SoftLight;
            }
            else if (blendName == StringDecoder2.GetString(1581179657))
            {
                blendMode = BlendMode2.Difference;
            }
            else if (blendName == StringDecoder2.GetString(1581179848))
            {
                blendMode = BlendMode2.Exclusion;
            }
            else if (blendName == StringDecoder2.GetString(1581179864))
            {
                blendMode = BlendMode2.Hue;
            }
            else if (blendName == StringDecoder2.GetString(1580222339))
            {
                blendMode = BlendMode2.Saturation;
            }
            else if (blendName == StringDecoder2.GetString(1580723133))
            {
                blendMode = BlendMode2.Color;
            }
            else if (blendName == StringDecoder2.GetString(1581165207))
            {
                blendMode = BlendMode2.Luminosity;
            }
            else
            {
                // Any name not matched above falls back to Normal.
                blendMode = BlendMode2.Normal;
            }

            graphicsState.SetStyle(blendMode);
        }

        INumericValue strokeAlpha = state.GetStrokeAlpha();
        if (strokeAlpha != null)
        {
            // The stroke alpha is passed as a float to SetPadding, and the fill alpha below to
            // SetSpacing.
            graphicsState.SetPadding(strokeAlpha.FloatValue());
        }

        INumericValue fillAlpha = state.GetFillAlpha();
        if (fillAlpha != null)
        {
            graphicsState.SetSpacing(fillAlpha.FloatValue());
        }

        IStreamObject softMask = state.GetQuaternaryNode();
        // When HasWav is true, the entry is replaced by GetWav().Value() before the checks that
        // follow.
        if (softMask != null && softMask.HasWav())
        {
            softMask = softMask.GetWav().Value();
        }

        // The mask is applied only when the object has no name form (HasYuv false) and HasOsu is
        // true. The early return keeps ClearSoftMask from undoing the mask just set.
        if (softMask != null && !softMask.HasYuv() && softMask.HasOsu())
        {
            this.ApplySoftMask(renderer, softMask);
            return;
        }

        // Reached when the entry is absent or not usable as a mask, so any soft mask from earlier
        // is removed.
        renderer.GetCanvas().ClearSoftMask();
    }

    /// <summary>
    /// Builds the mask from the group stream named in the mask dictionary and draws that group into
    /// it. Drawing is transformed by the group matrix and clipped to its bounding box. Nothing is
    /// drawn unless both the group container and the mask object are created.
    /// </summary>
    private void ApplySoftMask(PageRenderer2 renderer, IStreamObject softMask)
    {
        ISheetContainer group = null;
        INamedValueMap dictionary = softMask.GetDictionary();
        IMutableNodeList matrix;
        PdfStream stream;
        IKeyedCollection shading;
        IPaintEventArgs mask = null;
        IImageProcessor processor = null;
        IStreamObject groupObject;
        float x, y, width, height;
        int objectNumber = 0;
        if (dictionary.ContainsKey(StringDecoder2.GetString(1580565818)))
        {
            groupObject = dictionary.GetChild(StringDecoder2.GetString(1580565818));
            stream = null;
            if (groupObject.HasWav())
            {
                // The group entry is reached either through GetWav().Value() or directly; both
                // paths end in GetAbma, which may return null.
                stream = groupObject.GetWav().Value().GetAbma();
            }
            else
            {
                stream = groupObject.GetAbma();
            }

            if (stream != null)
            {
                // The object number is read before the container is built; SetObjectNumber applies
                // it to the canvas while the group renders.
                objectNumber = stream.GetReference().GetObjectNumber();
                // The 'as' cast gives null when the created field is not an ISheetContainer. In
                // that case group stays null and nothing is drawn.
                group = PdfObjectFactory.CreateFieldByType(stream, renderer.GetContent()) as ISheetContainer;
                if (group != null)
                {
                    shading = PdfObjectFactory.CreateShading(group.GetOwner());
                    processor = shading.GetMetadata();
                    if (shading != null)
                    {
                        // Mask creation receives the canvas's current depth, wrapped as a nullable
                        // int.
                        mask = ObjectFactory6.CreateCellWithOptions(renderer.GetCanvas(), shading.IsReadOnly(), shading.IsEmpty(), shading.GetMetadata(), dictionary, new int?(renderer.GetCanvas().GetDepth()));
                    }
                }
            }
        }

        if (group != null && mask != null)
        {
            IByteCursor backdrop = null;
            // A backdrop colour is resolved only when the dictionary has the backdrop key and the
            // subtype key, and the subtype equals the name the blend table maps to Luminosity.
            // Otherwise backdrop stays null for BeginSoftMask.
            if (dictionary.ContainsKey(StringDecoder2.GetString(1581218781))
                && dictionary.ContainsKey(StringDecoder2.GetString(1580566002))
                && dictionary[StringDecoder2.GetString(1580566002)].GetYuv().GetKey() == StringDecoder2.GetString(1581165207))
            {
                IDataSource2 backdropColor = PdfObjectFactory.CreateColorFromComponents(dictionary.GetChild(StringDecoder2.GetString(1581218781)).GetSdl(), processor);
                backdrop = new ColorResolver2().ResolveColor(backdropColor, processor, renderer);
            }

            // The nested try/finally blocks run RestoreState and ResetObjectNumber before
            // EndSoftMask on every exit, including the early return and exceptions.
            renderer.GetCanvas().BeginSoftMask(mask, backdrop);
            try
            {
                renderer.GetCanvas().SaveState();
                try
                {
                    renderer.GetCanvas().SetObjectNumber(objectNumber);
                    matrix = group.GetMatrix();
                    // The group matrix must hold at least six numbers; they are applied in order
                    // as one Transform call.
                    renderer.GetCanvas().Transform(matrix[0].GetSm().FloatValue(), matrix[1].GetSm().FloatValue(), matrix[2].GetSm().FloatValue(), matrix[3].GetSm().FloatValue(), matrix[4].GetSm().FloatValue(), matrix[5].GetSm().FloatValue());
                    // The bounding box is read as [x, y, right, top]. For example, [10, 20, 110,
                    // 70] gives width 100 and height 50.
                    x = group.GetBBox()[0].GetSm().FloatValue();
                    y = group.GetBBox()[1].GetSm().FloatValue();
                    float right = group.GetBBox()[2].GetSm().FloatValue();
                    float top = group.GetBBox()[3].GetSm().FloatValue();
                    width = right - x;
                    height = top - y;
                    // When IsNotWindows is true, a box whose absolute area exceeds 32000 is
                    // skipped. For example, 200 by 200 gives 40000 and returns without drawing,
                    // while the finally blocks still restore state and end the mask.
                    if (CommonHelpers.IsNotWindows())
                    {
                        if (Math.Abs(height * width) > 32000f)
                        {
                            return;
                        }

                        renderer.GetCanvas().AddRectangle(x, y, width, height);
                    }
                    else
                    {
                        renderer.GetCanvas().AddRectangle(x, y, width, height);
                    }

                    // Clipping then ending the path uses up the rectangle, so it never gets
                    // painted itself.
                    renderer.GetCanvas().Clip();
                    renderer.GetCanvas().EndPath();
                    DefaultRenderSettings settings = new DefaultRenderSettings();
                    // The group's content is pushed before the nested render and popped after it,
                    // so the group draws against its own content.
                    renderer.PushContent(group.GetBorder());
                    ((IPageRenderer3)settings).SetNested(true);
                    ((IPageRenderer3)settings).Render(renderer.GetPage(), (IStreamObject)group, group.GetBorder(), renderer);
                    // Removes any effect left on the graphics state by the nested render before
                    // the content is popped.
                    if (renderer.GetCanvas().GetGraphicsState().GetEffect() != null)
                    {
                        renderer.GetCanvas().GetGraphicsState().SetEffect(null);
                    }

                    renderer.PopContent();
                    return;
                }
                finally
                {
                    renderer.GetCanvas().RestoreState();
                    renderer.GetCanvas().ResetObjectNumber();
                }
            }
            finally
            {
                renderer.GetCanvas().EndSoftMask(mask);
            }
        }
    }

    /// <summary>
    /// Wraps this operator, with the given index, in a GS operator object.
    /// </summary>
    public override DraneZo.Operator GetOperator(int index)
    {
        return new DraneZo.Operators.GS(index, this);
    }

    public override void SetOperators(IList<PdfValue> operands)
    {
        // Exactly one operand is taken as the resource name. Any other count leaves the name
        // unchanged and sets enabled to false.
        if (operands.Count == 1)
        {
            this.SetName(operands[0].GetString());
            return;
        }

        this.enabled = false;
    }

    protected override void WriteOperands(IByteWriter writer)
    {
        // Only the resource name is written as an operand.
        this.WriteName(writer, this.GetName7());
    }

    public override void AppendTo(StringBuilder builder)
    {
        // Appends the resource name, a space, then whatever GetName returns.
        builder.Append(this.GetName7()).Append(' ');
        builder.Append(this.GetName());
    }
}
