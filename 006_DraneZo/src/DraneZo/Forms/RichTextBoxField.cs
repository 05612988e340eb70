/*
 * Keeps a rich text form field's markup and its plain-text value in step, and turns that markup
 * into page drawing operators. Setting Value, RichTextValue or FormattedValue goes through
 * SetRichTextValue. That method stores markup in the field dictionary, wrapping input that is not
 * already in the expected form, and passes the extracted plain text to the base class.
 * BuildAppearanceOperators parses the stored markup again and walks it with DrawRichTextNode. The
 * walk feeds styled text runs into the layout held in the reader field, which must be created
 * before the walk starts. ExportField and ImportField copy the justification, default style and
 * rich value to and from an exchange container.
 */
using DraneZo.Annotations;
using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo.Forms
{
    /// <summary>
    /// Rich Text Box field
    /// </summary>
    public sealed class RichTextBoxField : TextBoxField
    {
        private double lastInsetsTop;
        private double lastInsetsLeft;
        private double lastInsetsBottom;
        private double lastInsetsRight;
        private List<Operator> beforeOps;
        private List<Operator> afterOps;
        /// <summary>
        /// Text layout for the appearance being built; BuildAppearanceOperators creates it before
        /// the tree walk, because DrawRichText adds every text run to it.
        /// </summary>
        private TextLineLayout2 reader;

        /// <summary>
        /// Gets or sets a default style string.
        /// </summary>
        public string Style
        {
            get
            {
                // Returns the stored default style string, which BuildAppearanceOperators prefers
                // over the default appearance when it is not null.
                return CommonHelpers.GetStringEntry(this.GetDictionary(), MessageLookup.GetString(1581218477));
            }
            set
            {
                this.GetDictionary().AddChild(MessageLookup.GetString(1581218477), new EncodedText2((DocumentContext)this.GetContext(), value));
            }
        }
        private string ConvertEntitiesToCharacters(string value)
        {
            // Keeps replacing until no match remains, so a match that only appears after one pass
            // is also replaced.
            while (value.IndexOf(MessageLookup.GetString(1580694417)) != -1)
                value = value.Replace(MessageLookup.GetString(1580694417), MessageLookup.GetString(1581169916));
            return value;
        }

        /// <summary>
        /// Gets or sets RichText value.
        /// </summary>
        public string RichTextValue
        {
            get
            {
                if (GetDictionary().ContainsKey(MessageLookup.GetString(1581028969)))
                {
                    // Returns null, not an empty string, when the entry is absent;
                    // BuildAppearanceOperators treats null as nothing to draw.
                    return CommonHelpers.GetStringEntry(GetDictionary(), MessageLookup.GetString(1581028969));
                }
                return null;
            }
            set
            {
                SetRichTextValue(value);
            }
        }

        /// <summary>
        /// Gets or sets a formatted value
        /// </summary>
        public string FormattedValue { get => RichTextValue; set => RichTextValue = value; }

        /// <summary>
        /// Gives null instead of throwing when the text is not well-formed XML, so callers can test
        /// several candidate forms in turn.
        /// </summary>
        private XmlDocument TryParseXML(string value)
        {
            try
            {
                var document = new SafeXmlDocument();
                document.LoadXml(value);
                return document;
            }
            catch (XmlException)
            {
                return null;
            }

        }

        /// <summary>
        /// Routes any incoming value into a stored markup string plus a plain-text value. If the
        /// input already parses with exactly one element of the looked-up root tag, it is stored as
        /// is. Otherwise the text is recovered from whatever parses, and the value is wrapped in
        /// the lookup format template.
        /// </summary>
        private void SetRichTextValue(string value)
        {
            // Null is treated as an empty string, so the dictionary entry is always written.
            value = value ?? string.Empty;
            var textValue = ExtractTextValue(value);

            var rvString = value;
            // A null textValue means the input is not a single-root markup document, so it has to
            // be wrapped before it is stored.
            if (textValue == null)
            {
                var document = TryParseXML(value);
                if (document == null)
                {
                    // A second attempt is made after entity replacement; the converted string is
                    // kept only if it then parses.
                    var convertedValue = ConvertEntitiesToCharacters(value);
                    document = TryParseXML(convertedValue);
                    if (document != null)
                    {
                        rvString = convertedValue;
                    }
                }
                if (document != null)
                {
                    textValue = ExtractTextValue(document);
                }
                else
                {
                    // When nothing parses, the raw string itself becomes the plain-text value.
                    textValue = rvString;
                }

                var xmlValue = rvString;
                // Text that is neither an XML document nor a valid fragment inside a wrapper
                // element is escaped. For example, "a<b" fails both tests, so it is stored as
                // "a&lt;b" and cannot break the later parse.
                if (TryParseXML(rvString) == null && TryParseXML("<body>" + rvString + "</body>") == null)
                    xmlValue = System.Security.SecurityElement.Escape(rvString);
                rvString = string.Format(MessageLookup.GetString(1581028960), MessageLookup.GetString(1580700799), MessageLookup.GetString(1581113956), xmlValue);
            }
            GetDictionary().AddChild(MessageLookup.GetString(1581028969), new EncodedText2((DocumentContext)GetContext(), rvString));
            // The base value gets only the extracted plain text, never the markup.
            base.Value = textValue;
        }

        /// <summary>
        /// Gets or sets a value of the field.
        /// </summary>
        public override string Value
        {
            get
            {
                // Returns the plain text kept by the base class; the markup is read through
                // RichTextValue.
                return base.Value;
            }
            set
            {
                // Assigning plain text here also rewrites the stored markup, because it goes
                // through the same wrapping path as RichTextValue.
                SetRichTextValue(value);
            }
        }
        /// <summary>
        /// Flattens a node to plain text by joining Text nodes depth first. An element with the
        /// looked-up name first contributes the looked-up separator string. Other node types add
        /// only what their children produce.
        /// </summary>
        private string ExtractTextValue(XmlNode node)
        {
            string result = string.Empty;
            if (node.NodeType == XmlNodeType.Element)
            {
                if (node.Name == MessageLookup.GetString(1580726288))
                {
                    result = MessageLookup.GetString(1580706464);
                }
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Text)
                {
                    result += child.Value;
                }
                else
                {
                    result += ExtractTextValue(child);
                }
            }
            return result;
        }
        /// <summary>
        /// Returns null unless the string parses and holds exactly one element with the looked-up
        /// root tag. Zero or several matches both give null, just as a parse error does.
        /// </summary>
        private string ExtractTextValue(string value)
        {
            XmlDocument document = null;
            string result = null;

            try
            {
                document = new SafeXmlDocument();
                document.LoadXml(value);
                var nodes = document.GetElementsByTagName(MessageLookup.GetString(1580716514));
                if (nodes.Count == 1)
                {
                    result = ExtractTextValue(nodes[0]);
                }
            }
            catch (Exception e)
            {
                // Parse failures are swallowed here; the null result tells SetRichTextValue to
                // take the wrapping path.
                CommonHelpers.IgnoreException(e);
            }
            return result;
        }

        /// <summary>
        /// Recursive dispatch over the markup tree. Text is laid out with the style passed down,
        /// and known elements pick a handler that may derive a new style for their subtree. Any
        /// other element simply recurses into its children with the current style.
        /// </summary>
        private void DrawRichTextNode(XmlNode node, TextLineLayout2.TextStyle reader)
        {
            if (node.NodeType == XmlNodeType.Text)
            {
                DrawRichText(node.InnerText, reader);
                return;
            }
            if (node.NodeType == XmlNodeType.Element)
            {
                if (node.Name == MessageLookup.GetString(1580716535))
                {
                    DrawBold(node, reader);
                    return;
                }
                if (node.Name == MessageLookup.GetString(1580694163))
                {
                    DrawItalic(node, reader);
                    return;
                }
                if (node.Name == MessageLookup.GetString(1580716514))
                {
                    DrawRichTextFormat(node, reader);
                    return;
                }
                if (node.Name == MessageLookup.GetString(1580674416))
                {
                    // The style is cloned before the flag is set, so the change applies to the
                    // copy this subtree is drawn with.
                    reader = (TextLineLayout2.TextStyle)reader.Clone();
                    reader.SetItalic(true);
                    DrawItalic(node, reader);
                    return;
                }
                if (node.Name == MessageLookup.GetString(1580711592))
                {
                    reader = (TextLineLayout2.TextStyle)reader.Clone();
                    reader.SetBold(true);
                    DrawItalic(node, reader);
                    return;
                }
                if (node.Name == MessageLookup.GetString(1580726288))
                {
                    // This element emits the looked-up separator before its children, mirroring
                    // what ExtractTextValue adds for the same element name.
                    DrawRichText(MessageLookup.GetString(1580706464), reader);
                    foreach (XmlNode child in node)
                    {
                        DrawRichTextNode(child, reader);
                    }
                    return;
                }

                foreach (XmlNode child in node)
                {
                    DrawRichTextNode(child, reader);
                }
            }
        }

        /// <summary>
        /// Splits a string into text runs for the layout. For example, with Multiline on,
        /// "ab\r\ncd" adds "ab", the separator and "cd" as three runs.
        /// </summary>
        private void DrawRichText(string str, TextLineLayout2.TextStyle reader)
        {
            string word = string.Empty;

            for (int i = 0; i < str.Length; i++)
            {
                switch (str[i])
                {
                    // Carriage returns are dropped, so CRLF and LF give the same output.
                    case '\r':
                        break;
                    case '\n':
                        if (Multiline)
                        {
                            if (word != string.Empty)
                            {
                                this.reader.AddText(word, reader);
                            }
                            this.reader.AddText(MessageLookup.GetString(1580706464), reader);
                            word = string.Empty;
                        }
                        else
                        {
                            // In single-line mode a line feed does not break the line; a
                            // substitute string is appended to the current run instead.
                            word = word + MessageLookup.GetString(1580706615);
                        }
                        break;
                    default:
                        // Other control characters below 32 are also replaced by the substitute
                        // string rather than passed to the layout.
                        if (str[i] < 32)
                        {
                            word = word + MessageLookup.GetString(1580706615);
                            break;
                        }
                        else
                        {
                            word = word + str[i];
                        }
                        break;
                }
            }
            if (word != string.Empty)
            {
                this.reader.AddText(word, reader);
            }
        }

        private void DrawRichTextFormat(XmlNode node, TextLineLayout2.TextStyle reader)
        {
            if (node.Attributes[MessageLookup.GetString(1580698838)] != null)
            {
                string styleStr = node.Attributes[MessageLookup.GetString(1580698838)].InnerText;
                // The attribute's property string is applied on top of the inherited style, and
                // the result is used only for this element's children.
                reader = reader.WithProperties(styleStr);

            }
            foreach (XmlNode child in node.ChildNodes)
            {
                DrawRichTextNode(child, reader);
            }
        }

        private void DrawBold(XmlNode node, TextLineLayout2.TextStyle reader)
        {
            string styleStr = string.Empty;
            if (node.Attributes[MessageLookup.GetString(1580698838)] != null)
            {
                styleStr = node.Attributes[MessageLookup.GetString(1580698838)].InnerText;
                reader = reader.WithProperties(styleStr);
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                DrawRichTextNode(child, reader);
            }
        }

        private void DrawItalic(XmlNode node, TextLineLayout2.TextStyle reader)
        {
            string styleStr = string.Empty;
            if (node.Attributes[MessageLookup.GetString(1580698838)] != null)
            {
                styleStr = node.Attributes[MessageLookup.GetString(1580698838)].InnerText;
                reader = reader.WithProperties(styleStr);
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                DrawRichTextNode(child, reader);
            }
        }

        internal override bool IsSupportedForAppearance()
        {
            return true;
        }

        /// <summary>
        /// Builds the appearance stream operators for one appearance state. It resets the layout
        /// and parses the stored markup, then derives the base style. After the walk it wraps the
        /// base text operators and the layout output in a marked-content and graphics-state pair.
        /// </summary>
        internal override List<Operator> BuildAppearanceOperators(Annotation.AppearanceStateKey level, Annotation widget)
        {
            if (DocumentSource2.Current.GetCatalog().GetAcroForm() != null
                && DocumentSource2.Current.GetCatalog().GetAcroForm().ContainsKey(MessageLookup.GetString(1581196425)))
            {
                var xfa = DocumentSource2.Current.GetCatalog().GetAcroForm()[MessageLookup.GetString(1581196425)].GetJallaRioictionary();
                if (xfa.ContainsKey(MessageLookup.GetString(1580727635)))
                {
                    xfa[MessageLookup.GetString(1580727635)].GetJallaRioictionary();
                }
            }

            if (Appearance[MessageLookup.GetString(1580565994)].Content
                .GetJallaRioictionary()
                .ContainsKey(MessageLookup.GetString(1580206073)))
            {
                var stn = Appearance[MessageLookup.GetString(1580565994)].Content
                    .GetJallaRioictionary()[MessageLookup.GetString(1580206073)]
                    .GetJallaRioictionary();
                if (stn != null)
                {
                    if (stn.ContainsKey(MessageLookup.GetString(1580727635)))
                    {
                        stn[MessageLookup.GetString(1580727635)].GetJallaRioictionary();
                    }
                }
            }

            lastInsetsRight = widget.Rect.Height / 2.0;
            List<Operator> operators = new List<Operator>();
            // No stored markup gives an empty operator list, not an exception.
            if (RichTextValue == null)
            {
                return operators;
            }


            var xForm = this.Appearance[level.Name];
            // The layout must exist before DrawRichTextNode runs, since every text run is added to
            // it.
            reader = new TextLineLayout2(widget.GetDictionary(), widget.Rect, base.Multiline, xForm.Resources.GetDictionary(), xForm.BBox, 0.0);
            reader.SetFitToHeight(true);
            var document = new SafeXmlDocument();
            // A stored value that does not parse or lacks the root element gets no operators.
            try
            {
                document.LoadXml(RichTextValue);
            }
            catch (XmlException)
            {
                return operators;
            }

            // An index past the end of the node list yields null, which the next check turns into
            // an empty result.
            var rootNode = document.GetElementsByTagName(MessageLookup.GetString(1580716514))[0];
            if (rootNode == null)
            {
                return operators;
            }
            var style = new TextLineLayout2.TextStyle();

            // A stored style string takes precedence; the default appearance is consulted only
            // when no style is stored.
            if (Style != null)
            {
                style = style.WithProperties(Style);
            }
            else
            if (DefaultAppearance != null)
            {
                // Font name and size are applied only when set, with the size required to be above
                // zero; the colour is always copied.
                if (DefaultAppearance.FontName != string.Empty &&
                    DefaultAppearance.FontName != null)
                {
                    style.SetFontFamily(DefaultAppearance.FontName);
                }
                if (DefaultAppearance.FontSize > 0.0f)
                {
                    style.SetFontSize(DefaultAppearance.FontSize);
                }
                style.SetColor(DefaultAppearance.TextColor);
            }

            if (IsComb())
            {
                // Comb fields force one looked-up style property to a fixed value before drawing.
                style.properties[MessageLookup.GetString(1580724533)] = MessageLookup.GetString(1580700866);
            }
            DrawRichTextNode(rootNode, style);
            afterOps = new List<Operator>();
            beforeOps = new List<Operator>();

            // Operators are emitted in a fixed order: begin marked content, save state, base text
            // operators, laid-out rich text, then end marked content and restore state.
            operators.Add(new DraneZo.Operators.BMC(MessageLookup.GetString(1581216420)));
            operators.Add(new DraneZo.Operators.GSave());
            operators.AddRange(base.BuildTextOperators(level, widget));
            operators.AddRange(reader.BuildOperators());
            operators.Add(new DraneZo.Operators.EMC());
            operators.Add(new DraneZo.Operators.GRestore());
            return operators;
        }

        /// <summary>
        /// Gets or sets a justification to align the text after positioning it within draw area.
        /// </summary>
        public Justification Justify
        {
            get
            {
                // A missing entry reads as 0, cast to Justification.
                return (Justification)CommonHelpers.GetIntEntry(this.GetDictionary(), MessageLookup.GetString(1580566010), 0);
            }
            set
            {
                // The enum is stored as its integer value in a numeric object.
                this.GetDictionary().AddChild(MessageLookup.GetString(1580566010), new NumericValue4((double)((int)value)));
            }
        }
        internal override void InitializeAppearance(DocumentContext context)
        {
            base.InitializeAppearance(context);
            // Sets an entry to 1 << 25, which is 33554432, a number with only bit 25 set.
            GetDictionary().AddChild(MessageLookup.GetString(1581219054), new NumericValue4((double)(1 << 25)));
        }
        internal override FieldExportData ExportField(out FieldSerializationResult result, ExportFieldsOptions options)
        {
            // Field type is forced to RichTextBox after the base export.
            FieldExportData baseFieldsContainer = base.ExportField(out result, options);
            baseFieldsContainer.FieldType = FieldType.RichTextBox;
            // Each entry is copied only if present in the dictionary, so absent entries leave the
            // container's fields as the base export set them.
            if (GetDictionary().ContainsKey(MessageLookup.GetString(1580566010)))
            {
                baseFieldsContainer.Justification = Justify;
            }
            if (GetDictionary().ContainsKey(MessageLookup.GetString(1581218477)))
            {
                baseFieldsContainer.DefaultStyle = Style;
            }
            if (GetDictionary().ContainsKey(MessageLookup.GetString(1581028969)))
            {
                baseFieldsContainer.RichTextValue = RichTextValue;
            }
            return baseFieldsContainer;
        }

        internal override FieldSerializationResult ImportField(FieldExportData fieldsContainer, ImportFieldsOptions importer)
        {
            // The base import runs first; the rich-specific values are then applied only when the
            // container supplies them, so missing values leave existing entries untouched.
            FieldSerializationResult result = base.ImportField(fieldsContainer, importer);
            if (fieldsContainer.Justification != null)
            {
                Justification? justification = fieldsContainer.Justification;
                if (justification.HasValue)
                {
                    this.Justify = fieldsContainer.Justification.Value;
                }
            }
            if (fieldsContainer.DefaultStyle != null)
            {
                this.Style = fieldsContainer.DefaultStyle;
            }
            if (fieldsContainer.RichTextValue != null)
            {
                // Goes through SetRichTextValue, so the imported markup also refreshes the
                // plain-text value.
                this.RichTextValue = fieldsContainer.RichTextValue;
            }
            return result;
        }
    }

}
