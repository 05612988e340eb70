/*
 * Imports XFDF data into a Document. ReadFields and the internal ImportFields load the whole
 * stream as an XmlDocument and walk its field tree with TransferField. TransferField matches each
 * XML field to a form field through FindField and writes its value. ReadAnnotations instead
 * streams the XML, creates one annotation per recognised element on the page named by its page
 * attribute, and hands the reader to that annotation's ReadXml. GetElements is a public helper
 * that collects the child elements following a start tag, stopping at an end tag that
 * IsAnnotationElement recognises.
 */
using System;
using System.Collections;
using System.Xml;
using DraneZo.InteractiveFeatures.Annotations;
using DraneZo.InteractiveFeatures.Forms;
namespace DraneZo.InteractiveFeatures
{
	/// <summary>
    /// Offers methods to populate a PDF document from an XFDF representation
	/// </summary>
	public sealed class XfdfReader
	{
        /// <summary>
        /// Lists the 16 element names treated as annotations. ReadAnnotations uses it to choose
        /// which start tags create an annotation, and GetElements uses it to recognise the closing
        /// tag that ends the children it collects.
        /// </summary>
        internal static bool IsAnnotationElement(String name)
        {
            switch (name)
            {
                case "text":
                case "highlight":
                case "underline":
                case "strikeout":
                case "squiggly":
                case "line":
                case "circle":
                case "square":
                case "caret":
                case "polygon":
                case "polyline":
                case "stamp":
                case "ink":
                case "freetext":
                case "fileattachment":
                case "sound":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns the first entry whose PartialName equals name, or null when fields is null or
        /// nothing matches. Entries whose PartialName starts with "#" are searched recursively as
        /// collections of their own. The first hit in iteration order wins, whether it is a direct
        /// match or one found inside an earlier "#" group.
        /// </summary>
        static Field FindField(ICollection fields, string name)
        {
            Field result = null;
            if (fields != null)
            {
                foreach (Field field in fields)
                {
                    if (field.PartialName == name)
                    {
                        result = field;
                        break;
                    }
                    else
                    {
                        if (field.PartialName.StartsWith("#"))
                        {
                            result = FindField(field, name);
                            if (result != null) break;
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Walks a list of xfdf field elements, building dotted full names from prefix. Nested
        /// field lists are handled by recursing with the matched form field as the new parent; a
        /// null parent makes FindField return null for every descendant. Leaf elements record
        /// presence into the lists and then write their value.
        /// </summary>
        private static void TransferField(XmlNodeList fields, ICollection parent, 
            XmlNamespaceManager nsmgr, string prefix, Document document, IList haveList, IList notHaveList )
        {
            foreach (XmlNode xmlNode in fields)
            {
                XmlNodeList subFields = xmlNode.SelectNodes("xfdf:fields", nsmgr);
                // name.Value is read directly, so each field element is expected to carry a name
                // attribute.
                XmlAttribute name = (XmlAttribute)xmlNode.SelectSingleNode("@name");
                Field field = FindField(parent, name.Value);

                // Example: prefix "form1" with name "addr" gives "form1.addr", and one level
                // deeper "city" gives "form1.addr.city". At the top level prefix is null and the
                // full name is the bare name.
                string fullName = "";
                if (prefix == null)
                    fullName = name.Value;
                else
                    fullName = prefix + "." + name.Value;

                if (subFields.Count > 0)
                {
                    // Only the first nested fields element is followed; its field children use
                    // this element's full name as their prefix.
                    TransferField(subFields[0].SelectNodes("xfdf:field", nsmgr), field, nsmgr, fullName, document, haveList, notHaveList);
                }
                else
                {
                    bool hasField = false;
                    // For dynamic forms, presence is decided by the XFA template lookup on the
                    // full name rather than by FindField, so a leaf can count as present even when
                    // field is null.
                    if (document.Form.Type == FormType.Dynamic)
                        hasField = (document.Form.XFA.GetFieldTemplate(fullName) != null);
                    else
                        hasField = (field != null);
                    // Both lists must be supplied for any name to be recorded. ReadFields passes
                    // null for both, so it only writes values.
                    if (haveList != null && notHaveList != null)
                    {
                        if (hasField)
                            haveList.Add(fullName);
                        else
                            notHaveList.Add(fullName);
                    }
                    XmlNode value = xmlNode.SelectSingleNode("xfdf:value", nsmgr);
                    // A value element with no child nodes, such as an empty <value/>, leaves the
                    // field unchanged.
                    if (value != null && value.ChildNodes.Count != 0)
                    {
                        // An unmatched name is written through the XFA object only when an
                        // AcroForm is present, and is otherwise dropped. A checkbox is checked by
                        // any text other than "Off" (for example "Yes"), while every other field
                        // takes the text as its Value.
                        if (field == null)
                        {
                            if (document.Form.IsAcroFormPresent())
                            {
                                document.Form.XFA[fullName] = value.InnerText; // field name not found but it comes to here that means no exception throws
                            }
                        }
                        else if (field is CheckboxField)
                            ((CheckboxField)field).Checked = (value.InnerText != "Off");
                        else
                            field.Value = value.InnerText;
                    }
                }
            }
        }
        /// <summary>
        /// Populates Annotations collection of Document with data from XfdfReader.
        /// Please note that all annotations from XFDF steam should have page attribute.
        /// </summary>
        /// <param name="stream">Input XFDF stream.</param>
        /// <param name="document">Document instance to be populated with annotations.</param>
        public static void ReadAnnotations(System.IO.Stream stream, Document document)
        {
            // XmlTextReader streams the input, so annotations are created in document order as
            // their start tags are met. Setting XmlResolver to null stops external resources from
            // being resolved.
            XmlTextReader xmlReader = new XmlTextReader(stream);
            xmlReader.XmlResolver = null;
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element) {
                    if (IsAnnotationElement(xmlReader.Name))
                    {
                        String name = xmlReader.Name;
                        String attrPage;
                        // A missing page attribute aborts the whole read with
                        // ApplicationException. Annotations already added for earlier elements
                        // remain on their pages.
                        if (xmlReader.MoveToAttribute("page"))
                        {
                            attrPage = xmlReader.GetAttribute("page");
                        }
                        else
                        {
                            throw new ApplicationException("Required attribute is absent in XFDF stream");
                        }
                        // The page attribute is parsed with the invariant culture and one is
                        // added, so page="0" selects document.Pages[1]. A non-numeric value makes
                        // Int32.Parse throw FormatException.
                        int pageId = System.Int32.Parse(attrPage, System.Globalization.CultureInfo.InvariantCulture);
                        Page page = document.Pages[pageId + 1];
                        DraneZo.InteractiveFeatures.Annotations.Annotation xannot = null;
                        // Each case builds the annotation class matching the element name, on the
                        // resolved page and with Rectangle.Trivial as its rectangle.
                        switch (name)
                        {
                            case "text":
                                xannot = new DraneZo.InteractiveFeatures.Annotations.TextAnnotation(page, Rectangle.Trivial);
                                break;
                            case "sound":
                                xannot = new SoundAnnotation(page, Rectangle.Trivial, (String)null /*name*/);
                                break;
                            case "highlight":
                                xannot = new HighlightAnnotation(page, Rectangle.Trivial);
                                break;
                            case "underline":
                                xannot = new UnderlineAnnotation(page, Rectangle.Trivial);
                                break;
                            case "strikeout":
                                xannot = new StrikeOutAnnotation(page, Rectangle.Trivial);
                                break;
                            case "squiggly":
                                xannot = new SquigglyAnnotation(page, Rectangle.Trivial);
                                break;
                            case "line":
                                xannot = new LineAnnotation(page, Rectangle.Trivial, Point.Trivial, Point.Trivial);
                                break;
                            case "circle":
                                xannot = new CircleAnnotation(page, Rectangle.Trivial);
                                break;
                            case "square":
                                xannot = new SquareAnnotation(page, Rectangle.Trivial);
                                break;
                            case "caret":
                                xannot = new CaretAnnotation(page, Rectangle.Trivial);
                                break;
                            case "polygon":
                                xannot = new PolygonAnnotation(page, Rectangle.Trivial, (Point[])null /*points*/);
                                break;
                            case "polyline":
                                xannot = new PolylineAnnotation(page, Rectangle.Trivial, (Point[])null /*points*/);
                                break;
                            case "stamp":
                                xannot = new StampAnnotation(page, Rectangle.Trivial);
                                break;
                            case "ink":
                                xannot = new InkAnnotation(page, Rectangle.Trivial, (IList)null /*pages*/);
                                break;
                            case "freetext":
                                xannot = new FreeTextAnnotation(page, Rectangle.Trivial, (DefaultAppearance)null);
                                break;
                            case "fileattachment":
                                xannot = new FileAttachmentAnnotation(page, Rectangle.Trivial, new FileSpecification());
                                break;
                        }
                        // Every name accepted by IsAnnotationElement has a case above, so xannot
                        // is null only if the two lists drift apart; such an element would be
                        // skipped silently.
                        if (xannot != null)
                        {
                            // The annotation is attached to the page before ReadXml runs. ReadXml
                            // continues from the reader's current position, which MoveToAttribute
                            // left on the page attribute.
                            page.Annotations.Add(xannot);
                            xannot.ReadXml(xmlReader);
                        }
                    }
                }
            }
        }
		/// <summary>
        /// Populates fields of Document with data from XFDF steam.
		/// </summary>
		/// <param name="stream">Input XFDF stream.</param>
		/// <param name="document">Document instance to be populated with fields values.</param>
		public static void ReadFields(System.IO.Stream stream, Document document)
        {
            // Runs the same import as ImportFields, but with no presence lists.
            ImportFields(stream, document, null, null);
		}
        /// <summary>
        /// Populates fields of Document with data from XFDF steam.
        /// </summary>
        /// <param name="stream">Input XFDF stream.</param>
        /// <param name="document">Document instance to be populated with fields values.</param>
        /// <param name="haveList">Receives the full names of fields found in the document.</param>
        /// <param name="notHaveList">Receives the full names of fields not found in the document.</param>
        internal static void ImportFields(System.IO.Stream stream, Document document, IList haveList, IList notHaveList)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            // Load reads the whole stream before any field is touched, so malformed XML throws
            // before the document changes.
            xmlDocument.Load(stream);
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDocument.NameTable);
            // Queries use the xfdf prefix bound to the XFDF namespace, so field elements in any
            // other namespace are not matched.
            nsmgr.AddNamespace("xfdf", "http://ns.adobe.com/xfdf/");
            XmlNodeList xmlNodeList = xmlDocument.SelectNodes("/xfdf:xfdf/xfdf:fields/xfdf:field", nsmgr);
            // document.Form serves as the root collection searched by FindField, and the null
            // prefix keeps top-level names undotted.
            TransferField(xmlNodeList, document.Form, nsmgr, null, document, haveList, notHaveList);
        }

        /// <summary>
        /// Parses known elements following the current node of the input XmlReader
        /// </summary>
        /// <param name="reader">XmlReader to read from</param>
        /// <returns>
        /// A hashtable with elements which may present in XFDF annotation.
        /// At the moment these are:
        /// "contents": text content of annotation
        /// "contents-richtext": XHTML node of formatted text (FreeTextAnnotation only)
        /// "defaultstyle": default CSS-like style for formatted text (FreeTextAnnotation only)
        /// appearance: /AP entry of annotation dictionary
        /// defaultappearance: /DA entry of annotation dictionary (FreeTextAnnotation only)
        /// popup: /Popup entry of annotation dictionary (serialized as XML node or fragment)
        /// inklist: /InkList entry of annotation dictionary (InkAnnotation only)
        /// vertices: vertices entry of annotation dictionary (PolylineAnnotation & PolygonAnnotation only)
        /// </returns>
        /// <exception cref="System.ApplicationException">thrown if unknown element is present in the document</exception>
        public static Hashtable GetElements(XmlReader reader)
        {
            // Keys are the element names, except that non-body rich text is filed under
            // "contents". Hashtable.Add throws ArgumentException when a key repeats, for example
            // two contents elements, or contents together with a non-body contents-richtext.
            Hashtable elements = new Hashtable();
            while (reader.Read())
            {
                // The inner loop exists because ReadInnerXml and ReadOuterXml leave the reader on
                // the node after the element's end tag, which may already be the next sibling
                // element. Calling Read first would skip that element.
                while (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "contents-richtext":
                            {
                                string richTextContent = reader.ReadInnerXml();
                                // Inner XML starting with "<body" is stored as rich text; anything
                                // else, such as plain text, is stored as ordinary contents.
                                if (richTextContent.StartsWith("<body"))
                                {
                                    elements.Add("contents-richtext", richTextContent);
                                }
                                else
                                {
                                    elements.Add("contents", richTextContent);
                                }
                            }
                            break;
                        case "contents":
                            elements.Add("contents", reader.ReadString());
                            break;
                        case "popup":
                            elements.Add("popup", reader.ReadOuterXml());
                            break;
                        case "data":
                            elements.Add("data", reader.ReadOuterXml());
                            break;
                        case "defaultstyle":
                            elements.Add("defaultstyle", reader.ReadString());
                            break;
                        case "defaultappearance":
                            elements.Add("defaultappearance", reader.ReadString());
                            break;
                        case "inklist":
                            elements.Add("inklist", reader.ReadOuterXml());
                            break;
                        case "vertices":
                            elements.Add("vertices", reader.ReadString());
                            break;
                        case "appearance":
                            elements.Add("appearance", reader.ReadString());
                            break;
                        default:
                            // Any element name not listed here, including an unexpected nested
                            // one, aborts with ApplicationException.
                            throw new ApplicationException(String.Format("Unknown XFDF element '{0}'", reader.Name));
                    }
                }
                // Reading stops at the end tag of an annotation element. If none comes, the loop
                // runs to the end of input and returns whatever was collected.
                if (reader.NodeType == XmlNodeType.EndElement && IsAnnotationElement(reader.Name))
                    break;
            }
            return elements;
        }
	}
}
