using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
/// <summary>
/// Represents file attachment annotation.
/// </summary>
/// <remarks>
/// Conjunction with FileSpecification class instance allow to add 
/// external files to document.
/// </remarks>
/// <example>
/// The following example shows how to create a new PDF file, using the document 
/// object model, and add a file attachment annotation with a file that has a png 
/// image.
/// <code>
/// using (Document doc = new Document())
/// {
///     // Create the new file attachment
///     FileAttachmentAnnotation fileAttachmentAnnotation =
///        new FileAttachmentAnnotation(doc.Pages[1],
///        new Rectangle(100, 200, 200, 300),
///        new FileSpecification(
///            File.OpenRead("PngImage.png"), 
///            "PngImage.png"));
///
///     // Show details properties
///     string File_Name = fileAttachmentAnnotation.File.Name;
///     string File_MIMEType = fileAttachmentAnnotation.File.MIMEType;
///     string paramsCheckSum = fileAttachmentAnnotation.File.Params.CheckSum;
///     int paramsSize = fileAttachmentAnnotation.File.Params.Size;
///     DateTime paramsCreationDate = fileAttachmentAnnotation.File.Params.CreationDate;
///     DateTime paramsModDate = fileAttachmentAnnotation.File.Params.ModDate;
///
///     // Add the annotation
///     doc.Pages[1].Annotations.Add(fileAttachmentAnnotation);
///
///     // Save the results
///     doc.Save("faa_output.pdf");
/// }
/// </code>
/// </example>
namespace DraneZo.Annotations
{
    /// <summary>
    /// FileAttachmentAnnotation class represents file attachment annotation.
    /// </summary>
    public sealed class FileAttachmentAnnotation : MarkupAnnotation
    {
        private FileSpecification m_file;

        /// <summary>
        /// Built over an existing annotation dictionary. When the dictionary has no FS entry,
        /// m_file stays null and File returns null.
        /// </summary>
        internal FileAttachmentAnnotation(IElementNode2 dictionary, Document doc)
            : base(dictionary, doc)
        {
            if (dictionary.GetContent().Get("FS") != null)
            {
                m_file = new FileSpecification(dictionary.GetContent().Get("FS"));
            }
        }

        /// <summary>
        /// Create FileAttachmentAnnotation instance.
        /// </summary>
        /// <param name="page">Page which will own annotation.</param>
        /// <param name="rect">Rectangle on page where file attachment will be placed.</param>
        /// <param name="fileSpec">FileSpecification instance for attachment.</param>
        public FileAttachmentAnnotation(Page page, Rectangle rect, FileSpecification fileSpec)
            : base(page, rect)
        {
            // The subtype and the FS entry are both written here, so the dictionary is complete
            // when the constructor returns. FS is converted against the page's data source.
            this.Get().Add("Subtype", new NameValue("FileAttachment"));
            m_file = fileSpec;
            this.Get().Add("FS", m_file.ToPdfObject(page.DataSource));
        }

