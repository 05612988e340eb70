/*
 * Exposes the XML form data stored under one entry of a document's AcroForm dictionary as DOM
 * nodes, and reads, writes and locates fields within it. The constructor wraps that entry in an
 * XmlConfigStore only when the entry exists; without a store, the node, document and field-name
 * properties return null. Field values pass through a BindingResolver2 created for each path,
 * while raw data lookups and writes go straight to the store. XPath queries share one cached
 * namespace manager, and the nested UnitMeasure and CaptionInfo types turn measurement attributes
 * into points scaled by the page's UserUnit.
 */
using System.Globalization;
using System.Xml;

namespace DraneZo.Forms
{
    public sealed class XFA
    {
        /// <summary>
        /// Null when the AcroForm has no entry under the looked-up key; most members check for this
        /// before touching the store.
        /// </summary>
        private XmlConfigStore xmlStore;
        private Document document;
        /// <summary>
        /// Built lazily by CreateNamespaceManager and reused afterwards, so prefixes are fixed by
        /// whatever nodes existed on that first call.
        /// </summary>
        private XmlNamespaceManager namespaceManager;

        internal XFA(Document document)
        {
            // The same AcroForm key is checked again in ValidateWidgetState, so both agree on
            // whether form XML is present.
            if (document.rawDocument.GetCatalog().GetAcroForm().ContainsKey(StringDecoder2.GetString(1581091622)))
            {
                xmlStore = new XmlConfigStore(document.rawDocument.GetCatalog().GetAcroForm()[StringDecoder2.GetString(1581091622)]);
            }
            this.document = document;
        }

        /// <summary>
        /// Template, Form, Datasets and Config each return a different node chosen by the store, or
        /// null when there is no store.
        /// </summary>
        public XmlNode Template
        {
            get
            {
                if (xmlStore == null)
                {
                    return null;
                }
                return xmlStore.SelectDefaultNode();
            }
        }

        public XmlNode Form
        {
            get
            {
                if (xmlStore == null)
                {
                    return null;
                }
                return xmlStore.SelectSecondaryNode();
            }
        }

        public XmlNode Datasets
        {
            get
            {
                if (xmlStore == null)
                {
                    return null;
                }
                return xmlStore.GetRootElement();
            }
        }

        public XmlNode Config
        {
            get
            {
                if (xmlStore == null)
                {
                    return null;
                }
                return xmlStore.SelectPrimaryNode();
            }
        }

        public XmlDocument XDP
        {
            get
            {
                if (xmlStore == null)
                {
                    return null;
                }
                return xmlStore.GetDocument();
            }
        }

        /// <summary>
        /// Returns true when the AcroForm lacks the entry. Returns false only when the entry's
        /// GetSdl result is non-null with a count above zero; in every other case it returns true.
        /// </summary>
        internal bool ValidateWidgetState()
        {
            if (!document.rawDocument.GetCatalog().GetAcroForm().ContainsKey(StringDecoder2.GetString(1581091622)))
            {
                return true;
            }
            IStreamObject xfaObject = document.rawDocument.GetCatalog().GetAcroForm()[StringDecoder2.GetString(1581091622)];
            if (xfaObject.GetSdl() != null)
            {
                if (xfaObject.GetSdl().GetCount() > 0)
                {
                    return false;
                }
            }
            if (xfaObject.GetAbma() != null)
            {
                _ = xfaObject.GetAbma().GetStream().GetData().Length;
                return true;
            }
            return true;
        }

        /// <summary>
        /// Reading returns null when no resolver can be created for the path. Otherwise the
        /// resolver supplies the value.
        /// </summary>
        public string this[string path]
        {
            get
            {
                BindingResolver2 resolver = BindingResolver2.Create(this, path);
                if (resolver == null)
                {
                    return null;
                }
                return resolver.GetValue();
            }
            set
            {
                // For static forms the matching Field object is updated too, and only when its
                // value differs. The XML binding below is then written whatever the form type.
                if (document.Form.Type == FormType.Static)
                {
                    Field field = document.Form.FindField(path) as Field;
                    if (field != null)
                    {
                        if (field.Value != value)
                        {
                            field.Value = value;
                        }
                    }
                }
                BindingResolver2 resolver = BindingResolver2.Create(this, path);
                if (resolver != null)
                {
                    resolver.SetValue(value);
                }
            }
        }

