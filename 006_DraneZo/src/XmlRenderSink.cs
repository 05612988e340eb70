/*
 * Records a stream of rendering calls as an XML tree and keeps running tallies of what was drawn,
 * so the tallies can be stored in the tree and later compared with another result file. MoveTo,
 * AppendRect, ClipToRect, BeginList, BeginParagraph and similar calls create an element under the
 * node on top of _currentNodeStack and push it. EndFigure, ClosePath, Stroke, Fill, Clip, Reset
 * and End each pop one node, while DrawString, SetIndex and DrawBitmap push and pop in one step.
 * OnIndexChanged must run first, since it creates the document, the counters and the root element.
 * SaveToFile writes the tree to the source path, and VerifyCounters loads the same-named file
 * under another base path and checks its stored counters against the live ones.
 */
using System.Xml;
using System.Text;
using System.Drawing;
using System.IO;
using System;
using System.Collections.Generic;

internal sealed class XmlRenderSink : PathRenderer2
{
    /// <summary>
    /// SaveToFile writes the built XML to this path; VerifyCounters uses only its file name.
    /// </summary>
    private string _sourcePath;
    /// <summary>
    /// DrawBitmap joins this prefix directly to the generated file name, so it needs its own
    /// trailing separator.
    /// </summary>
    private string _imageBasePath;
    /// <summary>
    /// Stays null until OnIndexChanged, which replaces it with a fresh document each time.
    /// </summary>
    private XmlDocument _xmlConsumed;
    /// <summary>
    /// Grows by 0.5 on each SetFont or Commit call and is not reset by OnIndexChanged.
    /// </summary>
    private float _module_yOffset;
    /// <summary>
    /// The path of open elements. After OnIndexChanged its bottom entry is the XmlDocument itself,
    /// which is how the root element gets attached to the document.
    /// </summary>
    private Stack<XmlNode> _currentNodeStack = new Stack<XmlNode>();
    /// <summary>
    /// Alpha counts MoveTo and MoveToWithStyle, beta words, gamma '\r'-separated pieces, delta
    /// bitmaps, epsilon StrokeWithStyle, zeta SetWidthWithStyle and eta BeginParagraph.
    /// </summary>
    private MetricsSnapshot _consumed = new MetricsSnapshot();

    internal XmlRenderSink(string sourcePath, string imageBasePath)
    {
        _sourcePath = sourcePath;
        _imageBasePath = imageBasePath;
    }

    internal string GetSourcePath()
    {
        return _sourcePath;
    }

    /// <summary>
    /// Returns true when the stored counters match and throws FormatException otherwise, so it
    /// never returns false.
    /// </summary>
    internal bool VerifyCounters(string basePath)
    {
        // The base path is concatenated as is; for example "out/" with a source of "in/a.xml"
        // gives "out/a.xml".
        string resultPath = basePath + Path.GetFileName(_sourcePath);
        XmlDocument resultXml = new XmlDocument();
        resultXml.Load(resultPath);

        // Takes the first element whose local name is the same decoded name OnIndexChanged gives
        // the root, in the empty namespace, then the first node of an XPath selection under it as
        // the counter container.
        XmlNode statsRoot = resultXml.GetElementsByTagName(StringDecoder2.GetString(1580720089), string.Empty)[0]
            .SelectNodes(StringDecoder2.GetString(1580688625))[0];

        // The exception message carries the result path and the live counters.
        if (!CounterCodec.ParseCounters(statsRoot).EqualsValues(_consumed))
            throw new FormatException(
                StringDecoder2.GetString(1580688513) + resultPath +
                StringDecoder2.GetString(1580688550) + _consumed?.ToString());

        return true;
    }

    private XmlNode f_CurrentNode()
    {
        // An empty stack yields null, which lets f_StartNode create an element without a parent.
        if (_currentNodeStack.Count > 0)
            return _currentNodeStack.Peek();
        return null;
    }

    private void f_PushNode(XmlNode node)
    {
        _currentNodeStack.Push(node);
    }

    private void f_EndCurrentNode()
    {
        // Stack.Pop throws InvalidOperationException on an empty stack, so each closing call needs
        // a matching open.
        _currentNodeStack.Pop();
    }

