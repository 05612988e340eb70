/*
 * Stores and renders rich text for a form text field. Assigning Value, RichTextValue or
 * FormattedValue runs SetRichTextValue, which writes an XHTML body under the "RV" key and stores a
 * plain-text copy as the base Value. BuildAppearanceOperators later reparses RV and walks it with
 * ParseHtmlElement, which feeds styled text runs into the rtfText renderer. It then wraps the
 * renderer output in marked-content and graphics-state operators. The rtfText field is the state
 * shared between the build step and the walk, so BuildAppearanceOperators creates it before any
 * ProcessHTMLText call.
 */
namespace DraneZo.Forms
{
    using DraneZo;
    using DraneZo.Annotations;
    using DraneZo.Forms;
    using DraneZo.Operators;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Security;
    using System.Text;
    using System.Xml;
    using System.Xml.XPath;

    /// <summary>This type represents a text box field that contains rich text.</summary>
    public sealed partial class RichTextBoxField : TextBoxField
    {
        /// <summary>Gets or sets the default style string for the RichTextBoxField.</summary>
        public string Style
        {
            get
            {
                // Reads the style string from the "DS" entry of the dictionary returned by
                // EndUpdateAppearance. BuildAppearanceOperators prefers this style over
                // DefaultAppearance when it is not null.
                return DataEntryReader.GetString(base.EndUpdateAppearance(), "DS");
            }
            set
            {
                base.EndUpdateAppearance().Update("DS", new PdfStringValue((FormContext) this.BeginUpdateAppearances(), value));
            }
        }

        /// <summary>
        /// Returns S with every U+FEFF byte-order-mark character removed. SetRichTextValue uses it
        /// to retry XML parsing when a leading mark made the first parse fail.
        /// </summary>
        private string Remove(string S)
        {
            while (S.IndexOf("\xfeff", StringComparison.Ordinal) != -1)
            {
                S = S.Replace("\xfeff", "");
            }
            return S;
        }

        /// <summary>Gets or sets the rich text value of the field.</summary>
        public string RichTextValue
        {
            get
            {
                // RV may be stored either as a string or as a stream. A stream's bytes are decoded
                // as UTF-8, and a missing key gives null.
                if (base.EndUpdateAppearance().ContainsKey("RV"))
                {
                    if (!(DataEntryReader.GetObject(base.EndUpdateAppearance(), "RV") is MemoryStream))
                    {
                        return DataEntryReader.GetString(base.EndUpdateAppearance(), "RV");
                    }
                    MemoryStream stream = DataEntryReader.GetObject(base.EndUpdateAppearance(), "RV") as MemoryStream;
                    if (stream != null)
                    {
                        return Encoding.UTF8.GetString(stream.ToArray());
                    }
                }
                return null;
            }
            set
            {
                this.SetRichTextValue(value);
            }
        }

