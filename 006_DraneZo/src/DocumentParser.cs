/*
 * Turns one XML element into an aiq object, reading its attributes first and then walking its
 * child elements, mapping attribute and element names through lookup tables built on first use.
 * DocumentParser keeps the current XmlReaderWrapper in a field that all its private readers share,
 * so CreateElement has to set it before any of them run. Child brushes go through a replaceable
 * IRecordReader. The same file also holds a percentage evaluator for style values, a CSS rule that
 * emits render items only for elements whose text passes a check, and a serializable multi-line
 * label shape that measures its own bounds.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Each Read method works on the element the shared reader is positioned on and maps known strings
/// to values, with a fallback result for anything it does not recognise.
/// </summary>
internal sealed class DocumentParser : IElementFactory
{
    public void SetResolver(IRecordReader value) { recordReader = value; }
    /// <summary>
    /// Creates an ElementReader on first call when no resolver was set, so ReadChildren always gets
    /// a non-null resolver unless SetResolver is later given null.
    /// </summary>
    public IRecordReader GetResolver()
    {
        if (recordReader == null)
            recordReader = new ElementReader();

        return recordReader;
    }

    IRecordReader recordReader;
    /// <summary>
    /// Returns null without moving the reader when the current local name does not match.
    /// Attributes are read before ReadChildren advances the reader, while it still sits on the
    /// start element.
    /// </summary>
    public aiq CreateElement(XmlReaderWrapper xmlReader)
    {
        if (xmlReader.GetLocalName() != StringTable5.Lookup(-844686984))
        {
            return null;
        }

        // Overwritten on every call, so one instance can parse only one element at a time.
        reader = xmlReader;
        aiq element = new aiq();
        ReadAttributes(element);
        ReadChildren(element);
        return element;
    }

    private void ReadChildren(aiq element)
    {
        string name;
        // Each pass stops on one child. The loop ends when AdvanceToEnd reports the closing tag of
        // the element name that CreateElement checked.
        while (reader.AdvanceToEnd(StringTable5.Lookup(-844686984)))
        {
            var localName = reader.GetLocalName();
            if ((name = localName) != null)
            {
                // The name-to-index table is built once and kept in a static CharMapTables field.
                // Later calls, including those from other parser instances, reuse it while that
                // field is non-null.
                if (!(CharMapTables.CharMapTable16 != null))
                {
                    Dictionary<string, int> dictionary = new Dictionary<string, int>(12);
                    dictionary.Add(StringTable5.Lookup(-844396971), 0);
                    dictionary.Add(StringTable5.Lookup(-844396933), 1);
                    dictionary.Add(StringTable5.Lookup(-844396952), 2);
                    dictionary.Add(StringTable5.Lookup(-844397044), 3);
                    dictionary.Add(StringTable5.Lookup(-844398275), 4);
                    dictionary.Add(StringTable5.Lookup(-844398130), 5);
                    dictionary.Add(StringTable5.Lookup(-844398113), 6);
                    dictionary.Add(StringTable5.Lookup(-844398111), 7);
                    dictionary.Add(StringTable5.Lookup(-844990844), 8);
                    dictionary.Add(StringTable5.Lookup(-845107444), 9);
                    dictionary.Add(StringTable5.Lookup(-844991064), 10);
                    dictionary.Add(StringTable5.Lookup(-844990739), 11);
                    CharMapTables.CharMapTable16 = dictionary;
                }

                int index;
                if (CharMapTables.CharMapTable16.TryGetValue(name, out index))
                {
                    switch (index)
                    {
                        // Four child names share one path: the resolver reads the brush from the
                        // current position and the result goes to akgq.
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                        {
                            element.akgq(GetResolver().ReadBrush(reader));
                            continue;
                        }

                        // Cases 4 and 5 both pass their result to akha: one comes from an
                        // attribute on the child, the other from the child's own sub-elements.
                        case 4:
                        {
                            element.akha(ReadPattern());
                            continue;
                        }

                        case 5:
                        {
                            element.akha(ReadDashPattern());
                            continue;
                        }

                        case 6:
                        {
                            // akhe gets a fresh ChildApplier first. ReadLineStyle then fills the
                            // object akhd returns, so swapping these two calls changes which
                            // object gets the cap values.
                            element.akhe(new ChildApplier());
                            ReadLineStyle(element.akhd());
                            continue;
                        }

                        case 7:
                        {
                            element.akhc(new WriterNode());
                            ReadLineStyle(element.akhb());
                            continue;
                        }

                        // These four names are known but ignored; skipping them has the same
                        // effect as an unknown name.
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                        {
                            reader.SkipCurrentElement();
                            continue;
                        }
                    }
                }
            }

            // A null name, or one missing from the table, skips the whole subtree so its
            // descendants are not taken for children of this element.
            reader.SkipCurrentElement();
        }
    }

    /// <summary>
    /// Reads three attributes of the current child without moving the reader: the start cap, the
    /// cap style, and the end cap.
    /// </summary>
    private void ReadLineStyle(LineStyle2 lineStyle)
    {
        lineStyle.SetStartCap(ReadCap(StringTable5.Lookup(-844398093)));
        lineStyle.SetCapStyle(ReadCapStyle());
        lineStyle.SetEndCap(ReadCap(StringTable5.Lookup(-844726934)));
    }

    /// <summary>
    /// Missing attributes come back as string.Empty. Any value that matches none of the three
    /// strings returns 0, the same result as the first match.
    /// </summary>
    private jke ReadCap(string attributeName)
    {
        string value;
        var attribute = reader.GetAttributeOrDefault(attributeName, string.Empty);
        if ((value = attribute) != null)
        {
            if (value == StringTable5.Lookup(-844686347))
            {
                return 0;
            }

            if (value == StringTable5.Lookup(-844398087))
            {
                return jke.qijg;
            }

            if (value == StringTable5.Lookup(-844659094))
            {
                return jke.qiji;
            }
        }

        return 0;
    }

    /// <summary>
    /// Works like ReadCap but uses a second lazily built static table of six names; unmatched or
    /// missing values give 0.
    /// </summary>
    private twu ReadCapStyle()
    {
        string value;
        var attribute = reader.GetAttributeOrDefault(StringTable5.Lookup(-844747364), string.Empty);
        if ((value = attribute) != null)
        {
            if (!(CharMapTables.CharMapTable17 != null))
            {
                Dictionary<string, int> dictionary = new Dictionary<string, int>(6);
                dictionary.Add(StringTable5.Lookup(-844747028), 0);
                dictionary.Add(StringTable5.Lookup(-844989522), 1);
                dictionary.Add(StringTable5.Lookup(-844398193), 2);
                dictionary.Add(StringTable5.Lookup(-844869591), 3);
                dictionary.Add(StringTable5.Lookup(-844398191), 4);
                dictionary.Add(StringTable5.Lookup(-844398170), 5);
                CharMapTables.CharMapTable17 = dictionary;
            }

            int index;
            if (CharMapTables.CharMapTable17.TryGetValue(value, out index))
            {
                switch (index)
                {
                    case 0:
                    {
                        return 0;
                    }

                    case 1:
                    {
                        return twu.unfg;
                    }

                    case 2:
                    {
                        return twu.unff;
                    }

                    case 3:
                    {
                        return twu.umtv;
                    }

                    case 4:
                    {
                        return twu.uieg;
                    }

                    case 5:
                    {
                        return twu.uieh;
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Always returns a new pim. When the attribute matches none of the eleven table entries, dzsj
    /// is never called and the pattern keeps its constructed state.
    /// </summary>
    private ttc ReadPattern()
    {
        pim pattern = new pim();
        string value;
        var attribute = reader.GetAttributeOrDefault(StringTable5.Lookup(-844727135), string.Empty);
        if ((value = attribute) != null)
        {
            if (!(CharMapTables.aeca != null))
            {
                Dictionary<string, int> dictionary = new Dictionary<string, int>(11);
                dictionary.Add(StringTable5.Lookup(-844740309), 0);
                dictionary.Add(StringTable5.Lookup(-844725256), 1);
                dictionary.Add(StringTable5.Lookup(-844985202), 2);
                dictionary.Add(StringTable5.Lookup(-844398166), 3);
                dictionary.Add(StringTable5.Lookup(-844424270), 4);
                dictionary.Add(StringTable5.Lookup(-844398147), 5);
                dictionary.Add(StringTable5.Lookup(-844398003), 6);
                dictionary.Add(StringTable5.Lookup(-844397990), 7);
                dictionary.Add(StringTable5.Lookup(-844397972), 8);
                dictionary.Add(StringTable5.Lookup(-844397953), 9);
                dictionary.Add(StringTable5.Lookup(-844398066), 10);
                CharMapTables.aeca = dictionary;
            }

            int index;
            if (CharMapTables.aeca.TryGetValue(value, out index))
            {
                switch (index)
                {
                    case 0:
                    {
                        pattern.dzsj(jkf.reac);
                        break;
                    }

                    case 1:
                    {
                        pattern.dzsj(jkf.reaf);
                        break;
                    }

                    case 2:
                    {
                        pattern.dzsj(jkf.reab);
                        break;
                    }

                    case 3:
                    {
                        pattern.dzsj(jkf.reag);
                        break;
                    }

                    case 4:
                    {
                        pattern.dzsj(jkf.reae);
                        break;
                    }

                    case 5:
                    {
                        pattern.dzsj(jkf.reah);
                        break;
                    }

                    case 6:
                    {
                        pattern.dzsj(jkf.reai);
                        break;
                    }

                    case 7:
                    {
                        pattern.dzsj(jkf.reaj);
                        break;
                    }

                    case 8:
                    {
                        pattern.dzsj(jkf.real);
                        break;
                    }

                    case 9:
                    {
                        pattern.dzsj(jkf.reak);
                        break;
                    }

                    case 10:
                    {
                        pattern.dzsj(jkf.read);
                        break;
                    }
                }
            }
        }

        return pattern;
    }

    /// <summary>
    /// The loop ends on the closing tag of the name stored at index 5 of the child table, which is
    /// the element that sent control here. Only children with the matching name become segments,
    /// added in document order; others are skipped whole.
    /// </summary>
    private ttc ReadDashPattern()
    {
        DashedPathElement dashPattern = new DashedPathElement();
        while (reader.AdvanceToEnd(StringTable5.Lookup(-844398130)))
        {
            string name = reader.GetLocalName();
            if (name != null && name == StringTable5.Lookup(-844398054))
            {
                dashPattern.GetSegments().Add(ReadDashSegment());
                continue;
            }

            reader.SkipCurrentElement();
        }

        return dashPattern;
    }

    /// <summary>
    /// Both attributes default to 0 when absent, so a bare segment element yields two zero-valued
    /// Dimensions.
    /// </summary>
    private abra ReadDashSegment()
    {
        abra segment = new abra();
        segment.hbiw(new Dimension(reader.GetDoubleAttribute(StringTable5.Lookup(-844883714), 0)));
        segment.hbiy(new Dimension(reader.GetDoubleAttribute(StringTable5.Lookup(-844397320), 0)));
        return segment;
    }

    /// <summary>
    /// Each value is stored on the element through its own setter; all four come from attributes of
    /// the start element.
    /// </summary>
    private void ReadAttributes(aiq element)
    {
        element.akgs(ReadSize());
        element.akgu(ReadStyleKind());
        element.akgw(ReadPlacement());
        element.akgy(ReadMode());
    }

    /// <summary>
    /// Only the second match gives a non-zero value; a missing or unknown attribute gives 0.
    /// </summary>
    private adi ReadMode()
    {
        string value;
        var attribute = reader.GetAttributeOrDefault(StringTable5.Lookup(-845107367), string.Empty);
        if ((value = attribute) != null)
        {
            if (value == StringTable5.Lookup(-845108043))
            {
                return 0;
            }

            if (value == StringTable5.Lookup(-844740166))
            {
                return adi.qnlv;
            }
        }

        return 0;
    }

    /// <summary>
    /// Unlike the other readers, the fallback here is qgol rather than 0, so a missing attribute
    /// and the third recognised string give the same result.
    /// </summary>
    private nyc ReadPlacement()
    {
        string value;
        var attribute = reader.GetAttributeOrDefault(StringTable5.Lookup(-844424623), string.Empty);
        if ((value = attribute) != null)
        {
            if (value == StringTable5.Lookup(-844398047))
            {
                return nyc.qgoo;
            }

            if (value == StringTable5.Lookup(-844688788))
            {
                return 0;
            }

            if (value == StringTable5.Lookup(-845108336))
            {
                return nyc.qgol;
            }
        }

        return nyc.qgol;
    }

    /// <summary>
    /// Five recognised strings; the first of them and any unmatched value both give 0.
    /// </summary>
    private egp ReadStyleKind()
    {
        string value;
        var attribute = reader.GetAttributeOrDefault(StringTable5.Lookup(-844398025), string.Empty);
        if ((value = attribute) != null)
        {
            if (value == StringTable5.Lookup(-844400155))
            {
                return 0;
            }

            if (value == StringTable5.Lookup(-844398020))
            {
                return egp.ptmt;
            }

            if (value == StringTable5.Lookup(-845106103))
            {
                return egp.ptml;
            }

            if (value == StringTable5.Lookup(-845108295))
            {
                return egp.ptmo;
            }

            if (value == StringTable5.Lookup(-844397886))
            {
                return egp.ptmq;
            }
        }

        return 0;
    }

    /// <summary>
    /// Returns 0 when the attribute is absent.
    /// </summary>
    private double ReadSize()
    {
        return reader.GetDoubleAttribute(StringTable5.Lookup(-844726934), 0);
    }

    private XmlReaderWrapper reader;
}

/// <summary>
/// Derives a display string (ancr) from an identifier and an optional column's style value. ancp
/// holds the default result.
/// </summary>
internal sealed class PercentageEvaluator : ResourceBase
{
    public PercentageEvaluator(string identifier, ActionBase3 column)
    {
        this.ancq = identifier;
        this.anco = column;
        this.anct = false;
        this.ancp = StringTable5.Lookup(-844740210);
    }

    /// <summary>
    /// ancr is reset to the default first, so any branch that assigns nothing leaves the default
    /// rather than a stale result.
    /// </summary>
    public override void Evaluate()
    {
        ancr = ancp;
        // Stays empty when no column was given, which makes the percentage branch's numeric check
        // fail.
        var doubleValue = string.Empty;
        if (anco != null)
        {
            doubleValue = DocumentLoader2.GetStyleValue(anco.bnfe, StringTable5.Lookup(-844702779));
        }

        if (ancq.Equals(StringTable5.Lookup(-844740205)))
        {
            ancr = DocumentLoader2.GetStyleValue(anco.bnfe, StringTable5.Lookup(-844702779));
        }
        else if (ancq.EndsWith(StringTable5.Lookup(-844751658)))
        {
            // Calculate percentage
            var percentage = Convert.ToInt32(ancq.Replace(StringTable5.Lookup(-844751658), string.Empty).Trim());
            // For example, a style value "250" with identifier "40" plus the suffix gives 250 ×
            // 40/100 = 100, so ancr is "100". Math.Round on decimal rounds halves to even by
            // default, so 5 at 50% gives 2, not 3.
            if (StreamCopier.beqi(doubleValue) && DocumentLoader2.IsNumericValue(doubleValue))
            {
                ancr = Convert.ToString(
                    Convert.ToInt32(
                        Math.Round(
                            Convert.ToDecimal(doubleValue) *
                            (Convert.ToDecimal(percentage) / Convert.ToDecimal(100)))));
            }
        }
        else
        {
            // A purely numeric identifier is passed to Formatter.cung and the result stringified;
            // a non-numeric one keeps the default.
            if (DocumentLoader2.IsNumericValue(ancq))
                ancr = Convert.ToString(Formatter.cung(StringTable5.Lookup(-844702779), ancq));
        }
    }

    /// <summary>
    /// Intentionally empty: the column is supplied through the constructor instead.
    /// </summary>
    public override void Bind(ActionBase3 action)
    {
    }
}

/// <summary>
/// A CSS rule whose two constructor strings go to the base class, with gqsr and anfv called once
/// during construction.
/// </summary>
internal sealed class TextShapeRenderer : RuleBase2
{
    public TextShapeRenderer() : base(StringTable5.Lookup(-844763539), StringTable5.Lookup(-844763533))
    {
        gqsr(StringTable5.Lookup(-844763625));
        anfv(FontIdentity2.fgom);
    }

    /// <summary>
    /// Returns false only when one of the two properties is present as a PrimitiveValue with a type
    /// other than 2 or 3. Absent or non-primitive values count as passing.
    /// </summary>
    protected override bool AreOperandsNumeric(ICssStyleDeclaration dictionary)
    {
        CssValue first = dictionary.GetPropertyCssValue(StringTable5.Lookup(-844736841));
        CssValue second = dictionary.GetPropertyCssValue(StringTable5.Lookup(-844738425));
        if (first != null)
        {
            if (first is PrimitiveValue)
            {
                ushort primitiveType = (first as PrimitiveValue).PrimitiveType;
                if (primitiveType != 3 && primitiveType != 2)
                {
                    return false;
                }
            }
        }

        if (second != null && second is PrimitiveValue)
        {
            ushort primitiveType = (second as PrimitiveValue).PrimitiveType;
            if (primitiveType != 3 && primitiveType != 2)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// When hbak rejects the element's text, the base class builds the items; otherwise an empty
    /// list is returned.
    /// </summary>
    public override System.Collections.Generic.IList<IAttributeReader> CreateRenderItems(HtmlElement crObject, bool multiColumn)
    {
        var arts = new System.Collections.Generic.List<IAttributeReader>();
        if (!StringSpans.hbak(crObject.TextContent))
        {
            return base.CreateRenderItems(crObject, multiColumn);
        }

        return arts;
    }

    public override System.Collections.Generic.IList<IAttributeReader> CreateRenderItems(ICssStyleRule roObject,
        Context4 containerArtifacts, bool multicolumn)
    {
        var x = new System.Collections.Generic.List<IAttributeReader>();
        // Items are considered only when the operand check fails. The rule's selector is then
        // resolved to nodes, and a single item is added if any Element6 among them has text that
        // hbak rejects.
        if (!AreOperandsNumeric(roObject.Style))
        {
            var conList = containerArtifacts.__n09ebcd1c293224793a4ebbe0(roObject.SelectorText);
            bool flag = System.Linq.Enumerable.Any<Element6>(
                System.Linq.Enumerable.Where<Element6>(
                    System.Linq.Enumerable.Select<Node3, Element6>(
                        System.Linq.Enumerable.Where<Node3>(
                            conList,
                            node => node is Element6),
                        node => (Element6) node),
                    element => !StringSpans.hbak(element.TextContent)));
            if (flag)
            {
                // At most one item is added however many elements match, because Any stops at the
                // first hit.
                x.Add(NodeFactory3.dhhg(multicolumn, new ObjectKindWrapper(roObject), gqss()));
            }
        }

        return x;
    }
}

/// <summary>
/// A text label drawn as several lines, with optional secondary lines that must match the primary
/// lines one for one.
/// </summary>
[Serializable]
internal sealed class LabelShape : SceneElement
{
    int tabStop;
    /// <summary>
    /// Every label starts with the same static DefaultFont instance until SetFont replaces it.
    /// </summary>
    StyledFont font = DefaultFont;
    System.Collections.Generic.List<string> lines = null;
    System.Drawing.SizeF textSize = System.Drawing.SizeF.Empty;
    System.Collections.Generic.List<string> secondaryLines = null;

    /// <summary>
    /// Both constructors move the location 1.75 left. GetBounds adds 3.5 to the width, so the box
    /// extends 1.75 past each side of the text.
    /// </summary>
    public LabelShape(System.Drawing.PointF location, string text, System.Collections.Generic.List<string> textLines,
        int tabStopIndex) : base(new System.Drawing.PointF(location.X - 1.75f, location.Y), text)
    {
        lines = textLines;
        tabStop = tabStopIndex;
    }

    public LabelShape(System.Drawing.PointF location, string text, System.Collections.Generic.List<string> textLines,
        System.Collections.Generic.List<string> secondaryTextLines, int tabStopIndex = -1) :
        base(new System.Drawing.PointF(location.X - 1.75f, location.Y), text)
    {
        // Counts must be equal. A null list for either argument throws NullReferenceException
        // before this check can report.
        if (textLines.Count != secondaryTextLines.Count)
            throw new ArgumentException(StringTable5.Lookup(-844400035));

        lines = textLines;
        tabStop = tabStopIndex;
        secondaryLines = secondaryTextLines;
    }

    /// <summary>
    /// Leaves lines null. GetBounds needs SetLines or SetTextSize first, because it reads
    /// lines.Count when no text size is set.
    /// </summary>
    public LabelShape()
    {
    }

    static readonly StyledFont
        DefaultFont = FontFactory.GetDefault().CreateFont(
            StringTable5.Lookup(-844735122), 12f, System.Drawing.FontStyle.Regular);

    /// <summary>
    /// Double dispatch: each visitor type receives this label through its own overload.
    /// </summary>
    public override void Accept(ElementVisitor graphics)
    {
        graphics.__nd7378a5403e778cccc4c0187(this);
    }

    public override void Accept(PageRenderer5 graphics)
    {
        graphics.__nd7378a5403e778cccc4c0187(this);
    }

    /// <summary>
    /// Returns this label for any requested adapter type.
    /// </summary>
    public override Element4 GetAdapter(System.Type typeOfAdapter)
    {
        return this;
    }

    public StyledFont GetFont()
    {
        return font;
    }

    public void SetFont(StyledFont value) { font = value; }
    public System.Collections.Generic.List<string> GetLines()
    {
        return lines;
    }

    public void SetLines(System.Collections.Generic.List<string> value) { lines = value; }
    public int GetTabStop()
    {
        return tabStop;
    }

    public void SetTabStop(int value) { tabStop = value; }

    public System.Collections.Generic.List<string> GetSecondaryLines()
    {
        return secondaryLines;
    }

    public void SetSecondaryLines(System.Collections.Generic.List<string> value) { secondaryLines = value; }

    /// <summary>
    /// A non-empty SetTextSize value overrides measurement. Otherwise width and height start at the
    /// font size, so an empty lines list still gives a box of that size. Secondary lines are not
    /// measured.
    /// </summary>
    public override System.Drawing.RectangleF GetBounds()
    {
        if (!textSize.IsEmpty)
            return new System.Drawing.RectangleF(base.GetLocation(), textSize);

        float maxWidth = font.Size();
        float maxHeight = font.Size();

        for (int i = 0; i < lines.Count; i++)
        {
            var text = lines[i];
            var measuredSize = font.MeasureSize(text);

            if (measuredSize.Width > maxWidth)
                maxWidth = measuredSize.Width;

            if (measuredSize.Height > maxHeight)
                maxHeight = measuredSize.Height;
        }

        // Height is the tallest single line, not the sum of all lines. For example, with font size
        // 12 and lines measuring 40×14 and 25×10, the bounds are 43.5 wide and 14 high.
        return new System.Drawing.RectangleF(base.GetLocation(),
            new System.Drawing.SizeF(maxWidth + 3.5f, maxHeight));
    }

    public System.Drawing.SizeF GetTextSize()
    {
        return textSize;
    }

    public void SetTextSize(System.Drawing.SizeF value) { textSize = value; }
    /// <summary>
    /// Does nothing while ctbf is set. Otherwise it clears the stored list, which is the same list
    /// object the caller passed in, so the caller sees it emptied too.
    /// </summary>
    internal override void ReleaseResources()
    {
        if (!ctbf)
        {
            if (lines != null)
                lines.Clear();

            lines = null;
            font = null;
            base.ReleaseResources();
        }
    }
}
