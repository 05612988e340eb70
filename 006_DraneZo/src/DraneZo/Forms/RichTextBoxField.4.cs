/*
 * Stores and renders the rich-text value of a form text field. Setting Value, RichTextValue or
 * FormattedValue goes through SetRichText, which keeps a rich XML string in the field dictionary
 * and the plain text taken from it in the base Value, wrapping input that lacks exactly one
 * matching top element in a formatted template first. BuildAppearanceOperators parses the stored
 * XML again, picks a starting style from Style or the default appearance, and walks the nodes with
 * RenderNode and its RenderBody, RenderBlock, RenderInline and RenderText helpers. Those helpers
 * feed text runs into the TextFlowLayout held in a field, so the layout must exist before the walk
 * starts. ExportFieldState and ImportFieldState move justification, default style and rich value
 * to and from FormFieldInfo.
 */
using DraneZo.Annotations;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;
using System.Xml;
namespace DraneZo.Forms
{
    public sealed class RichTextBoxField : TextBoxField
    {
        private double leftBorder;
        private double topBorder;
        private double bottomBorder;
        /// <summary>
        /// Default baseline of non-multiline text box appearance
        /// </summary>
        private double baseline;
        private List<Operator> formattingOperators;
        private List<Operator> textOperators;
        /// <summary>
        /// Text appearance generator.
        /// </summary>
        private TextFlowLayout appearanceGenerator;
        /// <summary>
        /// Gets or sets the name of the default style, defined in the default resource attribute of the form, to
        ///             use when formatting the rich text value
        /// </summary>
        /// <value>
        /// The style.
        /// </value>
        public string Style { get { return MathUtil.GetStringValue(GetDictionary(), StringTable.GetString(1487551215)); } set { GetDictionary().Set(StringTable.GetString(1487551215), new CosStringObject((IKeyedSource)GetSourceNode(), value)); } }
        private string NormalizeXmlText(string text)
        {
            // The replacement repeats until no occurrence is left, so occurrences re-formed by an
            // earlier replacement are also caught, not just those in the original string.
            while (text.IndexOf(StringTable.GetString(1487035235)) != -1)
            {
                text = text.Replace(StringTable.GetString(1487035235), StringTable.GetString(1487565820));
            }
            return text;
        }
        /// <summary>
        /// Gets or sets the value of the text field. Returns the raw rich text string
        /// </summary>
        public string RichTextValue
        {
            get
            {
                MemoryStream stream;
                // A present entry may hold either a string or a stream; the string form is tried
                // first and the stream is only consulted when it yields null.
                if (GetDictionary().Contains(StringTable.GetString(1487506723)) == true)
                {
                    if (MathUtil.GetStringValue(GetDictionary(), StringTable.GetString(1487506723)) != null)
                    {
                        return MathUtil.GetStringValue(GetDictionary(), StringTable.GetString(1487506723));
                    }
                    else
                    {
                        MemoryStream streamValue = MathUtil.GetStreamValue(GetDictionary(), StringTable.GetString(1487506723)) as MemoryStream;
                        stream = streamValue;
                        // Only a MemoryStream is decoded, as UTF-8; any other stream type, or a
                        // missing value, falls through to null.
                        if (stream != null) return Encoding.UTF8.GetString(stream.ToArray());
                    }
                }
                return null;
            }
            set
            {
                SetRichText(value);
            }
        }
        /// <summary>
        /// Gets or sets the formatted value of the rich text box in Xml.
        /// </summary>
        /// <value>
        /// The formatted value.
        /// </value>
        public string FormattedValue
        {
            // Pure alias of RichTextValue, so setting it also rewrites the plain Value through
            // SetRichText.
            get { return RichTextValue; }
            set { RichTextValue = value; }
        }
        private XmlDocument TryLoadXml(string xml)
        {
            try
            {
                // Only XmlException is caught and mapped to null; any other exception from loading
                // propagates to the caller.
                XmlDocument document = new XmlContentDocument();
                document.LoadXml(xml);
                return document;
            }
            catch (System.Xml.XmlException)
            {
                return null;
            }
        }
        private string NormalizeNewLines(string text)
        {
            char current = '\0';
            string result = string.Empty;
            for (int i = 0; i < text.Length; i++)
            {
                char previous = current;
                current = text[i];
                // A table string is inserted before each character that follows a '\n', unless
                // that character is '\r'; a trailing '\n' therefore gets nothing after it.
                if (previous == '\n' && current != '\r')
                {
                    result += StringTable.GetString(1487047255);
                }
                result += current;
            }
            return result;
        }
        private void SetRichText(string text)
        {
            // Null is treated as empty text, so the setters never store a null rich value.
            text = text ?? string.Empty;
            // Non-null only when the input parses and has exactly one element with the looked-up
            // tag name; in that case the input is stored unchanged as the rich value.
            string plainText = ExtractText(text);
            string richText = text;
            if (plainText == null)
            {
                // Fallback path: try the raw text, then the normalized text, and keep the
                // normalized form only if that is what made it parse.
                XmlDocument document = TryLoadXml(text);
                if(document == null)
                {
                    string normalized = NormalizeXmlText(text);
                    document = TryLoadXml(normalized);
                    if(document != null)
                        text = normalized;
                }
                if (document != null)
                {
                    // When the document parses but had no single matching element, plain text is
                    // collected from the whole document instead.
                    plainText = ExtractText(document);
                }
                else
                {
                    plainText = text;
                }
                string escaped = text;
                // Escaping happens only when the text fails to parse both on its own and wrapped
                // in a body element, so fragments with markup are embedded as markup and plain
                // text with special characters is escaped.
                if (TryLoadXml(text) == null && TryLoadXml("<body>" + text + "</body>") == null)
                {
                    escaped = SecurityElement.Escape(text);
                }
                richText = string.Format(StringTable.GetString(1487506748), StringTable.GetString(1487058074), StringTable.GetString(1487444077), escaped);
            }
            GetDictionary().Set(StringTable.GetString(1487506723), new CosStringObject((IKeyedSource)GetSourceNode(), richText));
            // The rich entry is written before base.Value, so the dictionary and the plain value
            // are updated together on every set.
            base.Value = plainText;
        }
        /// <summary>
        /// Gets or sets the string containing the value of the text field.
        /// If a value is set, then the SetRichText function is called with the rich text value.
        /// </summary>
        public override string Value
        {
            get
            {
                return base.Value;
            }
            // Routing the setter through SetRichText keeps the rich entry in step with the plain
            // value; the getter still returns only the plain base value.
            set
            {
                SetRichText(value);
            }
        }
        /// <summary>
        /// Parse xml document recursively to find text
        /// </summary>
        private string ExtractText(XmlNode node)
        {
            string text = string.Empty;

            if (node.NodeType == XmlNodeType.Element)
            {
                // Elements with this name emit a table string before their children's text,
                // mirroring how RenderNode renders the same element.
                if (node.Name == StringTable.GetString(1487067381))
                {
                    text = StringTable.GetString(1487047237);
                }
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                // Only text nodes contribute directly; every other child is recursed into, so
                // nodes without children add nothing.
                if (child.NodeType == XmlNodeType.Text)
                {
                    text += child.Value;
                }
                else
                {
                    text += ExtractText(child);
                }
            }
            return text;
        }
        private string ExtractText(string xml)
        {
            XmlNodeList bodies;
            string text = null;
            try
            {
                XmlDocument document = new XmlContentDocument();
                document.LoadXml(xml);
                XmlNodeList elements = document.GetElementsByTagName(StringTable.GetString(1487073543));
                bodies = elements;
                // Zero or several matching elements leave the result null, which SetRichText takes
                // as the signal to wrap the input.
                if (bodies != null && bodies.Count == 1) text = ExtractText(bodies[0]);
            }
            catch (Exception exception)
            {
                MathUtil.LogException(exception);
            }
            return text;
        }
        private void RenderNode(XmlNode node, TextFlowLayout.TextStyle style)
        {
            // Node types other than text and element fall through both branches and render
            // nothing.
            if (node.NodeType == XmlNodeType.Text)
            {
                RenderText(node.InnerText, style);
                return;
            }
            if (node.NodeType == XmlNodeType.Element)
            {
                if (node.Name == StringTable.GetString(1487073554))
                {
                    RenderBlock(node, style);
                    return;
                }
                if (node.Name == StringTable.GetString(1487034981))
                {
                    RenderInline(node, style);
                    return;
                }
                if (node.Name == StringTable.GetString(1487073543))
                {
                    RenderBody(node, style);
                    return;
                }
                if (node.Name == StringTable.GetString(1487015317))
                {
                    // The style is cloned before the italic or bold change so siblings and the
                    // parent keep the unmodified style.
                    style = (TextFlowLayout.TextStyle)style.Clone();
                    style.SetItalic(true);
                    RenderInline(node, style);
                    return;
                }
                if (node.Name == StringTable.GetString(1487052365))
                {
                    style = (TextFlowLayout.TextStyle)style.Clone();
                    style.SetBold(true);
                    RenderInline(node, style);
                    return;
                }
                if (node.Name == StringTable.GetString(1487067381))
                {
                    RenderText(StringTable.GetString(1487047237), style);
                    foreach (XmlNode child in node)
                    {
                        RenderNode(child, style);
                    }
                    return;
                }
                // Unrecognised elements are not dropped; their children render with the inherited
                // style.
                foreach (XmlNode child in node)
                {
                    RenderNode(child, style);
                }
            }
        }
        private void RenderText(String text, TextFlowLayout.TextStyle style)
        {
            string segment = string.Empty;
            foreach (char symbol in text)
            {
                // Example with Multiline set: "a\r\nb" adds "a", then the table separator, then
                // "b"; the '\r' is skipped entirely.
                if (symbol == '\r')
                {
                    continue;
                }
                else if (symbol == '\n' && Multiline)
                {
                    if (segment != string.Empty)
                    {
                        appearanceGenerator.AddText(segment, style);
                    }
                    appearanceGenerator.AddText(StringTable.GetString(1487047237), style);
                    segment = string.Empty;
                }
                else if (symbol < 32)
                {
                    segment += StringTable.GetString(1487047634);
                }
                else
                {
                    segment += symbol;
                }
            }
            // Flushes whatever follows the last line break, so text without any break is added as
            // one run.
            if (segment != string.Empty)
            {
                appearanceGenerator.AddText(segment, style);
            }
        }
        private void RenderBody(XmlNode node, TextFlowLayout.TextStyle style)
        {
            if (node.Attributes[StringTable.GetString(1487055923)] != null)
            {
                string styleText = node.Attributes[StringTable.GetString(1487055923)].InnerText;
                // ApplyStyle returns the style to use and it is reassigned, so the attribute
                // affects only this node's children.
                style = style.ApplyStyle(styleText);
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                RenderNode(child, style);
            }
        }
        private void RenderBlock(XmlNode node, TextFlowLayout.TextStyle style)
        {
            string styleText = string.Empty;
            if (node.Attributes[StringTable.GetString(1487055923)] != null)
            {
                styleText = node.Attributes[StringTable.GetString(1487055923)].InnerText;
                style = style.ApplyStyle(styleText);
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                RenderNode(child, style);
            }
        }
        private void RenderInline(XmlNode node, TextFlowLayout.TextStyle style)
        {
            string styleText = string.Empty;
            if (node.Attributes[StringTable.GetString(1487055923)] != null)
            {
                styleText = node.Attributes[StringTable.GetString(1487055923)].InnerText;
                style = style.ApplyStyle(styleText);
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                RenderNode(child, style);
            }
        }
        private void CopyEntries(IAttributeMap3 target, IAttributeMap3 source)
        {
            List<string> keys = new List<string>();
            // Keys are copied into a list first so the source is not enumerated while entries are
            // being read.
            foreach (string key in source.GetKeys())
            {
                keys.Add(key);
            }
            foreach (string key in keys)
            {
                IPdfObject entry = source[key];
                IListNode copy = null;
                // Entries that cannot be cloned are wrapped in a new appearance value that takes
                // the next object number from the entry's owner.
                if (entry.Clone() != null)
                {
                    copy = entry.Clone();
                }
                else
                {
                    copy = new FieldAppearanceValue(entry as IKeyedSource, (entry as IKeyedSource).GetOwner().GetNextObjectNumber(), 0, entry);
                }
                string name = key;
                // Name clashes use the prefix plus the lowest free index; for example, if the
                // target already holds prefix0 and prefix1, the entry is stored as prefix2.
                if (target.Contains(name))
                {
                    string prefix = StringTable.GetString(1486923253);
                    int index = 0;
                    while (target.Contains(prefix + index.ToString()))
                    {
                        index++;
                    }
                    name = prefix + index.ToString();
                }
                target.Set(name, (IPdfObject)copy);
            }
        }
        internal override bool SupportsRichText()
        {
            return true;
        }
        /// <summary>
        /// Returns operators after appending generated appearance operators to the current operators.
        /// </summary>
        internal override List<Operator> BuildAppearanceOperators(DraneZo.Annotations.Annotation.ApplyMode mode, Annotations.Annotation widget)
        {
            IAttributeMap3 fontResource;
            if (OwnerContext.Engine.GetWriter().GetFontResources() != null
                && OwnerContext.Engine.GetWriter().GetFontResources().Contains(StringTable.GetString(1487593554)))
            {
                fontResource = OwnerContext.Engine.GetWriter().GetFontResources()[StringTable.GetString(1487593554)].GetStreamData();
                if (fontResource.Contains(StringTable.GetString(1487068598))) fontResource[StringTable.GetString(1487068598)].GetStreamData();
            }
            if (this.Appearance[StringTable.GetString(1486923069)].NormalEntry.GetStreamData().Contains(StringTable.GetString(1487212276)))
            {
                IAttributeMap3 appearanceResources = this.Appearance[StringTable.GetString(1486923069)].NormalEntry.GetStreamData()[StringTable.GetString(1487212276)].GetStreamData();
                if (appearanceResources != null)
                {
                    if (appearanceResources.Contains(StringTable.GetString(1487068598))) appearanceResources[StringTable.GetString(1487068598)].GetStreamData();
                }
            }
            // Half the widget height is used as the default baseline, so a 20-unit tall widget
            // gives 10.
            baseline = widget.Rect.Height / 2;
            List<Operator> operators = new List<Operator>();
            // No stored rich value produces an empty operator list and skips layout entirely.
            if (RichTextValue == null) return operators;
            // A fresh layout is created on every call and stored in the field that RenderText
            // writes to, so it must be assigned before RenderNode runs.
            appearanceGenerator = new TextFlowLayout(widget, widget.Width, widget.Height, Multiline, Appearance[mode.AppearanceKey], 0);
            XmlDocument document = new XmlContentDocument();
            // Stored rich text that is not well-formed XML or has no body element gets an empty
            // operator list.
            try
            {
                document.LoadXml(RichTextValue);
            }
            catch (System.Xml.XmlException)
            {
                return operators;
            }
            // The XmlNodeList indexer yields null when nothing matches, which the next check turns
            // into an empty result.
            XmlNode body = document.GetElementsByTagName(StringTable.GetString(1487073543))[0];
            if (body == null) return operators;
            TextFlowLayout.TextStyle style = new TextFlowLayout.TextStyle();
            // A non-null Style takes precedence over the default appearance; in the fallback, font
            // name and size are applied only when set, and text colour always.
            if (this.Style != null) style = style.ApplyStyle(this.Style);
            else if (this.DefaultAppearance != null)
            {
                if (((string)DefaultAppearance.FontName) != string.Empty && (string)DefaultAppearance.FontName != null)
                    style.SetFontName(DefaultAppearance.FontName);
                if (DefaultAppearance.FontSize > 0)
                    style.SetFontSize(DefaultAppearance.FontSize);
                style.SetTextColor(DefaultAppearance.TextColor);
            }
            if (IsRotated())
            {
                style.Attributes[StringTable.GetString(1487065552)] = StringTable.GetString(1487057959);
            }
            RenderNode(body, style);
            textOperators = new List<Operator>();
            formattingOperators = new List<Operator>();
            // Output order is marked-content begin, graphics save, the base text operators, the
            // layout's operators, marked-content end, then graphics restore.
            operators.Add(new DraneZo.Operators.BMC(StringTable.GetString(1487549167)));
            operators.Add(new DraneZo.Operators.GSave());
            operators.AddRange(base.BuildTextAppearanceOperators(mode, widget));
            operators.AddRange(appearanceGenerator.GetOperators());
            operators.Add(new DraneZo.Operators.EMC());
            operators.Add(new DraneZo.Operators.GRestore());
            return operators;
        }
        /// <summary>
        /// Gets or sets the justification of the text field's text.
        /// </summary>
        /// <value>
        /// The justify.
        /// </value>
        public DraneZo.Annotations.Justification Justify
        {
            // Stored as an integer in the dictionary and read back with 0 when the entry is
            // absent.
            get { return (DraneZo.Annotations.Justification)MathUtil.GetIntValue(GetDictionary(), StringTable.GetString(1486923021), 0); }
            set { GetDictionary().Set(StringTable.GetString(1486923021), new CosNumberObject((int)value)); }
        }
        /// <summary>
        /// Sets the rich text field flag.
        /// Called only when field is instantiated
        /// </summary>
        /// <param name="document">The document.</param>
        internal override void ApplyFieldDefaults(IKeyedSource document)
        {
            base.ApplyFieldDefaults(document);

            // Runs after the base defaults, so this entry is written last.
            GetDictionary().Set(StringTable.GetString(1487551657), new CosNumberObject(33554432));
        }
        internal override FormFieldInfo ExportFieldState(out FieldSerializationResult result, ExportFieldsOptions options)
        {
            FormFieldInfo fieldInfo = base.ExportFieldState(out result, options);
            fieldInfo.FieldType = FieldKind2.RichText;
            // Each value is exported only when its dictionary entry exists, so absent entries stay
            // unset in the exported info.
            if (GetDictionary().Contains(StringTable.GetString(1486923021)) == true)
                fieldInfo.Justification = Justify;
            if (GetDictionary().Contains(StringTable.GetString(1487551215)) == true)
                fieldInfo.DefaultStyle = Style;
            if (GetDictionary().Contains(StringTable.GetString(1487506723)) == true)
                fieldInfo.RichTextValue = RichTextValue;
            return fieldInfo;
        }
        internal override FieldSerializationResult ImportFieldState(FormFieldInfo option, FieldImportContext info)
        {
            Nullable<DraneZo.Annotations.Justification> justification;
            // Base state is imported first; each option here is applied only when it is non-null,
            // and the rich value goes through SetRichText, so it also replaces the plain value.
            FieldSerializationResult result = base.ImportFieldState(option, info);
            if ((justification = option.Justification) != null) Justify = justification.Value;
            if (option.DefaultStyle != null) Style = option.DefaultStyle;
            if (option.RichTextValue != null) RichTextValue = option.RichTextValue;
            return result;
        }
    }
}