        public string[] FieldNames
        {
            get
            {
                if (xmlStore == null)
                {
                    return null;
                }
                return xmlStore.GetEntryNames();
            }
        }

        /// <summary>
        /// Returns the resolver's current node for the name, or null when no resolver is created.
        /// </summary>
        public XmlNode GetFieldTemplate(string fieldName)
        {
            BindingResolver2 resolver = BindingResolver2.Create(this, fieldName);
            if (resolver != null)
            {
                return resolver.CurrentNode();
            }
            return null;
        }

        public XmlNodeList GetFieldTemplates()
        {
            if (Template == null)
            {
                return null;
            }
            // Builds a fresh manager on each call that maps one prefix to the template's
            // namespace, unlike the cached manager used elsewhere.
            XmlNamespaceManager manager = new XmlNamespaceManager(Template.OwnerDocument.NameTable);
            manager.AddNamespace(StringDecoder2.GetString(1581079465), Template.NamespaceURI);
            return Template.SelectNodes(StringDecoder2.GetString(1581030530), manager);
        }

        /// <summary>
        /// Requires a store: with none, XDP is null and reading its NameTable throws. The data
        /// prefix always gets a mapping, using the Datasets namespace when present and a fixed URI
        /// otherwise, while the form prefix is added only when Form exists.
        /// </summary>
        internal XmlNamespaceManager CreateNamespaceManager()
        {
            if (namespaceManager == null)
            {
                namespaceManager = new XmlNamespaceManager(XDP.NameTable);
                namespaceManager.AddNamespace(StringDecoder2.GetString(1581079465), Template.NamespaceURI);
                if (Datasets != null)
                {
                    namespaceManager.AddNamespace(StringDecoder2.GetString(1580704294), Datasets.NamespaceURI);
                }
                else
                {
                    namespaceManager.AddNamespace(StringDecoder2.GetString(1580704294), StringDecoder2.GetString(1581113956));
                }
                if (this.Form != null)
                {
                    namespaceManager.AddNamespace(StringDecoder2.GetString(1580490032), this.Form.NamespaceURI);
                }
            }
            return namespaceManager;
        }

        public XmlNamespaceManager NamespaceManager
        {
            get
            {
                return CreateNamespaceManager();
            }
        }

        /// <summary>
        /// Ignores a null node. Otherwise it creates the attribute if it is missing and overwrites
        /// any existing value with a fixed string.
        /// </summary>
        internal static void MarkFieldHidden(XmlNode node)
        {
            if (node != null)
            {
                XmlAttribute attribute = node.Attributes[StringDecoder2.GetString(1580226314)];
                if (attribute == null)
                {
                    attribute = node.OwnerDocument.CreateAttribute(StringDecoder2.GetString(1580226314));
                    node.Attributes.Append(attribute);
                }
                attribute.Value = StringDecoder2.GetString(1580461732);
            }
        }

        /// <summary>
        /// Same pattern as MarkFieldHidden, for a different attribute and value.
        /// </summary>
        internal static void MarkFieldLocked(XmlNode node)
        {
            if (node != null)
            {
                XmlAttribute attribute = node.Attributes[StringDecoder2.GetString(1581033310)];
                if (attribute == null)
                {
                    attribute = node.OwnerDocument.CreateAttribute(StringDecoder2.GetString(1581033310));
                    node.Attributes.Append(attribute);
                }
                attribute.Value = StringDecoder2.GetString(1580664456);
            }
        }

        internal XmlNode GetDataNode(string path)
        {
            // Assumes a store exists; with none, this dereferences null.
            return xmlStore.GetOrCreateNode(path);
        }

        /// <summary>
        /// Calls Suspend on the store, and RefreshForm calls Resume; both do nothing when there is
        /// no store.
        /// </summary>
        internal void RefreshTemplate()
        {
            if (xmlStore != null)
            {
                xmlStore.Suspend();
            }
        }

        internal void RefreshForm()
        {
            if (xmlStore != null)
            {
                xmlStore.Resume();
            }
        }

        internal Point GetFieldPosition(Page page)
        {
            double x = 0d;
            double y = 0d;
            // Uses one fixed XPath on the template rather than a per-field query. A missing node
            // or missing attribute leaves that coordinate at 0.
            XmlNode node = Template.SelectSingleNode(StringDecoder2.GetString(1581030572), NamespaceManager);
            if (node != null)
            {
                if (node.Attributes[StringDecoder2.GetString(1580719855)] != null)
                {
                    x = new XFA.UnitMeasure(page, node.Attributes[StringDecoder2.GetString(1580719855)].Value).ToPoints();
                }
                if (node.Attributes[StringDecoder2.GetString(1580719866)] != null)
                {
                    y = new XFA.UnitMeasure(page, node.Attributes[StringDecoder2.GetString(1580719866)].Value).ToPoints();
                }
            }
            return new Point(x, y);
        }

