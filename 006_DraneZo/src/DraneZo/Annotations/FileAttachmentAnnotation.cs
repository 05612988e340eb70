/*
 * Represents an annotation that carries an attached file and converts it to and from an XFDF
 * element. The constructor writes a constant name entry and the file specification into the
 * annotation's dictionary. WriteXfdf reads the specification back through File, emits its
 * parameters as attributes, and writes the embedded stream's bytes either as text or as BinHex
 * chunks. ReadXfdf does the reverse: it builds a new embedded stream, its parameters dictionary
 * and a file specification object from the attributes and the data element. File caches the
 * specification in a field, so any code that replaces the dictionary entry must clear that field,
 * as ReadXfdf does.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace DraneZo.Annotations
{
    public sealed class FileAttachmentAnnotation : MarkupAnnotation
    {
        /// <summary>
        /// Cached specification. It stays null until the constructor, the File setter or a first
        /// File read fills it. ReadXfdf clears it so that the getter rebuilds it from the
        /// dictionary.
        /// </summary>
        private FileSpecification fileSpecification;

        /// <summary>
        /// Needs non-null page and fileSpec. The specification is converted with the page's context
        /// and stored under the same key that File reads, so File returns fileSpec until that entry
        /// is replaced.
        /// </summary>
        public FileAttachmentAnnotation(Page page, Rectangle rect, FileSpecification fileSpec)
            : base(page, rect)
        {
            this.GetDictionaryObject().SetChild(StringDecoder2.DecodeString(1580230355), new PathReference(StringDecoder2.DecodeString(1581219167)));

            this.fileSpecification = fileSpec;
            this.GetDictionaryObject().SetChild(StringDecoder2.DecodeString(1581204892), this.fileSpecification.ToPdfObject(page.Context));
        }

        /// <summary>
        /// Writes one element in this order: common attributes, then the optional icon, parameter,
        /// name and MIME type attributes, then a nested data element with encoding, mode, length
        /// and filter attributes and the payload, then the shared child elements. Every attribute
        /// of the outer element must be written before the nested element starts, because XmlWriter
        /// cannot add attributes to an element once its content has begun.
        /// </summary>
        internal override void WriteXfdf(XmlWriter writer)
        {
            PdfStream dataObject;
            INamedValueMap paramsDictionary;
            writer.WriteStartElement(StringDecoder2.DecodeString(1581204887));
            this.WriteXfdfAttributes(writer);
            // The icon attribute is written only when the dictionary holds an explicit entry, so
            // the PushPin fallback in Icon is not exported.
            if (this.GetDictionaryObject().ContainsKey(StringDecoder2.DecodeString(1580722739)))
            {
                writer.WriteAttributeString(StringDecoder2.DecodeString(1580411997), this.GetDictionaryObject().GetChild(StringDecoder2.DecodeString(1580722739)).ToString());
            }
            // Each parameter attribute is emitted only when its key is present. Size and checksum
            // come through the Params object, while the other two are written from the raw
            // dictionary values.
            if (this.File.Params != null)
            {
                paramsDictionary = this.File.Params.ParamsDictionary;
                if (paramsDictionary.ContainsKey(StringDecoder2.DecodeString(1580722842)))
                {
                    writer.WriteAttributeString(StringDecoder2.DecodeString(1580717151), this.File.Params.Size.ToString());
                }
                if (paramsDictionary.ContainsKey(StringDecoder2.DecodeString(1580230351)))
                {
                    writer.WriteAttributeString(StringDecoder2.DecodeString(1581204898), paramsDictionary.GetChild(StringDecoder2.DecodeString(1580230351)).ToString());
                }
                if (paramsDictionary.ContainsKey(StringDecoder2.DecodeString(1580230178)))
                {
                    writer.WriteAttributeString(StringDecoder2.DecodeString(1581204559), paramsDictionary.GetChild(StringDecoder2.DecodeString(1580230178)).ToString());
                }
                if (paramsDictionary.ContainsKey(StringDecoder2.DecodeString(1581204572)))
                {
                    writer.WriteAttributeString(StringDecoder2.DecodeString(1581204589), this.File.Params.CheckSum);
                }
            }
            if (this.File.Name != null)
            {
                writer.WriteAttributeString(StringDecoder2.DecodeString(1580696739), this.File.Name);
            }
            if (this.File.MIMEType != null)
            {
                writer.WriteAttributeString(StringDecoder2.DecodeString(1580670401), this.File.MIMEType);
            }
            writer.WriteStartElement(StringDecoder2.DecodeString(1580704294));
            // Only an exact match with one MIME type selects the text form; any other value,
            // including null, selects the binary form.
            bool isText = false;
            if (this.File.MIMEType == StringDecoder2.DecodeString(1580375323))
            {
                isText = true;
            }
            if (isText)
            {
                writer.WriteAttributeString(StringDecoder2.DecodeString(1580437470), StringDecoder2.DecodeString(1581204578));
                writer.WriteAttributeString(StringDecoder2.DecodeString(1580697098), StringDecoder2.DecodeString(1580719329));
            }
            else
            {
                writer.WriteAttributeString(StringDecoder2.DecodeString(1580437470), StringDecoder2.DecodeString(1581204595));
                writer.WriteAttributeString(StringDecoder2.DecodeString(1580697098), StringDecoder2.DecodeString(1580296945));
            }
            // Any exception while walking from the specification to the embedded stream is
            // replaced by a PdfException, so callers see a single error type.
            try
            {
                dataObject = this.File.GetSpecDictionary()
                    .GetChild(StringDecoder2.DecodeString(1581204485))
                    .ToDictionary()
                    .GetChild(StringDecoder2.DecodeString(1580565794))
                    .GetAbma();
            }
            catch (Exception)
            {
                throw new PdfException(StringDecoder2.DecodeString(1581216684));
            }
            // The length entry is mandatory: a stream without it aborts with the same PdfException
            // after the data element has already been opened.
            if (((INamedValueMap)dataObject).ContainsKey(StringDecoder2.DecodeString(1580350018)))
            {
                writer.WriteAttributeString(StringDecoder2.DecodeString(1580726757), ((INamedValueMap)dataObject).GetChild(StringDecoder2.DecodeString(1580350018)).ToString());
            }
            else
            {
                throw new PdfException(StringDecoder2.DecodeString(1581216684));
            }
            // A missing filter entry still produces a filter attribute, filled with a fixed
            // default value.
            if (((INamedValueMap)dataObject).ContainsKey(StringDecoder2.DecodeString(1580232699)))
            {
                writer.WriteAttributeString(StringDecoder2.DecodeString(1580726249), ((INamedValueMap)dataObject).GetChild(StringDecoder2.DecodeString(1580232699)).ToString());
            }
            else
            {
                writer.WriteAttributeString(StringDecoder2.DecodeString(1580726249), StringDecoder2.DecodeString(1580223922));
            }
            // Text payloads are read from File.Contents rather than from the stream found above,
            // and the reader is disposed right after reading.
            if (isText)
            {
                if (this.File.Contents == null)
                {
                    throw new PdfException(StringDecoder2.DecodeString(1581216684));
                }
                StreamReader reader = new StreamReader(this.File.Contents);
                writer.WriteString(reader.ReadToEnd());
                reader.Dispose();
            }
            else
            {
                // Binary payloads are read from the stream's source buffer in 40-byte chunks. Each
                // chunk becomes 80 hex characters and is followed by the same fixed string that is
                // written before the first chunk.
                writer.WriteString(StringDecoder2.DecodeString(1580706464));
                byte[] buffer = new byte[40];
                Stream stream = dataObject.Source().GetBuffer();
                // The do-while runs at least once, so an empty stream still writes one zero-length
                // chunk and one trailing string. The loop stops when Position reaches Length; for
                // example, 100 bytes give chunks of 40, 40 and 20.
                do
                {
                    int count = stream.Read(buffer, 0, 40);
                    writer.WriteBinHex(buffer, 0, count);
                    writer.WriteString(StringDecoder2.DecodeString(1580706464));
                }
                while (stream.Position < stream.Length);
            }
            // Closes the data element, so the shared elements written next become its siblings
            // inside the annotation element.
            writer.WriteEndElement();
            this.WriteXfdfElements(writer);
            writer.WriteEndElement();
        }
        /// <summary>
        /// Rebuilds the attachment from the current element. Attributes restore the icon and
        /// parameters; then the data element is parsed on its own and turned into a new stream
        /// object, an embedded-files dictionary and a file specification object, two of them
        /// registered under freshly allocated object numbers. A missing data element throws a
        /// PdfException.
        /// </summary>
        internal override void ReadXfdf(XmlReader reader)
        {
            XmlTextReader dataReader;
            this.ReadXfdfAttributes(reader);
            
            if (reader.MoveToAttribute(StringDecoder2.DecodeString(1580411997)))
            {
                this.Icon = FileIconMapper.NameToFileIcon(reader.GetAttribute(StringDecoder2.DecodeString(1580411997)));
            }
            // Collects the parameter entries. It is attached to the new stream's dictionary later
            // and stays empty when none of the four attributes is present.
            INamedValueMap paramsDictionary = new DictionaryNode((DocumentContext)this.GetContext());
            if (reader.MoveToAttribute(StringDecoder2.DecodeString(1580717151)))
            {
                // The size attribute must parse as an int; for example, "2048" is stored as
                // 2048.0, and a non-numeric value makes int.Parse throw a FormatException.
                paramsDictionary.SetChild(StringDecoder2.DecodeString(1580722842), new NumericValue4((double) int.Parse(reader.GetAttribute(StringDecoder2.DecodeString(1580717151)))));
            }
            if (reader.MoveToAttribute(StringDecoder2.DecodeString(1581204898)))
            {
                paramsDictionary.SetChild(StringDecoder2.DecodeString(1580230351), new EncodedText2((DocumentContext)this.GetContext(), reader.GetAttribute(StringDecoder2.DecodeString(1581204898))));
            }
            if (reader.MoveToAttribute(StringDecoder2.DecodeString(1581204559)))
            {
                paramsDictionary.SetChild(StringDecoder2.DecodeString(1580230178), new EncodedText2((DocumentContext)this.GetContext(), reader.GetAttribute(StringDecoder2.DecodeString(1581204559))));
            }
            if (reader.MoveToAttribute(StringDecoder2.DecodeString(1581204589)))
            {
                // Unlike the other two text parameters, the checksum attribute is passed through
                // CommonHelpers.HexToString before it is stored.
                paramsDictionary.SetChild(StringDecoder2.DecodeString(1581204572), new EncodedText2((DocumentContext)this.GetContext(), CommonHelpers.HexToString(reader.GetAttribute(StringDecoder2.DecodeString(1581204589)))));
            }
            // Name and MIME type are optional; GetAttribute returns null when they are absent, and
            // both nulls are handled further down.
            string fileName = reader.GetAttribute(StringDecoder2.DecodeString(1580696739));
            string mimeType = reader.GetAttribute(StringDecoder2.DecodeString(1580670401));
            Dictionary<string, string> elements = XfdfReader.GetElements(reader);
            if (elements.ContainsKey(StringDecoder2.DecodeString(1580704294)))
            {
                string dataElement = elements[StringDecoder2.DecodeString(1580704294)];
                // The data element's markup is reparsed by its own reader with DTD processing
                // prohibited. The first Read positions that reader on the element so its
                // attributes can be read.
                dataReader = new XmlTextReader(new System.IO.StringReader(dataElement))
                {
                    DtdProcessing = DtdProcessing.Prohibit
                };
                dataReader.Read();
                string encoding = dataReader.GetAttribute(StringDecoder2.DecodeString(1580437470));
                string mode = dataReader.GetAttribute(StringDecoder2.DecodeString(1580697098));
                // The length attribute is required: if it is missing, int.Parse throws an
                // ArgumentNullException. It is also bounded by the markup's character count, so a
                // length of 500 in a 300-character element throws a FormatException before any
                // buffer is allocated.
                int length = int.Parse(dataReader.GetAttribute(StringDecoder2.DecodeString(1580726757)));
                if (length < 0 || length > dataElement.Length)
                {
                    dataReader.Close();
                    throw new FormatException();
                }
                string filterName = dataReader.GetAttribute(StringDecoder2.DecodeString(1580726249));
                ObjectKind3 filterKind = ObjectKind3.None;
                byte[] buffer = new byte[length];
                // In the binary form, ReadBinHex decodes into the buffer of the declared length,
                // and the filter attribute is mapped to a filter kind.
                if ((encoding == StringDecoder2.DecodeString(1581204595)) && (mode == StringDecoder2.DecodeString(1580296945)))
                {
                    dataReader.ReadBinHex(buffer, 0, length);
                    filterKind = FilterKindNames.FromName(filterName);
                }
                else
                {
                    // Any encoding and mode pair other than the two known combinations is rejected
                    // with a NotImplementedException.
                    if ((encoding != StringDecoder2.DecodeString(1581204578)) || (mode != StringDecoder2.DecodeString(1580719329)))
                    {
                        throw new NotImplementedException();
                    }
                    // The text form replaces the buffer with UTF-8 bytes, matching how export reads
                    // the contents, and no filter applies.
                    buffer = new System.Text.UTF8Encoding().GetBytes(dataReader.ReadString());
                    filterKind = ObjectKind3.None;
                    length = buffer.Length;
                    filterName = null;
                }
                dataReader.Close();
                // The filter kind chosen above drives the forwarding stream; the text form uses
                // None.
                ForwardingStream filterStream = new ForwardingStream(filterKind);
                DictionaryNode streamDictionary = new DictionaryNode((DocumentContext)this.GetContext());
                if (mimeType != null)
                {
                    streamDictionary.SetChild(StringDecoder2.DecodeString(1580230355), new PathReference(mimeType));
                }
                // The length entry records the buffer's byte count, so for text it is the UTF-8
                // length rather than the attribute value.
                streamDictionary.SetChild(StringDecoder2.DecodeString(1580350018), new NumericValue4((double) length));
                if (filterName != null)
                {
                    streamDictionary.SetChild(StringDecoder2.DecodeString(1580232699), new PathReference(filterName));
                }
                // The parameters dictionary is attached even when it is empty.
                streamDictionary.SetChild(StringDecoder2.DecodeString(1581204508), (IStreamObject)paramsDictionary);
                PdfStream dataObject = new LayeredContent((DocumentContext)this.GetContext(), new CachedResourceStream(filterStream, streamDictionary, new MemoryStream(buffer)));
                // The stream gets a newly allocated object number with generation 0, and the
                // embedded-files dictionary refers to it through this reference.
                IChannelState streamReference = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)this.GetContext(), this.GetContext().GetObjectTable().AllocateObjectNumber(), 0, (IStreamObject)dataObject);
                INamedValueMap embeddedFiles = new DictionaryNode((DocumentContext)this.GetContext());
                embeddedFiles.SetChild(StringDecoder2.DecodeString(1580565794), (IStreamObject)streamReference);
                INamedValueMap fileSpecDictionary = new DictionaryNode((DocumentContext)this.GetContext());
                fileSpecDictionary.SetChild(StringDecoder2.DecodeString(1580725613), new PathReference(StringDecoder2.DecodeString(1581204499)));
                if (fileName != null)
                {
                    fileSpecDictionary.SetChild(StringDecoder2.DecodeString(1580565794), new EncodedText2((DocumentContext)this.GetContext(), fileName));
                }
                fileSpecDictionary.SetChild(StringDecoder2.DecodeString(1581204485), (IStreamObject)embeddedFiles);
                // The file specification dictionary also gets its own object number, so the
                // annotation refers to it indirectly.
                IChannelState fileSpecReference = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)this.GetContext(), this.GetContext().GetObjectTable().AllocateObjectNumber(), 0, (IStreamObject)fileSpecDictionary);
                // Replaces the file entry that was set when the annotation was constructed. The
                // cached specification is cleared so that File re-reads this entry.
                this.GetDictionaryObject().AddChild(StringDecoder2.DecodeString(1581204892), (IStreamObject)fileSpecReference);
                this.fileSpecification = null;
            }
            else
            {
                // Without a data element nothing is replaced, and the annotation keeps its
                // existing file entry.
                throw new PdfException(StringDecoder2.DecodeString(1581204512));
            }
            // Shared child elements are applied last, after the file entry has been rebuilt.
            this.ReadXfdfElements(elements);
        }

        public override AnnotationType AnnotationType => AnnotationType.FileAttachment;

        /// <summary>
        /// On first read, wraps the dictionary entry in a FileSpecification and caches it; returns
        /// null when the entry is absent. The setter updates both the cache and the dictionary, and
        /// needs a non-null value.
        /// </summary>
        public FileSpecification File
        {
            get
            {
                if (this.fileSpecification == null && this.GetDictionaryObject() != null && this.GetDictionaryObject().ContainsKey(StringDecoder2.DecodeString(1581204892)))
                {
                    this.fileSpecification = new FileSpecification(this.GetDictionaryObject().GetChild(StringDecoder2.DecodeString(1581204892)));
                }
                return this.fileSpecification;
            }
            set
            {
                this.fileSpecification = value;
                this.GetDictionaryObject().AddChild(StringDecoder2.DecodeString(1581204892), this.fileSpecification.ToPdfObject(this.GetContext()));
            }
        }

        /// <summary>
        /// Falls back to PushPin when there is no icon entry. The setter always writes an explicit
        /// entry, which WriteXfdf will then export.
        /// </summary>
        public FileIcon Icon
        {
            get
            {
                IStreamObject entry = this.GetDictionaryObject().GetChild(StringDecoder2.DecodeString(1580722739));
                if (entry == null)
                {
                    return FileIcon.PushPin;
                }
                return FileIconMapper.NameToFileIcon(entry.ToString());
            }
            set
            {
                this.GetDictionaryObject().AddChild(StringDecoder2.DecodeString(1580722739), new PathReference(FileIconMapper.FileIconToName(value)));
            }
        }

        /// <summary>
        /// Defaults to 1.0 when the entry is absent; the setter stores the value as given.
        /// </summary>
        public double Opacity
        {
            get
            {
                IStreamObject entry = this.GetDictionaryObject().GetChild(StringDecoder2.DecodeString(1580205998));
                if (entry == null)
                {
                    return 1.0;
                }
                return entry.GetSm().DoubleValue();
            }
            set
            {
                this.GetDictionaryObject().AddChild(StringDecoder2.DecodeString(1580205998), new NumericValue4(value));
            }
        }
        /// <summary>
        /// Passes this instance to the visitor's Visit overload for this type.
        /// </summary>
        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }
    }
}