    private void f_StartNode(string name)
    {
        // The new element is attached to the current node when there is one, then pushed so later
        // f_NewAttribute calls land on it.
        XmlElement element = _xmlConsumed.CreateElement(name);
        XmlNode current = f_CurrentNode();
        if (current != null)
            current.AppendChild(element);
        f_PushNode(element);
    }

    private void f_NewAttribute(string name, string value)
    {
        XmlAttribute attribute = _xmlConsumed.CreateAttribute(name);
        attribute.Value = value;
        // Writes onto the top of the stack, which must be an element, because an XmlDocument node
        // has null Attributes.
        f_CurrentNode().Attributes.Append(attribute);
    }

    internal void SaveToFile()
    {
        // The writer creates or overwrites the file at _sourcePath, with UTF-8 encoding and
        // indented output.
        XmlTextWriter writer = new XmlTextWriter(_sourcePath, Encoding.UTF8);
        writer.Formatting = Formatting.Indented;
        _xmlConsumed.Save(writer);
        writer.Close();
    }

    public override void OnIndexChanged()
    {
        lock (this)
        {
            _consumed = new MetricsSnapshot();
            _xmlConsumed = new XmlDocument();
            // The document goes on the stack before the root is started, so after this call the
            // stack holds document and root.
            _currentNodeStack.Push(_xmlConsumed);
            f_StartNode(StringDecoder2.GetString(1580720089));
        }
    }

    public override void BeginFigure()
    {
        lock (this)
        {
            // ImportNode is needed because the counter element belongs to another XmlDocument, and
            // AppendChild rejects nodes from a different document.
            XmlNode node = _xmlConsumed.ImportNode(CounterCodec.ToXmlDocument(_consumed).DocumentElement, true);
            f_CurrentNode().AppendChild(node);
            // Closes the node that just received the counter snapshot, which holds the counts
            // reached so far.
            f_EndCurrentNode();
        }
    }

    public override void MoveTo(float x, float y)
    {
        lock (this)
        {
            // Opens an element with x and y that stays open until a closing call. Float ToString
            // uses the current culture.
            f_StartNode(StringDecoder2.GetString(1580716436));
            f_NewAttribute(StringDecoder2.GetString(1580724628), x.ToString());
            f_NewAttribute(StringDecoder2.GetString(1580725828), y.ToString());
            _consumed.SetAlpha(_consumed.GetAlpha() + 1);
        }
    }

    public override void MoveToWithStyle(float x, float y, ObjectMap options)
    {
        lock (this)
        {
            f_StartNode(StringDecoder2.GetString(1580716436));
            f_NewAttribute(StringDecoder2.GetString(1580724628), x.ToString());
            f_NewAttribute(StringDecoder2.GetString(1580725828), y.ToString());
            // Stores options.ToString() wrapped between two decoded strings. This still counts as
            // one alpha.
            f_NewAttribute(StringDecoder2.GetString(1580688561),
                StringDecoder2.GetString(1580709942) + options.ToString() + StringDecoder2.GetString(1580709332));
            _consumed.SetAlpha(_consumed.GetAlpha() + 1);
        }
    }

    public override void EndFigure()
    {
        lock (this)
        {
            f_EndCurrentNode();
        }
    }

    /// <summary>
    /// Opens an element with the four margins, left open for a later closing call.
    /// </summary>
    public override void AppendRect(float leftMargin, float rightMargin,
    float topMargin, float bottomMargin)
    {
        lock (this)
        {
            f_StartNode(StringDecoder2.GetString(1580689217));
            f_NewAttribute(StringDecoder2.GetString(1580725851), leftMargin.ToString());
            f_NewAttribute(StringDecoder2.GetString(1580719903), rightMargin.ToString());
            f_NewAttribute(StringDecoder2.GetString(1580674625), topMargin.ToString());
            f_NewAttribute(StringDecoder2.GetString(1580716898), bottomMargin.ToString());
        }
    }