        /// <summary>
        /// Copies the whole stream from its start as Base64, then writes it both into the field's
        /// template image node, if found, and into its data node.
        /// </summary>
        public void SetFieldImage(string fieldName, System.IO.Stream image)
        {
            XmlNode template = GetFieldTemplate(fieldName);
            XmlNode imageNode = null;
            if (template != null)
            {
                imageNode = template.SelectSingleNode(StringDecoder2.GetString(1581025596), NamespaceManager);
            }
            // Rewinds first so earlier reads do not truncate the image; a stream that cannot seek
            // throws here.
            image.Seek(0L, System.IO.SeekOrigin.Begin);
            System.IO.MemoryStream buffer = new System.IO.MemoryStream();
            byte[] chunk = new byte[1024];
            int read;
            while ((read = image.Read(chunk, 0, chunk.Length)) > 0)
            {
                buffer.Write(chunk, 0, read);
            }
            // Base64 yields 4 characters per 3 input bytes, so a 3000-byte image becomes 4000
            // characters.
            string encoded = System.Convert.ToBase64String(buffer.ToArray());
            if (imageNode != null)
            {
                imageNode.InnerText = encoded;
            }
            XmlNode dataNode = document.Form.XFA.GetDataNode(fieldName);
            // Creates the attribute when absent and always sets it to the same fixed string before
            // storing the encoded data.
            XmlAttribute contentType = dataNode.Attributes[StringDecoder2.GetString(1581079514)];
            if (contentType == null)
            {
                contentType = document.Form.XFA.XDP.CreateAttribute(StringDecoder2.GetString(1581079514));
                dataNode.Attributes.Append(contentType);
            }
            contentType.InnerText = StringDecoder2.GetString(1580375465);
            dataNode.InnerText = encoded;
        }

        internal string SerializeNode(XmlNode node)
        {
            string path = xmlStore.BuildPathLabel(node, new System.Text.StringBuilder());
            // When the label ends with the checked suffix, exactly one trailing character is
            // removed.
            if (path.EndsWith(StringDecoder2.GetString(1580704052)))
            {
                path = path.Remove(path.Length - 1);
            }
            return path;
        }

        /// <summary>
        /// Walks a dot-separated path down from the Form node, one element per segment, returning
        /// the last node reached.
        /// </summary>
        internal XmlNode FindOrCreateNode(string path, bool create)
        {
            XmlNode current = this.Form;
            foreach (string segment in path.Split(new char[] { '.' }))
            {
                string name = segment;
                int index = 0;
                // A segment such as "a[12]" gives name "a" and index 12. The substring assumes ']'
                // is the final character, and int.Parse throws on non-numeric text. A '[' at
                // position 0 is not treated as an index.
                int bracket = segment.IndexOf('[');
                if (bracket > 0)
                {
                    string indexText = segment.Substring(bracket + 1, segment.Length - bracket - 2);
                    name = name.Substring(0, bracket);
                    index = int.Parse(indexText);
                }
                // count advances only over children with one of the two element names and a
                // matching name attribute, so index 1 selects the second same-named sibling.
                int count = 0;
                XmlNode child = null;
                foreach (XmlNode node in current.ChildNodes)
                {
                    if (node.Name == StringDecoder2.GetString(1581164947) || node.Name == StringDecoder2.GetString(1581164967))
                    {
                        XmlAttribute nameAttribute = node.Attributes[StringDecoder2.GetString(1580696750)];
                        if (nameAttribute != null && nameAttribute.Value == name)
                        {
                            if (index == count)
                            {
                                child = node;
                                break;
                            }
                            count++;
                        }
                    }
                }
                if (child == null)
                {
                    // Creation appends a single element whatever the requested index, so "a[3]"
                    // with no existing "a" produces one new "a". Without create, a missing segment
                    // ends the walk with null.
                    if (create)
                    {
                        child = current.OwnerDocument.CreateElement(StringDecoder2.GetString(1581164967));
                        XmlAttribute newName = current.OwnerDocument.CreateAttribute(StringDecoder2.GetString(1580696750));
                        newName.Value = name;
                        child.Attributes.Append(newName);
                        current.AppendChild(child);
                    }
                    else
                    {
                        return null;
                    }
                }
                current = child;
            }
            return current;
        }