        /// <summary>
        /// Write element corresponding to this annotation in XFDF format.
        /// </summary>
        /// <param name="writer">Output stream.</param>
        internal override void WriteXfdf(XmlWriter writer)
        {
            writer.WriteStartElement("fileattachment");

            // XmlWriter accepts attributes only before any child content, so every attribute of
            // "fileattachment" must be written here, ahead of the "data" element.
            this.WriteXfdfAttributes(writer);

            if (this.Get().ContainsKey("Name"))
            {
                writer.WriteAttributeString("icon", Get().Get("Name").ToString());
            }

            // Each Params entry becomes an attribute only when its key is present. The creation
            // and mod attributes carry the raw string form of the stored entries.
            if (File.Params != null)
            {
                IPdfDictionary2 dictionary = File.Params.Dictionary;
                if (dictionary.ContainsKey("Size"))
                {
                    writer.WriteAttributeString("size", this.File.Params.Size.ToString());
                }
                if (dictionary.ContainsKey("CreationDate"))
                {
                    writer.WriteAttributeString("creation", dictionary.Get("CreationDate").ToString());
                }
                if (dictionary.ContainsKey("ModDate"))
                {
                    writer.WriteAttributeString("mod", dictionary.Get("ModDate").ToString());
                }
                if (dictionary.ContainsKey("CheckSum"))
                {
                    writer.WriteAttributeString("checksum", File.Params.CheckSum);
                }
            }

            if (File.Name != null)
            {
                writer.WriteAttributeString("filename", File.Name);
            }
            if (File.MIMEType != null)
            {
                writer.WriteAttributeString("mime", File.MIMEType);
            }

            writer.WriteStartElement("data");
            // Only an exact, case-sensitive "text/plain" MIME type takes the ascii path. Any other
            // value, including null or a type with parameters, is written as hex.
            bool isAsci = false;
            if (File.MIMEType == "text/plain")
            {
                isAsci = true;
            }
            if (isAsci)
            {
                writer.WriteAttributeString("encoding", "ascii");
                writer.WriteAttributeString("format", "asci02");
            }
            else
            {
                writer.WriteAttributeString("encoding", "hex");
                writer.WriteAttributeString("format", "none");
            }
            IFieldCollection fileStream = null;
            try
            {
                // Any failure while following EF and then F to the embedded stream is reported as
                // a PdfException, and the original exception is dropped.
                fileStream = this.File.GetDictionary().Get("EF").GetContent().Get("F").GetBounds3();
            }
            catch
            {
                throw new PdfException(message1);
            }

            // The stream's Length is mandatory and becomes the data size that ReadXfdf uses to
            // size its buffer.
            if (((IPdfDictionary2)fileStream).ContainsKey("Length"))
            {
                writer.WriteAttributeString("size", ((IPdfDictionary2)fileStream).Get("Length").ToString());
            }
            else
            {
                throw new PdfException(message1);
            }
            if (((IPdfDictionary2)fileStream).ContainsKey("Filter"))
            {
                writer.WriteAttributeString("filter", ((IPdfDictionary2)fileStream).Get("Filter").ToString());
            }
            else
            {
                // A stream with no Filter entry is still labelled FlateDecode in the output.
                writer.WriteAttributeString("filter", "FlateDecode");
            }

            if (isAsci)
            {
                if (this.File.Contents == null)
                {
                    throw new PdfException(message1);
                }

                // StreamReader decodes with its default encoding (UTF-8 with byte-order-mark
                // detection), not ASCII.
                StreamReader sr = new StreamReader(this.File.Contents);
                writer.WriteString(sr.ReadToEnd());
                sr.Dispose();
            }
            else
            {
                writer.WriteString("\n");
                // Forty bytes per pass gives lines of eighty hex characters. For example, a
                // 100-byte stream yields lines of 80, 80 and 40 characters.
                byte[] buffer = new byte[40];
                Stream stream = fileStream.GetFirstField().GetBuffer();
                int read;
                // The loop runs at least once, so an empty stream still writes one empty line. It
                // stops by comparing Position with Length, which needs a seekable stream.
                do
                {
                    read = stream.Read(buffer, 0, 40);
                    writer.WriteBinHex(buffer, 0, read);
                    writer.WriteString("\n");
                } while (stream.Position < stream.Length);
            }
            writer.WriteEndElement();

            // Child elements follow the closed "data" element, still inside "fileattachment".
            this.WriteXfdfElements(writer);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Read annotation from XFDF format.
        /// </summary>
        /// <param name="reader">Input stream.</param>
        internal override void ReadXfdf(XmlReader reader)
        {
            // Common attributes are read first, while the reader sits on the "fileattachment" element.
            this.ReadXfdfAttributes(reader);
            if (reader.MoveToAttribute("icon"))
            {
                Icon = FileIconNames.ParseFileIconName(reader.GetAttribute("icon"));
            }

            XmlTextReader objXmlTextReader;
            IPdfDictionary2 dict = new DictionaryObject(_doc);
            if (reader.MoveToAttribute("size"))
            {
                // int.Parse throws on a size that is not an integer or is out of range.
                dict.Add("Size", new PdfNumber((double)int.Parse(reader.GetAttribute("size"))));
            }
            if (reader.MoveToAttribute("creation"))
            {
                dict.Add("CreationDate", new FontNameDecoder(this._doc, reader.GetAttribute("creation")));
            }
            if (reader.MoveToAttribute("mod"))
            {
                dict.Add("ModDate", new FontNameDecoder(this._doc, reader.GetAttribute("mod")));
            }
            if (reader.MoveToAttribute("checksum"))
            {
                // The checksum attribute is hex text and is stored as the bytes it spells.
                dict.Add("CheckSum", new FontNameDecoder(this._doc, DictionaryValueReader.Convert16ToByteArray(reader.GetAttribute("checksum"))));
            }

            // Filename and mime are captured before GetElements reads past this element. Each is
            // null when its attribute is absent.
            string filename = reader.GetAttribute("filename");
            string mime = reader.GetAttribute("mime");

            Dictionary<string, string> nodes = XfdfReader.GetElements(reader);
            if (nodes.ContainsKey("data"))
            {
                // The "data" element text is parsed again on its own, with DTDs prohibited. Read
                // moves onto the element so that its attributes can be read.
                objXmlTextReader = new XmlTextReader(new StringReader(nodes["data"]));
                objXmlTextReader.DtdProcessing = DtdProcessing.Prohibit;
                objXmlTextReader.Read();
                string encoding = objXmlTextReader.GetAttribute("encoding");
                string format = objXmlTextReader.GetAttribute("format");
                // The size attribute is required, and int.Parse throws when it is missing or not a
                // number.
                int size = int.Parse(objXmlTextReader.GetAttribute("size"));
                if (size < 0)
                {
                    throw new PdfException("Invalid size of data element in FileAttachment node.");
                }
                string filter = objXmlTextReader.GetAttribute("filter");
                FilterKind filterType = FilterKind.None;
                byte[] rawBytes;
                if (encoding == "hex" && format == "none")
                {
                    // Each byte needs two hex characters, so size can be at most half the element
                    // text; a size of 1000 needs at least 2000 characters. This stops a large size
                    // from allocating a buffer the text could never fill.
                    if (size > nodes["data"].Length / 2)
                    {
                        throw new PdfException("Invalid size of data element in FileAttachment node.");
                    }
                    rawBytes = new byte[size];
                    objXmlTextReader.ReadBinHex(rawBytes, 0, size);
                    filterType = FilterParser.Parse(filter);
                }
                else if (encoding == "ascii" && format == "asci02")
                {
                    // The text is taken as UTF-8 bytes, matching how WriteXfdf reads it, and
                    // this text is stored unfiltered.
                    rawBytes = new System.Text.UTF8Encoding().GetBytes(objXmlTextReader.ReadString());
                    filterType = FilterKind.None;
                    size = rawBytes.Length;
                    filter = null;
                }
                else
                {
                    throw new NotSupportedException();
                }

                objXmlTextReader.Close();

                StreamFilter fs = new StreamFilter(filterType);
                IPdfDictionary2 streamDict = new DictionaryObject(_doc);
                if (mime != null)
                {
                    streamDict.Add("Subtype", new NameValue(mime));
                }
                streamDict.Add("Length", new PdfNumber((double)size));
                if (filter != null)
                {
                    streamDict.Add("Filter", new NameValue(filter));
                }
                streamDict.Add("Params", dict);

                // The bytes are wrapped as an indirect stream object with the next free object
                // number and generation 0.
                EncodedStreamObject streamObject = new EncodedStreamObject(_doc, new EncodedStreamSource(fs, streamDict, new MemoryStream(rawBytes)));
                IElementNode2 streamReference = ObjectFactory.CreateIndirectObject(_doc, _doc.GetCollection().retrieveNextObject(), 0, streamObject);
                IPdfDictionary2 efDict = new DictionaryObject(_doc);
                efDict.Add("F", streamReference);

                IPdfDictionary2 fileDict = new DictionaryObject(_doc);
                fileDict.Add("Type", new NameValue("Filespec"));

                // The F entry is written only when a filename was given.
                if (filename != null)
                {
                    fileDict.Add("F", new FontNameDecoder(this._doc, filename));
                }

                fileDict.Add("EF", efDict);
                IElementNode2 fileReference = ObjectFactory.CreateIndirectObject(_doc, _doc.GetCollection().retrieveNextObject(), 0, fileDict);
                // Set replaces any FS entry already on the annotation.
                this.Get().Set("FS", fileReference);
                m_file = new FileSpecification(this.Get().Get("FS"));
            }
            else
            {
                throw new PdfException("No data element in FileAttachment node.");
            }
            // The remaining child elements are applied after the file data.
            this.ReadXfdfElements(nodes);
        }

        /// <summary>
        /// Get the type of given annotation.
        /// </summary>
        public override AnnotationType AnnotationType
        {
            get
            {
                return AnnotationType.FileAttachment;
            }
        }

        /// <summary>
        /// File attachment associated with annotation.
        /// </summary>
        public FileSpecification File
        {
            get
            {
                return m_file;
            }
            set
            {
                m_file = value;
                // The FS entry is rewritten as soon as File is set, and a null value fails in
                // ToPdfObject.
                this.Get().Set("FS", m_file.ToPdfObject(_doc));
            }
        }

        /// <summary>
        /// File icon which will be used with annotation.
        /// </summary>
        public FileIcon Icon
        {
            get
            {
                IDocumentNode name = this.Get().Get("Name");
                if (name == null)
                {
                    // PushPin is reported when the dictionary has no Name entry.
                    return FileIcon.PushPin;
                }
                return FileIconNames.ParseFileIconName(name.ToString());
            }
            set
            {
                this.Get().Set("Name", new NameValue(FileIconNames.GetFileIconName(value)));
            }
        }

        /// <summary>
        /// The opacity value to use when drawing the border and annotation icon, 
        /// a number in the range 0.0 to 1.0; default value: 1.0.
        /// </summary>
        public double Opacity
        {
            get
            {
                IDocumentNode opacity = Get().Get("CA");
                if (opacity == null)
                {
                    // Without a CA entry the annotation is treated as fully opaque.
                    return 1;
                }
                return opacity.GetItems().ToDouble();
            }
            set
            {
                // The value is stored as given, with no clamping to the range 0.0 to 1.0.
                this.Get().Set("CA", new PdfNumber(value));
            }
        }

        /// <summary>
        /// Returns the object for visit this annotation.
        /// </summary>
        /// <param name="visitor">AnnotationSelector object.</param>
        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }
    }
}
