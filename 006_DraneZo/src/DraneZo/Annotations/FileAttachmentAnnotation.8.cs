/*
 * Wraps a PDF annotation dictionary whose file entry (read with StringLookup.Get(392078353)) is
 * mirrored in a FileSpecification field. The public constructor, the File setter and ReadXml keep
 * that field and the entry in step. WriteXml serializes the annotation as one XML element holding
 * the base attributes, icon, file parameters, name and MIME type, plus a child element with the
 * file's size, checksum and contents as plain text or binhex chunks. ReadXml parses that same
 * layout and rebuilds the embedded-file stream, its wrapping dictionary and a file-specification
 * dictionary as new indirect objects, so a written element reads back into the key chain WriteXml
 * walks.
 */
using System;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents file attachment annotation
    /// </summary>
    public sealed class FileAttachmentAnnotation : MarkupAnnotation
    {
        /// <summary>
        /// Cached wrapper of the annotation's file entry; it stays null when a loaded annotation
        /// has no such entry, and File then returns null.
        /// </summary>
        private FileSpecification file;
        /// <summary>
        /// Used when loading an existing annotation: the entry under StringLookup.Get(392078353) is
        /// wrapped only when present.
        /// </summary>
        internal FileAttachmentAnnotation(PdfObject annotation, Document document)
            : base(annotation, document)
        {
            if (annotation.ToDictionary().AttributeByNameOrNull(StringLookup.Get(392078353)) != null)
            {
                file = new FileSpecification(annotation.ToDictionary().AttributeByNameOrNull(StringLookup.Get(392078353)));
            }
        }
        /// <summary>
        /// Initializes a new instance of FileAttachmentAnnotation class.
        /// </summary>
        /// <param name="page">Existing page of document.</param>
        /// <param name="rect">Rectangle of a text attachment annotation.</param>
        /// <param name="fileSpec">Attached file specification.</param>
        public FileAttachmentAnnotation(Page page, Rectangle rect, FileSpecification fileSpec)
            : base(page, rect)
        {
            // m1 is a short alias for StringLookup.Get, used for every key and name string in this
            // method.
            Func<int, string> m1 = StringLookup.Get;
            // Stores a fixed name value under key m1(391223803) before the file is attached.
            GetDictionary().Add(m1(391223803), new PdfName(m1(392076603)));
            file = fileSpec;
            // fileSpec must not be null, since ToPdfValue is called on it; its PDF value is built
            // against the page's PdfDocument and stored with Add, whereas the File setter and
            // ReadXml use Set.
            GetDictionary().Add(m1(392078353), file.ToPdfValue(page.PdfDocument));
        }

        #region publicmethods
        /// <summary>
        /// Renders the actual annotation to an XML writer.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        internal override void WriteXml(System.Xml.XmlWriter writer)
        {
            PdfDictionaryBase embeddedFileStreamParameters;
            PdfStreamBase embeddedFile;
            Func<int, string> m1 = StringLookup.Get;
            // Opens the annotation element; the last WriteEndElement closes it after the contents
            // element and the base class's child elements.
            writer.WriteStartElement(m1(392078382));
            // Base attributes come first because an XmlWriter accepts attributes only before any
            // child content of the element.
            WriteXfdfAttributes(writer);
            // The icon attribute is written only when the dictionary has the icon entry; ReadXml
            // maps it back through FileIconConverter.FromString.
            if (GetDictionary().HasKey(m1(391531669)))
            {
                writer.WriteAttributeString(m1(391281916), GetDictionary().AttributeByNameOrNull(m1(391531669)).ToString());
            }
            // Each stream parameter is written only if its key is in the parameter dictionary;
            // ReadXml reads the same four attribute names back into a new parameter dictionary.
            if (File.Params != null)
            {
                embeddedFileStreamParameters = File.Params.InnerDictionary;

                if (embeddedFileStreamParameters.HasKey(m1(391531762)))
                {

                    // The key test is made on the raw dictionary, but the written value comes from
                    // the Size property.
                    writer.WriteAttributeString(m1(391541305), File.Params.Size.ToString());
                }
                if (embeddedFileStreamParameters.HasKey(m1(391223775)))
                {
                    writer.WriteAttributeString(m1(392078387), embeddedFileStreamParameters.AttributeByNameOrNull(m1(391223775)).ToString());
                }
                if (embeddedFileStreamParameters.HasKey(m1(391223752)))
                {
                    writer.WriteAttributeString(m1(392078406), embeddedFileStreamParameters.AttributeByNameOrNull(m1(391223752)).ToString());
                }
                if (embeddedFileStreamParameters.HasKey(m1(392078417)))
                {
                    writer.WriteAttributeString(m1(392078432), File.Params.CheckSum);
                }
            }
            if (File.Name != null)
            {
                writer.WriteAttributeString(m1(391520525), File.Name);
            }
            if (File.MIMEType != null)
            {
                writer.WriteAttributeString(m1(391560103), File.MIMEType);
            }

            // Child element for the file contents; all its attributes must be written before the
            // text or binhex body below.
            writer.WriteStartElement(m1(391512927));
            var isText = false;
            // Text mode is chosen only when the MIME type equals m1(391325754) exactly, since C#
            // string == is ordinal; any other value, null included, takes the binhex path.
            if (File.MIMEType == m1(391325754))
            {
                isText = true;
            }
            // The two attribute pairs written here are exactly the pairs ReadXml accepts for its
            // text and binhex branches; any other pair makes ReadXml throw
            // NotImplementedException.
            if (isText)
            {
                writer.WriteAttributeString(m1(391258713), m1(392078451));
                writer.WriteAttributeString(m1(391520362), m1(391543495));
            }
            else
            {
                writer.WriteAttributeString(m1(391258713), m1(392078466));
                writer.WriteAttributeString(m1(391520362), m1(391167104));
            }

            try
            {
                // Walks the file specification to the embedded stream through two key lookups; any
                // exception thrown along the chain is replaced by a PdfException with
                // Annotation.message1.
                embeddedFile = File.GetDictionary().AttributeByNameOrNull(m1(392078488)).ToDictionary().AttributeByNameOrNull(m1(391388413)).ToStream();
            }
            catch (Exception)
            {
                throw new PdfException(Annotation.message1);
            }
            // The stream's size entry is required, because ReadXml parses this attribute with
            // int.Parse and uses it to size its byte buffer.
            if (embeddedFile.HasKey(m1(391353055)))
            {
                writer.WriteAttributeString(m1(391536579), embeddedFile.AttributeByNameOrNull(m1(391353055)).ToString());
            }
            else
            {

                throw new PdfException(Annotation.message1);
            }

            // A missing checksum entry is written as the fixed default m1(391233413) rather than
            // being left out.
            if (embeddedFile.HasKey(m1(391225914)))
            {
                writer.WriteAttributeString(m1(391533007), embeddedFile.AttributeByNameOrNull(m1(391225914)).ToString());
            }
            else
            {

                writer.WriteAttributeString(m1(391533007), m1(391233413));
            }

            if (isText)
            {
                // Text mode needs File.Contents; disposing the StreamReader also closes that
                // stream after it is read into one string.
                if (File.Contents == null)
                {
                    throw new PdfException(Annotation.message1);
                }
                using (var stream2 = new System.IO.StreamReader(File.Contents))
                {
                    writer.WriteString(stream2.ReadToEnd());

                }

            }
            else
            {
                // The separator m1(391516940) is written before the data and after every chunk, so
                // a 100-byte stream gives chunks of 40, 40 and 20 bytes, written as 80, 80 and 40
                // hex digits.
                writer.WriteString(m1(391516940));
                var chunk = new byte[40]; //40 bytes ~ 80 hex digits line
                var stream = embeddedFile.GetSource().OpenStream();
                int count;
                // The do-while runs at least once, so an empty stream still writes one zero-length
                // chunk and a separator; the loop relies on the stream reporting Position and
                // Length.
                do
                {
                    count = stream.Read(chunk, 0, 40);
                    writer.WriteBinHex(chunk, 0, count);
                    writer.WriteString(m1(391516940));
                } while (stream.Position < stream.Length);
            }
            // Closes the contents element; WriteXfdfElements then adds the base class's child
            // elements inside the annotation element.
            writer.WriteEndElement();
            WriteXfdfElements(writer);
            writer.WriteEndElement();

        }
        /// <summary>
        /// Reads FileAttachmentAnnotation Object from Xfdf file.
        /// </summary>
        /// <param name="reader">Xfdf Reader.</param>
        internal override void ReadXml(System.Xml.XmlReader reader)
        {
            // Base attributes are read first, while the reader is still on the annotation element.
            ReadXfdfAttributes(reader);
            if (reader.MoveToAttribute(StringLookup.Get(391281916)))
            {
                // Goes through the Icon setter, which stores the icon as a name in the dictionary.
                Icon = FileIconConverter.FromString(reader.GetAttribute(StringLookup.Get(391281916)));
            }
            Func<int, string> m1 = StringLookup.Get;
            // Collects the optional stream parameters; it is attached to the new stream dictionary
            // further down even when empty.
            PdfDictionaryBase torep = new PdfDictionary(GetPdfDocument());
            if (reader.MoveToAttribute(m1(391541305)))
            {
                // int.Parse throws FormatException or OverflowException when the attribute is not
                // a valid int.
                torep.Add(m1(391531762), new PdfNumber(int.Parse(reader.GetAttribute(m1(391541305)))));
            }
            if (reader.MoveToAttribute(m1(392078387)))
            {
                torep.Add(m1(391223775), new PdfString(GetPdfDocument(), reader.GetAttribute(m1(392078387))));
            }
            if (reader.MoveToAttribute(m1(392078406)))
            {
                torep.Add(m1(391223752), new PdfString(GetPdfDocument(), reader.GetAttribute(m1(392078406))));
            }
            if (reader.MoveToAttribute(m1(392078432)))
            {
                // This attribute goes through DateConverter.Decode before being stored as a
                // string.
                torep.Add(m1(392078417), new PdfString(GetPdfDocument(), DateConverter.Decode(reader.GetAttribute(m1(392078432)))));
            }
            // Name and MIME type may be null; each is added to the rebuilt dictionaries only when
            // present.
            string name = reader.GetAttribute(m1(391520525));
            string mime = reader.GetAttribute(m1(391560103));
            System.Xml.XmlTextReader read;

            // The contents element is required here and is reparsed on its own from the string
            // GetElements returns for it.
            var attachment = XfdfReader.GetElements(reader);
            if (attachment.ContainsKey(m1(391512927)))
            {
                // A separate XmlTextReader with DTD processing prohibited parses that string;
                // Read() positions it on the element so GetAttribute can see its attributes.
                read = new System.Xml.XmlTextReader(new System.IO.StringReader(attachment[m1(391512927)]));
                read.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                read.Read();

                var mimeType = read.GetAttribute(m1(391258713));
                var encoding = read.GetAttribute(m1(391520362));
                // The size attribute is required; a missing one makes int.Parse throw.
                var size = int.Parse(read.GetAttribute(m1(391536579)));
                var checksum = read.GetAttribute(m1(391533007));
                EncodingType coding = EncodingType.None;
                byte[] content;
                if (mimeType == m1(392078466) && encoding == m1(391167104))
                { //binhex
                    // Each byte takes two hex digits, so size may be at most half the element
                    // string's length: with a 100-character string, 50 passes and 51 throws
                    // FormatException, as does any negative size.
                    if (size < 0 || size > attachment[m1(391512927)].Length / 2)
                    {
                        throw new System.FormatException();
                    }
                    content = new byte[size];
                    // ReadBinHex fills at most size bytes; any unfilled tail of content stays
                    // zero.
                    read.ReadBinHex(content, 0, size);
                    coding = HexEncodingType.Parse(checksum);
                }
                else if (mimeType == m1(392078451) && encoding == m1(391543495))
                {
                    // The text is taken as UTF-8 bytes, matching how WriteXfdf reads it.
                    content = new System.Text.UTF8Encoding().GetBytes(read.ReadString());
                    coding = EncodingType.None;
                    // Size and checksum are replaced from the decoded text, so a text attachment
                    // is stored with no checksum entry.
                    size = content.Length;
                    checksum = null;
                }
                else
                {
                    throw new System.NotImplementedException();
                }
                read.Close();
                // The filter built from coding is handed to EmbeddedFileSource along with the
                // stream dictionary and the raw bytes.
                var nw = new DecryptionFilter(coding);
                PdfDictionaryBase streamDictionary = new PdfDictionary(GetPdfDocument());
                if (mime != null)
                    streamDictionary.Add(m1(391223803), new PdfName(mime));
                // Size goes under the same key that WriteXml requires on the embedded stream.
                streamDictionary.Add(m1(391353055), new PdfNumber(size));
                if (checksum != null)
                    streamDictionary.Add(m1(391225914), new PdfName(checksum));
                streamDictionary.Add(m1(392078481), torep);
                PdfStreamBase embeddedFile = new PdfStream(GetPdfDocument(), new EmbeddedFileSource(nw, streamDictionary, new System.IO.MemoryStream(content)));
                // The stream becomes an indirect object with the registry's next number and
                // generation 0; the file-specification dictionary gets its own number the same
                // way.
                PdfObject tt = PdfObjectFactory.CreateIndirect(GetPdfDocument(), GetPdfDocument().GetRegistry().GetNextNumber(), 0, embeddedFile);
                // This dictionary and the next one rebuild the chain WriteXml walks: file
                // specification, then the embedded-files dictionary, then the stream under
                // m1(391388413).
                PdfDictionaryBase embeddedFiles = new PdfDictionary(GetPdfDocument());
                embeddedFiles.Add(m1(391388413), tt);
                PdfDictionaryBase fileSpecs = new PdfDictionary(GetPdfDocument());
                fileSpecs.Add(m1(391533387), new PdfName(m1(392078498)));
                // The file name reuses key m1(391388413), but in the file-specification dictionary
                // rather than the embedded-files one.
                if (name != null)
                    fileSpecs.Add(m1(391388413), new PdfString(GetPdfDocument(), name));
                fileSpecs.Add(m1(392078488), embeddedFiles);
                PdfObject toinsert = PdfObjectFactory.CreateIndirect(GetPdfDocument(), GetPdfDocument().GetRegistry().GetNextNumber(), 0, fileSpecs);

                // Set replaces any existing entry; the field is assigned directly because the File
                // setter would rebuild the entry through ToPdfValue.
                GetDictionary().Set(m1(392078353), toinsert);
                file = new FileSpecification(toinsert);

            }
            else
            {
                // Base attributes and the icon have already been applied when this throws; the
                // file entry is left unchanged.
                throw new PdfException(m1(392078525));
            }
            // The remaining child elements go to the base class.
            ReadXfdfElements(attachment);
        }
        
        #endregion
        /// <summary>
        /// Gets the type of the annotation.
        /// </summary>
        /// <value>The type of the annotation.</value>
        public override AnnotationType AnnotationType
        {
            get { return AnnotationType.FileAttachment; }
        }

        /// <summary>
        /// Gets or sets the file data that is attached by the annotation.
        /// </summary>
        public FileSpecification File
        {
            get { return this.file; }
            set
            {
                this.file = value;
                // Field and dictionary entry are updated together; a null value throws when
                // ToPdfValue is called on it.
                GetDictionary().Set(StringLookup.Get(392078353), this.file.ToPdfValue(GetPdfDocument()));
            }
        }

        /// <summary>
        /// Gets or sets the icon of a file Attachment annotation.
        /// </summary>
        public FileIcon Icon
        {
            get
            {
                // An absent icon entry reads as FileIcon.PushPin; that default is not written
                // back.
                var name = GetDictionary().AttributeByNameOrNull(StringLookup.Get(391531669));
                if (name == null)
                    return FileIcon.PushPin;
                else
                    return FileIconConverter.FromString(name.ToString());
            }
            set { GetDictionary().Set(StringLookup.Get(391531669), new PdfName(FileIconConverter.ToName(value))); }
        }
        /// <summary>
        /// Gets or sets the opacity of annotation
        /// </summary>
        /// <remarks>Opacity ranges between 0.0 and 1.0</remarks>
        public double Opacity
        {
            get
            {
                // An absent entry reads as fully opaque, 1.0.
                var opacity = GetDictionary().AttributeByNameOrNull(StringLookup.Get(391215294));
                if (opacity == null)
                {
                    return 1.0;
                }
                else
                {
                    return opacity.ToNumber().ToDouble();
                }
            }
            set
            {
                // The value is stored as given; nothing here limits it to the 0.0 to 1.0 range.
                GetDictionary().Set(StringLookup.Get(391215294), new PdfNumber(value));
            }
        }
        #region Visitors

        /// <summary>
        /// Accepts the specified visitor.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        public override void Accept(AnnotationSelector visitor)
        {
            // Double dispatch: the Visit overload is chosen at compile time from the static type
            // of this.
            visitor.Visit(this);
        }
        #endregion
    }
}