        internal XmlNode GetBoundNode(string path)
        {
            // GetBoundNode, GetDataValue and SetDataValue pass the path straight to the store and
            // need it to exist.
            return xmlStore.GetNodeByPath(path);
        }

        internal string GetDataValue(string path)
        {
            return xmlStore[path];
        }

        internal void SetDataValue(string path, string value)
        {
            xmlStore[path] = value;
        }

        /// <summary>
        /// Returns false when no resolver is created; otherwise it returns the resolver's HasNode
        /// result.
        /// </summary>
        internal bool IsFieldHidden(string path)
        {
            BindingResolver2 resolver = BindingResolver2.Create(this, path);
            if (resolver == null)
            {
                return false;
            }
            return resolver.HasNode();
        }

        internal BindingResolver2 LookupField(string path)
        {
            return BindingResolver2.Create(this, path);
        }

        internal XmlNodeList GetTemplateNodes()
        {
            // Unlike GetFieldTemplates, this uses the shared cached manager, so the data and form
            // prefixes are available to the query.
            return Template.SelectNodes(StringDecoder2.GetString(1581031263), CreateNamespaceManager());
        }

        /// <summary>
        /// Parses a number and unit from attribute text. When the regex finds no match, value stays
        /// 0, so ToPoints yields 0.
        /// </summary>
        internal sealed class UnitMeasure
        {
            private double value;
            private string unit;
            private Page page;

            internal UnitMeasure(Page page, string text)
            {
                this.page = page;
                System.Text.RegularExpressions.Match match = DraneZo.Text.RegexManager.CreateRegex(StringDecoder2.GetString(1581030651)).Match(text);
                if (match.Captures.Count > 0)
                {
                    // Invariant culture keeps "1.5" parsing as one and a half regardless of the
                    // thread's locale.
                    value = System.Convert.ToDouble(match.Groups[1].Value, CultureInfo.InvariantCulture);
                    unit = match.Groups[3].Value;
                }
            }

            /// <summary>
            /// Scales by 72 points per inch, multiplied by the page's UserUnit when set. One unit
            /// divides by 25.4, the millimetres in an inch, another uses whole inches, and any
            /// other unit keeps the number unchanged. With no UserUnit, 10 of the first gives
            /// 10*72/25.4 ≈ 28.35 and 2 of the second gives 144.
            /// </summary>
            internal double ToPoints()
            {
                double factor = 1d;
                double pointsPerInch = 72d;
                if (page.rawPage.GetPageDictionary().GetUserUnit() != null)
                {
                    pointsPerInch = 72d * page.rawPage.GetPageDictionary().GetUserUnit().ToDouble();
                }
                if (unit == StringDecoder2.GetString(1580723045))
                {
                    factor = pointsPerInch / 25.4;
                }
                else if (unit == StringDecoder2.GetString(1580723035))
                {
                    factor = pointsPerInch;
                }
                return value * factor;
            }
        }

        /// <summary>
        /// Reads a field's caption child once at construction. Reserve defaults to 0 and text to
        /// empty when the caption, attribute or text node is missing.
        /// </summary>
        internal sealed class CaptionInfo
        {
            private double reserve;
            private string text = string.Empty;

            internal CaptionInfo(Page page, XmlNode fieldNode)
            {
                // Uses the owning document's shared namespace manager, so caption queries need
                // that form to have XML data.
                XmlNode caption = fieldNode.SelectSingleNode(StringDecoder2.GetString(1581030603), page.ownerDocument.Form.XFA.NamespaceManager);
                if (caption != null)
                {
                    if (caption.Attributes[StringDecoder2.GetString(1581030613)] != null)
                    {
                        reserve = new XFA.UnitMeasure(page, caption.Attributes[StringDecoder2.GetString(1581030613)].Value).ToPoints();
                    }
                    XmlNode textNode = caption.SelectSingleNode(StringDecoder2.GetString(1581030635), page.ownerDocument.Form.XFA.NamespaceManager);
                    if (textNode != null)
                    {
                        text = textNode.InnerText;
                    }
                }
            }

            internal double GetCaptionReserve()
            {
                return reserve;
            }

            internal string GetCaptionText()
            {
                return text;
            }
        }
    }
}