        /// <summary>Gets or sets the rich text field value.</summary>
        public string FormattedValue
        {
            get
            {
                return this.RichTextValue;
            }
            set
            {
                this.RichTextValue = value;
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the text is not well-formed XML, so callers can
        /// use null as a "not XML" test. The XmlResolver is cleared so external DTDs and entities
        /// are not fetched.
        /// </summary>
        private XmlDocument ParseRichTextInXML(string xml)
        {
            XmlDocument document = null;
            try
            {
                MarkupDocument document2 = new MarkupDocument();
                document2.XmlResolver = null;
                document2.LoadXml(xml);
                document = document2;
            }
            catch
            {
            }
            return document;
        }

        /// <summary>
        /// Inserts '\r' after each '\n' that is not already followed by '\r'. For example, "a\nb"
        /// becomes "a\n\rb". A '\n' at the very end gets no '\r', because the loop ends before it
        /// can see a following character.
        /// </summary>
        private string ProcessRichTextStringValue(string richText)
        {
            char ch2;
            char linefeed = '\0';
            string str = string.Empty;
            for (int i = 0; i < richText.Length; i++)
            {
                ch2 = linefeed;
                linefeed = richText[i];
                if ((ch2 == '\n') && (linefeed != '\r'))
                {
                    str = str + "\r";
                }
                str = str + linefeed;
            }
            return str;
        }

        /// <summary>
        /// Null is treated as empty. If the input already parses with exactly one body element, it
        /// is stored unchanged as RV. Otherwise it is wrapped in an XHTML body before it is stored.
        /// In both cases the extracted plain text becomes the base Value.
        /// </summary>
        private void SetRichTextValue(string richText)
        {
            richText = richText ?? string.Empty;
            string str = this.GetRichTextFromString(richText);
            string text2 = richText;
            // Input that is not a single-body document is first parsed as bare XML. If that fails,
            // it is parsed again with U+FEFF stripped, and the stripped text is kept when that
            // second parse succeeds.
            if (str == null)
            {
                XmlDocument document = this.ParseRichTextInXML(richText);
                if (document == null)
                {
                    string richText2 = this.Remove(richText);
                    document = this.ParseRichTextInXML(richText2);
                    if (document != null)
                    {
                        richText = richText2;
                    }
                }
                if (document != null)
                {
                    str = this.GetRichTextFromXmlNode(document);
                }
                else
                {
                    // When neither parse succeeds, the raw input itself serves as the plain-text
                    // value.
                    str = richText;
                }
                string str2 = richText;
                // Text is escaped only when it is not XML either alone or wrapped in body. For
                // example, "a < b" fails both parses and is stored as "a &lt; b", so the body
                // written below always parses.
                if (this.ParseRichTextInXML(richText) == null && this.ParseRichTextInXML("<body>" + richText + "</body>") == null)
                {
                    str2 = SecurityElement.Escape(richText);
                }
                text2 = @"<?xml version=""1.0""?><body xmlns=""http://www.w3.org/1999/xhtml"">" + str2 + @"</body>";
            }
            base.EndUpdateAppearance().Update("RV", new PdfStringValue((FormContext) this.BeginUpdateAppearances(), text2));
            // Calls the base setter directly, because this class's Value setter would loop back
            // into SetRichTextValue.
            base.Value = this.ProcessRichTextStringValue(str);
        }

        /// <summary>Gets or sets the value of the field.</summary>
        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // Every assignment to Value is routed through the rich-text path, so RV and the
                // plain value stay in step.
                this.SetRichTextValue(value);
            }
        }

        /// <summary>
        /// Builds plain text by concatenating Text nodes depth-first and putting "\n" before each
        /// li element's content. Only nodes of type Text contribute directly. Other leaf kinds,
        /// such as CDATA sections, have no children and add nothing.
        /// </summary>
        private string GetRichTextFromXmlNode(XmlNode node)
        {
            string str = string.Empty;
            if (node.NodeType == XmlNodeType.Element)
            {
                if (node.Name == "li")
                {
                    str = "\n";
                }
            }
            foreach (XmlNode node2 in node.ChildNodes)
            {
                if (node2.NodeType == XmlNodeType.Text)
                {
                    str = str + node2.Value;
                    continue;
                }
                str = str + this.GetRichTextFromXmlNode(node2);
            }
            return str;
        }

        /// <summary>
        /// Returns null when the XML does not load or has zero or several body elements.
        /// SetRichTextValue reads a null result as "needs wrapping".
        /// </summary>
        private string GetRichTextFromString(string xml)
        {
            string richText = null;
            try
            {
                MarkupDocument document = new MarkupDocument();
                document.XmlResolver = null;
                document.LoadXml(xml);
                XmlNodeList elementsByTagName = document.GetElementsByTagName("body");
                if (elementsByTagName.Count == 1)
                {
                    richText = this.GetRichTextFromXmlNode(elementsByTagName[0]);
                }
            }
            catch (Exception)
            {
            }
            return richText;
        }

        /// <summary>
        /// Dispatches on element name and passes the current style down to children. The u and del
        /// branches clone the style before changing it, so siblings and the parent keep their own
        /// state. Both branches then reuse ProcessHTMLItalic to read the style attribute and walk
        /// the children.
        /// </summary>
        private void ParseHtmlElement(XmlNode node, RichTextRenderer.RichTextState fontstyle)
        {
            if (node.NodeType == XmlNodeType.Text)
            {
                this.ProcessHTMLText(node.InnerText, fontstyle);
            }
            else if (node.NodeType == XmlNodeType.Element)
            {
                if (node.Name == "b")
                {
                    this.ProcessHTMLBold(node, fontstyle);
                }
                else if (node.Name == "i")
                {
                    this.ProcessHTMLItalic(node, fontstyle);
                }
                else if (node.Name == "body")
                {
                    this.ProcessHTMLBody(node, fontstyle);
                }
                else if (node.Name == "u")
                {
                    fontstyle = (RichTextRenderer.RichTextState) fontstyle.Clone();
                    fontstyle.SetUnderline(true);
                    this.ProcessHTMLItalic(node, fontstyle);
                }
                else if (node.Name == "del")
                {
                    fontstyle = (RichTextRenderer.RichTextState) fontstyle.Clone();
                    fontstyle.SetStrikeOut(true);
                    this.ProcessHTMLItalic(node, fontstyle);
                }
                else if (node.Name == "li")
                {
                    // An li element emits a line break and then its children.
                    this.ProcessHTMLText("\n", fontstyle);
                    foreach (XmlNode node2 in node.ChildNodes)
                    {
                        this.ParseHtmlElement(node2, fontstyle);
                    }
                }
                else
                {
                    // Unknown elements read no attributes and pass the inherited style unchanged
                    // to all their children.
                    foreach (XmlNode node2 in node)
                    {
                        this.ParseHtmlElement(node2, fontstyle);
                    }
                }
            }
        }