    public override void AppendRectWithStyle(ObjectMap options)
    {
        lock (this)
        {
            // Keys that are absent keep zero margins and spacing, and alignment defaults to Right.
            float LineSpace = 0.0f;
            float LeftMargin = 0;
            float RightMargin = 0;
            float TopMargin = 0;
            float BottomMargin = 0;
            Alignment3 hAlign = Alignment3.Right;

            if (options.ContainsKey(StyleKey.LeftMargin) == true)
                LeftMargin = (float)options[StyleKey.LeftMargin];

            if (options.ContainsKey(StyleKey.RightMargin) == true)
                RightMargin = (float)(UnitConversion.PointsToInches((float)options[StyleKey.RightMargin]));

            if (options.ContainsKey(StyleKey.TopMargin) == true)
                TopMargin = (float)options[StyleKey.TopMargin];

            if (options.ContainsKey(StyleKey.BottomMargin) == true)
                BottomMargin = (float)options[StyleKey.BottomMargin];

            if (options.ContainsKey(StyleKey.HorizontalAlignment) == true)
                hAlign = (Alignment3)options[StyleKey.HorizontalAlignment];

            float tabPos = 0;
            if (options.ContainsKey(StyleKey.TabPosition) == true)
                tabPos = (float)options[StyleKey.TabPosition];

            if (options.ContainsKey(StyleKey.LineInterval) == true)
                LineSpace = (float)options[StyleKey.LineInterval];

            // Uses the same element name as AppendRect, adding spacing, tab position and
            // alignment, and stays open.
            f_StartNode(StringDecoder2.GetString(1580689217));
            f_NewAttribute(StringDecoder2.GetString(1580689233), LineSpace.ToString());
            f_NewAttribute(StringDecoder2.GetString(1580725851), LeftMargin.ToString());
            f_NewAttribute(StringDecoder2.GetString(1580719903), RightMargin.ToString());
            f_NewAttribute(StringDecoder2.GetString(1580674625), TopMargin.ToString());
            f_NewAttribute(StringDecoder2.GetString(1580716898), BottomMargin.ToString());
            f_NewAttribute(StringDecoder2.GetString(1580689251), tabPos.ToString());
            f_NewAttribute(StringDecoder2.GetString(1580689161), hAlign.ToString());
        }
    }

    public override void ClosePath()
    {
        lock (this)
        {
            f_EndCurrentNode();
        }
    }

    public override void ClipToRect(RectangleF rectangle)
    {
        lock (this)
        {
            f_StartNode(StringDecoder2.GetString(1580689181));
            f_NewAttribute(StringDecoder2.GetString(1580725851), rectangle.Left.ToString());
            f_NewAttribute(StringDecoder2.GetString(1580719903), rectangle.Right.ToString());
            // RectangleF.Bottom is Top plus Height; for example, Y 10 with Height 5 writes 15.
            f_NewAttribute(StringDecoder2.GetString(1580719880), rectangle.Bottom.ToString());
            f_NewAttribute(StringDecoder2.GetString(1580697898), rectangle.Top.ToString());
        }
    }

    public override void Stroke()
    {
        lock (this)
        {
            f_EndCurrentNode();
        }
    }

    public override void BeginList(ListKind type, string data)
    {
        lock (this)
        {
            // Opens a list element holding the kind and the raw data string, left open.
            f_StartNode(StringDecoder2.GetString(1580718622));
            f_NewAttribute(StringDecoder2.GetString(1580698809), type.ToString());
            f_NewAttribute(StringDecoder2.GetString(1580718051), data);
        }
    }

    public override void Fill()
    {
        lock (this)
        {
            f_EndCurrentNode();
        }
    }

    public override void StrokeWithStyle(ObjectMap options)
    {
        lock (this)
        {
            // Opens an element holding the option text and adds one to epsilon.
            f_StartNode(StringDecoder2.GetString(1580663181));
            f_NewAttribute(StringDecoder2.GetString(1580689171), options.ToString());
            _consumed.SetEpsilon(_consumed.GetEpsilon() + 1);
        }
    }

    public override void Clip()
    {
        lock (this)
        {
            f_EndCurrentNode();
        }
    }

    public override void SetWidthWithStyle(float val, ObjectMap options)
    {
        lock (this)
        {
            f_StartNode(StringDecoder2.GetString(1580689186));
            // The width goes under the same attribute name that MoveTo uses for y. Zeta grows by
            // one.
            f_NewAttribute(StringDecoder2.GetString(1580725828), val.ToString());
            f_NewAttribute(StringDecoder2.GetString(1580689171), options.ToString());
            _consumed.SetZeta(_consumed.GetZeta() + 1);
        }
    }

