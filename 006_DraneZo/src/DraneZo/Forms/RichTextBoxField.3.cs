using System;
using System.Collections.Generic;
using System.Security;
using System.Xml;
using DraneZo.Annotations;
using DraneZo.Operators;
using DraneZo.Text;

namespace DraneZo.Forms
{
    /// <summary>
    /// Represents form Rich Text Box field.
    /// </summary>
    /// <example>
    /// The following example shows how to fill a rich text field.
    /// <code>
    /// // Load the source PDF document.
    /// Document doc = new Document(dataDir + "input.pdf");
    /// 
    /// RichTextBoxField rtbField = (RichTextBoxField)doc.Form[0];
    /// 
    /// string text = "<body contenteditable='true' dir='ltr'>"
    ///             + "<p dir='ltr'>"
    ///             + "<span style='font-size:10.0pt;font-family:Courier;color:#000000;font-weight:normal;font-style:normal;text-decoration:none'>Rich</span>"
    ///             + "<span style='font-size:12.0pt;font-family:TimesNewRoman;color:#0000FF;font-weight:bold;font-style:normal;text-decoration:none'>Text</span>"
    ///             + "</p></body>";
    /// 
    /// // Assigning a new rich text value to the field
    /// rtbField.RichTextValue = text;
    /// 
    /// // Save the updated PDF document
    /// doc.Save(dataDir + "output.pdf");
    /// </code>
    /// </example>
    public sealed class RichTextBoxField : TextBoxField
    {
        #region private fields

        private double fontSize;
        private double x;
        private double y;
        private double lineDistance;
        private List<Operator> textOperators;
        private List<Operator> bgOperators;
        private TextLayout2 tf;

        #endregion

        /// <summary>
        /// Gets or sets a Rich Text stylesheet, as defined by the Cascading Style
        /// Sheets (CSS1) specification [CSS1] in XML <see cref="System.Xml">System.Xml</see>. 
        /// Although the Cascading Style Sheets (CSS1) specification explicitly 
        /// excludes support for absolute positioning, the DS property may contain 
        /// such positioning if present in the original source. 
        /// </summary>
        public string Style
        {
            get
            {
                return DoubleComparer.fjbo(hbqb(), ResourceStrings.gjzz(1336375870));
            }
            set
            {
                hbqb().SetItem(ResourceStrings.gjzz(1336375870), new DateValue((IElementContext)hbqa(), value));
            }
        }

        /// <summary>
        /// Replace makes one non-overlapping pass, so a single call turns "\n\n\n" into "\n\n"; the
        /// loop repeats until every run of blank lines is one break, e.g. "a\n\n\nb" becomes
        /// "a\nb".
        /// </summary>
        private string RemoveLineBreaks(string str)
        {
            // Collapse "\n\n" into "\n" until no such pair is left
            while (str.IndexOf("\n\n") != -1)
            {
                str = str.Replace("\n\n", "\n");
            }
            return str;
        }