        /// <summary>
        /// Sends text to the renderer in runs. '\r' is dropped, and each '\n' becomes its own run.
        /// For example, "a\r\nb" produces the three runs "a", "\n" and "b". Empty runs are never
        /// added.
        /// </summary>
        private void ProcessHTMLText(string str, RichTextRenderer.RichTextState fontstyle)
        {
            string str2 = string.Empty;
            foreach (char ch in str)
            {
                if (ch != '\r')
                {
                    if (ch != '\n')
                    {
                        str2 = str2 + ch;
                        continue;
                    }
                    if (str2 != string.Empty)
                    {
                        this.rtfText.AddText(str2, fontstyle);
                    }
                    this.rtfText.AddText("\n", fontstyle);
                    str2 = string.Empty;
                }
            }
            if (str2 != string.Empty)
            {
                this.rtfText.AddText(str2, fontstyle);
            }
        }

        /// <summary>
        /// When the element carries the looked-up attribute, its text is applied through
        /// ChangeFontStyle. Because the result replaces only the local state, only this element's
        /// descendants see the change.
        /// </summary>
        private void ProcessHTMLBold(XmlNode node, RichTextRenderer.RichTextState fontstyle)
        {
            if (node.Attributes[StringTable.GetString(-319894386)] != null)
            {
                string fontStyleName = node.Attributes[StringTable.GetString(-319894386)].InnerText;
                fontstyle = fontstyle.ChangeFontStyle(fontStyleName);
            }
            foreach (XmlNode node2 in node.ChildNodes)
            {
                this.ParseHtmlElement(node2, fontstyle);
            }
        }

        /// <summary>
        /// Same attribute handling as ProcessHTMLBold, applied to the body element. Styles set here
        /// become the base for the whole document walk.
        /// </summary>
        private void ProcessHTMLBody(XmlNode node, RichTextRenderer.RichTextState fontstyle)
        {
            string fontStyleName = string.Empty;
            if (node.Attributes[StringTable.GetString(-319894386)] != null)
            {
                fontStyleName = node.Attributes[StringTable.GetString(-319894386)].InnerText;
                fontstyle = fontstyle.ChangeFontStyle(fontStyleName);
            }
            foreach (XmlNode node2 in node.ChildNodes)
            {
                this.ParseHtmlElement(node2, fontstyle);
            }
        }

        /// <summary>
        /// Same attribute handling as ProcessHTMLBold. It is also used for u and del, whose
        /// underline or strike-out state has already been set on a cloned style.
        /// </summary>
        private void ProcessHTMLItalic(XmlNode node, RichTextRenderer.RichTextState fontstyle)
        {
            string fontStyleName = string.Empty;
            if (node.Attributes[StringTable.GetString(-319894386)] != null)
            {
                fontStyleName = node.Attributes[StringTable.GetString(-319894386)].InnerText;
                fontstyle = fontstyle.ChangeFontStyle(fontStyleName);
            }
            foreach (XmlNode node2 in node.ChildNodes)
            {
                this.ParseHtmlElement(node2, fontstyle);
            }
        }

        /// <summary>
        /// Always returns true, so the appearance is rebuilt whenever it is requested.
        /// </summary>
        internal override bool ShouldRegenerateAppearance()
        {
            return true;
        }