    public override void Reset()
    {
        lock (this)
        {
            f_EndCurrentNode();
        }
    }

    public float GetYOffset()
    {
        // Each SetFont and Commit adds 0.5; for example, two SetFont calls and one Commit give
        // 1.5.
        return _module_yOffset;
    }

    public override void SetFont(ElementKey page)
    {
        _module_yOffset += 0.5f;
    }

    public override void Commit()
    {
        _module_yOffset += 0.5f;
    }

    public override void BeginParagraph(float x, ObjectMap options, bool bulletList)
    {
        lock (this)
        {
            // Opens a paragraph element holding x, the options and the bullet flag, and adds one
            // to eta.
            f_StartNode(StringDecoder2.GetString(1580689204));
            f_NewAttribute(StringDecoder2.GetString(1580724628), x.ToString());
            f_NewAttribute(StringDecoder2.GetString(1580689171), options.ToString());
            f_NewAttribute(StringDecoder2.GetString(1580689353), bulletList.ToString());
            _consumed.SetEta(_consumed.GetEta() + 1);
        }
    }

    public override void End()
    {
        lock (this)
        {
            f_EndCurrentNode();
        }
    }

    public override void SetIndex(int index, ObjectMap options)
    {
        lock (this)
        {
            // Opened and closed at once, so the index entry is always a leaf.
            f_StartNode(StringDecoder2.GetString(1580689371));
            f_NewAttribute(StringDecoder2.GetString(1580689377), index.ToString());
            f_NewAttribute(StringDecoder2.GetString(1580689171), options.ToString());
            f_EndCurrentNode();
        }
    }

    public override void DrawString(string str, ObjectMap options)
    {
        lock (this)
        {
            // The font entry is read without a ContainsKey check.
            TextFont font = (TextFont)(options[StyleKey.Font]);
            if (font == null)
                font = FontConfiguration.GetInstance().CreateFormat(StringDecoder2.GetString(1580727311),
                1.0f, FontStyle.Regular);

            TextPosition superscript = TextPosition.Regular;
            if (options.ContainsKey(StyleKey.Superscript) == true)
                superscript = (TextPosition)(options[StyleKey.Superscript]);

            // The element name depends on the text position, with one name for each of the three
            // cases.
            switch (superscript)
            {
                case TextPosition.Subscript:
                    f_StartNode(StringDecoder2.GetString(1580689393));
                    break;
                case TextPosition.Superscript:
                    f_StartNode(StringDecoder2.GetString(1580689308));
                    break;
                case TextPosition.Regular:
                    f_StartNode(StringDecoder2.GetString(1580689317));
                    break;
            }

            // Black is used unless a color is given, and the attribute holds Color.ToString(), for
            // example "Color [Black]".
            Color color = Color.Black;
            if (options.ContainsKey(StyleKey.Color) == true)
                color = (Color)(options[StyleKey.Color]);

            f_NewAttribute(StringDecoder2.GetString(1580689337), font.GetFontName());
            f_NewAttribute(StringDecoder2.GetString(1580688974), font.GetSize().ToString());
            f_NewAttribute(StringDecoder2.GetString(1580688991), font.IsBold().ToString());
            f_NewAttribute(StringDecoder2.GetString(1580688978), font.IsItalic().ToString());

            f_NewAttribute(StringDecoder2.GetString(1580696711), color.ToString());

            // Must run while the text element is on top, because it may add the direction
            // attribute to it.
            f_CheckRightToLeft(str);

            // Closing here keeps each text run a leaf element.
            f_EndCurrentNode();
        }
    }

    void f_ParseForBullets(string str)
    {
        // Splitting by par
        string[] pars = str.Split('\r', StringSplitOptions.None);
        _consumed.SetGamma(_consumed.GetGamma() + pars.Length);

        // Splitting by space
        string[] words = str.Split(new char[] { ' ', '\t' },
        StringSplitOptions.RemoveEmptyEntries);
        _consumed.SetBeta(_consumed.GetBeta() + words.Length);
    }

    void f_CheckRightToLeft(string str)
    {
        var result = false;
        // The direction attribute is added once if any run is right-to-left, whatever the number
        // of such runs.
        List<BidiText.BidiRun> runs = BidiText.BuildBidiRuns(str);

        foreach (var run in runs)
            if (run.GetIsRtl()) result = true;

        if (result) f_NewAttribute(StringDecoder2.GetString(1580688995),
        StringDecoder2.GetString(1580669102));

        f_ParseForBullets(str);
    }

