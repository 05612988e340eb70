/*
 * Imports XFDF content into a Document in two separate ways, and every member is static, so the
 * two paths share no state. ReadAnnotations streams the XML with an XmlTextReader and uses
 * IsAnnotationElement to spot annotation elements. For each one it builds the matching annotation
 * on the target page and lets that annotation read its own content from the same reader.
 * GetElements is a helper that gathers the child elements of such an annotation element into a
 * dictionary keyed by element name. ReadFields loads the whole XML, selects field nodes by XPath
 * and passes them to ReadField, which walks nested fields recursively, resolves each through
 * FindField and writes its value to the form field or to the XFA data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Xml;
using DraneZo.Annotations;
using DraneZo.Forms;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents a class for reading XFdf data.
    /// </summary>
    public sealed class XfdfReader
    {
        /// <summary>
        /// Returns false at once for a null name or for a length with no case. Within a length, the
        /// first character, or the second for length five, narrows the candidates so that at most
        /// one looked-up string is compared. For example, a nine-character name starting with 'u'
        /// is compared only with the single entry for that slot, and any other first letter falls
        /// through to false. ReadAnnotations uses this to find where an annotation starts, and
        /// GetElements uses it to detect the closing tag.
        /// </summary>
        internal static bool IsAnnotationElement(string name)
        {
            if (name != null)
            {
                switch (name.Length)
                {
                    case 3:
                        if (name == StringTable5.Lookup(-844989478))
                            return true;
                        break;
                    case 4:
                        switch (name[0])
                        {
                            case 'l':
                                if (name == StringTable5.Lookup(-844749298))
                                    return true;
                                break;
                            case 't':
                                if (name == StringTable5.Lookup(-844711529))
                                    return true;
                                break;
                        }
                        break;
                    case 5:
                        // For five-character names the dispatch is on name[1], not name[0] as in
                        // the other lengths.
                        switch (name[1])
                        {
                            case 'a':
                                if (name == StringTable5.Lookup(-844186383))
                                    return true;
                                break;
                            case 'o':
                                if (name == StringTable5.Lookup(-844179455))
                                    return true;
                                break;
                            case 't':
                                if (name == StringTable5.Lookup(-844179273))
                                    return true;
                                break;
                        }
                        break;
                    case 6:
                        switch (name[0])
                        {
                            case 'c':
                                if (name == StringTable5.Lookup(-844863555))
                                    return true;
                                break;
                            case 'r':
                                if (name == StringTable5.Lookup(-844180760))
                                    return true;
                                break;
                            case 's':
                                if (name == StringTable5.Lookup(-844990735))
                                    return true;
                                break;
                        }
                        break;
                    case 7:
                        if (name == StringTable5.Lookup(-844942560))
                            return true;
                        break;
                    case 8:
                        switch (name[0])
                        {
                            case 'f':
                                if (name == StringTable5.Lookup(-844187505))
                                    return true;
                                break;
                            case 'p':
                                if (name == StringTable5.Lookup(-844942542))
                                    return true;
                                break;
                            case 's':
                                if (name == StringTable5.Lookup(-844179290))
                                    return true;
                                break;
                        }
                        break;
                    case 9:
                        switch (name[0])
                        {
                            case 'h':
                                if (name == StringTable5.Lookup(-844723055))
                                    return true;
                                break;
                            case 's':
                                if (name == StringTable5.Lookup(-844175801))
                                    return true;
                                break;
                            case 'u':
                                if (name == StringTable5.Lookup(-844748523))
                                    return true;
                                break;
                        }
                        break;
                    case 14:
                        if (name == StringTable5.Lookup(-844185741))
                            return true;
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Resolves a field by partial name. When the collection is the Form itself, the form's
        /// hfzl lookup is tried first and used if it yields a Field. Otherwise the entries are
        /// scanned in order: the first exact PartialName match wins, and entries whose PartialName
        /// starts with the looked-up prefix are searched recursively. Returns null when nothing
        /// matches, including when annots is null.
        /// </summary>
        private static DraneZo.Forms.Field FindField(ICollection<WidgetAnnotation> annots, string name)
        {
            DraneZo.Forms.Field field = null;
            if (annots is DraneZo.Forms.Form form)
            {
                field = form.hfzl(name) as DraneZo.Forms.Field;
                if (field != null)
                    return field;
            }
            if (annots != null)
            {
                // Each entry is cast to Field, so any other entry type throws
                // InvalidCastException; a Field is itself passed back in as the collection when
                // descending.
                foreach (DraneZo.Forms.Field child in annots)
                {
                    if (child.PartialName == name)
                    {
                        field = child;
                        break;
                    }
                    else if (child.PartialName.StartsWith(StringTable5.Lookup(-844751025)))
                    {
                        // A null result from the nested search does not end the scan; only a found
                        // field does, so later siblings are still checked.
                        field = FindField(child, name);
                        if (field != null)
                            break;
                    }
                }
            }
            return field;
        }

        /// <summary>
        /// Builds each node's full name by joining cur_id and the node's own name with a looked-up
        /// separator, so a parent name "a" and child "b" give "a", separator, "b", while at the top
        /// level cur_id is null and the name stands alone. Nodes with child field nodes recurse
        /// with that full name; leaf nodes have their value written. Leaf names go into xfaSuccess
        /// or xfaFails only when both lists are supplied.
        /// </summary>
        private static void ReadField(XmlNodeList fields, ICollection<WidgetAnnotation> annots, XmlNamespaceManager namespaceManager, string cur_id, Document doc, List<string> xfaSuccess, IList<string> xfaFails)
        {
            foreach (XmlNode node in fields)
            {
                XmlNode f = node;
                XmlNode subfield = null;
                // If this XPath matches under the node, child fields are searched under the first
                // match; otherwise they are searched directly under the node.
                XmlNodeList subfields = f.SelectNodes(StringTable5.Lookup(-844176987), namespaceManager);
                if (subfields.Count > 0)
                    subfield = subfields[0];
                else
                    subfield = f;
                XmlNodeList children = null;
                if (subfield != null)
                    children = subfield.SelectNodes(StringTable5.Lookup(-844176973), namespaceManager);
                // The name attribute is selected without the namespace manager. Its value alone is
                // used for FindField within the current collection, while fieldName carries the
                // full path used for XFA and the result lists.
                XmlAttribute xmlName = (XmlAttribute)f.SelectSingleNode(StringTable5.Lookup(-844176830));
                var field = FindField(annots, xmlName.Value);
                string fieldName = string.Empty;
                if (cur_id == null)
                    fieldName = xmlName.Value;
                else
                    fieldName = cur_id + StringTable5.Lookup(-844757322) + xmlName.Value;
                if (children.Count > 0)
                {
                    // The matched field, possibly null, becomes the collection for the next level.
                    // A null field makes every deeper FindField return null, so those children can
                    // only reach the XFA data.
                    ReadField(children, field, namespaceManager, fieldName, doc, xfaSuccess, xfaFails);
                }
                else
                {
                    // For a dynamic form, a leaf counts as resolved when the XFA has a field
                    // template for its full name; for other forms, when FindField returned a
                    // field.
                    bool isXFA = false;
                    if (doc.Form.Type == FormType.Dynamic)
                    {
                        isXFA = doc.Form.XFA.GetFieldTemplate(fieldName) != null;
                    }
                    else
                    {
                        isXFA = field != null;
                    }

                    if (xfaSuccess != null && xfaFails != null)
                    {
                        if (isXFA)
                        {
                            xfaSuccess.Add(fieldName);
                        }
                        else
                        {
                            xfaFails.Add(fieldName);
                        }
                    }

                    XmlNode fValue = f.SelectSingleNode(StringTable5.Lookup(-844176810), namespaceManager);
                    // A value node with no child nodes, such as an empty element, leaves the field
                    // untouched.
                    if (fValue != null && fValue.ChildNodes.Count > 0)
                    {
                        if (field == null)
                        {
                            // With no matching form field, the value is stored in the XFA data
                            // under the full name only when the form has XFA; otherwise it is
                            // dropped.
                            if (doc.Form.HasXfa)
                            {
                                doc.Form.XFA[fieldName] = fValue.InnerText;
                            }
                        }
                        else if (field is DraneZo.Forms.CheckboxField && field.Count == 0)
                        {
                            // Checkbox fields with a Count of zero take their state from the
                            // trimmed text. An exact match with the on-state name checks the box,
                            // and a match with the off-state name clears it. Otherwise, if the
                            // off-state name equals one looked-up constant, any text other than
                            // that constant checks it. If not, only four looked-up words check it:
                            // three compared ignoring case and one compared exactly.
                            string s = fValue.InnerText.Trim();
                            DraneZo.Forms.CheckboxField rb = field as DraneZo.Forms.CheckboxField;
                            bool val;
                            if (s == rb.GetOnStateName())
                            {
                                val = true;
                            }
                            else
                            {
                                if (s == rb.GetOffStateName())
                                    val = false;
                                else
                                {
                                    if (rb.GetOffStateName() == StringTable5.Lookup(-844176903))
                                    {
                                        val = s != StringTable5.Lookup(-844176903);
                                    }
                                    else
                                    {
                                        val = s.Equals(StringTable5.Lookup(-845108020), StringComparison.OrdinalIgnoreCase) ||
                                            s == StringTable5.Lookup(-844736497) ||
                                            s.Equals(StringTable5.Lookup(-844883955), StringComparison.OrdinalIgnoreCase) ||
                                            s.Equals(StringTable5.Lookup(-844711448), StringComparison.OrdinalIgnoreCase);
                                    }
                                }
                            }
                            (field as DraneZo.Forms.CheckboxField).Checked = val;
                        }
                        else
                        {
                            // Any other found field, including a checkbox with a non-zero Count,
                            // receives the raw inner text through its Value setter.
                            field.Value = fValue.InnerText;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method reads annotations from XFdf data and adds them to the document
        /// </summary>
        /// <param name="stream">Stream to read data from</param>
        /// <param name="document">Document to add annotations to</param>
        public static void ReadAnnotations(Stream stream, Document document)
        {
            //create XML document from stream
            XmlTextReader reader = new XmlTextReader(stream)
            {
                DtdProcessing = DtdProcessing.Prohibit
            };
            //find annotation element
            while (reader.Read())
            {
                // Only elements accepted by IsAnnotationElement start an annotation; all other
                // nodes are passed over by the outer Read loop.
                if (reader.NodeType == XmlNodeType.Element && IsAnnotationElement(reader.Name))
                {
                    //read annotation type
                    string type = reader.Name;
                    //store page, where the annotation is added
                    if (!reader.MoveToAttribute(StringTable5.Lookup(-844729412)))
                        throw new PdfException(StringTable5.Lookup(-844185728));
                    // A missing page attribute has already raised PdfException. A value that is
                    // not an integer in the invariant culture makes int.Parse throw. The reader
                    // stays positioned on this attribute from here on.
                    int curPage = int.Parse(
                        reader.GetAttribute(StringTable5.Lookup(-844729412)),
                        CultureInfo.InvariantCulture);
                    //read annotation name
                    string name = reader.GetAttribute(StringTable5.Lookup(-844749392));

                    // The page value plus one indexes document.Pages, so a value of 0 selects
                    // Pages[1]. An annotation whose name already exists on that page is skipped,
                    // so importing the same data twice does not add it again.
                    Page targetPage = document.Pages[curPage + 1];
                    // verify if annotation already exists
                    if (targetPage.Annotations.FindByName(name) != null)
                        continue;

                    //create appropriate annotation
                    Annotation annot = null;
                    // Each of the seventeen names accepted by IsAnnotationElement has a branch in
                    // this chain, so annot is set for every element that gets here. Each
                    // annotation is built with Rectangle.Trivial plus, where the constructor needs
                    // more, null, Point.Trivial or a new FileSpecification.
                    if (type == StringTable5.Lookup(-844711529))
                    {
                        annot = new TextAnnotation(targetPage, Rectangle.Trivial);
                    }
                    else if (type == StringTable5.Lookup(-844179455))
                    {
                        annot = new SoundAnnotation(targetPage, Rectangle.Trivial, null);
                    }
                    else if (type == StringTable5.Lookup(-844723055))
                    {
                        annot = new HighlightAnnotation(targetPage, Rectangle.Trivial);
                    }
                    else if (type == StringTable5.Lookup(-844748523))
                    {
                        annot = new UnderlineAnnotation(targetPage, Rectangle.Trivial);
                    }
                    else if (type == StringTable5.Lookup(-844175801))
                    {
                        annot = new StrikeOutAnnotation(targetPage, Rectangle.Trivial);
                    }
                    else if (type == StringTable5.Lookup(-844179290))
                    {
                        annot = new SquigglyAnnotation(targetPage, Rectangle.Trivial);
                    }
                    else if (type == StringTable5.Lookup(-844749298))
                    {
                        annot = new LineAnnotation(targetPage, Rectangle.Trivial, Point.Trivial, Point.Trivial);
                    }
                    else if (type == StringTable5.Lookup(-844863555))
                    {
                        annot = new CircleAnnotation(targetPage, Rectangle.Trivial);
                    }
                    else if (type == StringTable5.Lookup(-844990735))
                    {
                        annot = new SquareAnnotation(targetPage, Rectangle.Trivial);
                    }
                    else if (type == StringTable5.Lookup(-844186383))
                    {
                        annot = new CaretAnnotation(targetPage, Rectangle.Trivial);
                    }
                    else if (type == StringTable5.Lookup(-844942560))
                    {
                        annot = new PolygonAnnotation(targetPage, Rectangle.Trivial, null);
                    }
                    else if (type == StringTable5.Lookup(-844942542))
                    {
                        annot = new PolylineAnnotation(targetPage, Rectangle.Trivial, null);
                    }
                    else if (type == StringTable5.Lookup(-844179273))
                    {
                        annot = new StampAnnotation(targetPage, Rectangle.Trivial);
                    }
                    else if (type == StringTable5.Lookup(-844989478))
                    {
                        annot = new InkAnnotation(targetPage, Rectangle.Trivial, null);
                    }
                    else if (type == StringTable5.Lookup(-844187505))
                    {
                        annot = new FreeTextAnnotation(targetPage, Rectangle.Trivial, null);
                    }
                    else if (type == StringTable5.Lookup(-844185741))
                    {
                        annot = new FileAttachmentAnnotation(targetPage, Rectangle.Trivial, new FileSpecification());
                    }
                    else if (type == StringTable5.Lookup(-844180760))
                    {
                        annot = new RedactionAnnotation(targetPage, Rectangle.Trivial);
                    }

                    if (annot != null)
                    {
                        // The annotation is added to the page before ReadXfdf receives the shared
                        // reader, which is still on the page attribute. Whatever ReadXfdf reads
                        // advances the same reader that the outer loop then continues from.
                        targetPage.Annotations.Add(annot);
                        annot.ReadXfdf(reader);
                        annot.__nbd2d57a0bb38a9765c5fd93a();
                    }
                }
            }
        }

        /// <summary>
        /// Reads XFDF data from stream into the form fields of the document
        /// </summary>
        /// <param name="stream">Stream with XFDF information</param>
        /// <param name="document">Document to read form for</param>
        public static void ReadFields(Stream stream, Document document)
        {
           // Passing null for both lists means ReadField records no success or failure names.
           ReadFieldsFromXml(stream, document, null, null);
        }

        /// <summary>
        /// Loads the whole stream at once, unlike ReadAnnotations, and registers a namespace prefix
        /// so the looked-up XPath expressions resolve. It then selects the top-level field nodes
        /// and starts ReadField with document.Form as the collection and no parent name.
        /// </summary>
        internal static void ReadFieldsFromXml(Stream stream, Document document, List<string> xfaSuccess, IList<string> xfaFails)
        {
            //create XML document from stream
            SafeXmlDocument doc = new SafeXmlDocument();
            doc.Load(stream);
            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(doc.NameTable);
            // This same namespaceManager is passed down to every ReadField level for its node
            // queries.
            namespaceManager.AddNamespace(StringTable5.Lookup(-844176795), StringTable5.Lookup(-844176790));
            XmlNodeList fields = doc.SelectNodes(StringTable5.Lookup(-844176886), namespaceManager);
            ReadField(fields, document.Form, namespaceManager, null, document, xfaSuccess, xfaFails);
        }


        /// <summary>
        /// Collects the children of the current element into a dictionary keyed by element name.
        /// Depending on the name, it stores the text from ReadString, the inner XML after
        /// PdfUtilities.PassThroughText, or the full outer XML. It first moves back from any
        /// attribute to the element, so a reader left on an attribute, as ReadAnnotations leaves
        /// it, is handled. An empty element yields an empty dictionary.
        /// </summary>
        public static Dictionary<string, string> GetElements(XmlReader reader)
        {

            SchemaDictionary<string, string> elementsFound = new SchemaDictionary<string, string>();
            reader.MoveToElement();

            if (!reader.IsEmptyElement)
            {

                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Whitespace)
                        continue;
                    // ReadOuterXml and ReadInnerXml leave the reader on the node after the
                    // element, which may be the next sibling element. Looping here handles that
                    // sibling instead of letting the outer Read step past it.
                    while (reader.NodeType == XmlNodeType.Element)
                    {
                        // The reader must implement IXmlLineInfo. The saved line and position let
                        // the check below detect an element whose handling did not move the
                        // reader.
                        IXmlLineInfo lineInfo = reader as IXmlLineInfo;
                        int linePosition = lineInfo.LinePosition;
                        int lineNumber = lineInfo.LineNumber;
                        string nodeName = reader.Name;
                        if (nodeName == StringTable5.Lookup(-844182322))
                        {
                            // If the processed inner XML contains a looked-up marker, it is kept
                            // under this element's own key. Otherwise it is stored under the key
                            // that the next branch uses for plain text.
                            string s = PdfUtilities.PassThroughText(reader.ReadInnerXml());
                            if (s.Contains(StringTable5.Lookup(-844177673)))
                            {
                                elementsFound.Add(StringTable5.Lookup(-844182322), s);
                            }
                            else
                            {
                                elementsFound.Add(StringTable5.Lookup(-844760309), s);
                            }
                        }
                        else if (nodeName == StringTable5.Lookup(-844760309))
                        {
                            // ReadString leaves the reader on this element's end tag, so the inner
                            // loop ends and the outer Read moves on.
                            elementsFound.Add(StringTable5.Lookup(-844760309), reader.ReadString());
                        }
                        else if (nodeName == StringTable5.Lookup(-844182386))
                        {
                            elementsFound.Add(StringTable5.Lookup(-844182386), reader.ReadOuterXml());
                        }
                        else if (nodeName == StringTable5.Lookup(-844757998))
                        {
                            elementsFound.Add(StringTable5.Lookup(-844757998), reader.ReadOuterXml());
                        }
                        else if (nodeName == StringTable5.Lookup(-844187311))
                        {
                            elementsFound.Add(StringTable5.Lookup(-844187311), reader.ReadString());
                        }
                        else if (nodeName == StringTable5.Lookup(-844187282))
                        {
                            elementsFound.Add(StringTable5.Lookup(-844187282), reader.ReadString());
                            // This extra Read steps off the end tag, so the reader may land
                            // directly on the next sibling element, which the inner loop then
                            // handles.
                            reader.Read();
                        }
                        else if (nodeName == StringTable5.Lookup(-844186737))
                        {
                            elementsFound.Add(StringTable5.Lookup(-844186737), reader.ReadOuterXml());
                        }
                        else if (nodeName == StringTable5.Lookup(-844180354))
                        {
                            elementsFound.Add(StringTable5.Lookup(-844180354), reader.ReadString());
                        }
                        else if (nodeName == StringTable5.Lookup(-844179269))
                        {
                            elementsFound.Add(StringTable5.Lookup(-844179269), reader.ReadString());
                        }
                        else if (nodeName == StringTable5.Lookup(-844184618))
                        {
                            elementsFound.Add(StringTable5.Lookup(-844184618), reader.ReadOuterXml());
                        }
                        else if (nodeName == StringTable5.Lookup(-844749298))
                        {
                            elementsFound.Add(StringTable5.Lookup(-844749298), reader.ReadOuterXml());
                        }
                        else if (nodeName == StringTable5.Lookup(-844728465))
                        {
                            elementsFound.Add(StringTable5.Lookup(-844728465), reader.ReadOuterXml());
                        }
                        else
                        {
                            // Elements with any other name are consumed along with their subtree,
                            // and their content is discarded.
                            reader.ReadOuterXml();
                        }
                        // Stops the inner loop when the reader is still where this element began,
                        // so a node that no branch advances cannot be handled forever.
                        if (linePosition == lineInfo.LinePosition && lineNumber == lineInfo.LineNumber)
                            break;
                    }
                    // Stops at the first end tag bearing an annotation element name and leaves the
                    // reader on it. Because the branches above consume children whole, this is
                    // normally the closing tag of the element being collected. Without such a tag,
                    // reading runs until Read returns false at the end of the input.
                    if (reader.NodeType == XmlNodeType.EndElement && IsAnnotationElement(reader.Name))
                        break;
                }
            }
            return elementsFound;
        }
    }
}