        internal override List<Operator> BuildAppearanceOperators(Annotation.AppearanceParameters a, Annotation b)
        {
            List<Operator> list;
            RichTextRenderer.RichTextState fontstyle;
            if (DocumentContext.Current.GetCatalog().GetAcroForm() != null)
            {
                if (DocumentContext.Current.GetCatalog().GetAcroForm().ContainsKey("DR"))
                {
                    PdfDictionary dictionary5 = DocumentContext.Current.GetCatalog().GetAcroForm()["DR"].GetDictionary();
                    if (dictionary5.ContainsKey("Font"))
                    {
                        PdfDictionary dictionary6 = dictionary5["Font"].GetDictionary();
                    }
                }
            }
            if (base.Appearance["Normal"].Source.GetDictionary().ContainsKey(StringTable.GetString(-319943944)))
            {
                PdfDictionary dictionary7 = base.Appearance["Normal"].Source.GetDictionary()[StringTable.GetString(-319943944)].GetDictionary();
                if (dictionary7 != null)
                {
                    if (dictionary7.ContainsKey("Font"))
                    {
                        PdfDictionary dictionary8 = dictionary7["Font"].GetDictionary();
                    }
                }
            }
            // Stores half the annotation rectangle's height in a field before any early return.
            this.halfHeight = b.Rect.Height / 2.0;
            list = new List<Operator>();
            // Each early return gives an empty operator list: RV is absent, RV is not well-formed
            // XML, or RV has no body element. Values written by SetRichTextValue always contain a
            // body.
            if (this.RichTextValue == null)
            {
                return list;
            }
            this.rtfText = new RichTextRenderer(b, this.Multiline);
            MarkupDocument doc = new MarkupDocument();
            doc.XmlResolver = null;
            // RV is expected to parse here; SetRichTextValue guarantees that for values it wrote,
            // but a document's own RV that does not parse or has no body gets an empty appearance.
            try
            {
                doc.LoadXml(this.RichTextValue);
            }
            catch (XmlException)
            {
                return list;
            }
            XmlNode node = doc.GetElementsByTagName("body")[0];
            if (node == null)
            {
                return list;
            }
            // Sets up the starting style: the DS style string if present, otherwise the font name,
            // size and colour from DefaultAppearance. An empty or null name and a size of zero or
            // less are skipped and left at the state's defaults.
            fontstyle = new RichTextRenderer.RichTextState();
            if (this.Style != null)
            {
                fontstyle = fontstyle.ChangeFontStyle(this.Style);
            }
            else if (base.DefaultAppearance != null)
            {
                if ((base.DefaultAppearance.FontName != string.Empty) && (base.DefaultAppearance.FontName != null))
                {
                    fontstyle.SetFontName(base.DefaultAppearance.FontName);
                }
                if (base.DefaultAppearance.FontSize > 0.0)
                {
                    fontstyle.SetFontSize(base.DefaultAppearance.FontSize);
                }
                fontstyle.SetFontColor(base.DefaultAppearance.TextColor);
            }
            // When ShouldWalkChildren returns true, the text-align entry is forced to "left" on
            // the root style, and every nested style derives from it.
            if (this.ShouldWalkChildren())
            {
                fontstyle.IndexedStyles["text-align"] = "left";
            }
            this.ParseHtmlElement(node, fontstyle);
            // Both font lists are replaced with new empty lists on every build.
            this.newGeneratedFonts = new List<Operator>();
            this.newModifiedResourcedFonts = new List<Operator>();
            // Operators are emitted in this order: BMC /Tx, GSave, the base class's default
            // formatting commands, the rendered text, EMC and GRestore.
            list.Add(new BMC("/Tx"));
            list.Add(new GSave());
            list.AddRange(base.GetDefaultFormattedCommands(a, b));
            list.AddRange(this.rtfText.GetAppearanceText());
            list.Add(new EMC());
            list.Add(new GRestore());
            return list;
        }

        /// <summary>Gets or sets the left/center/right text alignment of the field.</summary>
        public Justification Justify
        {
            get
            {
                // The value is stored as an integer under a looked-up key. When the key is absent
                // it reads as 0, cast to Justification.
                return (Justification) DataEntryReader.GetInt(base.EndUpdateAppearance(), StringTable.GetString(-319925854), 0);
            }
            set
            {
                base.EndUpdateAppearance().Update(StringTable.GetString(-319925854), new PdfNumberValue((double) (int) value));
            }
        }

        internal override void InitializeAppearance(FormContext context)
        {
            base.InitializeAppearance(context);
            // Writes Ff as 33554432 (2^25, a single bit) after the base initialization has run.
            base.EndUpdateAppearance().Update("Ff", new PdfNumberValue(3.3554432E+07));
        }
    }
}