        /// <summary>
        /// Gets or sets a string containing a rich text string, as defined by the 
        /// RichMedia specification
        /// </summary>
        public string RichTextValue
        {
            get
            {
                if (!hbqb().ContainsKey(ResourceStrings.gjzz(1336182879)))
                    return null;

                return DoubleComparer.fjbo(hbqb(), ResourceStrings.gjzz(1336182879));
            }
            set
            {
                SetRichTextValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the formatted representation of the value of the form field in the interactive form.
        /// </summary>
        public string FormattedValue
        {
            get
            {
                return RichTextValue;
            }
            set
            {
                RichTextValue = value;
            }
        }

        /// <summary>
        /// Convert a string to an XML node, catching 
        /// exceptions that indicate the string is not valid XML.
        /// </summary>
        /// <param name="text">The string to load as text</param>
        /// <returns>The resulting XML document or null if the text wasn't XML.</returns>
        private XmlDocument LoadXML(string text)
        {
            // Only XmlException is turned into a null result; any other exception from LoadXml
            // reaches the caller.
            try
            {
                XmlDocument domValue = new SafeXmlDocument();
                domValue.LoadXml(text);
                return domValue;
            }
            catch (XmlException)
            {
                XmlDocument domValue = null;
                return domValue;
            }
        }

        /// <summary>
        /// Insert <br/> elements at places of single "\n" breaks in string.
        /// </summary>
        /// <param name="strIn">Input string</param>
        /// <returns>String with inserted &lt;br/&gt; elements.</returns>
        private string InsertBRElements(string strIn)
        {
            // Adds "<br/>" after a '\n' unless the next character is '\r', e.g. "a\nb" becomes
            // "a\n<br/>b". A '\n' at the very end gets no element, because no character follows
            // it.
            char lastChar = '\0';
            string brInserted = string.Empty;
            for (int i = 0; i < strIn.Length; i++)
            {
                char cf = lastChar;
                lastChar = strIn[i];

                if (cf == '\n' && lastChar != '\r')
                {
                    brInserted += "<br/>";
                }
                brInserted += lastChar;
            }
            return brInserted;
        }

        /// <summary>
        /// The raw string is kept as the rich text value only if it parses and has exactly one
        /// element with the root tag. Anything else is treated as plain text and wrapped in a
        /// template, and the field's plain value is always reset to the derived text.
        /// </summary>
        private void SetRichTextValue(string str)
        {
            str = str ?? string.Empty;

            string txt = ExtractPlaintextFromRTV(str);

            string rv = str;


            // A null result covers both unparsable input and XML whose root tag is missing or
            // appears more than once.
            if (txt == null)      // if input string is not Rich Text Value, just a plain text
            {
                
                // First check whether the input can be loaded as XML.
                XmlDocument checkDoc = LoadXML(str);
                // If not, first try removing empty lines.
                if (checkDoc == null)       
                {
                    // Blank lines alone can make the input fail to parse, so a collapsed copy gets
                    // a second try. It replaces str only if that attempt succeeds.
                    string removedEmptyLines = RemoveLineBreaks(str);      
                    // See, if xml will be created this time.
                    checkDoc = LoadXML(removedEmptyLines);

                    // If yes, use it. If not, try escaping.
                    if (checkDoc != null)      
                    {
                        str = removedEmptyLines;
                    }
                }
                
                // If document is not null, everything seems to be OK.
                if (checkDoc != null)                        
                {
                    // Text is read from the whole document here, because no single root element
                    // was found.
                    txt = ExtractPlaintextFromRTV(checkDoc);
                }
                else
                {
                    txt = str;
                }

                // Try to escape XML in part of plain text, then check, if it can be parsed.
                string escapedTxt = str;
                // Checked against str after any collapsing, so well-formed XML goes into the
                // template unescaped. Only markup that still fails to parse is escaped.
                if (LoadXML(str) == null && LoadXML("<body>" + str + "</body>") == null)
                {
                    escapedTxt = SecurityElement.Escape(str);
                }

                rv = string.Format(ResourceStrings.gjzz(1336182852), ResourceStrings.gjzz(1336908772), ResourceStrings.gjzz(1336253670), escapedTxt);
            }

            // The rich text entry is written before the plain value. Both setters and the import
            // path reach this method, so the two stay in step.
            hbqb().SetItem(ResourceStrings.gjzz(1336182879), new DateValue((IElementContext)hbqa(), rv));
            // The plain-text copy, not the markup, becomes the base value.
            base.Value = txt;
        }

        /// <summary>
        /// Gets or sets the value of the form field.
        /// </summary>
        public override string Value
        {
            // Returns the plain-text copy that SetRichTextValue derived, not the markup.
            get
            {
                return base.Value;
            }
            set
            {
                SetRichTextValue(value);
            }
        }

        /// <summary>
        /// Extract plain text from Rich Text Value XML structure
        /// </summary>
        /// <param name="node">XML Node with tag "root" that represents the root node of Rich Text Value</param>
        /// <returns>Plain Text of the input</returns>
        private string ExtractPlaintextFromRTV(XmlNode node)
        {
            string retVal = string.Empty;
            // For an element with this one name, a fixed string is placed before its children's
            // text.
            if (node.NodeType == XmlNodeType.Element) 
            {
                if (node.Name == ResourceStrings.gjzz(1336932235))
                {
                    retVal = ResourceStrings.gjzz(1336911163);                    
                }
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                // Only Text nodes add characters. CDATA and whitespace nodes have no children, so
                // the recursion adds nothing for them.
                if (child.NodeType == XmlNodeType.Text)
                {
                    retVal += child.Value;
                }
                else
                {
                    retVal += ExtractPlaintextFromRTV(child);
                }
            }
            return retVal;
        }
      
        /// <summary>
        /// Extract plain text from Rich Text Value XML structure
        /// </summary>
        /// <param name="str">Rich Text Value in XML format.</param>
        /// <returns>Plain text of the Rich Text Value</returns>
        private string ExtractPlaintextFromRTV(string str)
        {
            // Any failure to parse, or a root-tag count other than one, gives null, which the
            // caller reads as plain-text input.
            string retVal = null;
            try
            {
                XmlDocument doc = new SafeXmlDocument();
                doc.LoadXml(str);

                XmlNodeList lst = doc.GetElementsByTagName(ResourceStrings.gjzz(1336925817));
                // Requires exactly one match. Zero or several matches leave the result null.
                if (lst.Count == 1)
                {
                    retVal = ExtractPlaintextFromRTV(lst[0]);
                }
            }
            catch (Exception ex)
            {
                DoubleComparer.fjdh(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Element names are matched case-sensitively, except "SPAN", which matches in any case.
        /// Other element names just pass their children on with the same state. Nodes that
        /// are neither text nor element, such as comments, produce nothing.
        /// </summary>
        private void GenerateOperatorsFromRTVM(XmlNode node, TextLayout2.TextStyle state)
        {
            if (node.NodeType == XmlNodeType.Text)
            {
                GenerateOperatorsFromPlainText(node.InnerText, state);
            }
            else if (node.NodeType == XmlNodeType.Element)
            {
                if (node.Name == ResourceStrings.gjzz(1336925804))
                {
                    GenerateOperatorsFromRTVMP(node, state);
                }
                else if (string.Equals(node.Name, "SPAN", StringComparison.OrdinalIgnoreCase))
                {
                    GenerateOperatorsFromRTVMSPAN(node, state);
                }
                else if (node.Name == ResourceStrings.gjzz(1336925817))
                {
                    GenerateOperatorsFromRTVMROOT(node, state);
                }
                else if (node.Name == ResourceStrings.gjzz(1336877803))
                {
                    // The state is cloned before the flag is set, so the change reaches only this
                    // element's subtree and not its siblings.
                    TextLayout2.TextStyle newState = (TextLayout2.TextStyle)state.Clone();
                    newState.dkso(true);
                    GenerateOperatorsFromRTVMSPAN(node, newState);
                }
                else if (node.Name == ResourceStrings.gjzz(1336914227))
                {
                    TextLayout2.TextStyle newState = (TextLayout2.TextStyle)state.Clone();
                    newState.dksl(true);
                    GenerateOperatorsFromRTVMSPAN(node, newState);
                }
                else if (node.Name == ResourceStrings.gjzz(1336932235))
                {
                    GenerateOperatorsFromPlainText(ResourceStrings.gjzz(1336911163), state);
                    foreach (XmlNode child in node)
                    {
                        GenerateOperatorsFromRTVM(child, state);
                    }
                }
                else
                {
                    foreach (XmlNode child in node)
                    {
                        GenerateOperatorsFromRTVM(child, state);
                    }
                }
            }
        }

        /// <summary>
        /// '\r' is dropped. In a multiline field, '\n' flushes the pending run and then emits a
        /// fixed string as a separate run. In a single-line field, '\n' falls through to the
        /// control-character rule. Example: single-line "a\r\nb" gives "a b".
        /// </summary>
        private void GenerateOperatorsFromPlainText(string str, TextLayout2.TextStyle state)
        {
            string s = string.Empty;
            foreach (char ch in str)
            {
                if (ch == '\r')
                {
                }
                else if (ch == '\n' && Multiline)
                {
                    // Append operation only, if string is not empty
                    if( s != string.Empty)
                        tf.dkpu(s, state);

                    tf.dkpu(ResourceStrings.gjzz(1336911163), state);

                    s = string.Empty;
                }
                else if (ch < 32)
                {
                    s += " ";
                }
                else
                {
                    s += ch;
                }
            }

            // If the resulted string is not empty, append it too.
            if (s != string.Empty)
                tf.dkpu(s, state);
        }

        private void GenerateOperatorsFromRTVMP(XmlNode node, TextLayout2.TextStyle state)
        {
            // The attribute name is matched exactly as "STYLE". Only this node's children receive
            // the reassigned state.
            if (node.Attributes["STYLE"] != null)
            {
                string style = node.Attributes["STYLE"].InnerText;
                state = state.dksd(style);
            }

            foreach (XmlNode child in node.ChildNodes)
            {
                GenerateOperatorsFromRTVM(child, state);
            }
        }

        private void GenerateOperatorsFromRTVMSPAN(XmlNode node, TextLayout2.TextStyle state)
        {
            string style = string.Empty;
            XmlAttribute styleAttr = node.Attributes["STYLE"] ?? node.Attributes["style"];
            if (styleAttr != null)
            {
                style = styleAttr.InnerText;
                state = state.dksd(style);
            }

            foreach (XmlNode child in node.ChildNodes)
            {
                GenerateOperatorsFromRTVM(child, state);
            }
        }

        private void GenerateOperatorsFromRTVMROOT(XmlNode node, TextLayout2.TextStyle state)
        {
            string style = string.Empty;
            if (node.Attributes["STYLE"] != null)
            {
                style = node.Attributes["STYLE"].InnerText;
                state = state.dksd(style);
            }

            foreach (XmlNode child in node.ChildNodes)
            {
                GenerateOperatorsFromRTVM(child, state);
            }
        }

        /// <summary>
        /// Each entry of refContent is copied into content. A key that is already taken is renamed
        /// to the first free "Iparam" + n.
        /// </summary>
        private void CopyAppearance(INodeCollection content, INodeCollection refContent)
        {
            string key;
            // The keys are taken first so that adding to content does not alter the enumeration
            // when both arguments are the same collection.
            List<string> keys = new List<string>();
            foreach (string k in refContent.GetKeys())
            {
                keys.Add(k);
            }
            foreach (string refKey in keys)
            {
                INode3 obj = refContent[refKey];
                IOutlineNode value = null;
                // An existing parent node is reused. Otherwise the object is wrapped in a new
                // PdfAnnotationObject.
                if (obj.GetParentNode() != null)
                {
                    value = obj.GetParentNode();
                }
                else
                {
                    value = new PdfAnnotationObject(obj as IElementContext, (obj as IElementContext).__nb59909317382be9567898922().__n5cc0c184bae41b182ed7281b(), 0, obj);
                }

                key = refKey;
                if (content.ContainsKey(key))   // need to rename
                {
                    var res = "Iparam";
                    int i = 0;
                    // Probes "Iparam0", "Iparam1", ... in order. If only "Iparam0" exists, the key
                    // becomes "Iparam1".
                    for (; content.ContainsKey(res + i.ToString()); i++)
                    {
                    }
                    key = res + i.ToString();
                }

                content.SetItem(key, (INode3)value);
            }
        }

        /// <summary>
        /// Indicates that the field supports rich text.
        /// </summary>
        /// <returns>Always true.</returns>
        internal override bool SupportsRichText()
        {
            return true;
        }

        /// <summary>
        /// Returns operators for appearance.
        /// </summary>
        /// <param name="apAux">Edit window for appearance.</param>
        /// <param name="annot">Field annotation.</param>
        /// <returns>Operators for appearance.</returns>
        internal override List<Operator> BuildAppearanceOperators(Annotation.abur apAux, Annotation annot)
        {

            if (PdfHost.hdbq.__nc05576a48e79325a095b509a().__nbd8c1c82623eee0ff8845521() != null && PdfHost.hdbq.__nc05576a48e79325a095b509a().__nbd8c1c82623eee0ff8845521().ContainsKey(ResourceStrings.gjzz(1336401243)))
            {
                INodeCollection res = PdfHost.hdbq.__nc05576a48e79325a095b509a().__nbd8c1c82623eee0ff8845521()[ResourceStrings.gjzz(1336401243)].__nfabc01c2e7a36fbc6259b494();
                if (res.ContainsKey(ResourceStrings.gjzz(1336931016)))
                {
                    res[ResourceStrings.gjzz(1336931016)].__nfabc01c2e7a36fbc6259b494();
                }
            }

            if (Appearance[ResourceStrings.gjzz(1336773187)].hkgw.__nfabc01c2e7a36fbc6259b494().ContainsKey(ResourceStrings.gjzz(1336425740)))
            {
                INodeCollection res = Appearance[ResourceStrings.gjzz(1336773187)].hkgw.__nfabc01c2e7a36fbc6259b494()[ResourceStrings.gjzz(1336425740)].__nfabc01c2e7a36fbc6259b494();
                if (res != null && res.ContainsKey(ResourceStrings.gjzz(1336931016)))
                {
                    res[ResourceStrings.gjzz(1336931016)].__nfabc01c2e7a36fbc6259b494();
                }
            }


            // Half the annotation height, e.g. a 20-unit-tall rectangle gives 10.
            lineDistance = annot.Rect.Height / 2;

            List<Operator> retOperators = new List<Operator>();

            // Do not generate anything for empty Rich Text Value.
            if (RichTextValue == null)
                return retOperators;

            XForm xForm = Appearance[apAux.hbrb];
            tf = new TextLayout2(annot.hbqb(), annot.Rect,
                Multiline, xForm.Resources.hicm(), xForm.BBox, 0);

            // A stored value that is not well-formed or has no root element gets an empty
            // appearance.
            XmlDocument domValue = new SafeXmlDocument();
            try
            {
                domValue.LoadXml(RichTextValue);
            }
            catch (XmlException)
            {
                return retOperators;
            }
            XmlNode node = domValue.GetElementsByTagName(ResourceStrings.gjzz(1336925817))[0];
            if (node == null)
            {
                return retOperators;
            }

            TextLayout2.TextStyle state = new TextLayout2.TextStyle();
            // A Style string takes precedence. The default appearance is used only when Style is
            // null.
            if( Style != null )
                state = state.dksd(Style);
            else if (DefaultAppearance != null)
            {
                if (DefaultAppearance.FontName != string.Empty && DefaultAppearance.FontName != null)
                {
                    state.dksq(DefaultAppearance.FontName);
                }
                // The default font size is applied only when it is positive. The text color is
                // applied whenever the default appearance is used.
                if (DefaultAppearance.FontSize > 0.0)
                {
                    state.dksv(DefaultAppearance.FontSize);
                }
                state.dktb(DefaultAppearance.TextColor);
            }

            if (hfrl()) {
                state.dksb["vertical-align"] = "middle";
            }

            GenerateOperatorsFromRTVM(node, state);

            bgOperators = new List<Operator>();
            textOperators = new List<Operator>();

            // The base operators come before the laid-out text, so the text is painted over them.
            retOperators.Add(new BMC("Tx"));
            retOperators.Add(new GSave());
            retOperators.AddRange(base.__nbcd6db97edc2077d77f652c8(apAux, annot));
            retOperators.AddRange(tf.dkpx());
            retOperators.Add(new EMC());
            retOperators.Add(new GRestore());

            return retOperators;
        }

        /// <summary>
        /// Gets or sets the field's text alignment.
        /// </summary>
        /// <example>
        /// The following example shows how to set the alignment.
        /// <code>
        /// Document doc = new Document(dataDir + "source.pdf");
        /// Form form = doc.Form;
        /// RichTextBoxField richText = ((RichTextBoxField)form["rich"]);
        /// richText.Justify = DraneZo.Annotations.Justification.Right;
        /// 
        /// doc.Save(dataDir + "output.pdf");
        /// </code>
        /// </example>
        public Annotations.Justification Justify
        {
            get
            {
                // Returns 0 when "Q" is absent.
                return (Annotations.Justification)DoubleComparer.fjbu(hbqb(), "Q", 0);
            }
            set
            {
                hbqb().SetItem("Q", new PdfNumber((int)value));
            }
        }

        /// <summary>
        /// Sets default appearance and the field flags.
        /// </summary>
        /// <param name="apDef">Appearance context.</param>
        internal override void __n65604a29cc3019bbbef7e714(IElementContext apDef)
        {
            // Runs after the base call, so "Ff" ends up as this single value and replaces whatever
            // the base stored. Existing flag bits are not combined with it.
            base.__n65604a29cc3019bbbef7e714(apDef);
            hbqb().SetItem("Ff", new PdfNumber(33554432));
        }

        internal override FormField BuildExportData(out FieldSerializationResult result, ExportFieldsOptions options)
        {
            FormField retVal = base.BuildExportData(out result, options);
            retVal.FieldType = FieldKind2.RichText;
            // Entries are exported only when present in the dictionary, so absent ones stay unset
            // instead of taking getter defaults, such as 0 for Justify.
            if (hbqb().ContainsKey("Q"))
                retVal.Justification = Justify;
 
            if (hbqb().ContainsKey(ResourceStrings.gjzz(1336375870)))
                retVal.DefaultStyle = this.Style;

            if (hbqb().ContainsKey(ResourceStrings.gjzz(1336182879)))
                retVal.RichTextValue = this.RichTextValue;

            return retVal;
        }

        internal override FieldSerializationResult ImportFieldData(FormField properties, ImportContext options)
        {
            // Only non-null properties are applied. RichTextValue goes through the setter after
            // the base import, so the plain value it derives replaces base.Value.
            var retVal = base.ImportFieldData(properties, options);
            if (properties.Justification != null)
                this.Justify = properties.Justification.Value;
            if (properties.DefaultStyle != null)
                this.Style = properties.DefaultStyle;

            if (properties.RichTextValue != null)
                this.RichTextValue = properties.RichTextValue;

            return retVal;
        }
    }
}
