/*
 * Gathers several internal components that share no state with each other. A tag writer brackets
 * container output with open and close steps and writes each item between two copies of one
 * string. A regex wrapper exposes its fields and two methods through overrides keyed by an integer
 * hash. Two CSS rules fall back to context-computed values, and a singleton factory builds drawing
 * elements and guards a font cache with a lock. The raster encoder must be given its settings
 * first, then queues row buffers through HandleEvent, and GetBytes flushes that queue before
 * returning the image bytes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

internal sealed partial class TagWriter : BaseVisitor
{
    /// <summary>
    /// If any of these three flags is set, Begin skips the base opening, and Finish clears at most
    /// one of them per call.
    /// </summary>
    private bool _isAttrParagraphOpen;
    private bool _isAttribParagraphObjOpen;
    private bool _isAttribParagraphPropsOpen;
    /// <summary>
    /// Each tuple pairs a parent key, the first item, with a child key, the second item.
    /// </summary>
    private static readonly List<Tuple<AttributeKey3, AttributeKey3>> _validParentChildren = new List<Tuple<AttributeKey3, AttributeKey3>>
    {
        { new Tuple<AttributeKey3, AttributeKey3>(AttributeKey3.coar, AttributeNames.nmp.disp) },
        { new Tuple<AttributeKey3, AttributeKey3>(AttributeNames.StandardKeys.dira, AttributeNames.nmp.disp) },
        { new Tuple<AttributeKey3, AttributeKey3>(AttributeKey3.coar, AttributeNames.nmp.dive) },
        { new Tuple<AttributeKey3, AttributeKey3>(AttributeKey3.coar, AttributeNames.nmp.diug) }
    };

    public override void Begin(TextNode6 pdfXmlDocument, SourceInfo docWriterContext)
    {
        // base.Begin runs only when all three flags are clear; otherwise the call does nothing.
        if (_isAttrParagraphOpen || _isAttribParagraphObjOpen || _isAttribParagraphPropsOpen)
        {
            return;
        }
        else
        {
            base.Begin(pdfXmlDocument, docWriterContext);
        }
    }

    public override void VisitContainer(Element6 pdfXmlNode, SourceInfo docWriterContext)
    {
        // When dwtn returns true, nothing is written for the node. Otherwise the node is opened,
        // its accepted children are dispatched, and it is closed, in that order.
        if (!dwtn(pdfXmlNode, docWriterContext))
        {
            CYd24P6KQs1kPbQmoEPDK(pdfXmlNode, docWriterContext);

            if (pdfXmlNode.fgqz())
            {
                pzm nodeList = pdfXmlNode.fgss();
                // The child count is read once before the loop, so children are visited by index
                // from 0 to count minus 1.
                for (int count = nodeList.edpb(), i = 0; i < count; i++)
                {
                    awt child = nodeList.edpd(i);
                    // Each child goes through the context's fjgo() object twice: the first call
                    // decides whether the child is written at all, and the second writes it.
                    if (docWriterContext.fjgo().SIAE7NtUvOMp(pdfXmlNode, child, docWriterContext))
                    {
                        docWriterContext.fjgo().cgNJF2u3p6yq(pdfXmlNode, child, docWriterContext);
                    }
                }
            }

            Fc0HNcQJRvrm9gfhWRv(pdfXmlNode, docWriterContext);
        }
    }

    public override void Finish(Element6 pdfXmlDocument, SourceInfo docWriterContext)
    {
        // The object flag is tested before the props flag. Closing either one writes a single
        // string and returns without running base.Finish or touching the other flags.
        if (_isAttribParagraphObjOpen)
        {
            Write(StringTable5.Lookup(-845070304));
            _isAttribParagraphObjOpen = false;
            return;
        }

        if (_isAttribParagraphPropsOpen)
        {
            Write(StringTable5.Lookup(-845070288));
            _isAttribParagraphPropsOpen = false;
            return;
        }

        // Only this path, with neither of the other two flags set, clears the paragraph flag and
        // lets the base class finish.
        _isAttrParagraphOpen = false;
        base.Finish(pdfXmlDocument, docWriterContext);
    }

    public override void WriteItem(Element6 parentPdfXmlNode, awt childPdfXmlNode, SourceInfo docWriterContext)
    {
        // The converted value is written between two copies of the same looked-up string.
        Write(StringTable5.Lookup(-844745277));
        Write(docWriterContext.fjgo().cpbiuiFDctUJr1lwmPMJuJWMFQDml(dwto(parentPdfXmlNode, childPdfXmlNode, docWriterContext), docWriterContext));
        Write(StringTable5.Lookup(-844745277));
    }
}
/// <summary>
/// Wraps a Regex built from a pattern and an options string. It keeps the last match and input so
/// they can be read back by hash through GetField.
/// </summary>
internal sealed class RegexMatcher : MemberAccessor
{
    public Regex pattern;
    public Match currentMatch;
    /// <summary>
    /// When set, Substitute replaces every match instead of only the first.
    /// </summary>
    public bool globalMatch;
    public string lastInput;

    public RegexMatcher(string pattern, string options)
    {
        ParseFlags(this, pattern, options);
    }

    /// <summary>
    /// Options are read one character at a time. 'c' adds Compiled, 'g' sets globalMatch, 'i' adds
    /// IgnoreCase and 'm' adds Multiline; 'h' and every other character are ignored. For example,
    /// "gi" gives CultureInvariant with IgnoreCase and turns global mode on.
    /// </summary>
    private static void ParseFlags(RegexMatcher _this, string p, string f)
    {
        // CultureInvariant is always set, whatever the options string holds, so an empty string
        // gives just this option.
        RegexOptions options = RegexOptions.CultureInvariant;
        int length = f.Length;
        int index = 0;
        int ch;
        while (index < length)
        {
            int position = index++;
            ch = f[position];
            switch (ch)
            {
                case 99:
                    options |= RegexOptions.Compiled;
                    break;
                case 103:
                    _this.globalMatch = true;
                    break;
                case 105:
                    options |= RegexOptions.IgnoreCase;
                    break;
                case 109:
                    options |= RegexOptions.Multiline;
                    break;
                case 104:
                    break;
            }
        }
        _this.pattern = new Regex(p, options);
    }

    /// <summary>
    /// The match and the input are stored even when matching fails, so GetField always returns the
    /// latest attempt.
    /// </summary>
    public bool IsMatch(string str)
    {
        currentMatch = pattern.Match(str);
        lastInput = str;
        return currentMatch.Success;
    }

    /// <summary>
    /// Neither reads nor updates currentMatch. ths follows Regex replacement syntax. With pattern
    /// "a", input "aaa" and replacement "b", global mode gives "bbb" and non-global mode gives
    /// "baa".
    /// </summary>
    public string Substitute(string str, string ths)
    {
        if (globalMatch)
        {
            return pattern.Replace(str, ths);
        }
        else
        {
            return pattern.Replace(str, ths, 1);
        }
    }

    /// <summary>
    /// The field is chosen by the hash, not by prop, and these same hashes are read back in
    /// GetField. An unknown hash goes to the base class. The raw val is returned, not the converted
    /// value.
    /// </summary>
    public override object __nccbf0bf152ed9c36c4ffae95(string prop, int hash, object val, bool throwException)
    {
        switch (hash)
        {
            case 1821933:
                {
                    this.globalMatch = ValueConverter2.cqac(val);
                    return val;
                }

            case 109:
                {
                    currentMatch = (Match)val;
                    return val;
                }

            case 4949376:
                {
                    lastInput = ValueConverter2.cpzx(val);
                    return val;
                }

            case 1723805383:
                {
                    pattern = (Regex)val;
                    return val;
                }
        }

        return base.__nccbf0bf152ed9c36c4ffae95(prop, hash, val, throwException);
    }

    /// <summary>
    /// Returns field values for the hashes the setter handles. For the two hashes that InvokeMethod
    /// dispatches, it returns a PropertyAccessor bound to this object instead of a value.
    /// </summary>
    public override object GetField(string prop, int hash, bool getOwn, bool forWrite, bool handleAccess)
    {
        switch (hash)
        {
            case 109:
                {
                    return currentMatch;
                }

            case 4949376:
                {
                    return lastInput;
                }

            case 1821933:
                {
                    return this.globalMatch;
                }

            case 52644165:
                {
                    return new PropertyAccessor(this, StringTable5.Lookup(-844293018), 52644165);
                }

            case 724060212:
                {
                    return new PropertyAccessor(this, StringTable5.Lookup(-845011288), 724060212);
                }

            case 1723805383:
                {
                    return pattern;
                }
        }

        return base.GetField(prop, hash, getOwn, forWrite, handleAccess);
    }

    /// <summary>
    /// Arguments are converted with ValueConverter2 before the call. The first hash reads one
    /// argument and the second reads two.
    /// </summary>
    public override object InvokeMethod(string prop, int hash, object[] a)
    {
        switch (hash)
        {
            case 52644165:
                {
                    return IsMatch(ValueConverter2.cpzx(a[0]));
                }

            case 724060212:
                {
                    return Substitute(ValueConverter2.cpzx(a[0]), ValueConverter2.cpzx(a[1]));
                }
        }

        return base.InvokeMethod(prop, hash, a);
    }

    /// <summary>
    /// These four names are added before the base class adds its own, so they come first in arr.
    /// </summary>
    public override void ListProperties(ElementList3<string> arr)
    {
        arr.Add(StringTable5.Lookup(-843928916));
        arr.Add(StringTable5.Lookup(-843928839));
        arr.Add(StringTable5.Lookup(-844752823));
        arr.Add(StringTable5.Lookup(-843599676));
        base.ListProperties(arr);
    }
}
internal sealed class LineBreakRule2 : RunBase
{
    public override string GetTypeName()
    {
        return StringTable5.Lookup(-844955204);
    }

    public override ValueKind3 GetKind()
    {
        return (ValueKind3)345;
    }

    public override bool IsCollection()
    {
        return false;
    }

    public override CssValue GetDefaultValue()
    {
        return Registry6.Defaults.enzw;
    }

    public override CssValue ResolveValue(Element6 elementRenderInfo, ParseContext xflContext, DataType2 defaultVBox, CssStyleDeclaration parentElementPropSetter, CssValue parentElementPropertyValue, int ipdIdx)
    {
        CssValue propVal = parentElementPropertyValue;
        // A missing parent value, or either of the two registry defaults, makes the value be
        // computed from the context for kind 76 instead of going through the base rule.
        if (propVal == null || (CssValue)Registry6.Defaults.eobd == parentElementPropertyValue || (CssValue)Registry6.Defaults.enal == parentElementPropertyValue)
        {
            return xflContext.eafy(elementRenderInfo, defaultVBox, xflContext.eaft((ValueKind3)76));
        }

        return base.ResolveValue(elementRenderInfo, xflContext, defaultVBox, parentElementPropSetter, parentElementPropertyValue, ipdIdx);
    }
}
internal sealed class ColorValueRule : ColorValueBase
{
    public override string GetTypeName()
    {
        return StringTable5.Lookup(-844736598);
    }

    public override ValueKind3 GetKind()
    {
        return (ValueKind3)224;
    }

    public override bool IsFlagged()
    {
        return false;
    }

    public override CssValue GetDefaultValue()
    {
        return Registry6.Defaults.emxn;
    }

    /// <summary>
    /// Only percentage and length results are checked for sign, and any other value passes through.
    /// For example, a length of -2 throws with its CSS text, while 0 is accepted.
    /// </summary>
    public override CssValue ValidateResult(Token4 handler, ParseContext xflContext)
    {
        CssValue propVal = base.ValidateResult(handler, xflContext);
        ComputedValue numberValue = propVal as ComputedValue;
        if (numberValue != null)
        {
            if (numberValue is PercentageValue2 || numberValue is LengthValue3)
            {
                if (numberValue.GetFloatValue(numberValue.PrimitiveType) < 0f)
                {
                    throw ParseErrors.fapf(numberValue.CSSText);
                }
            }
        }

        return propVal;
    }

    public override CssValue FormatValue(Element6 elementRenderInfo, ParseContext xflContext, DataType2 defaultVBox, CssStyleDeclaration parentElementPropSetter, CssValue parentElementPropertyValue, int ipdIdx)
    {
        ElementRecord entry = parentElementPropSetter.GetEntry(ipdIdx);
        // When the declaration has no entry at ipdIdx, or the entry's bbdk() is false, the value
        // is computed from the context for kind 230.
        if (entry == null || !entry.bbdk())
        {
            return xflContext.eafy(elementRenderInfo, defaultVBox, xflContext.eaft((ValueKind3)230));
        }

        return base.FormatValue(elementRenderInfo, xflContext, defaultVBox, parentElementPropSetter, parentElementPropertyValue, ipdIdx);
    }
}
internal sealed class ChecksumAdapter : SymbolResolver
{
    /// <summary>
    /// Only state 31 consumes the byte: it is fed through hakh and then halh, and the state moves
    /// to 30. Any other state is returned unchanged and the byte is not fed.
    /// </summary>
    protected override NodeKind4 ProcessByte(NodeKind4 sv, byte chr)
    {
        if (sv != (NodeKind4)31)
        {
            return sv;
        }

        hakh(chr);
        halh();

        return (NodeKind4)30;
    }

    protected override NodeKind4 GetCode()
    {
        return (NodeKind4)16;
    }

    /// <summary>
    /// Feeds the byte with the same two calls as ProcessByte, but without any state check.
    /// </summary>
    protected override void WriteByte(byte chr)
    {
        hakh(chr);
        halh();
    }
}
internal abstract class PermissionChecker : IVisualizer
{
    public virtual void Apply(ElementBase5 graphicsState)
    {
        wly.fszg().fszh().evhl();
    }

    /// <summary>
    /// Returns true as soon as the shared check does, without reading graphicsState. Otherwise the
    /// result is the state's IsRegistered flag.
    /// </summary>
    protected bool IsDisabled(ElementBase5 graphicsState)
    {
        if (wly.fszg().fszh().evhl())
        {
            return true;
        }

        return graphicsState.IsRegistered;
    }
}
/// <summary>
/// A single shared instance, reached through GetInstance, builds drawing elements and caches loaded
/// font data by file name.
/// </summary>
internal sealed class GeometryFactory
{
    /// <summary>
    /// This instance lock guards the static font cache. The constructor is private and this class
    /// creates only InstanceField, so one lock covers every caller.
    /// </summary>
    private readonly object syncRoot = new object();

    private GeometryFactory()
    {
    }

    private static readonly GeometryFactory InstanceField = new GeometryFactory();
    /// <summary>
    /// Maps a font file name to its loaded data; nothing in this class removes entries.
    /// </summary>
    private static Dictionary<string, FontData2> fontFamilyDescToFamilyMap = new Dictionary<string, FontData2>();
    public static GeometryFactory GetInstance()
    {
        return InstanceField;
    }

    /// <summary>
    /// Each component is checked against the range 0 to 255 under its own argument name before the
    /// color is built.
    /// </summary>
    public ColorValue6 CreateColor(int red, int green, int blue)
    {
        Guard3.cyeo(red, 0L, 255L, true, true, StringTable5.Lookup(-844728285));
        Guard3.cyeo(green, 0L, 255L, true, true, StringTable5.Lookup(-844698220));
        Guard3.cyeo(blue, 0L, 255L, true, true, StringTable5.Lookup(-844728216));
        return new ColorValue6(red, green, blue);
    }

    public QuadShape CreateQuad(SlotHolder slots, ColorValue6 color)
    {
        Guard3.cyem(slots, StringTable5.Lookup(-843615311));
        PointF[] e;
        // Corners come from the four slots in order, with each slot's ggjk as x and ggjl as y.
        PointF a = CreatePoint(slots.GetFirstSlot().ggjk, slots.GetFirstSlot().ggjl);
        PointF b = CreatePoint(slots.GetSecondSlot().ggjk, slots.GetSecondSlot().ggjl);
        PointF c = CreatePoint(slots.GetThirdSlot().ggjk, slots.GetThirdSlot().ggjl);
        PointF d = CreatePoint(slots.GetFourthSlot().ggjk, slots.GetFourthSlot().ggjl);
        e = new PointF[4];
        e[0] = a;
        e[1] = b;
        e[2] = c;
        e[3] = d;
        PointF[] points = e;
        return new QuadShape(points, color);
    }

    public AttributeElement CreateText(PointF location, string str)
    {
        Guard3.cyem(location, StringTable5.Lookup(-844926684));
        Guard3.cyem(str, StringTable5.Lookup(-844749392));
        return new AttributeElement(location, str);
    }

    public ImageElement5 CreateImage(PointF location, SizeF size, byte[] data)
    {
        Guard3.cyem(location, StringTable5.Lookup(-844926684));
        Guard3.cyem(size, StringTable5.Lookup(-844729154));
        Guard3.cyem(data, StringTable5.Lookup(-843613116));
        return new ImageElement5(location, size, data);
    }

    public PointF CreatePoint(float x, float y)
    {
        return new PointF(x, y);
    }

    public SizeF CreateSize(float width, float height)
    {
        return new SizeF(width, height);
    }

    public StyledFont CreateFont(string fontDesc, float size, FontStyle style)
    {
        // The size is cut to an int for the three lookups, so 10.7 and 10.2 resolve alike, while
        // the full float size goes into the returned font.
        string fontName = CharacterClassifier.bkan(fontDesc, (int)size, style);
        ElementBase5 fontElement = CharacterClassifier.bkam(fontName, (int)size, style);
        string fileName = CharacterClassifier.bkao(fontName, style, size);
        // With no file name, the default factory builds the font from the element's title and the
        // cache is not touched.
        if (fileName == null)
        {
            return FontFactory.GetDefault().CreateFont(fontElement.GetTitle(), size, style);
        }

        FontData2 theFont = null;

        bool lockTaken = false;
        try
        {
            Monitor.Enter(syncRoot, ref lockTaken);

            // Looked up only under the lock, so the cache is never read while another thread adds
            // to it, and two threads missing at once load a given file only once.
            if (fontFamilyDescToFamilyMap.TryGetValue(fileName, out theFont))
            {
                return new StyledFont(size, style, theFont);
            }

            // The file is loaded while the lock is held, so a slow load blocks every other
            // CreateFont call that reaches the lock.
            theFont = CharacterClassifier.bkap(fileName);
            fontFamilyDescToFamilyMap[fileName] = theFont;
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(syncRoot);
            }
        }

        return new StyledFont(size, style, theFont);
    }

    public BitmapElement CreatePath(PointF[] points, ColorValue6 color)
    {
        Guard3.cyem(points, StringTable5.Lookup(-844921440));
        return new BitmapElement(points, color);
    }

    public Element4 CreateRun(StyledFont font, ColorValue6 fillColor, ColorValue6 strokeColor, PointF location, string text, SizeF size)
    {
        return new TextElement(font, fillColor, strokeColor, location, text, size, -1f);
    }

    public ResizableBox CreateGroup(float width, float height, Element4[] parts)
    {
        Guard3.cyem(parts, StringTable5.Lookup(-843617438));
        ResizableBox result = new ResizableBox(width, height);
        AddChildren(parts, result);
        return result;
    }

    public Container3 CreateSequence(Element4[] parts)
    {
        Guard3.cyem(parts, StringTable5.Lookup(-844751411));
        AncestorNode result = new AncestorNode(new Element4[0]);
        AddChildren(parts, result);
        return result;
    }

    /// <summary>
    /// The enclosing node's transform is copied in through ceyp() only when it is not null, and
    /// children are added afterward.
    /// </summary>
    public Container3 CreateContainer(GroupNode4 enclosing, Element4[] children)
    {
        Guard3.cyem(children, StringTable5.Lookup(-843617438));
        GroupElement2 result = new GroupElement2();
        if (enclosing.__n62113db0f464700548065f01() != (TransformMatrix2)null)
        {
            result.__nc363e933b88a7a69dd0ba03f(enclosing.__n62113db0f464700548065f01().ceyp());
        }
        AddChildren(children, result);
        return result;
    }

    public Container3 CreateStack(Element4[] parts)
    {
        Guard3.cyem(parts, StringTable5.Lookup(-843617438));
        PathElement result = new PathElement();
        AddChildren(parts, result);
        return result;
    }

    public Container3 CreateSwitch(bool flag, Element4[] parts)
    {
        Guard3.cyem(parts, StringTable5.Lookup(-843617438));
        PathBuilder7 result = new PathBuilder7();
        // The flag is set before the children are added.
        result.ggqa(flag);
        AddChildren(parts, result);
        return result;
    }

    /// <summary>
    /// Children are added in array order. parts is checked here with cyeq, after each caller has
    /// already checked it with cyem.
    /// </summary>
    private static void AddChildren(Element4[] parts, Container3 container)
    {
        Guard3.cyeq(parts, StringTable5.Lookup(-843617438));
        foreach (Element4 part in parts)
        {
            container.__n0e5adb02bc38ca699b6bf8d1(part);
        }
    }

    public PenSettings CreateScaled(BrushBase3 brush, float width)
    {
        return new PenSettings(brush, width);
    }

    public ContextBinding CreateClip(ColorValue6 color)
    {
        return new ContextBinding(color);
    }
}
/// <summary>
/// Collects row buffers as ByteBufferState events and turns them into image bytes in GetBytes. In
/// JPEG mode one raw buffer in burr holds the image and bufferedRows counts its rows. Other
/// encodings encode each queued event when flushed.
/// </summary>
internal sealed class BitmapEncoder2 : RasterEncoder, IEventSink2
{
    private ITextStateSettings settings;
    private int bufferedRows;
    private bool flagged;
    /// <summary>
    /// Holds the sum of GetOffset() over the queued events and is reset together with the queue.
    /// </summary>
    private int lineCount;
    private List<ByteBufferState> events;

    public BitmapEncoder2(IGraphicsState2 state) : base(state)
    {
        bufferedRows = 0;
        flagged = false;
    }

    public void __n5ea60fb2dcea260cafc28b13(ITextStateSettings value)
    {
        // settings is assigned before SetHeight, because SetHeight skips its rounding while
        // settings is null.
        this.settings = value;
        burk = 0;
        SetHeight(burd);
        // burg and burh are multiplied by the blend mode's two factors and the owner's bkqu(), so
        // each call scales them again.
        burg = burg * value.GetBlendMode().dwmo() * ((PageViewport)Owner).bkqu();
        burh = burh * value.GetBlendMode().dwmq() * ((PageViewport)Owner).bkqu();
        // In ColorMode 1, a fill color that is an ItemSlice gets its offset from the rendering
        // intent.
        if (value.GetDashArray() == (ColorMode)1)
        {
            if (value.GetFillColor() != null && value.GetFillColor() is ItemSlice)
            {
                ((ItemSlice)value.GetFillColor()).SetOffset(lqa.cujf(value.GetRenderingIntent()));
            }
        }

        __n5ea60fb2dcea260cafc28b13(3);
        buro = LayoutMath.ComputeRotatedPoint((PageViewport)Owner, value, value.GetBlendMode().dwmk().X, value.GetBlendMode().dwmk().Y);
        buro.Y = -buro.Y;
        // Any events queued under earlier settings are dropped.
        ResetEvents();
    }

    public void WriteChunk(byte[] buffer, bool resetBuffer)
    {
        // Every encoding other than JPEG ignores this call.
        if (burl != RasterEncoding.JPEG)
        {
            return;
        }

        if (burt != (ColorMap2)1)
        {
            burt = (ColorMap2)1;
        }

        burs = null;

        if (resetBuffer)
        {
            // On a reset, a buffer of exactly bure times burf bytes is kept as the whole image,
            // with all burf rows counted as buffered. Any other size gets a new zeroed image, with
            // writing restarting at 0.
            if (buffer.Length == bure * burf)
            {
                burr = buffer;
                burm = buffer.Length;
                bufferedRows = burf;
                return;
            }

            burr = new byte[bure * burf];
            burm = 0;
            bufferedRows = 0;
        }

        // The copy goes to burm, but burm is not advanced here; FlushEvents advances it after this
        // call.
        Array.Copy(buffer, 0, burr, burm, buffer.Length);
    }

    protected internal int Reserve(int numToWriteScanlines)
    {
        // The request is clamped to the rows still free. For example, burf 100 and bufferedRows 95
        // with 10 requested gives 5 and returns 5 times bure bytes. bufferedRows itself is not
        // changed.
        int maximumRowsToWrite = burf - bufferedRows;
        if (numToWriteScanlines > maximumRowsToWrite)
        {
            numToWriteScanlines = maximumRowsToWrite;
        }

        for (int i = 0; i < numToWriteScanlines; i++)
        {
            ArrayFillHelper.cteq(burr, burm, bure * numToWriteScanlines, (byte)0);
        }

        return bure * numToWriteScanlines;
    }

    public override byte[] GetBytes(bool calledOnPageSizeWhenClose)
    {
        // Queued events are flushed first. JPEG returns burr itself after clearing burp and
        // placing the rotated value and label.
        FlushEvents();
        if (burl == RasterEncoding.JPEG)
        {
            burp = null;
            RotatedTextPlacer.PlaceRotatedValue(this);
            RotatedTextPlacer.PlaceRotatedLabel(this);
            return burr;
        }

        byte[] imageTransformation = base.GetBytes(calledOnPageSizeWhenClose);
        // Red and blue are swapped only when ColorMode is 3 and dzij gives 3 for the char spacing.
        if (settings.GetDashArray() == (ColorMode)3 && ColorSpaceHelper.dzij(settings.GetCharSpacing()) == 3)
        {
            byte[] swapped = SwapRedBlue(imageTransformation);
            return swapped;
        }

        return imageTransformation;
    }

    protected internal override void InitHeader()
    {
        buru = new BmpDecoder();
        buru.Height = burf;
        buru.SetHeight(burd);
        buru.__n677c9d0fbb05a7b2fac40edd(bura);
        buru.__n3f34989d0cc0df635f3bd7fe(bura);
        // Palette choice: the explicit fill color in ColorMode 1, otherwise a gray or full 0 to
        // 255 table at 8 bits per pixel or fewer, and no palette with a count of 0 above 8 bits.
        // The count set is the palette's item count.
        if (settings.GetDashArray() == (ColorMode)1 && settings.GetFillColor() != null)
        {
            buru.__nd157fb72a0bb6b07d0e56275(settings.GetFillColor());
            buru.__n8bd6d6aa91335e42f1ba3e66(buru.__n15f65007a905209ff942cc35().Items().Length);
        }
        else if (GetBitsPerPixel() <= 8)
        {
            ItemSlice knownColorTable = null;
            if (settings.GetCharSpacing() == (BuilderKind)7)
            {
                knownColorTable = LutCodec.CreateGrayTable(GetBitsPerPixel());
            }
            else
            {
                knownColorTable = LutCodec.CreateTable(GetBitsPerPixel(), 0f, 255f, 0f, 255f, 0f, 255f);
            }

            if (knownColorTable != null)
            {
                buru.__nd157fb72a0bb6b07d0e56275(knownColorTable);
                buru.__n8bd6d6aa91335e42f1ba3e66(knownColorTable.Items().Length);
            }
        }
        else
        {
            buru.__nd157fb72a0bb6b07d0e56275(null);
            buru.__n8bd6d6aa91335e42f1ba3e66(0);
        }

        buru.__nb0ce48601141d1a560be7f63(GetBitsPerPixel());
        buru.__nea4cc9d4c8ba5c60a73a9c95(1);
        buru.__n95c5faa6b186f1a7a0a6b7c8();
    }

    protected internal override ColorMode GetColorMode()
    {
        return settings.GetDashArray();
    }

    protected internal override int GetBitsPerPixel()
    {
        // ColorMode 1 takes the fill color's Offset(). Otherwise the result is cujf of the
        // rendering intent times dzij of the char spacing, so 8 times 3 gives 24.
        if (GetColorMode() == (ColorMode)1)
        {
            return settings.GetFillColor().Offset();
        }

        return lqa.cujf(settings.GetRenderingIntent()) * ColorSpaceHelper.dzij(settings.GetCharSpacing());
    }

    public override int __n32cdbbda2abaa911571cbd4f()
    {
        // In JPEG mode the row count reported is bufferedRows.
        if (burl == RasterEncoding.JPEG)
        {
            return bufferedRows;
        }

        return base.__n32cdbbda2abaa911571cbd4f();
    }

    public override int WriteBlankRowsAndCount(int wantedNumScanlines)
    {
        // Once IsFull() is true, nothing is queued and 0 is returned.
        if (IsFull())
        {
            return 0;
        }

        // For example, 10 rows wanted with 4 remaining queues 4 blank rows and returns 4 times
        // bure. Every queued row shares the same cleared burp array and adds 1 to lineCount.
        int remainingLines = GetRemainingLines();
        int count = wantedNumScanlines;
        if (count > remainingLines)
        {
            count = remainingLines;
        }

        ArrayFillHelper.cteq(burp, 0, burp.Length, (byte)0);
        for (int i = 0; i < count; i++)
        {
            ByteBufferState blankRow = new ByteBufferState(burp, 1, RasterEncoding.UNENCODED, lineCount);
            HandleEvent(blankRow);
        }

        return bure * count;
    }

    public bool IsFlagged()
    {
        return flagged;
    }

    public void SetFlagged(bool value)
    {
        flagged = value;
    }

    public override int __n82ebfe51149e986c07e88cc6()
    {
        return burd;
    }

    public override void SetHeight(int value)
    {
        burd = value;
        if (settings != null)
        {
            // With settings present and more than 8 bits per pixel, burd is rounded down to a
            // multiple of 4: 13 becomes 12, while 8 stays 8.
            if (GetBitsPerPixel() > 8 && burd % 4 > 0)
            {
                burd = 4 * (burd / 4);
            }
        }
    }

    private void ResetEvents()
    {
        events = new List<ByteBufferState>();
        lineCount = 0;
    }

    public void HandleEvent(ByteBufferState state)
    {
        events.Add(state);
        lineCount += state.GetOffset();
    }

    public override int GetLineCount()
    {
        return lineCount;
    }

    public void SetBitsPerPixel(int value)
    {
        bure = value;
        int bitsPerPixel = 1;
        if ((int)GetColorMode() != 0)
        {
            bitsPerPixel = GetBitsPerPixel();
        }
        // bure times 8 is divided by the bits per pixel, or by 1 when ColorMode is 0. For example,
        // bure 300 at 24 bits gives 100, and at ColorMode 0 gives 2400. Integer division drops any
        // remainder.
        burd = bure * 8 / bitsPerPixel;
        ApplyScale();
    }

    private void FlushEvents()
    {
        if (burl == RasterEncoding.JPEG)
        {
            // Only the first event's buffer is copied in, with a reset. Unless that buffer was kept
            // as the full image, both the write position and the buffered row count then advance
            // by the whole queued line count.
            if (events.Count > 0)
            {
                ByteBufferState first = events[0];
                WriteChunk(first.GetBuffer(), true);
                if (burr != first.GetBuffer())
                {
                    burm += bure * lineCount;
                    bufferedRows += lineCount;
                }
                return;
            }
        }
        else
        {
            // A single event is encoded straight into the current burs stream. Its offset and
            // block size are set in SettingsStore2 around the call and then reset to 0 and 4.
            if (events.Count == 1)
            {
                ByteBufferState single = events[0];
                Encoding = (int)single.GetSource();
                SettingsStore2.SetPrimaryValue(single.GetOffset());
                SettingsStore2.SetSecondaryValue(single.GetBlockSize());
                Encode(single.GetBuffer(), single.GetBuffer().Length, true);
                SettingsStore2.SetPrimaryValue(0);
                SettingsStore2.SetSecondaryValue(4);
            }
            else
            {
                // With several events, burs is swapped for a fresh MemoryStream per event, and
                // each event's encoded bytes replace its buffer. The saved stream is restored
                // before the rows are written to it.
                DecodeContext savedContext = burs;
                List<ByteBufferState> encoded = new List<ByteBufferState>();
                for (int i = 0; i < events.Count; i++)
                {
                    ByteBufferState current = events[i];
                    Encoding = (int)current.GetSource();
                    burs = new DecodeContext(new MemoryStream());
                    SettingsStore2.SetPrimaryValue(current.GetOffset());
                    SettingsStore2.SetSecondaryValue(current.GetBlockSize());
                    Encode(current.GetBuffer(), current.GetBuffer().Length, true);
                    current.SetBuffer(((MemoryStream)burs.BaseStream).ToArray());
                    encoded.Add(current);
                    SettingsStore2.SetPrimaryValue(0);
                    SettingsStore2.SetSecondaryValue(4);
                }
                burs = savedContext;
                try
                {
                    // PCL6 delta row writes the events, and the rows within each event, in reverse
                    // order, while other encodings write both in order. Each row is bure bytes,
                    // and trailing bytes short of a full row are not written.
                    if (burl == RasterEncoding.PCL6_DELTA_ROW)
                    {
                        for (int i = events.Count - 1; i > -1; i--)
                        {
                            ByteBufferState current = encoded[i];
                            byte[] data = current.GetBuffer();
                            int rows = data.Length / bure;
                            for (int row = rows - 1; row > -1; row--)
                            {
                                burs.godl(data, row * bure, bure);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < events.Count; i++)
                        {
                            ByteBufferState current = encoded[i];
                            byte[] data = current.GetBuffer();
                            int rows = data.Length / bure;
                            for (int row = 0; row < rows; row++)
                            {
                                burs.godl(data, row * bure, bure);
                            }
                        }
                    }
                }
                catch (IOException ex)
                {
                    // An IOException during writing is rethrown inside a general Exception, with
                    // the original as its inner exception.
                    throw new Exception(StringTable5.Lookup(-845048999), ex);
                }
            }
            // bufferedRows grows by lineCount on every non-JPEG flush, and by 0 when nothing was
            // queued.
            bufferedRows += lineCount;
        }
    }

    protected internal override void SetScale(float scaleX, float scaleY)
    {
        burb = scaleX;
        burc = scaleY;
    }

    protected internal override void __nf0eccc158c6e4d00594b0996()
    {
        if (settings != null)
        {
            // The blend mode's dwmm() is added to Offset only once settings has been set.
            Offset += settings.GetBlendMode().dwmm();
        }
    }

    /// <summary>
    /// The first 54 bytes are copied unchanged. After them, each step-sized group has its first and
    /// third bytes exchanged, and a trailing group shorter than step keeps its order.
    /// </summary>
    private static byte[] SwapRedBlue(byte[] source)
    {
        byte[] result = new byte[source.Length];
        int headerLength = 54;
        Array.Copy(source, 0, result, 0, source.Length);
        for (int step = ColorSpaceHelper.dzij((BuilderKind)0), i = headerLength; i <= source.Length - step; i += step)
        {
            result[i] = source[i + 2];
            result[i + 1] = source[i + 1];
            result[i + 2] = source[i];
        }
        return result;
    }
}
internal class ScaledValue : IStyleCatalog, IValueHolder
{
    private int twipValue;

    internal ScaledValue(int value)
    {
        twipValue = value;
    }

    public int GetValue()
    {
        return twipValue;
    }

    public void SetValue(int value)
    {
        twipValue = value;
    }

    /// <summary>
    /// Gets the value from twips to points.
    /// </summary>
    public float GetScaledValue()
    {
        // For example, 240 twips give 12 points and 30 twips give 1.5.
        return twipValue / 20f;
    }

    public virtual NameValuePair2[] GetSheets()
    {
        return new NameValuePair2[0];
    }

    public virtual ChildNode2[] GetRules()
    {
        // The single rule pairs a fixed name with the raw twip count as text, not with the point
        // value.
        return new[] { new ChildNode2(StringTable5.Lookup(-844727135), twipValue.ToString()) };
    }

    public string GetDisplayText()
    {
        return twipValue.ToString();
    }
}