    public override void DrawBitmap(
        PointF Location,
        SizeF size,
        byte[] imageData,
        bool isMask,
        bool isIndexed,
        bool isVector,
        ObjectMap options)
    {
        // The file name comes from the current tick count plus a unique suffix, and FileMode.Create
        // replaces any existing file with that name.
        string ImageName = DateTime.Now.Ticks.ToString() + Guid.NewGuid().ToString("N") + StringDecoder2.GetString(1580695761);
        // The file is written before the lock is taken, and each call creates its own file.
        BinaryWriter ImageWriter = new BinaryWriter(new FileStream(
        _imageBasePath + ImageName, FileMode.Create));
        ImageWriter.Write(imageData);
        ImageWriter.Flush();
        ImageWriter.Close();

        lock (this)
        {
            // The element records only the generated file name, not _imageBasePath, and adds one
            // to delta.
            f_StartNode(StringDecoder2.GetString(1580688911));
            f_NewAttribute(StringDecoder2.GetString(1580724516), Location.ToString());
            f_NewAttribute(StringDecoder2.GetString(1580717151), size.ToString());
            f_NewAttribute(StringDecoder2.GetString(1580688899), ImageName);
            _consumed.SetDelta(_consumed.GetDelta() + 1);
            f_EndCurrentNode();
        }
    }

    /// <summary>
    /// DrawMap, Dispose, DrawShape and Flush add no XML and leave the counters unchanged.
    /// </summary>
    public override void DrawMap(StyledElement3 data,
    Dictionary<GraphicsPath2, int> opPerDict)
    { }

    public override void Dispose() { }

    public override void DrawShape(MultiLineLabel label) { }

    public override void Flush() { }

    /// <summary>
    /// Converts MetricsSnapshot values to XML and back; BeginFigure uses the first direction and
    /// VerifyCounters the second.
    /// </summary>
    internal sealed class CounterCodec
    {
        internal static string FormatCounters(MetricsSnapshot t)
        {
            // The decoded format string receives the seven counters in order, from alpha to eta.
            return String.Format(StringDecoder2.GetString(1580688669),
                    t.GetAlpha(), t.GetBeta(), t.GetGamma(),
                    t.GetDelta(), t.GetEpsilon(), t.GetZeta(), t.GetEta());
        }

        public static XmlDocument ToXmlDocument(MetricsSnapshot stats)
        {
            if (null == stats)
            {
                throw new ArgumentNullException(StringDecoder2.GetString(1580688459),
                                                StringDecoder2.GetString(1580688476));
            }
            XmlDocument res = new XmlDocument();
            // A parse failure is swallowed, leaving res with no document element.
            try
            {
                res.LoadXml(FormatCounters(stats));
            }
            catch { }
            return res;
        }

        /// <summary>
        /// Children with non-integer text or an unmatched name are skipped. Counters not found keep
        /// their fresh MetricsSnapshot values, and a later duplicate overwrites an earlier one.
        /// </summary>
        public static MetricsSnapshot ParseCounters(XmlNode statsRoot)
        {
            MetricsSnapshot res = new MetricsSnapshot();
            foreach (XmlNode node in statsRoot.ChildNodes)
            {
                int propValue;
                if (!int.TryParse(node.InnerText, out propValue))
                    continue;

                string name = node.Name;
                if (name == null)
                    continue;

                // Names are compared exactly, so case and prefix must match.
                if (name == StringDecoder2.GetString(1580688482))
                    res.SetAlpha(propValue);
                else if (name == StringDecoder2.GetString(1580688398))
                    res.SetBeta(propValue);
                else if (name == StringDecoder2.GetString(1580688410))
                    res.SetGamma(propValue);
                else if (name == StringDecoder2.GetString(1580688434))
                    res.SetDelta(propValue);
                else if (name == StringDecoder2.GetString(1580688601))
                    res.SetEpsilon(propValue);
                else if (name == StringDecoder2.GetString(1580688612))
                    res.SetZeta(propValue);
                else if (name == StringDecoder2.GetString(1580688422))
                    res.SetEta(propValue);
            }
            return res;
        }
    }
}
