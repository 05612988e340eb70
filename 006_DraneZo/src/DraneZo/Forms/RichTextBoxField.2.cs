/*
 * A text box field whose value is kept twice: as rich-text XML in its dictionary and as plain text
 * in the base Value. Assigning Value or RichTextValue goes through _SetRichTextValue. That method
 * parses or repairs the input, wraps non-XML input in a template, and extracts the plain text.
 * BuildRichTextOperators later reparses the stored XML. ExtractXml and its helpers walk the markup
 * and feed text, each piece with its own copied style context, into a RichTextRenderer2. The
 * renderer's operators are then wrapped with the border drawing in a marked-content group.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;
using System.Xml;
using DraneZo.Annotations;

namespace DraneZo.Forms
{
    /// <summary>
    /// Rich text box.
    /// </summary>
    public sealed class RichTextBoxField : TextBoxField
    {
        double offsetX;
        double offsetY;
        double lineHeight;
        double halfHeight;
        List<Operator> pendingOperators;
        List<Operator> savedOperators;
        /// <summary>
        /// Created anew by each BuildRichTextOperators call before the walk, because ExtractText
        /// writes into whichever instance is current; the Extract methods only work during that
        /// call.
        /// </summary>
        RichTextRenderer2 richTextRenderer;

        /// <summary>
        /// Gets or sets the font style for the text in the RichTextBoxField object.
        /// </summary>
        public string Style
        {
            get
            {
                return PdfUtilities.ReadStringItem(this.GetEngineDictionary(), StringTable5.Lookup(-844185987));
            }
            set
            {
                this.GetEngineDictionary().Set(StringTable5.Lookup(-844185987), new PdfString((INodeContainer)this.GetEngineObject(), value));
            }
        }


        /// <summary>
        /// Loops until the pattern no longer occurs, so occurrences formed by an earlier
        /// replacement are handled too.
        /// </summary>
        private string _RemoveGtLt(string s)
        {
            while (s.IndexOf(StringTable5.Lookup(-844702096)) != -1)
            {
                s = s.Replace(StringTable5.Lookup(-844702096), StringTable5.Lookup(-844171499));
            }
            return s;
        }
        /// <summary>
        /// Gets or sets the rich text value.
        /// </summary>
        public string RichTextValue
        {
            get
            {
                // A missing key yields null, which BuildRichTextOperators treats as nothing to
                // draw.
                if (this.GetEngineDictionary().Contains(StringTable5.Lookup(-844294897)))
                {
                    return PdfUtilities.ReadStringItem(this.GetEngineDictionary(), StringTable5.Lookup(-844294897));
                }
                return null;
            }
            set
            {
                this._SetRichTextValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the x:formattedvalue XML code inside &lt;xfa:datasets&gt; tag.
        /// </summary>
        public string FormattedValue { get { return this.RichTextValue; } set { this.RichTextValue = value; } }
        /// <summary>
        /// Returns null for null input or for text that fails to parse as XML; only XmlException is
        /// caught.
        /// </summary>
        XmlDocument _TryParseXml(string s)
        {

            XmlDocument doc = null;
            if (s == null)
                return doc;
            try
            {
                XmlDocument xd = new SafeXmlDocument();
                xd.LoadXml(s);
                doc = xd;
            }
            catch (XmlException)
            {
                XmlDocument x = null;
                doc = x;
            }
            return doc;
        }

        /// <summary>
        /// Inserts a fixed string after each '\n' that is not followed by '\r'. "a\nb" becomes
        /// "a\n", the string, then "b"; a trailing '\n' gets nothing, because no character follows
        /// it.
        /// </summary>
        private string ConvertNewLines(string s)
        {
            char lastChar = '\0';
            string res = string.Empty;
            for (int i = 0; i < s.Length; i++)
            {
                char currentChar = lastChar;
                lastChar = s[i];
                if (currentChar == '\n' && lastChar != '\r')
                    res += StringTable5.Lookup(-844753817);
                res += lastChar.ToString();
            }

            return res;
        }

        /// <summary>
        /// Set the rich text value.
        /// </summary>
        /// <param name="xml">RichTextBox XML code.</param>
        private void _SetRichTextValue(string xml)
        {
            // If the input is XML with exactly one body element, it is stored as given and its
            // text becomes the value. Otherwise the method tries to parse it, then a repaired
            // copy. The plain text comes from the parsed document, or is the raw input when
            // neither parses, and the markup is put into a template.
            var v = ExtractFromXml(xml);
            string v2 = xml;
            if (v == null)
            {
                XmlDocument doc = _TryParseXml(xml);
                if (doc == null && xml != null)
                {
                    string s = _RemoveGtLt(xml);
                    doc = _TryParseXml(s);
                    if (doc != null)
                        xml = s;
                }
                if (doc != null)
                {
                    v = ExtractFromXml(doc);
                }
                else
                {
                    v = xml;
                }
                string vnew = xml;
                // The input is tested alone and wrapped in a body element, so a fragment with
                // several roots still counts as markup. Only when both fail is it escaped: "a < b"
                // becomes "a &lt; b".
                if (_TryParseXml(xml) == null && _TryParseXml("<body>" + xml + "</body>") == null)
                    vnew = System.Security.SecurityElement.Escape(xml);
                v2 = string.Format(StringTable5.Lookup(-844294890), StringTable5.Lookup(-844745378), StringTable5.Lookup(-844356485), vnew);
            }
            this.GetEngineDictionary().Set(StringTable5.Lookup(-844294897), new PdfString((INodeContainer)this.GetEngineObject(), v2));
            // The base value holds plain text while the dictionary keeps the markup.
            base.Value = v;
        }

        /// <summary>
        /// Extracts the text of the XML node and its children.
        /// </summary>
        /// <param name="node">The XML node.</param>
        /// <returns>The extracted text.</returns>
        private string ExtractFromXml(XmlNode node)
        {
            // Concatenates all descendant text. One element name adds a fixed string before its
            // children, so line structure survives in the plain text.
            string result = string.Empty;
            if (node.NodeType == XmlNodeType.Element)
                if (node.Name == StringTable5.Lookup(-844736253))
                    result = StringTable5.Lookup(-844753847);
            foreach (XmlNode child in node.ChildNodes)
                if (child.NodeType == XmlNodeType.Text)
                    result += child.Value;
                else
                    result += ExtractFromXml(child);
            return result;
        }

        /// <summary>
        /// Extract information from the XML stream without boilerplates
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        private string ExtractFromXml(string xml)
        {
            // Returns null unless exactly one body element exists. Parse errors and any other
            // exception are swallowed as null, which sends _SetRichTextValue down the repair path.
            string result = null;
            try
            {
                XmlDocument document = new SafeXmlDocument();
                document.LoadXml(xml);
                XmlNodeList body = document.GetElementsByTagName(StringTable5.Lookup(-844730159));
                if (body.Count == 1)
                    result = ExtractFromXml(body[0]);

            }
            catch (Exception e)
            {
                PdfUtilities.IgnoreError(e);
            }
            return result;
        }


        /// <summary>
        /// The setter goes through _SetRichTextValue so the markup and the plain text change
        /// together; the getter returns the plain text only.
        /// </summary>
        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                this._SetRichTextValue(value);
            }
        }

        /// <summary>
        /// Dispatches on node kind. Text goes to ExtractText. Body, span and paragraph tags apply
        /// their style attribute, and two tags switch on italic or bold. One tag emits a fixed text
        /// before its children. Any other element recurses with an unchanged context; nodes that
        /// are neither text nor element are ignored.
        /// </summary>
        private void ExtractXml(XmlNode node, RichTextRenderer2.RichTextState context)
        {
            if (node.NodeType == XmlNodeType.Text)
            {
                ExtractText(node.InnerText, context);
                return;
            }

            if (node.NodeType == XmlNodeType.Element)
            {
                if (node.Name == StringTable5.Lookup(-844730159))
                {
                    ExtractBody(node, context);
                    return;
                }
                if (node.Name == StringTable5.Lookup(-844730138))
                {
                    ExtractSpan(node, context);
                    return;
                }

                if (node.Name == StringTable5.Lookup(-844701826))
                {
                    ExtractParagraph(node, context);
                    return;
                }

                if (node.Name == StringTable5.Lookup(-844723101))
                {
                    // The context is cloned before italic or bold is set, so the caller's context
                    // and sibling nodes are unaffected.
                    context = (RichTextRenderer2.RichTextState)context.Clone();
                    context.SetItalic(true);
                    ExtractParagraph(node, context);
                    return;
                }

                if (node.Name == StringTable5.Lookup(-844752831))
                {
                    context = (RichTextRenderer2.RichTextState)context.Clone();
                    context.SetBold(true);
                    ExtractParagraph(node, context);
                    return;
                }

                if (node.Name == StringTable5.Lookup(-844736253))
                {
                    ExtractText(StringTable5.Lookup(-844753847), context);
                    foreach (XmlNode child in node)
                    {
                        ExtractXml(child, context);
                    }
                    return;
                }

                foreach (XmlNode child in node)
                {
                    ExtractXml(child, context);
                }
            }
        }

        /// <summary>
        /// Extracts the text.
        /// </summary>
        /// <param name="text">The text to add.</param>
        /// <param name="context">The current running context.</param>
        private void ExtractText(string text, RichTextRenderer2.RichTextState context)
        {
            // Carriage returns are dropped. In multiline mode a '\n' flushes the buffer and emits
            // a separate fixed text; otherwise it counts as a control character and is replaced by
            // a fixed string. Multiline "a\r\nb" yields "a", the break, then "b".
            string buffer = string.Empty;
            string s = text;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\r')
                    continue;
                else
                    if (c == '\n' && Multiline)
                    {
                        if (buffer != string.Empty)
                            richTextRenderer.AddText(buffer, context);
                        richTextRenderer.AddText(StringTable5.Lookup(-844753847), context);
                        buffer = string.Empty;
                    }
                    else
                        if (c < ' ')
                            buffer += StringTable5.Lookup(-844756260);
                        else
                            buffer += c.ToString();
            }
            if (buffer != string.Empty)
                richTextRenderer.AddText(buffer, context);
        }

        /// <summary>
        /// Extracts the body.
        /// </summary>
        /// <param name="node">The body node.</param>
        /// <param name="context">The current running context.</param>
        private void ExtractBody(XmlNode node, RichTextRenderer2.RichTextState context)
        {
            // CreateCopy derives a new context from the style attribute; since only the local
            // variable is reassigned, the change applies to this node's subtree alone.
            if (node.Attributes[StringTable5.Lookup(-844747323)] != null)
            {
                string attribute = node.Attributes[StringTable5.Lookup(-844747323)].InnerText;
                context = context.CreateCopy(attribute);
            }

            foreach (XmlNode child in node.ChildNodes)
                ExtractXml(child, context);
        }

        /// <summary>
        /// Extracts the paragraph.
        /// </summary>
        /// <param name="node">The paragraph node.</param>
        /// <param name="context">The current running context.</param>
        private void ExtractParagraph(XmlNode node, RichTextRenderer2.RichTextState context)
        {
            // Same attribute handling as ExtractBody; paragraph-level styling reaches only this
            // paragraph's children.
            if (node.Attributes[StringTable5.Lookup(-844747323)] != null)
            {
                string attribute = node.Attributes[StringTable5.Lookup(-844747323)].InnerText;
                context = context.CreateCopy(attribute);
            }

            foreach (XmlNode child in node.ChildNodes)
                ExtractXml(child, context);
        }

        /// <summary>
        /// Extracts the span.
        /// </summary>
        /// <param name="node">The span node.</param>
        /// <param name="context">The current running context.</param>
        private void ExtractSpan(XmlNode node, RichTextRenderer2.RichTextState context)
        {
            // Same attribute handling as ExtractBody; span styling reaches only text inside the
            // span.
            if (node.Attributes[StringTable5.Lookup(-844747323)] != null)
            {
                string attribute = node.Attributes[StringTable5.Lookup(-844747323)].InnerText;
                context = context.CreateCopy(attribute);
            }

            foreach (XmlNode child in node.ChildNodes)
                ExtractXml(child, context);
        }

        /// <summary>
        /// Copies every source entry into target. A direct object is wrapped in a new indirect
        /// object with a freshly allocated number. On a name clash, the entry gets a fixed prefix
        /// plus the smallest free index: if the prefix with "0" is taken, it becomes the prefix
        /// with "1".
        /// </summary>
        private void MergeResources(INamedNodeCollection target, INamedNodeCollection source)
        {
            List<string> keys = new List<string>();
            foreach (string key in source.Keys())
                keys.Add(key);

            foreach (string key in keys)
            {
                PdfObject item = source[key];
                IFlowNode node = null;
                if (item.GetIndirectObject() != null)
                    node = item.GetIndirectObject();
                else
                    node = new IPropertyOwner(item as INodeContainer, (item as INodeContainer).GetStyle().AllocateObjectNumber(), 0, item);

                string name = key;
                if (target.Contains(name))
                {
                    string prefix = StringTable5.Lookup(-844882035);
                    int index = 0;
                    while (target.Contains(prefix + index.ToString()))
                        index++;
                    name = prefix + index.ToString();
                }
                target.Set(name, (PdfObject)node);
            }
        }

        /// <summary>
        /// Always reports true, unlike the radio button, which reports whether it has its own
        /// appearance.
        /// </summary>
        internal override bool ClearAppearanceStates()
        {
            return true;
        }

        internal override List<Operator> BuildRichTextOperators(Annotation.AppearanceContext _static_ctx,
            Annotation _annot)
        {
            // Stores half the rectangle height for later use, and returns an empty list when there
            // is no rich text.
            halfHeight = _annot.Rect.Height / 2;
            var result = new System.Collections.Generic.List<Operator>();
            if (RichTextValue == null)
                return result;

            // Requires an appearance for the state name. A stored value that does not parse or has
            // no body element gets an empty appearance.
            XForm form = Appearance[_static_ctx.StateName];
            // The renderer draws into the state form's resources and bounding box, so that
            // appearance must already exist.
            richTextRenderer = new RichTextRenderer2(_annot.GetEngineDictionary(), _annot.Rect, Multiline, form.Resources.GetEngineResources(), form.BBox, 0);

            XmlDocument xdoc = new SafeXmlDocument();
            try
            {
                xdoc.LoadXml(RichTextValue);
            }
            catch (XmlException)
            {
                return result;
            }
            XmlNode body = xdoc.GetElementsByTagName(StringTable5.Lookup(-844730159))[0];
            if (body == null)
            {
                return result;
            }

            RichTextRenderer2.RichTextState context = new RichTextRenderer2.RichTextState();
            // A stored style string takes priority. Otherwise the default appearance supplies the
            // font name only when non-empty, the size only when positive, and the text colour
            // always.
            if (Style != null)
            {
                context = context.CreateCopy(Style);
            }
            else if (DefaultAppearance != null)
            {
                if (DefaultAppearance.FontName != string.Empty && DefaultAppearance.FontName != null)
                    context.SetFontName(DefaultAppearance.FontName);
                if (DefaultAppearance.FontSize > 0)
                    context.SetFontSize(DefaultAppearance.FontSize);
                context.SetTextColor(DefaultAppearance.TextColor);
            }
            // When the field has an alignment, it is forced into the context's properties so the
            // renderer honours it.
            if (HasTextAlignment())
            {
                context.Properties[StringTable5.Lookup(-844738536)] = StringTable5.Lookup(-844745423);
            }

            ExtractXml(body, context);

            // Both lists are reset on each build, so nothing carries over from a previous
            // appearance.
            savedOperators = new List<Operator>();
            pendingOperators = new List<Operator>();

            // The border is drawn before the renderer's text operators, so the text is painted
            // over it.
            result.Add(new BMC(StringTable5.Lookup(-844187829)));
            result.Add(new GSave());
            result.AddRange(base.BuildBorderOperators(_static_ctx, _annot));
            result.AddRange(richTextRenderer.GetOperators());
            result.Add(new EMC());
            result.Add(new GRestore());

            return result;
        }

        public Justification Justify
        {
            // Reads an integer that defaults to 0 and casts it to the enum; the setter stores the
            // enum's integer value.
            get { return (Justification)PdfUtilities.ReadIntItem(this.GetEngineDictionary(), StringTable5.Lookup(-844883883), 0); }
            set { this.GetEngineDictionary().Set(StringTable5.Lookup(-844883883), new PdfNumber((int)value)); }
        }

        internal override void InitializeAnnotation(INodeContainer container)
        {
            base.InitializeAnnotation(container);

            // Runs after base initialisation, so this fixed number replaces any value the base
            // stored under that key.
            this.GetEngineDictionary().Set(StringTable5.Lookup(-844189567), new PdfNumber(33554432.0));
        }
    }
}
