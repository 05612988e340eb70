/*
 * Builds a file attachment annotation and converts it to and from XFDF. The constructor writes a
 * fixed name and the given file specification into the annotation dictionary. The File, Icon and
 * Opacity properties read and write entries in that same dictionary. WriteXfdf writes the file
 * parameters as attributes and the embedded file's bytes in a child element, either as text or as
 * hex chunks. ReadXfdf reverses this: it rebuilds a parameter dictionary, an embedded stream and
 * an indirect file specification, then replaces the dictionary entry so File is rebuilt on its
 * next read.
 */
using System.Collections.Generic;
using System.Xml;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents the file attachment annotation object.
    /// </summary>
    /// <remarks>
    /// The FileAttachment annotation contains a reference to a file,
    /// which typically is embedded in the PDF file.
    /// </remarks>
    public sealed class FileAttachmentAnnotation : MarkupAnnotation
    {
        /// <summary>
        /// Cached file specification. Null means the File getter rebuilds it from the annotation
        /// dictionary on its next read, which is why ReadXfdf clears it after replacing that entry.
        /// </summary>
        private FileSpecification file;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="FileAttachmentAnnotation" /> class.
        /// </summary>
        /// <param name="page">The page containing this annotation.</param>
        /// <param name="rect">The rectangle specifying the location of this annotation on the page in default user space units.</param>
        /// <param name="fileSpec">The FileSpecification to be attached.</param>
        public FileAttachmentAnnotation(
            Page page,
            Rectangle rect,
            FileSpecification fileSpec)
            : base(page, rect)
        {
            GetAnnotationDictionary().Add(StringTable5.Lookup(-845039016), new PdfName(StringTable5.Lookup(-844187790)));
            this.file = fileSpec;
            // The field is assigned first because the dictionary entry is produced from it. The
            // entry goes under the same key that the File getter reads back.
            GetAnnotationDictionary().Add(StringTable5.Lookup(-844185748), this.file.ToPdfObject(page.OwnerContainer));
        }

        /// <summary>
        /// Renders annotation properties to XFDF format.
        /// </summary>
        /// <param name="writer">XmlWriter object used for XFDF documents generation.</param>
        internal override void WriteXfdf(XmlWriter writer)
        {
            // The outer element opens first, so the base attributes and every attribute below land
            // on it before the data child element starts.
            writer.WriteStartElement(StringTable5.Lookup(-844185741));

            this.WriteXfdfAttributes(writer);

            // The icon attribute is written only when the dictionary holds an icon entry, under
            // the same key the Icon property uses. An absent entry is left for readers to default.
            if (this.GetAnnotationDictionary().Contains(StringTable5.Lookup(-844739806)))
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844986466), this.GetAnnotationDictionary().Get(StringTable5.Lookup(-844739806)).ToString());
            }

            // Each parameter attribute is written only if its key exists in the parameter
            // dictionary. ReadXfdf maps the same attribute names back to the same keys.
            if (this.File.Params != null)
            {
                INamedNodeCollection sd = this.File.Params.ParamsDictionary;

                if (sd.Contains(StringTable5.Lookup(-844739591)))
                {
                    // The value comes from the Size property, not from the raw dictionary entry.
                    // ReadXfdf parses it back with int.Parse, so it must be written as an integer.
                    writer.WriteAttributeString(StringTable5.Lookup(-844729154), this.File.Params.Size.ToString());
                }

                if (sd.Contains(StringTable5.Lookup(-845039036)))
                {
                    writer.WriteAttributeString(StringTable5.Lookup(-844185842), sd.Get(StringTable5.Lookup(-845039036)).ToString());
                }

                if (sd.Contains(StringTable5.Lookup(-845039177)))
                {
                    writer.WriteAttributeString(StringTable5.Lookup(-844185829), sd.Get(StringTable5.Lookup(-845039177)).ToString());
                }

                if (sd.Contains(StringTable5.Lookup(-844185812)))
                {
                    // The checksum is written as the CheckSum string, and ReadXfdf decodes this
                    // attribute as a hex string.
                    writer.WriteAttributeString(StringTable5.Lookup(-844185795), this.File.Params.CheckSum);
                }
            }
            if (this.File.Name != null)
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844749243), this.File.Name);
            }
            if (this.File.MIMEType != null)
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844710881), this.File.MIMEType);
            }

            // The data child element opens here. Its name is the one ReadXfdf looks for among the
            // child elements, and it is closed before WriteXfdfElements runs.
            writer.WriteStartElement(StringTable5.Lookup(-844757998));
            
            bool isText = false;
            // Only an exact match of the MIME type with one table string selects the text path; a
            // null type selects the hex path.
            if (this.File.MIMEType == StringTable5.Lookup(-844941480))
            {
                isText = true;
            }
            
            if(isText)
            {
                // Each path writes a fixed pair of encoding and filter values, and ReadXfdf
                // accepts only these two pairs.
                writer.WriteAttributeString(StringTable5.Lookup(-845012626), StringTable5.Lookup(-844185650));
                writer.WriteAttributeString(StringTable5.Lookup(-844748951), StringTable5.Lookup(-844726828));
            }
            else
            {
                writer.WriteAttributeString(StringTable5.Lookup(-845012626), StringTable5.Lookup(-844185633));
                writer.WriteAttributeString(StringTable5.Lookup(-844748951), StringTable5.Lookup(-845099294));
            }

            Appearance str = null;

            try
            {
                // The path runs from the specification dictionary through an inner dictionary to
                // the embedded stream, the same chain ReadXfdf builds. A missing link throws, and
                // that exception is replaced by a PdfException.
                str = this.File.GetSpecDictionary().Get(StringTable5.Lookup(-844185627)).ToDictionary().Get(StringTable5.Lookup(-844882035)).ToStream();
            }
            catch (System.Exception)
            {
                throw new PdfException(StringTable5.Lookup(-844188093));
            }

            // A length entry on the embedded stream is required; without it the method throws
            // instead of writing the attribute.
            if (((INamedNodeCollection)str).Contains(StringTable5.Lookup(-844915297)))
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844736312), ((INamedNodeCollection)str).Get(StringTable5.Lookup(-844915297)).ToString());
            }
            else
            {
                throw new PdfException(StringTable5.Lookup(-844188093));
            }

            if (((INamedNodeCollection)str).Contains(StringTable5.Lookup(-845037200)))
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844736820), ((INamedNodeCollection)str).Get(StringTable5.Lookup(-845037200)).ToString());
            }
            else
            {
                writer.WriteAttributeString(StringTable5.Lookup(-844736820), StringTable5.Lookup(-845027385)); //we need any value for subtype, while attachment is unknown
            }
            
            // The text path writes the file's Contents stream as element text and fails if
            // Contents is null.
            if(isText)
            {
                if(this.File.Contents == null)
                {
                    throw new PdfException(StringTable5.Lookup(-844188093));
                }
                
                // Disposing the StreamReader also closes the Contents stream it wraps.
                using (System.IO.StreamReader sr = new System.IO.StreamReader(this.File.Contents))
                {
                    writer.WriteString(sr.ReadToEnd());
                }
            }
            else
            {
                // The hex path writes a separator before the first chunk and another after each
                // chunk.
                writer.WriteString(StringTable5.Lookup(-844753847));
                
                // The data is written in chunks of up to 40 bytes, each as up to 80 hex
                // characters. For example, 100 bytes give chunks of 40, 40 and 20 bytes.
                byte[] buffer = new byte[40];
                System.IO.Stream binStream = str.GetPackageWriter().OpenDataStream();
                
                do 
                {
                    // The do-while runs at least once, so an empty stream still writes one empty
                    // chunk and a separator. The loop stops by comparing Position with Length, so
                    // the stream must report both.
                    int num = binStream.Read(buffer, 0, 40);
                    writer.WriteBinHex(buffer, 0, num);
                    
                    writer.WriteString(StringTable5.Lookup(-844753847));
                }
                while(binStream.Position < binStream.Length);
            }
            
            writer.WriteEndElement();

            // Base elements are written inside the outer element after the data element has
            // closed.
            this.WriteXfdfElements(writer);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Deserializes annotation properties from XFDF format.
        /// </summary>
        /// <param name="reader">XmlReader object for XFDF documents parsing.</param>
        internal override void ReadXfdf(System.Xml.XmlReader reader)
        {
            // Base attributes are read while the reader is still on the outer element, before
            // GetElements advances it.
            ReadXfdfAttributes(reader);

            if (reader.MoveToAttribute(StringTable5.Lookup(-844986466)))
            {
                this.Icon = FileIconConverter.Parse(reader.GetAttribute(StringTable5.Lookup(-844986466)));
            }

            // A new parameter dictionary is built from the attributes, using the keys WriteXfdf
            // reads them from.
            INamedNodeCollection params1 = new PdfDictionary((INodeContainer)GetOwnerContainer());

            if (reader.MoveToAttribute(StringTable5.Lookup(-844729154)))
            {
                // int.Parse throws on a non-numeric or out-of-range size; the value is stored as a
                // PDF number.
                params1.Add(StringTable5.Lookup(-844739591), new PdfNumber((double)int.Parse(reader.GetAttribute(StringTable5.Lookup(-844729154)))));
            }
            
            if (reader.MoveToAttribute(StringTable5.Lookup(-844185842)))
            {
                params1.Add(StringTable5.Lookup(-845039036), new PdfString((INodeContainer)GetOwnerContainer(), reader.GetAttribute(StringTable5.Lookup(-844185842))));
            }
            
            if (reader.MoveToAttribute(StringTable5.Lookup(-844185829)))
            {
                params1.Add(StringTable5.Lookup(-845039177), new PdfString((INodeContainer)GetOwnerContainer(), reader.GetAttribute(StringTable5.Lookup(-844185829))));
            }

            if (reader.MoveToAttribute(StringTable5.Lookup(-844185795)))
            {
                // The checksum attribute is hex-decoded before it is stored, mirroring the
                // CheckSum string WriteXfdf writes.
                params1.Add(StringTable5.Lookup(-844185812), new PdfString((INodeContainer)GetOwnerContainer(), PdfUtilities.DecodeHexString(reader.GetAttribute(StringTable5.Lookup(-844185795)))));
            }
            
            PdfDictionary fileSpec = null;
            
            // Both attributes are read before GetElements moves the reader. GetAttribute gives
            // null when an attribute is absent, and null values are skipped later.
            string name = reader.GetAttribute(StringTable5.Lookup(-844749243));
            string mimeType = reader.GetAttribute(StringTable5.Lookup(-844710881));
            
            Dictionary<string, string> second = XfdfReader.GetElements(reader);
            
            if (second.ContainsKey(StringTable5.Lookup(-844757998)))
            {
                string data = second[StringTable5.Lookup(-844757998)];
                // The data element's markup is parsed by a separate reader with DTD processing
                // prohibited.
                System.Xml.XmlTextReader str = new XmlTextReader(new System.IO.StringReader(data));
                str.DtdProcessing = DtdProcessing.Prohibit;
                // A single Read moves onto the data element, so its attributes can be read
                // directly.
                str.Read();

                string encoding = str.GetAttribute(StringTable5.Lookup(-845012626));
                string filter = str.GetAttribute(StringTable5.Lookup(-844748951));
                
                // The declared length must lie between 0 and the character count of the element's
                // markup. For example, markup of 300 characters with a length of 500 throws before
                // any buffer is allocated.
                int length = int.Parse(str.GetAttribute(StringTable5.Lookup(-844736312)));
                if (length < 0 || length > data.Length)
                {
                    str.Close();
                    throw new PdfException(StringTable5.Lookup(-844188093));
                }
                string subtype = str.GetAttribute(StringTable5.Lookup(-844736820));

                FilterKind encodeFilter = FilterKind.Null;
                // On the hex path the buffer has the declared length and ReadBinHex fills it from
                // the element content.
                byte[] base64String = new byte[length];

                if (encoding == StringTable5.Lookup(-844185633) && filter == StringTable5.Lookup(-845099294))
                {
                    str.ReadBinHex(base64String, 0, length);
                    // The subtype attribute picks the encoding filter applied to the new stream.
                    encodeFilter = EncodingConverter.ToFilterKind(subtype);
                }
                else if (encoding == StringTable5.Lookup(-844185650) && filter == StringTable5.Lookup(-844726828))
                {
                    // On the text path the byte array comes from the text itself, not from length.
                    // The text is taken as UTF-8 bytes, matching how WriteXfdf reads it.
                    base64String = new System.Text.UTF8Encoding().GetBytes(str.ReadString());
                    encodeFilter = FilterKind.Null;
                    length = base64String.Length;
                    subtype = null;
                }
                else
                {
                    // Any encoding and filter pair other than the two WriteXfdf produces is
                    // rejected.
                    throw new System.NotSupportedException();
                }

                // The reader is closed before the PDF objects are built; the decoded bytes are
                // already in the buffer.
                str.Close();

                EncodingFilter streamDictionary = new EncodingFilter(encodeFilter);

                // This dictionary becomes the embedded stream's dictionary, holding its MIME type,
                // length, subtype and parameters.
                fileSpec = new PdfDictionary((INodeContainer)GetOwnerContainer());
                if (mimeType != null)
                {
                    fileSpec.Add(StringTable5.Lookup(-845039016), new PdfName(mimeType));
                }

                // The recorded length is the declared attribute value on the hex path and the
                // byte count of the text on the text path, which has no filter.
                fileSpec.Add(StringTable5.Lookup(-844915297), new PdfNumber((double)length));
                if (subtype != null)
                {
                    fileSpec.Add(StringTable5.Lookup(-845037200), new PdfName(subtype));
                }
                // The parameter dictionary built from the attributes is attached even when it
                // stayed empty.
                fileSpec.Add(StringTable5.Lookup(-844185620), (PdfObject)params1);

                // The decoded bytes are wrapped in a memory stream as the stream's source, with
                // the chosen filter.
                Appearance embStream = new ItemWrapper((INodeContainer)GetOwnerContainer(), new FileStreamSource(streamDictionary, fileSpec, new System.IO.MemoryStream(base64String)));

                // The stream becomes an indirect object with the owner's next object number and
                // generation 0.
                IFlowNode fileObject = PdfObjectFactory.CreateIndirect((INodeContainer)GetOwnerContainer(), GetOwnerContainer().GetStyle().NextObjectNumber(), 0, embStream);
                
                // This inner dictionary holds the embedded stream under the key WriteXfdf follows
                // second.
                INamedNodeCollection ef = new PdfDictionary((INodeContainer)GetOwnerContainer());
                ef.Add(StringTable5.Lookup(-844882035), (PdfObject)fileObject);

                INamedNodeCollection dict = new PdfDictionary((INodeContainer)GetOwnerContainer());
                dict.Add(StringTable5.Lookup(-844737472), new PdfName(StringTable5.Lookup(-844185601)));

                if (name != null)
                {
                    // The file name is added only if the attribute was present.
                    dict.Add(StringTable5.Lookup(-844882035), new PdfString((INodeContainer)GetOwnerContainer(), name));
                }
                // The inner dictionary goes under the key WriteXfdf follows first, completing the
                // chain it reads.
                dict.Add(StringTable5.Lookup(-844185627), (PdfObject)ef);

                IFlowNode baseValue = PdfObjectFactory.CreateIndirect((INodeContainer)GetOwnerContainer(), GetOwnerContainer().GetStyle().NextObjectNumber(), 0, (PdfObject)dict);

                // Set replaces any existing file specification entry. Clearing the cached field
                // then makes the File getter rebuild from this new entry.
                GetAnnotationDictionary().Set(StringTable5.Lookup(-844185748), (PdfObject)baseValue);
                this.file = null;
            }
            else
            {
                // A missing data element is an error, because the annotation cannot exist without
                // its file.
                throw new PdfException(StringTable5.Lookup(-844185728));
            }

            // Base elements are read last, from the child elements GetElements already collected.
            this.ReadXfdfElements(second);
        }

        /// <summary>
        /// Gets the type of this annotation.
        /// </summary>
        /// <value>This type is synchronized with the PDF subtype.</value>
        public override AnnotationType AnnotationType
        {
            get
            {
                return AnnotationType.FileAttachment;
            }
        }

        /// <summary>
        /// Gets or sets the embedded file represented by FileSpecification.
        /// </summary>
        public FileSpecification File
        {
            get
            {
                // The specification is built lazily and cached. It stays null if the dictionary
                // has no file specification entry.
                if (this.file == null && this.GetAnnotationDictionary() != null && this.GetAnnotationDictionary().Contains(StringTable5.Lookup(-844185748)))
                {
                    this.file = new FileSpecification(this.GetAnnotationDictionary().Get(StringTable5.Lookup(-844185748)));
                }

                return this.file;
            }
            set
            {
                this.file = value;
                // The setter updates both the cache and the dictionary, so the two stay in step.
                this.GetAnnotationDictionary().Set(StringTable5.Lookup(-844185748), this.file.ToPdfObject(GetOwnerContainer()));
            }
        }

        /// <summary>
        /// Gets or sets the icon.
        /// </summary>
        public DraneZo.Annotations.FileIcon Icon
        {
            get
            {
                PdfObject baseValue = this.GetAnnotationDictionary().Get(StringTable5.Lookup(-844739806));

                if (baseValue == null)
                {
                    // When no icon entry exists the getter reports the push pin icon.
                    return FileIcon.PushPin;
                }

                return FileIconConverter.Parse(baseValue.ToString());
            }
            set
            {
                this.GetAnnotationDictionary().Set(StringTable5.Lookup(-844739806), new PdfName(FileIconConverter.ToName(value)));
            }
        }
        
        public double Opacity 
        { 
            get
            {
                PdfObject baseValue = this.GetAnnotationDictionary().Get(StringTable5.Lookup(-845047517));
                
                if(baseValue == null)
                {
                    // A missing opacity entry reads as 1.
                    return 1;
                }
                
                return baseValue.ToNumber().ToDouble();
            }
            set
            {
                this.GetAnnotationDictionary().Set(StringTable5.Lookup(-845047517), new PdfNumber(value));
            }
        }

        /// <summary>
        /// Visitor method implementation.
        /// </summary>
        /// <param name="visitor">Visitor class instance. Cannot be null.</param>
        public override void Accept(AnnotationSelector visitor)
        {
            // The visitor's overload for this annotation type is called with this instance.
            visitor.Visit(this);
        }
    }
}
