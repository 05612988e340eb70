/*
 * Wraps the XFA XML package stored under one AcroForm entry of the document catalog and exposes
 * its template, form, datasets, config and whole XML document through an XmlConfigStore, returning
 * null for each part when that entry is absent. Values are read and written by path through
 * FieldAccessor, and for static forms the indexer setter also pushes the value into the matching
 * AcroForm field. A lazily built, cached map of leaf fields supports path lookup, which picks the
 * candidate whose dotted name shares the most trailing segments with the requested path. A lazily
 * created namespace manager is shared by template queries and by the nested Placement and
 * Measurement helpers, which turn XML measurement strings into points scaled by the page's user
 * unit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DraneZo.Annotations;
using System.Xml;
using xmlManager = System.Xml.XmlNamespaceManager;
using DraneZo.Text;
using System.Text.RegularExpressions;

namespace DraneZo.Forms
{
    /// <summary>
    /// Represents the XFA form data of a document.
    /// </summary>
    public sealed class XFA
    {
        #region Fields

        /// <summary>
        /// Left null by the constructor when the AcroForm lacks the XFA entry; the part properties
        /// test it and return null, but GetNodeByName, GetNodeText and the data accessors
        /// dereference it directly and so need a package to exist.
        /// </summary>
        private XmlConfigStore xdp;
        private Document doc;
        /// <summary>
        /// Filled on first call to GetXfaFieldsDictionary and reused afterwards; nothing in this
        /// class clears it, so it reflects the form's fields as they were at that first call.
        /// </summary>
        private ResourceMap<string, Field> xfaFieldsDictionary;

        /// <summary>
        /// Cached by BuildNamespaceManager on first use, so prefixes are registered against
        /// whatever parts exist at that moment.
        /// </summary>
        private xmlManager xmlManager = null;

        #endregion

        #region Constructors

        internal XFA(Document doc)
        {
            // The store is created only when the AcroForm holds the key; otherwise xdp stays null
            // and every part property returns null.
            if (doc.coreDocument.GetCatalog().GetAcroForm().ContainsKey(StringTable5.Lookup(-844364887)))
                xdp = new XmlConfigStore(doc.coreDocument.GetCatalog().GetAcroForm()[StringTable5.Lookup(-844364887)]);
            this.doc = doc;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a template object.
        /// </summary>
        public XmlNode Template
        {
            get
            {
                if (this.xdp != null)
                    return this.xdp.GetDefaultNode();

                return null;
            }
        }

        /// <summary>
        /// Gets a form object.
        /// </summary>
        public XmlNode Form
        {
            get
            {
                if (this.xdp != null)
                    return this.xdp.GetSecondaryNode();

                return null;
            }
        }

        /// <summary>
        /// Gets a datasets object.
        /// </summary>
        public XmlNode Datasets
        {
            get
            {
                if (this.xdp != null)
                    return this.xdp.GetRootNode();

                return null;
            }
        }

        /// <summary>
        /// Gets a configuration object.
        /// </summary>
        public XmlNode Config
        {
            get
            {
                if (this.xdp != null)
                    return this.xdp.GetPrimaryNode();

                return null;
            }
        }

        /// <summary>
        /// Gets a XDP object.
        /// </summary>
        public XmlDocument XDP
        {
            get
            {
                if (this.xdp != null)
                    return this.xdp.GetDocument();

                return null;
            }
        }

        #endregion

        /// <summary>
        /// Returns false only when the entry exists and is an array with at least one element; a
        /// missing entry, an empty array, a stream or any other object type all yield true.
        /// </summary>
        internal bool IsDataEmpty()
        {
            if (!this.doc.coreDocument.GetCatalog().GetAcroForm().ContainsKey(StringTable5.Lookup(-844364887)))
                return true;

            PdfObject xfaData = this.doc.coreDocument.GetCatalog().GetAcroForm()[StringTable5.Lookup(-844364887)];
            if (xfaData.GetArray() != null)
            {
                if (xfaData.GetArray().GetCount() > 0)
                    return false;
            }
            if (xfaData.GetStream() != null)
            {
                int len = xfaData.GetStream().GetDecodedStream().ToArray().Length;
                return true;
            }
            return true;
        }

        /// <summary>
        /// Gets or sets a value for a given xpath in the XMLData. If the form is a static form, the matching field value is updated as well.
        /// </summary>
        /// <param name="path">The xpath to use for retrieving the data.</param>
        /// <returns>The value into XMLData based on the xpath.</returns>
        public string this[string path]
        {
            get
            {
                return FieldAccessor.Create(this, path).GetValue();
            }
            set
            {
                // For static forms the AcroForm field found by partial name is updated first,
                // assigning only when the value differs; the XFA data is then written through
                // FieldAccessor whether or not such a field exists.
                if (doc.Form.Type == FormType.Static)
                {
                    Field field = doc.Form.GetFieldByPartialName(path) as Field;
                    if (field != null)
                    {
                        if (field.Value != value)
                        {
                            field.Value = value;
                        }
                    }
                }
                // Unlike the getter, the setter tolerates Create returning null and then skips the
                // data write.
                FieldAccessor absField = FieldAccessor.Create(this, path);
                if (absField != null)
                    absField.SetValue(value);
            }
        }

        /// <summary>
        /// Walks the widget tree recursively: a field whose dictionary contains the looked-up key
        /// is treated as a parent and its children are visited with the name extended by the
        /// looked-up separator, e.g. parent "form1" and child "name" give "form1" + separator +
        /// "name". Leaves are stored keyed by export value when it is non-empty, otherwise by the
        /// built full name, and non-Field widgets are skipped.
        /// </summary>
        private void PopulateXfaFieldsDictionary(ICollection<Annotations.WidgetAnnotation> annots, string fullPartialName, ResourceMap<string, Field> map)
        {
            foreach (DraneZo.Annotations.WidgetAnnotation annot in annots)
            {
                if (!(annot is Field))
                    continue;

                Field actAnnot = (Field)annot;
                string fullname = null;
                if (fullPartialName == null)
                    fullname = actAnnot.PartialName;
                else
                    fullname = fullPartialName + StringTable5.Lookup(-844757322) + actAnnot.PartialName;

                if (actAnnot.GetDictionary().ContainsKey(StringTable5.Lookup(-845035597)))
                {
                    PopulateXfaFieldsDictionary(actAnnot, fullname, map);
                }
                else
                {
                    string no = actAnnot.GetExportValue();

                    if (no != string.Empty)
                    {
                        map[no] = actAnnot;
                    }
                    else
                    {
                        map[fullname] = actAnnot;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the map only once, starting the recursion from the document's form with an empty
        /// prefix; later calls return the same instance.
        /// </summary>
        private ResourceMap<string, Field> GetXfaFieldsDictionary()
        {
            if (xfaFieldsDictionary == null)
            {
                xfaFieldsDictionary = new ResourceMap<string, Field>();
                PopulateXfaFieldsDictionary(doc.Form, string.Empty, xfaFieldsDictionary);
            }

            return xfaFieldsDictionary;
        }

        /// <summary>
        /// Gets all the field names found in the XDP.
        /// </summary>
        public string[] FieldNames
        {
            get
            {
                if (this.xdp != null)
                    return this.xdp.GetAllPaths();
                return null;
            }
        }

        /// <summary>
        /// Cuts the string at the first occurrence of the looked-up marker, so a segment and its
        /// indexed form compare equal; a string without the marker is returned unchanged.
        /// </summary>
        string RemoveIndex(string path)
        {
            int index = path.IndexOf(StringTable5.Lookup(-844752421));
            if (index != -1)
            {
                path = path.Substring(0, index);
            }

            return path;
        }

        /* find all fields whose last name element equals partialName */
        ResourceMap<string, Field> GetFieldsByPartialName(string path, ICollection<DraneZo.Annotations.WidgetAnnotation> fieldList, string partialName)
        {
            // Scans every key of the cached map, takes the text after the last '.' and keeps
            // entries whose last segment equals partialName once both sides pass through
            // RemoveIndex; the path and fieldList arguments play no part in the result.
            ResourceMap<string, Field> fieldMap = new ResourceMap<string, Field>();
            ResourceMap<string, Field> asFields = this.GetXfaFieldsDictionary();
            string local;
            foreach (string fieldName in asFields.Keys)
            {
                string[] pathElements = fieldName.Split('.');
                local = pathElements[pathElements.Length - 1];

                if (this.RemoveIndex(local) == this.RemoveIndex(partialName))
                {
                    fieldMap[fieldName] = asFields[fieldName];
                }
            }

            return fieldMap;
        }

        /// <summary>
        /// Narrows candidates to fields sharing the path's last segment, then lets the scoring
        /// overload choose among them; the result is null when no candidate exists.
        /// </summary>
        Field GetFieldByPath(string path)
        {
            string[] pathElements = path.Split('.');
            string partialName = pathElements[pathElements.Length - 1];
            ResourceMap<string, Field> fieldMap = this.GetFieldsByPartialName(null, doc.Form, partialName);
            return GetFieldByPath(pathElements, fieldMap);
        }

        Field GetFieldByPath(string[] pathElements, ResourceMap<string, Field> fieldMap)
        {
            // Starting at -1 guarantees the first candidate is taken, so bestMatchElements is set
            // before the tie-break ever reads its length.
            int maxMatchCount = -1;
            string[] foundElements;
            int matchCount;
            Field bestMatch = null;
            string[] bestMatchElements = null;

            //find out which field in the fieldMap matches path the most
            foreach (string fieldPath in fieldMap.Keys)
            {
                foundElements = fieldPath.Split('.');
                matchCount = CalculateMatch(pathElements, foundElements);
                // Higher score wins; on equal scores the candidate with fewer segments wins. For
                // path a.b.c, candidates x.b.c and b.c both score 2, so b.c is chosen.
                if (matchCount > maxMatchCount || (matchCount == maxMatchCount && foundElements.Length < bestMatchElements.Length))
                {
                    bestMatch = fieldMap[fieldPath];
                    bestMatchElements = foundElements;
                    maxMatchCount = matchCount;
                }
            }

            return bestMatch;
        }

        /// <summary>
        /// Walks pathElements from the end and, for each segment, searches elements leftward from
        /// just before the previous hit, so matches must appear in the same order; unmatched path
        /// segments are skipped without resetting the search. Example: path [a,b,c] against [x,b,c]
        /// matches c at 2, b at 1, finds no a in [x], giving 2.
        /// </summary>
        private int CalculateMatch(string[] pathElements, string[] elements)
        {
            int i, j;
            int matchCount = 0;
            int lastMatch = elements.Length - 1;
            for (j = pathElements.Length - 1; j >= 0; j--)
            {
                string datasetPart = pathElements[j];
                for (i = lastMatch; i >= 0; i--)
                {
                    string templatePart = elements[i];
                    if (RemoveIndex(datasetPart) == RemoveIndex(templatePart))
                    {
                        matchCount++;
                        lastMatch = i - 1;
                        break;
                    }
                }
            }

            return matchCount;
        }

        /// <summary>
        /// Gets the template object that contains a fields definitions.
        /// </summary>
        /// <param name="fieldName">The field name for which to find the template.</param>
        /// <returns>The template for the field.</returns>
        public XmlNode GetFieldTemplate(string fieldName)
        {
            // Returns null when no accessor can be created for the name; otherwise the template
            // comes from the accessor.
            FieldAccessor field = FieldAccessor.Create(this, fieldName);
            if (field != null)
                return field.GetTemplate();

            return null;
        }

        /// <summary>
        /// Gets the templates for all fields.
        /// </summary>
        /// <returns>All templates for all fields.</returns>
        public XmlNodeList GetFieldTemplates()
        {
            if (this.Template == null)
                return null;

            // A fresh manager is built here rather than the cached one, registering only the
            // template prefix against the template's own namespace.
            xmlManager nsmgr = new xmlManager(Template.OwnerDocument.NameTable);
            nsmgr.AddNamespace(StringTable5.Lookup(-844310391), Template.NamespaceURI);
            return Template.SelectNodes(StringTable5.Lookup(-844295286), nsmgr);
        }

        /// <summary>
        /// Requires a package with a template, since it reads XDP.NameTable and
        /// Template.NamespaceURI without checks. The datasets prefix is bound to the datasets
        /// namespace when that part exists and to a looked-up fallback URI otherwise, so queries
        /// using the prefix still compile; the form prefix is registered only when a form part
        /// exists.
        /// </summary>
        internal xmlManager BuildNamespaceManager()
        {
            if (xmlManager == null)
            {
                xmlManager = new xmlManager(XDP.NameTable);
                xmlManager.AddNamespace(StringTable5.Lookup(-844310391), Template.NamespaceURI);

                if (Datasets != null)
                    xmlManager.AddNamespace(StringTable5.Lookup(-844757998), Datasets.NamespaceURI);
                else
                    xmlManager.AddNamespace(StringTable5.Lookup(-844757998), StringTable5.Lookup(-844356485));

                if (this.Form != null)
                    xmlManager.AddNamespace(StringTable5.Lookup(-844761353), this.Form.NamespaceURI);
            }
            return xmlManager;
        }

        /// <summary>
        /// Gets the XML namespace manager.
        /// </summary>
        public xmlManager NamespaceManager
        {
            get
            {
                return BuildNamespaceManager();
            }
        }

        /// <summary>
        /// Sets one looked-up attribute to a fixed value, creating and appending the attribute if
        /// the node lacks it; a null node is ignored.
        /// </summary>
        internal static void SetInitialState(XmlNode field)
        {
            if (field != null)
            {
                XmlAttribute binding = field.Attributes[StringTable5.Lookup(-845027185)];
                if (binding == null)
                {
                    binding = field.OwnerDocument.CreateAttribute(StringTable5.Lookup(-845027185));
                    field.Attributes.Append(binding);
                }

                binding.Value = StringTable5.Lookup(-845004084);
            }
        }

        /// <summary>
        /// Mirrors SetInitialState with a different attribute name and value, again creating the
        /// attribute on demand and ignoring a null node.
        /// </summary>
        internal static void SetFinalState(XmlNode field)
        {
            if (field != null)
            {
                XmlAttribute binding = field.Attributes[StringTable5.Lookup(-844307213)];
                if (binding == null)
                {
                    binding = field.OwnerDocument.CreateAttribute(StringTable5.Lookup(-844307213));
                    field.Attributes.Append(binding);
                }

                binding.Value = StringTable5.Lookup(-844716053);
            }
        }

        /// <summary>
        /// Delegates to the store, which may add a node for the path; xdp must be non-null here.
        /// </summary>
        internal XmlNode GetNodeByName(string path)
        {
            return xdp.GetOrCreateNode(path);
        }

        /// <summary>
        /// Starts deferral on the store; ResetPackage ends it. Both do nothing when there is no
        /// package.
        /// </summary>
        internal void FlushPackage()
        {
            if (xdp != null)
                xdp.BeginDeferral();
        }

        internal void ResetPackage()
        {
            if (xdp != null)
                xdp.EndDeferral();
        }

        /// <summary>
        /// Reads two attributes of one template node as measurements on the given page; a missing
        /// node or attribute leaves that coordinate at 0.
        /// </summary>
        internal Point GetPositionOffset(Page page)
        {
            double x = 0;
            double y = 0;
            XmlNode node = Template.SelectSingleNode(StringTable5.Lookup(-844295272), NamespaceManager);
            if (node != null)
            {
                if (node.Attributes[StringTable5.Lookup(-844726322)] != null)
                    x = new Measurement(page, node.Attributes[StringTable5.Lookup(-844726322)].Value).ToPoints();
                if (node.Attributes[StringTable5.Lookup(-844726311)] != null)
                    y = new Measurement(page, node.Attributes[StringTable5.Lookup(-844726311)].Value).ToPoints();
            }
            return new Point(x, y);
        }

        /// <summary>
        /// Sets an image into the given field.
        /// </summary>
        /// <param name="fieldName">The name of the field.</param>
        /// <param name="image">The stream holding the image.</param>
        public void SetFieldImage(string fieldName, Stream image)
        {
            // The template's image node is optional; when either the template or the node is
            // missing, only the data node receives the image.
            XmlNode template = GetFieldTemplate(fieldName);
            XmlNode imageNode = null;
            if (template != null)
                imageNode = template.SelectSingleNode(StringTable5.Lookup(-844296458), NamespaceManager);

            // The stream is rewound first, so it must be seekable, and is then copied in 1024-byte
            // chunks into memory before Base64 encoding.
            image.Seek(0, SeekOrigin.Begin);
            MemoryStream imageData = new MemoryStream();
            byte[] buffer = new byte[1024];
            int read;
            while ((read = image.Read(buffer, 0, buffer.Length)) > 0)
            {
                imageData.Write(buffer, 0, read);
            }

            string encoded = Convert.ToBase64String(imageData.ToArray());
            if (imageNode != null)
                imageNode.InnerText = encoded;

            // The data node is fetched or created through the store, then given a content-type
            // attribute (created if absent) and the same Base64 text as the template node.
            XmlNode dataNode = doc.Form.XFA.GetNodeByName(fieldName);
            XmlAttribute contentType = dataNode.Attributes[StringTable5.Lookup(-844310330)];
            if (contentType == null)
            {
                contentType = doc.Form.XFA.XDP.CreateAttribute(StringTable5.Lookup(-844310330));
                dataNode.Attributes.Append(contentType);
            }

            contentType.InnerText = StringTable5.Lookup(-844941334);
            dataNode.InnerText = encoded;
        }

        /// <summary>
        /// The store builds the node's path into a StringBuilder; a single trailing separator is
        /// removed so the result matches names built elsewhere.
        /// </summary>
        internal string GetNodeText(XmlNode node)
        {
            string path = xdp.BuildNodePath(node, new StringBuilder());
            if (path.EndsWith(StringTable5.Lookup(-844757322)))
            {
                path = path.Remove(path.Length - 1);
            }

            return path;
        }

        /// <summary>
        /// Descends from the form part one dotted segment at a time. A segment like "item[2]" is
        /// split into name "item" and zero-based index 2, and among children whose element name is
        /// one of the two looked-up names and whose name attribute equals "item", the third is
        /// chosen. A non-numeric index makes int.Parse throw.
        /// </summary>
        internal XmlNode FindOrCreateNode(string path, bool create)
        {
            XmlNode current = this.Form;
            XmlNode found;
            string name;
            int bracket;
            foreach (string part in path.Split('.'))
            {
                name = part;
                int index = 0;
                bracket = part.IndexOf('[');
                // Requires the bracket after the first character, so a segment beginning with '['
                // is treated as a plain name with index 0.
                if (bracket > 0)
                {
                    string indexText = part.Substring(bracket + 1, part.Length - bracket - 2);
                    name = name.Substring(0, bracket);
                    index = int.Parse(indexText);
                }

                XmlAttribute nameAttribute, newAttribute;
                int position = 0;
                found = null;
                foreach (XmlNode child in current.ChildNodes)
                {
                    if (child.Name == StringTable5.Lookup(-844176840) || child.Name == StringTable5.Lookup(-844176692))
                    {
                        nameAttribute = child.Attributes[StringTable5.Lookup(-844749392)];
                        if (nameAttribute != null && nameAttribute.Value == name)
                        {
                            if (index == position)
                            {
                                found = child;
                                break;
                            }
                            position++;
                        }
                    }
                }

                // When nothing matches, creating appends a single new element of the second
                // looked-up kind with the name attribute, ignoring the requested index; without
                // create the walk stops and returns null.
                if (found == null)
                {
                    if (create)
                    {
                        found = current.OwnerDocument.CreateElement(StringTable5.Lookup(-844176692));
                        newAttribute = current.OwnerDocument.CreateAttribute(StringTable5.Lookup(-844749392));
                        newAttribute.Value = name;
                        found.Attributes.Append(newAttribute);
                        current.AppendChild(found);
                    }
                    else
                    {
                        return null;
                    }
                }

                current = found;
            }

            return current;
        }

        internal XmlNode GetDataNode(string path)
        {
            return xdp.GetNodeByPath(path);
        }

        internal string GetDataValue(string path)
        {
            return xdp[path];
        }

        internal void SetDataValue(string path, string value)
        {
            xdp[path] = value;
        }

        /// <summary>
        /// A name for which no accessor can be created counts as having no value.
        /// </summary>
        internal bool HasFieldValue(string fieldName)
        {
            FieldAccessor accessor = FieldAccessor.Create(this, fieldName);
            if (accessor == null)
                return false;

            return accessor.HasValue();
        }

        internal FieldAccessor GetFieldAccessor(string fieldName)
        {
            return FieldAccessor.Create(this, fieldName);
        }

        internal XmlNodeList GetFieldNodes()
        {
            // Uses the shared cached manager, so the prefixes used by the query must have been
            // registered when it was first built.
            return Template.SelectNodes(StringTable5.Lookup(-844293033), BuildNamespaceManager());
        }

        /// <summary>
        /// Reads one child node of a field definition: its looked-up attribute becomes a top offset
        /// in points, and the text of a nested node is kept. Either stays at its default, 0 or
        /// empty, when the node or attribute is missing.
        /// </summary>
        internal sealed class Placement
        {
            private double locationTop;
            private string imageValue = string.Empty;

            internal Placement(Page page, XmlNode fieldNode)
            {
                // The namespace manager comes from the owning document's XFA object, reached
                // through the page.
                XmlNode node = fieldNode.SelectSingleNode(StringTable5.Lookup(-844295229), page.ParentDocument.Form.XFA.NamespaceManager);
                if (node != null)
                {
                    if (node.Attributes[StringTable5.Lookup(-844295215)] != null)
                        locationTop = new Measurement(page, node.Attributes[StringTable5.Lookup(-844295215)].Value).ToPoints();

                    XmlNode imageNode = node.SelectSingleNode(StringTable5.Lookup(-844295197), page.ParentDocument.Form.XFA.NamespaceManager);
                    if (imageNode != null)
                        imageValue = imageNode.InnerText;
                }
            }

            internal double GetOffset()
            {
                return this.locationTop;
            }

            internal string GetText()
            {
                return this.imageValue;
            }
        }

        internal sealed class Measurement
        {
            private double xmlValue;
            private string xmlRule;
            private Page page;

            /// <summary>
            /// Parses the string with a pattern whose first group is the number, read with
            /// invariant culture, and whose third group is the unit. When there is no match, the
            /// value stays 0 and the unit null, so ToPoints returns 0.
            /// </summary>
            internal Measurement(Page page, string value)
            {
                this.page = page;
                Match match = RegexManager.CreateRegex(StringTable5.Lookup(-844295181)).Match(value);
                if (match.Captures.Count > 0)
                {
                    this.xmlValue = System.Convert.ToDouble(match.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
                    xmlRule = match.Groups[3].Value;
                }
            }

            /// <summary>
            /// The base is 72 points per unit, multiplied by the page's UserUnit when that entry
            /// exists. One unit uses base/25.4, the millimetres-per-inch ratio, and another uses
            /// the base itself; any other unit leaves the multiplier at 1. Example: "25.4" in the
            /// first unit with no UserUnit gives 25.4 × 72 / 25.4 = 72; with UserUnit 2 it gives
            /// 144.
            /// </summary>
            internal double ToPoints()
            {
                double multipilcator = 1;
                double defaultPoint = 72;
                if (page.PageObject.GetDictionary().GetUserUnit() != null)
                {
                    defaultPoint = 72 * page.PageObject.GetDictionary().GetUserUnit().ToDouble();
                }
                if (this.xmlRule == StringTable5.Lookup(-844740024))
                {
                    multipilcator = defaultPoint / 25.4;
                }
                else if (this.xmlRule == StringTable5.Lookup(-844740166))
                {
                    multipilcator = defaultPoint;
                }

                return this.xmlValue * multipilcator;
            }
        }
    }
}
