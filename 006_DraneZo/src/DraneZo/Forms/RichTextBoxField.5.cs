/*
 * Keeps a rich-text form field's markup in the field dictionary, alongside a plain-text copy in
 * the inherited Value, and draws its appearance by walking that markup into a TextLayout. Every
 * write goes through SetRichTextValue, which accepts well-formed markup, text that only needs
 * escaping, or bare text that it wraps in a template, and then derives the plain value from it.
 * BuildAppearanceOperators parses the stored markup again and recurses through FillContent and its
 * helpers, which hand styled runs to the shared rtEditor before its operators are collected.
 * Signature holds the signing metadata, the PFX stream and password, and the certificate details.
 * A loaded signature dictionary is checked against sanitization rules before use, then verified or
 * signed through the document processor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;
using System.Xml;
using DraneZo.Operators;
namespace DraneZo.Forms
{
    /// <summary>
    /// Represents a rich text field.
    /// </summary> 
    public sealed class RichTextBoxField : TextBoxField
    {
        double width;
        double height;
        double maxScrollWidth;
        double maxScrollHeight;
        List<Operator> lineBuilderInput;
        List<Operator> hyperLinkInput;
        /// <summary>
        /// Layout that receives the text runs during one appearance build. FillText writes into it,
        /// so BuildAppearanceOperators must create it before FillContent runs, and it is replaced
        /// on each build that has rich text.
        /// </summary>
        TextLayout rtEditor;
        
        /// <summary>
        /// The default style string.
        /// </summary> 
        public string Style
        {
            get
            {
                // Reads the default style entry. BuildAppearanceOperators treats a null result as
                // "no default style" and falls back to the default appearance.
                return Codec.GetString(GetDictionary(), StringTable.GetString(1670596695));
            }
            set
            {
                // The string is stored as a FieldValueObject bound to this field's data cursor,
                // which is the same way SetRichTextValue stores the markup.
                GetDictionary().Set(StringTable.GetString(1670596695), new FieldValueObject((IDomNode)GetDataCursor(), value));
            }
        }

        /// <summary>
        /// Replaces every occurrence of one string-table entry with another, repeating the pass
        /// until none remain. SetRichTextValue keeps the result only if it then parses as XML.
        /// </summary>
        string EscapeSpecialChars(string value)
        {
            while (value.IndexOf(StringTable.GetString(1671117703)) != -1)
            {
                value = value.Replace(StringTable.GetString(1671117703), StringTable.GetString(1670578549));
            }
            return value;
        }
        
        /// <summary>
        /// The rich text value of the field.
        /// </summary>
        public string RichTextValue
        {
            get
            {
                // The entry may be stored either as a string or as a MemoryStream. A stream is
                // decoded as UTF-8 from its whole buffer. A missing key gives null, which makes
                // BuildAppearanceOperators emit no operators.
                if (GetDictionary().ContainsKey(StringTable.GetString(1670452873)))
                {
                    if (!(Codec.GetObject(GetDictionary(), StringTable.GetString(1670452873)) is MemoryStream))
                    {
                        return Codec.GetString(GetDictionary(), StringTable.GetString(1670452873));
                    }
                    else
                    {
                        // The stream is fetched again here with a type test, so a null from the
                        // `as` cast also ends in a null result.
                        MemoryStream stream = Codec.GetObject(GetDictionary(), StringTable.GetString(1670452873)) as MemoryStream;
                        if (stream != null)
                        {
                            return Encoding.UTF8.GetString(stream.ToArray());
                        }
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Routing through SetRichTextValue means that setting the rich text also rewrites
                // the plain Value.
                SetRichTextValue(value);
            }
        }

        /// <summary>
        /// The rich text value of the field.
        /// </summary>
        public string FormattedValue
        {
            get
            {
                // Alias for RichTextValue: reading and writing it behave exactly the same.
                return RichTextValue;               
            }
            set
            {
                RichTextValue = value;
            }
        }

        /// <summary>
        /// Gives null only for malformed XML (XmlException). Any other exception from LoadXml
        /// reaches the caller.
        /// </summary>
        XmlDocument ParseXmlString(string text)
        {
            try
            {
                XmlDocument doc = new MetadataXmlDocument();
                doc.LoadXml(text);
                return doc;
            }
            catch (XmlException)
            {
                return null;
            }
        }

        /// <summary>
        /// Copies the text and inserts a string-table entry before each character that follows a
        /// '\n', unless that character is '\r'. For example, "a\nb" gains the entry between '\n'
        /// and 'b'. A '\n' at the very end adds nothing, because no character follows it.
        /// </summary>
        private string ParseXmlSpaceChars(string text)
        {
            char currentChar = '\0';
            string newXml = string.Empty;
            for (int i = 0; i < text.Length; i++)
            {
                char previousChar = currentChar;
                currentChar = text[i];
                if((previousChar == '\n') && (currentChar != '\r')) {
                     newXml += StringTable.GetString(1671165299);                                    
                }
                newXml += currentChar.ToString();
                                   
            }
            return newXml;
        }

        private void SetRichTextValue(string xmlString)
        {
            // Null is handled as an empty string, so the stored markup and Value are never null
            // after a set.
            xmlString = xmlString ?? string.Empty;
            // Non-null only when the input parses and has exactly one element with the
            // string-table tag. In that case the input is stored unchanged as markup, and the
            // whole block below is skipped.
            string value = GetSimpleValue(xmlString);
            string xhtml = xmlString;
            if (value == null)
            {
                // Otherwise the input is parsed as-is. If that fails, it is parsed again after
                // EscapeSpecialChars, and the escaped form replaces the input only when it parses.
                XmlDocument xmldoc = ParseXmlString(xmlString);
                if (xmldoc == null)
                {
                    string newXml = EscapeSpecialChars(xmlString);
                    xmldoc = ParseXmlString(newXml);
                    if (xmldoc != null)
                    {
                        xmlString = newXml;
                    }
                }
                // Markup that parses contributes its full text content as the plain value. Input
                // that still fails to parse becomes the plain value verbatim.
                if (xmldoc != null)
                {                   
                    value = GetSimpleValue(xmldoc);
                }
                else
                {
                    value = xmlString;
                }
            
                string text = xmlString;
                // Text that parses neither alone nor wrapped in a body element is XML-escaped. For
                // example, "Hello" has no root but parses as "<body>Hello</body>", so it is kept
                // as-is, while "a & b" fails both tests and becomes "a &amp; b".
                if (ParseXmlString(xmlString) == null && ParseXmlString("<body>" + xmlString + "</body>") == null)
                {
                    text = SecurityElement.Escape(xmlString);
                }
            
                // Places the text into a markup template built from string-table entries. This
                // produces the stored markup for input that was not already in the expected
                // single-element form.
                xhtml = String.Format(StringTable.GetString(1670452864), StringTable.GetString(1671156768), StringTable.GetString(1670507662), text);
            }
            // The markup is written before base.Value, so both are updated by one set, and the
            // markup always holds the raw or wrapped input.
            GetDictionary().Set(StringTable.GetString(1670452873), new FieldValueObject((IDomNode)GetDataCursor(), xhtml));
            base.Value = value;
        }

        /// <summary>
        /// Gets or sets the value of the field. Setting it also replaces the rich text value.
        /// </summary>
        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // Writing Value is the same as writing RichTextValue: the string is treated as
                // possible markup and the plain value is derived from it. Reading returns only the
                // plain copy.
                SetRichTextValue(value);
            }
        }

        /// <summary>
        /// Text content of a node
        /// </summary>
        private string GetSimpleValue(XmlNode node) {
          // Collects the text of a node depth-first. An element whose name matches the
          // string-table entry first contributes a fixed string, the same one FillContent and
          // FillText emit for it. Its children's text is then appended in document order.
          string simpleValue = string.Empty;
          if (node.NodeType == XmlNodeType.Element)
          {
            if(node.Name == StringTable.GetString(1671149589))
            {
                simpleValue = StringTable.GetString(1671165293);
            }
          }
          // Text children are appended directly. Any other child node is recursed into and
          // contributes whatever text it contains.
          foreach(XmlNode childNode in node.ChildNodes)
          {
            if (childNode.NodeType == XmlNodeType.Text)
            {
              simpleValue += childNode.Value;
            } else
            {
                simpleValue += GetSimpleValue(childNode);
            }
          }

          return simpleValue;
        }

        /// <summary>
        /// Text content of a XML string
        /// </summary>
        private string GetSimpleValue(string xmlString)
        {
          // Returns the plain text of the one element with the string-table tag. Zero matches or
          // more than one give null, and so does a parse error, which is logged rather than
          // thrown.
          XmlNodeList nodes;
          string value = null;
          try
          {
            XmlDocument xmlDocument = new MetadataXmlDocument();
            xmlDocument.LoadXml(xmlString);
            nodes = xmlDocument.GetElementsByTagName(StringTable.GetString(1671139771));
            if(nodes.Count == 1)
            {
              value = GetSimpleValue(nodes[0]);
            }
          }
          catch (Exception error)
          {
              Codec.LogError(error);
          }
          return value;
        }

        /// <summary>
        /// Dispatches one markup node to a handler by element name. Text nodes go straight to
        /// FillText, and node types other than text and element are ignored. Elements with an
        /// unrecognized name are walked through with an unchanged state, so their text still
        /// appears.
        /// </summary>
        private void FillContent(XmlNode node, TextLayout.TextState state)
        {
            if (node.NodeType == XmlNodeType.Text)
            {
                FillText(node.InnerText, state);
                return;
            }
            if(node.NodeType == XmlNodeType.Element)
            {
                if (node.Name == StringTable.GetString(1671139760))
                {
                    FillSpan(node, state);
                }
                else if (node.Name == StringTable.GetString(1671117445))
                {
                    FillListItem(node, state);
                }
                else if (node.Name == StringTable.GetString(1671139771))
                {
                    FillParagraph(node, state);
                } else if (node.Name == StringTable.GetString(1671130421))
                {
                    // The state is cloned before bold or italic is set, so the change applies only
                    // to this subtree and not to the siblings that share the caller's state.
                    state = state.Clone();
                    state.SetBold(true);
                    FillListItem(node, state);
                }
                else if (node.Name == StringTable.GetString(1671167637))
                {
                    state = state.Clone();
                    state.SetItalic(true);
                    FillListItem(node, state);
                }
                else if (node.Name == StringTable.GetString(1671149589))
                {
                    // Emits the fixed string for this element before its children, matching what
                    // GetSimpleValue puts in the plain value.
                    FillText(StringTable.GetString(1671165293), state);
                    foreach (XmlNode child in node)
                    {
                        FillContent(child, state);
                    }
                } else
                {
                    foreach (XmlNode child in node)
                    {
                        FillContent(child, state);
                    }
                }
            }
        }

        /// <summary>
        /// Splits text into runs for rtEditor. '\r' is dropped. In multiline mode, '\n' ends the
        /// current run and adds the string-table entry as its own run. Other control characters
        /// below 32, including '\n' when not multiline, are replaced inline. For example, "a\r\nb"
        /// in multiline mode gives three runs: "a", the entry, and "b".
        /// </summary>
        private void FillText(string text, TextLayout.TextState state)
        {
            string blockText = string.Empty;
            foreach (char ch in text)
            {
                if (ch == '\r')
                {
                    continue;
                }
                else if (ch == '\n' && Multiline)
                {
                    // An empty pending run is not sent, so consecutive line breaks add only the
                    // break runs.
                    if (blockText != string.Empty)
                    {
                        rtEditor.AddText(blockText, state);
                    }
                    rtEditor.AddText(StringTable.GetString(1671165293), state);
                    blockText = string.Empty;
                } else if (ch < 32)
                {
                    blockText += StringTable.GetString(1671162872);
                }
                else
                {
                    blockText += ch.ToString();
                }
            }
            // Sends whatever follows the last line break. Empty text adds nothing.
            if (blockText != string.Empty)
            {
                rtEditor.AddText(blockText, state);
            }
        }

        /// <summary>
        /// A style attribute, if present, is applied to a new state held locally. Its effect is
        /// therefore limited to this paragraph's children.
        /// </summary>
        private void FillParagraph(XmlNode node, TextLayout.TextState state)
        {           
            if (node.Attributes[StringTable.GetString(1671154911)] != null)
            {
                string style = node.Attributes[StringTable.GetString(1671154911)].InnerText;
                state = state.ApplyStyle(style);
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                FillContent(child, state);
            }
        }

        /// <summary>
        /// Same scoping as FillParagraph: the span's style, if it has one, affects only its own
        /// descendants.
        /// </summary>
        private void FillSpan(XmlNode node, TextLayout.TextState state)
        {
            string style = string.Empty;
            if (node.Attributes[StringTable.GetString(1671154911)] != null)
            {
                style = node.Attributes[StringTable.GetString(1671154911)].InnerText;                
                state = state.ApplyStyle(style);
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                FillContent(child, state);
            }
        }

        /// <summary>
        /// Applies the node's own style attribute, if any, and then renders its children.
        /// FillContent also uses this for the bold and italic elements after adjusting the state.
        /// </summary>
        private void FillListItem(XmlNode node, TextLayout.TextState state)
        {
            string style = string.Empty;
            if (node.Attributes[StringTable.GetString(1671154911)] != null)
            {
                style = node.Attributes[StringTable.GetString(1671154911)].InnerText;
                state = state.ApplyStyle(style);
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                FillContent(child, state);
            }
        }

        /// <summary>
        /// Copies every entry of one dictionary into another. When an entry has a previous sibling,
        /// that sibling is inserted; otherwise the value is wrapped in a new WidgetAppearance. This
        /// assumes the value is an IDomNode with a reference.
        /// </summary>
        private void CopyDictionary(PdfDictionary @out, PdfDictionary @in)
        {
            IDocumentObject value;

            // The keys are collected before any entry is written, so the enumeration is unaffected
            // if both arguments are the same dictionary.
            List<string> keys = new List<string>();
            foreach (string key in @in.GetKeys())
            {
                keys.Add(key);
            }
            
            foreach (string key in keys)
            {
                value = @in[key];
                IDataCursor insertValue = null;
                if (value.GetPreviousSibling() != null)
                {
                    insertValue = value.GetPreviousSibling();
                }
                else
                {
                    insertValue = new WidgetAppearance(value as IDomNode, (value as IDomNode).GetReference().GetObjectNumber(), 0, value);
                }
                string outKey = key;
                // A clashing key is replaced by a fixed prefix plus the smallest free index. For
                // example, if the prefix and the prefix followed by "0" are both taken, the prefix
                // followed by "1" is used. The original key name is then lost.
                if (@out.ContainsKey(outKey))
                {
                    string suffix = StringTable.GetString(1671035539);
                    int i = 0;
                    while (@out.ContainsKey(suffix + i.ToString()))
                    {
                        i++;
                    }
                    outKey = suffix + i.ToString();
                }
                @out.Set(outKey, (IDocumentObject)insertValue);
            }
        }

        /// <summary>
        /// Rich text fields always ask for their appearance to be built.
        /// </summary>
        internal override bool IsAppearanceRequired()
        {
            return true;
        }

        /// <summary>
        /// Builds the appearance content stream from the stored rich text. An empty list is
        /// returned when there is no rich text, as well as in the cases noted below.
        /// </summary>
        internal override List<Operator> BuildAppearanceOperators(DraneZo.Annotations.Annotation.ADDictionary ADValues, Annotations.Annotation mergedValuesAnnot)
        {
            if (FormRegistry.Document.GetOutlines().GetXfaDictionary() != null && FormRegistry.Document.GetOutlines().GetXfaDictionary().ContainsKey(StringTable.GetString(1670624101)))
            {
                var tempaltePart = FormRegistry.Document.GetOutlines().GetXfaDictionary()[StringTable.GetString(1670624101)].GetAttributes();
                if (tempaltePart.ContainsKey(StringTable.GetString(1671150932)))
                {
                    tempaltePart[StringTable.GetString(1671150932)].GetAttributes();
                }
            }
            if (Appearance[StringTable.GetString(1671021915)].AppearanceDictionary.GetAttributes().ContainsKey(StringTable.GetString(1671207718)))
            {
                var NA_XFA = Appearance[StringTable.GetString(1671021915)].AppearanceDictionary.GetAttributes()[StringTable.GetString(1671207718)].GetAttributes();
                if (NA_XFA != null)
                {
                    if (NA_XFA.ContainsKey(StringTable.GetString(1671150932)))
                    {
                        NA_XFA[StringTable.GetString(1671150932)].GetAttributes();
                    }

                }
            }
            // The scroll height limit is set to half of the annotation rectangle's height.
            maxScrollHeight = mergedValuesAnnot.Rect.Height / 2;
            var results = new List<Operator>();
            if (RichTextValue == null)
            {
                return results;
            }
            // rtEditor is created before parsing, because FillContent writes into it and
            // BuildRichTextValue reads from it.
            rtEditor = new TextLayout(mergedValuesAnnot, Multiline);
            XmlDocument doc = new MetadataXmlDocument();
            // Rich text that does not parse or has no such element gets no operators.
            try
            {
                doc.LoadXml(RichTextValue);
            }
            catch (XmlException)
            {
                return results;
            }
            // Only the first matching element is rendered. Any later ones are ignored.
            XmlNode root = doc.GetElementsByTagName(StringTable.GetString(1671139771))[0]; 
            if (root == null)
            {
                return results;
            }
            TextLayout.TextState state = new();
            
            // A default style string takes precedence. The default appearance is used only when no
            // style is stored.
            if (Style != null)
            {
                state = state.ApplyStyle(Style);
            }
            else if (DefaultAppearance != null)
            {
                // The font name is applied only when it is non-empty and the size only when it is
                // positive, so a zero size keeps the state's default. The color is always applied.
                if (DefaultAppearance.FontName != string.Empty && DefaultAppearance.FontName != null)
                {
                    state.SetFontName(DefaultAppearance.FontName);
                }
                if (DefaultAppearance.FontSize > 0)
                {
                    state.SetFontSize(DefaultAppearance.FontSize);
                }
                state.SetColor(DefaultAppearance.TextColor);
            }
            // Vertically scrolled fields get an extra entry in the state's style before the
            // content is filled, so every run inherits it.
            if (IsScrolledVertival())
            {
                state.TextStyle[StringTable.GetString(1671148018)] = StringTable.GetString(1671156955);
            }
            // Fills rtEditor with the whole tree. Its operators are collected further down, after
            // the background and border.
            FillContent(root, state);
            hyperLinkInput = new List<Operator>();
            lineBuilderInput = new List<Operator>();
            // The field's content is wrapped in a marked-content section and a saved graphics
            // state. The background and border are drawn before the text operators.
            results.Add(new BMC(StringTable.GetString(1670594647)));
            results.Add(new GSave());
            results.AddRange(base.BuildBackgroundAndBorderContent(ADValues, mergedValuesAnnot));
            results.AddRange(rtEditor.BuildRichTextValue());
            results.Add(new EMC());
            results.Add(new GRestore());
            return results;
        }
        /// <summary>
        /// Gets or sets the justification of text.
        /// </summary>
        /// <returns>
        /// The text justification.
        /// </returns>
        public Annotations.Justification Justify
        {
            get
            {
                // A missing entry reads as 0, which is then cast to the enumeration.
                return (Annotations.Justification)Codec.GetInt(GetDictionary(), StringTable.GetString(1671021867), 0);
            }
            set
            {
                GetDictionary().Set(StringTable.GetString(1671021867), new NumberObject((int)value));
            }
        }

        internal override void DefaultInit(IDomNode owner)
        {
            base.DefaultInit(owner);
            // After the base initialization, the field's flags entry is set to the fixed number
            // shown.
            GetDictionary().Set(StringTable.GetString(1670595485), new NumberObject(33554432));
        }

        internal override FieldExportData ExportField(out FieldSerializationResult result, ExportFieldsOptions options)
        {
            // Only the entries present in the dictionary are exported, so a field without them
            // keeps the export defaults, not values read back through the getters.
            FieldExportData field = base.ExportField(out result, options);
            field.FieldType = FieldKind.RichTextBox;
            if (GetDictionary().ContainsKey(StringTable.GetString(1671021867)))
            {
                field.Justification = Justify;
            }
            if (GetDictionary().ContainsKey(StringTable.GetString(1670596695)))
            {
                field.DefaultStyle = Style;
            }
            if (GetDictionary().ContainsKey(StringTable.GetString(1670452873)))
            {
                field.RichTextValue = this.RichTextValue;
            }
            return field;
        }

        internal override FieldSerializationResult ImportField(FieldExportData from, ImportFieldsOptions options)
        {
            // A null entry in the import data leaves the current value unchanged.
            var result = base.ImportField(from, options);
            if (from.Justification != null)
            {
                Justify = from.Justification.Value;
            }
            if (from.DefaultStyle != null)
            {
                Style = from.DefaultStyle;
            }
            if (from.RichTextValue != null)
            {
                // Goes through SetRichTextValue, so the plain Value is rederived from the imported
                // markup.
                RichTextValue = from.RichTextValue;
            }
            return result;
        }

    }

    /// <summary>
    /// Represents a signature field.
    /// </summary>
    public abstract class Signature
    {
        
        private string authority;
        private DateTime date;
        private string location;
        private string reason;

        /// <summary>
        /// The person who certified the document.
        /// </summary>
        public string Authority
        {
            get { return authority; }
            set { authority = value; }
        }             

        /// <summary>
        /// The date the PDF was signed.
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        /// <summary>
        /// The location where the PDF was signed.
        /// </summary>
        public string Location
        {
            get { return location; }
            set { location = value; }
        }

        /// <summary>
        /// A reason why the PDF was signed. 
        /// </summary>
        public string Reason
        {
            get { return reason; }
            set { reason = value; }
        }

        private string contactInfo;
        /// <summary>
        /// The signature properties are shown by default, until ShowProperties is set to false.
        /// </summary>
        private bool isVisible = true;
        /// <summary>
        /// Set only by the file-path constructor, which creates its own stream. A stream passed in
        /// by the caller leaves it false.
        /// </summary>
        private bool pfxOpenedFromFile;
        internal Stream pfxStream;
        internal string password;
        internal Stream contentStream;
        internal IPdfDocument signatureProcessor;
        internal SignatureOptions signatureDetails;
        private string signatureName;
        internal int[] byteRangeValues;
        private TimestampSettings timestampSettings;
        private OcspSettings ocspSettings;
        private IOwnedList certificateCollection;
        private IList<CertificateInfo> certificateInfos;
        private SigningDetails signingDetails;
        private SignatureCustomAppearance customAppearance;
        private SignHash customSignHash;
        

        /// <summary>
        /// Assigned only by the dictionary constructor. The other constructors leave it null, and
        /// TryGetSignature then makes Verify throw.
        /// </summary>
        private readonly PdfDictionary _sigPdfDictionary;
        private bool _useLtv;

        /// <summary>
        /// Contact information for the certifier.
        /// </summary>
        public string ContactInfo
        {
            get { return contactInfo; }
            set { contactInfo = value; }
        }
        
        internal string GetSignatureName() { return signatureName; }
        internal void SetSignatureName(string value) { signatureName = value; }

        /// <summary>
        /// Gets information about the custom appearance of the signature.
        /// </summary>
        public SignatureCustomAppearance CustomAppearance { get => customAppearance; set => customAppearance = value; }

        /// <summary>
        /// Holds only the content stream. No processor or signature details are set here.
        /// </summary>
        internal Signature(Stream contentStream)
        {            
            this.contentStream = contentStream;
        }

        internal Signature(PdfDictionary info, IPdfDocument processor)
        {
            // The processor must be a SignatureProvider, because it is cast to get at the
            // document. When sanitization is enabled, a failing rule throws before any field is
            // assigned.
            if ((processor as SignatureProvider).GetDocument().GetLicenseInformation().EnableSignatureSanitization)
                SanitizeSignatureDictionary(info, processor);
                                    
            _sigPdfDictionary = info;
            signatureProcessor = processor;

            // Signature details are derived from the dictionary. GetSignatureAlgorithmInfo and
            // Verify depend on them.
            signatureDetails = SignatureFactory.Create(info);
        }

        /// <summary>
        /// Initializes a new instance of the signature.
        /// </summary>
        public Signature()
        {
        }

        /// <summary>
        /// Initializes a new instance of the signature with a PFX certificate file and its password.
        /// </summary>
        /// <param name="pfx">Path to the PFX certificate file.</param>
        /// <param name="password">Password of the certificate.</param>
        public Signature(string pfx, string password)
        {
            // The file is read into memory at once, so no file handle stays open. The flag records
            // that this class opened the stream, rather than the caller supplying it.
            pfxStream = new MemoryStream(File.ReadAllBytes(pfx));
            pfxOpenedFromFile = true;
            this.password = password;
        }

        /// <summary>
        /// Initializes a new instance of the signature with a PFX certificate stream and its password.
        /// </summary>
        /// <param name="pfx">Stream with the PFX certificate.</param>
        /// <param name="password">Password of the certificate.</param>
        public Signature(Stream pfx, string password)
        {
            pfxStream = pfx;
            // A seekable stream is rewound so the PFX is read from the start. A non-seekable
            // stream is used from its current position.
            if (pfxStream.CanSeek)
            {
                pfxStream.Seek(0, SeekOrigin.Begin);
            }
            this.password = password;
        }

        /// <summary>
        /// The rules are shared by all instances and run in this order. The first one that fails
        /// stops the check.
        /// </summary>
        private static readonly IList<RuleBase2> _sanitizationChecks = new List<RuleBase2>
        {
            RuleBase2.Create(SanitizationRuleKind.ExternalInstructions),
            RuleBase2.Create(SanitizationRuleKind.JavaScript),
            RuleBase2.Create(SanitizationRuleKind.Metadata)
        };

        internal Stream GetContentStream() { return contentStream; }
        internal void SetContentStream(Stream content) { contentStream = content; }
        internal Stream GetPfxStream() { return pfxStream; }
        /// <summary>
        /// Byte range of the signature.
        /// </summary>
        public int[] ByteRange { get { return byteRangeValues; } }
        /// <summary>
        /// Timestamp settings.
        /// </summary>
        public TimestampSettings TimestampSettings { get => timestampSettings; set => timestampSettings = value; }
        /// <summary>
        /// Ocsp settings.
        /// </summary>
        public OcspSettings OcspSettings { get => ocspSettings; set => ocspSettings = value; }

        /// <summary>
        /// Gets or sets the value indicating whether long-term validation is used.
        /// </summary>
        public bool UseLtv { get => _useLtv; set => _useLtv = value; }

        internal SignatureOptions GetSignatureDetails() { return signatureDetails; }
        internal IOwnedList GetCertificateCollection() { return certificateCollection; }
        /// <summary>
        /// A non-null collection adds one CertificateInfo for each entry that has a dictionary and
        /// can be converted. Entries are added to any existing list, so calling this twice keeps
        /// the earlier entries. A null collection clears the infos.
        /// </summary>
        internal void SetCertificateCollection(IOwnedList collection)
        {
            if (collection != null)
            {
                if (certificateInfos == null)
                {
                    certificateInfos = new List<CertificateInfo>();
                }
                foreach (IDocumentObject elem in collection)
                {
                    PdfDictionary cert = elem.GetAttributes();
                    if (cert == null)
                    {
                        continue;
                    }
                    var info = CertificateInfo.FromDictionary(cert);
                    if (info != null)
                    {
                        certificateInfos.Add(info);
                    }
                }
            }
            else
            {
                certificateInfos = null;
            }
            certificateCollection = collection;
        }

        internal IList<CertificateInfo> GetCertificateInfos()
        {
            return certificateInfos;
        }
        internal void SetCertificateInfos(IList<CertificateInfo> infos)
        {
            certificateInfos = infos;
        }
        internal SigningDetails GetSigningDetails()
        {
            return signingDetails;
        }
        internal void SetSigningDetails(SigningDetails details)
        {
            signingDetails = details;
        }

        /// <summary>
        /// Gets or sets the value indicating whether to show signature properties Reason, Contact Info, Location.
        /// </summary>
        public bool ShowProperties { get => isVisible; set => isVisible = value; }

        /// <summary>
        /// Gets or sets sign hashing settings.
        /// </summary>
        public SignHash CustomSignHash { get => customSignHash; set => customSignHash = value; }

        /// <summary>
        /// Gets signature algorithm info.
        /// </summary>
        /// <returns>Returns signature algorithm info.</returns>
        public DraneZo.Security.SignatureAlgorithmInfo GetSignatureAlgorithmInfo()
        {
            // Works only for signatures built from a dictionary; the other constructors leave
            // signatureDetails null.
            return signatureDetails.AlgorithmInfo();
        }

        /// <summary>
        /// Gets whether the signature was valid or not valid. Throws ex for detached ones.
        /// </summary>
        /// <returns>Returns whether the signature was valid or not valid. Throws ex for detached ones.</returns> 
        public bool Verify()
        {
            IOwnedList chain;
            // Validation happens only when TryGetSignature finds a chain. Otherwise the signature
            // name is formatted into the exception message.
            if (TryGetSignature(out chain))
            {
                return signatureProcessor.Validate(signatureDetails, chain);
            }
            else
            {
                throw new ArgumentException(string.Format(StringTable.GetString(1670451486), GetSignatureName()));
            }
        }

        internal void SignDocument(string file, Stream stream, string password)
        {
            // The options capture the property values as they are at the time of the call. An
            // ExternalSignature signs with its own certificate, and the stream and password
            // arguments are ignored in that case.
            var externalSignature = this as ExternalSignature;
            SignatureContext options = new SignatureContext(Authority, Date, Location, Reason, ContactInfo, GetCertificateInfos(), TimestampSettings, OcspSettings, UseLtv, CustomSignHash);
            if (externalSignature != null)
            {
                signatureProcessor.Encrypt(file, signatureDetails, options, externalSignature.Certificate);
            }
            else
            {
                signatureProcessor.Encrypt(file, signatureDetails, options, stream, password);
            }
        }

        internal void RegisterSignatureName()
        {
            // The processor must be a SignatureProvider for the name to be registered.
            var provider = signatureProcessor as SignatureProvider;
            provider.AddSignatureName(GetSignatureName());
        }

        private void SanitizeSignatureDictionary(PdfDictionary info, IPdfDocument processor)
        {
            // Each rule checks the dictionary against the processor. The loop ends with an
            // exception at the first failure.
            foreach (var check in _sanitizationChecks)
            {
                if (check.Validate(info, processor))
                {
                    continue;
                }
                else
                {
                    throw new DraneZo.Sanitization.SanitizationException(check.GetMessage());
                }
            }
        }

        /// <summary>
        /// Succeeds only when the signature dictionary exists, contains the string-table key, and
        /// that entry reports IsHidden. The chain returned is that entry's named map, and in every
        /// other case it is null.
        /// </summary>
        private bool TryGetSignature(out IOwnedList chain)
        {
            chain = null;

            if (_sigPdfDictionary == null)
            {
                return false;
            }

            if (!_sigPdfDictionary.ContainsKey(StringTable.GetString(1670506792)))
            {
                return false;
            }

            if (!_sigPdfDictionary[StringTable.GetString(1670506792)].IsHidden())
            {
                return false;
            }
            chain = _sigPdfDictionary[StringTable.GetString(1670506792)].GetNamedMap();
            return true;
        }

    }
}
