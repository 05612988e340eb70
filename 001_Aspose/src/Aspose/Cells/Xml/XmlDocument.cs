/*
 * Holds the root of an XML tree and moves it to and from text. Each Load method builds a reader
 * over a file, stream or string, sets the reader's DocumentNode to this document and calls
 * ReadDomNode, passing the stored listener. A VmlDrawingNodeListener makes the reader a
 * VmlTextReader; any other listener, or null, keeps XmlTextReader. Save writes the children in
 * order between WriteStartDocument and WriteEndDocument, then flushes. The Create methods return
 * detached nodes that a caller must attach with AppendChild or InsertBefore.
 */
namespace Aspose.Cells.Xml
{
    using Aspose.Cells.Internal.Porting;
    using System.IO;
    using System.Text;

    internal class XmlDocument : XmlNode
    {
        /// <summary>
        /// Listener passed to every ReadDomNode call; its runtime type also picks the reader class
        /// in each Load.
        /// </summary>
        [CXXRawPointerMember]
        private XmlNodeListener _listener;

        public XmlDocument(XmlNodeListener listener) : base(null, XmlNodeType.Document)
        {
            this._listener = listener;
        }

        public XmlDocument() : base(null, XmlNodeType.Document)
        {
        }

        public void Load(string fileName)
        {
            XmlTextReader reader = null;
            // An `is` test is false for a null listener, so a document made with the parameterless
            // constructor reads through XmlTextReader.
            if (this._listener is VmlDrawingNodeListener)
            {
                reader = new VmlTextReader(fileName, true);
            }
            else
            {
                reader = new XmlTextReader(fileName, true);
            }
            // The reader is tied to this document before reading starts, and every Load overload
            // keeps this order.
            reader.DocumentNode = this;
            reader.ReadDomNode(this._listener, true);
        }

        public void Load(string fileName, bool decodeMSChar)
        {
            XmlTextReader reader = null;
            if (this._listener is VmlDrawingNodeListener)
            {
                reader = new VmlTextReader(fileName, true);
            }
            else
            {
                reader = new XmlTextReader(fileName, true);
            }
            // Differs from Load(string) only in handing decodeMSChar to the reader before it
            // reads.
            reader.IsDecodedMSChar = decodeMSChar;
            reader.DocumentNode = this;
            reader.ReadDomNode(this._listener, true);
        }

        public void Load(Stream stream, bool decodeMSChar, bool preserve)
        {
            XmlTextReader reader = null;
            if (this._listener is VmlDrawingNodeListener)
            {
                reader = new VmlTextReader(stream);
            }
            else
            {
                reader = new XmlTextReader(stream);
            }
            // Both reader flags are set before ReadDomNode, since all reading happens inside that
            // call.
            reader._Preserve = preserve;
            reader.IsDecodedMSChar = decodeMSChar;
            reader.DocumentNode = this;
            reader.ReadDomNode(this._listener, true);
        }

        public void Load(Stream stream)
        {
            XmlTextReader reader = null;
            if (this._listener is VmlDrawingNodeListener)
            {
                reader = new VmlTextReader(stream);
            }
            else
            {
                reader = new XmlTextReader(stream);
            }
            reader.DocumentNode = this;
            reader.ReadDomNode(this._listener, true);
        }

        public void LoadXml(string xmlStr, bool decodeMSChar, bool isFile)
        {
            XmlTextReader reader = null;
            if (this._listener is VmlDrawingNodeListener)
            {
                // isFile goes straight to the reader; the InnerXml setter of XmlElement passes
                // false with XML text, and Load(fileName) passes true with a path.
                reader = new VmlTextReader(xmlStr, isFile);
            }
            else
            {
                reader = new XmlTextReader(xmlStr, isFile);
            }
            reader.IsDecodedMSChar = decodeMSChar;
            reader.DocumentNode = this;
            reader.ReadDomNode(this._listener, true);
        }

        public virtual XmlDeclaration CreateXmlDeclaration(string version, string encoding, string standalone)
        {
            return new XmlDeclaration(version, encoding, standalone, this);
        }

        public XmlElement CreateElement(string name)
        {
            // Created with no parent, so NextSibling and Listenser return null until the element
            // is attached to a tree.
            XmlElement element = new XmlElement(null);
            element.Name = name;
            return element;
        }

        public XmlElement CreateElement(string name, string nsURI)
        {
            // Only the name is stored, so the result is the same as CreateElement(name).
            XmlElement element = new XmlElement(null);
            element.Name = name;
            return element;
        }

        public XmlElement CreateElement(string prefix, string localName, string nsURI)
        {
            // Prefix and LocalName are set separately, and Name is built from them as
            // prefix:localName on its first read, then cached.
            XmlElement element = new XmlElement(null);
            element.Prefix = prefix;
            element.LocalName = localName;
            return element;
        }

        public XmlAttribute CreateAttribute(string name)
        {
            XmlAttribute attribute = new XmlAttribute(null);
            attribute.Name = name;
            return attribute;
        }

        public XmlAttribute CreateAttribute(string prefix, string attrName, string nsURI)
        {
            // Like the three-argument element overload, the attribute is detached and its
            // qualified Name is derived on first read.
            XmlAttribute attribute = new XmlAttribute(null);
            attribute.Prefix = prefix;
            attribute.LocalName = attrName;
            return attribute;
        }

        public void Save(Stream stream, bool encodeMSChar)
        {
            // The writer is flushed but not closed here, and the stream stays open for the caller.
            XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
            writer.EncodeMSChar = encodeMSChar;
            // Both Save methods wrap the same WriteContentTo call between the start and end of the
            // document.
            writer.WriteStartDocument(true);
            this.WriteContentTo(writer);
            writer.WriteEndDocument();
            writer.Flush();
        }

        public void Save(XmlTextWriter writer)
        {
            writer.WriteStartDocument(true);
            this.WriteContentTo(writer);
            writer.WriteEndDocument();
            writer.Flush();
        }

        public override void WriteContentTo(XmlTextWriter xw)
        {
            // foreach uses XmlNodeEnumerator, which visits children from first to last and stops
            // at the last one instead of following the ring back around.
            foreach (XmlNode node in this)
            {
                node.WriteTo(xw);
            }
        }

        public override void WriteTo(XmlTextWriter w)
        {
            // A document has no tag of its own, so writing it means writing only its children.
            this.WriteContentTo(w);
        }

        public XmlElement DocumentElement
        {
            get
            {
                // The root is taken to be the last child, so nodes such as a declaration must come
                // before it. A last child that isn't an XmlElement makes the cast throw
                // InvalidCastException, and a document with no children returns null.
                return (XmlElement) this._LastChild;
            }
        }

        public XmlElement RootElement
        {
            get
            {
                // Returns the same node as DocumentElement.
                return (XmlElement) this._LastChild;
            }
        }

        public XmlNodeListener Listener
        {
            get
            {
                return this._listener;
            }
            set
            {
                this._listener = value;
            }
        }
    }
}
