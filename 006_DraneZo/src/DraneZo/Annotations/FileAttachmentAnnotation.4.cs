/*
 * An annotation that carries an embedded file and converts it to and from an XML form. The
 * constructor and the File setter store the file specification twice: in a cached field and as an
 * entry in the annotation's engine dictionary. The File getter rebuilds the cache from that entry
 * whenever the field is null. WriteXml writes attributes taken from the specification's
 * parameters, then an inner element whose body is either the raw text (for one MIME type) or the
 * decoded stream as BinHex in 40-byte chunks. ReadXml reverses this by building new stream,
 * embedded-files and file-specification dictionaries as indirect objects, replacing the entry and
 * clearing the cached field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Specifies an annotation that embeds a file in a PDF document. Represents the [/FileAttachment](#bkmk-subtypes) annotation.
    /// </summary>
    public sealed class FileAttachmentAnnotation : MarkupAnnotation
    {
        /// <summary>
        /// Cached wrapper over the dictionary entry; null means the File getter rebuilds it on next
        /// access, which ReadXml relies on after it replaces the entry.
        /// </summary>
        private FileSpecification fileSpecification;
        /// <summary>
        /// Initializes a new instance of the <see cref="FileAttachmentAnnotation"/> class.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="rect">The rectangle.</param>
        /// <param name="fileSpec">The file specification.</param>
        public FileAttachmentAnnotation(Page page, Rectangle rect, FileSpecification fileSpec)
            : base(page, rect)
        {
            // A fixed name value is stored under a fixed key before the file specification is
            // attached.
            EngineDict().Put(StringTable.Get(516305811), new PdfName(StringTable.Get(516504915)));
            fileSpecification = fileSpec;
            // fileSpec must not be null, since ToEngineObject is called on it; it is converted
            // against the page's engine object and stored under the same key that File reads and
            // writes.
            EngineDict().Put(StringTable.Get(516502861), fileSpecification.ToEngineObject(page.EngineObject));
        }
        internal override void WriteXml(XmlWriter writer)
        {
            // This outer element is closed at the end of the method, after the base class's
            // elements; the inner element opened below is closed before them.
            writer.WriteStartElement(StringTable.Get(516502868));
            WriteXfdfAttributes(writer);
            // The icon attribute is written only when the entry exists; when it is absent, the
            // Icon getter reports PushPin.
            if (EngineDict().Contains(StringTable.Get(516014179)))
                writer.WriteAttributeString(StringTable.Get(516230270), EngineDict().Get(StringTable.Get(516014179)).ToString());
            // File may be created lazily here; when Params is null, all four parameter attributes
            // are skipped.
            if (File.Params != null)
            {
                INamedNodeCollection paramsDict = File.Params.EngineDict;
                // Each parameter attribute is written only if its key is present. Size and
                // checksum come through typed properties of Params; the other two come from the
                // raw entry's ToString.
                if (paramsDict.Contains(StringTable.Get(516014266)))
                    writer.WriteAttributeString(StringTable.Get(516030463), File.Params.Size.ToString());
                if (paramsDict.Contains(StringTable.Get(516305855)))
                    writer.WriteAttributeString(StringTable.Get(516502959), paramsDict.Get(StringTable.Get(516305855)).ToString());
                if (paramsDict.Contains(StringTable.Get(516305826)))
                    writer.WriteAttributeString(StringTable.Get(516502972), paramsDict.Get(StringTable.Get(516305826)).ToString());
                if (paramsDict.Contains(StringTable.Get(516502925)))
                    writer.WriteAttributeString(StringTable.Get(516502942), File.Params.CheckSum);
            }
            if (File.Name != null)
                writer.WriteAttributeString(StringTable.Get(516009670), File.Name);
            if (File.MIMEType != null)
                writer.WriteAttributeString(StringTable.Get(515979024), File.MIMEType);
            // The inner element's subtype and encoding attributes are checked as a pair by
            // ReadXml, which accepts only the two combinations written here.
            writer.WriteStartElement(StringTable.Get(516001650));
            bool isText = false;
            // Text mode is chosen only when the MIME type equals one table value exactly (ordinal,
            // case-sensitive); a null MIME type takes the binary path.
            if (File.MIMEType == StringTable.Get(516209998))
                isText = true;
            if (isText)
            {
                writer.WriteAttributeString(StringTable.Get(516271058), StringTable.Get(516503023));
                writer.WriteAttributeString(StringTable.Get(516009002), StringTable.Get(516027989));
            }
            else
            {
                writer.WriteAttributeString(StringTable.Get(516271058), StringTable.Get(516503024));
                writer.WriteAttributeString(StringTable.Get(516009002), StringTable.Get(516376278));
            }
            IAttributeCollection streamDict;
            // Walks from the file-spec dictionary through an entry, its owner and a sub-entry to
            // the stream's state; any exception along this chain is rethrown as a PdfException
            // with the same message used for the other failures.
            try
            {
                streamDict = File.GetEngineDict().Get(StringTable.Get(516502982)).GetOwner2().Get(StringTable.Get(516134064)).GetState();
            }
            catch (Exception)
            {
                throw new PdfException(StringTable.Get(516505188));
            }
            // The length attribute is mandatory: without it the method throws, and ReadXml parses
            // it as the buffer size.
            if (streamDict.Contains(StringTable.Get(516167191)))
                writer.WriteAttributeString(StringTable.Get(516019017), streamDict.Get(StringTable.Get(516167191)).ToString());
            else
                throw new PdfException(StringTable.Get(516505188));
            // When the stream has no filter entry, a fixed default value is written instead;
            // ReadXml passes this attribute to BinaryCodec.ParseFilter.
            if (streamDict.Contains(StringTable.Get(516312299)))
                writer.WriteAttributeString(StringTable.Get(516021581), streamDict.Get(StringTable.Get(516312299)).ToString());
            else
                writer.WriteAttributeString(StringTable.Get(516021581), StringTable.Get(516320966));
            if (isText)
            {
                System.IO.StreamReader reader;
                // The text body is read from File.Contents rather than from the stream dictionary;
                // ReadXml turns it back into UTF-8 bytes.
                if (File.Contents != null)
                    reader = new System.IO.StreamReader(File.Contents);
                else
                    throw new PdfException(StringTable.Get(516505188));
                writer.WriteString(reader.ReadToEnd());
                reader.Dispose();
            }
            else
            {
                writer.WriteString(StringTable.Get(515997898));
                // Each chunk is at most 40 bytes, and BinHex writes two hex digits per byte. For
                // example, a 100-byte stream is read as 40, 40 and 20 bytes, giving lines of 80,
                // 80 and 40 characters, each followed by the separator. An empty stream still runs
                // the loop once and writes only a separator.
                byte[] buffer = new byte[40];
                System.IO.Stream stream;
                stream = streamDict.GetAttribute().GetDecodedStream();
                int len;
                do
                {
                    len = stream.Read(buffer, 0, 40);
                    if (len == 40)
                    {
                        writer.WriteBinHex(buffer, 0, 40);
                        writer.WriteString(StringTable.Get(515997898));
                    }
                    else
                    {
                        writer.WriteBinHex(buffer, 0, len);
                        writer.WriteString(StringTable.Get(515997898));
                    }
                }
                while (stream.Position < stream.Length);
            }
            writer.WriteEndElement();
            // The base class's elements go inside the outer element, after the contents element.
            WriteXfdfElements(writer);
            writer.WriteEndElement();
        }
        internal override void ReadXml(XmlReader xmlReader)
        {
            // Base attributes are read first, then the icon, then the file parameters.
            ReadXfdfAttributes(xmlReader);
            if (xmlReader.MoveToAttribute(StringTable.Get(516230270)))
                Icon = FileIconConverter.Parse(xmlReader.GetAttribute(StringTable.Get(516230270)));
            // The parameters dictionary is created even when none of the attributes is present,
            // and it is always attached to the new stream dictionary.
            ExtGStateDictionary fileParams = new ExtGStateDictionary(EngineObject());
            if (xmlReader.MoveToAttribute(StringTable.Get(516030463)))
                fileParams.Put(StringTable.Get(516014266), new PdfNumber(int.Parse(xmlReader.GetAttribute(StringTable.Get(516030463)))));
            if (xmlReader.MoveToAttribute(StringTable.Get(516502959)))
                fileParams.Put(StringTable.Get(516305855), new ContentStream2(EngineObject(), xmlReader.GetAttribute(StringTable.Get(516502959))));
            if (xmlReader.MoveToAttribute(StringTable.Get(516502972)))
                fileParams.Put(StringTable.Get(516305826), new ContentStream2(EngineObject(), xmlReader.GetAttribute(StringTable.Get(516502972))));
            if (xmlReader.MoveToAttribute(StringTable.Get(516502942)))
                fileParams.Put(StringTable.Get(516502925), new ContentStream2(EngineObject(), StreamCopier.FromHexString(xmlReader.GetAttribute(StringTable.Get(516502942)))));
            // GetAttribute returns null for a missing attribute; a null name or MIME type causes
            // the matching dictionary entry to be left out below.
            string name = xmlReader.GetAttribute(StringTable.Get(516009670));
            string mimeType = xmlReader.GetAttribute(StringTable.Get(515979024));
            // Child elements are gathered as name-to-text pairs. The contents element is required;
            // without it a PdfException is thrown.
            Dictionary<string, string> elements = XfdfReader.GetElements(xmlReader);
            if (elements.ContainsKey(StringTable.Get(516001650)))
            {
                string content = elements[StringTable.Get(516001650)];
                // DTD processing is prohibited, so a DTD in the content makes the reader throw.
                // The first Read positions the reader on the contents element, whose attributes
                // follow.
                System.Xml.XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(content))
                {
                    DtdProcessing = DtdProcessing.Prohibit
                };
                reader.Read();
                string subtype = reader.GetAttribute(StringTable.Get(516271058));
                string encoding = reader.GetAttribute(StringTable.Get(516009002));
                // A missing length attribute makes int.Parse throw.
                int size = int.Parse(reader.GetAttribute(StringTable.Get(516019017)));
                // The size is bounded by the content's character count. For example, 500
                // characters with a size of 600 throws. This keeps the buffer allocated next no
                // larger than the XML text.
                if (size < 0 || size > content.Length)
                    throw new PdfException(StringTable.Get(516505188));
                string sub = reader.GetAttribute(StringTable.Get(516021581));
                StreamFilter2 decoding = StreamFilter2.None;
                byte[] value = new byte[size];
                // Binary path: the BinHex body fills the buffer, and the parsed filter later
                // configures the StreamEncoder.
                if (subtype == StringTable.Get(516503024) && encoding == StringTable.Get(516376278))
                {
                    reader.ReadBinHex(value, 0, size);
                    decoding = BinaryCodec.ParseFilter(sub);
                }
                else if (subtype == StringTable.Get(516503023) && encoding == StringTable.Get(516027989))
                {
                    // The text path replaces the buffer with UTF-8 bytes, matching how WriteXfdf
                    // reads the contents.
                    value = new System.Text.UTF8Encoding().GetBytes(reader.ReadString());
                    decoding = StreamFilter2.None;
                    // The size is recomputed from the UTF-8 byte count so that the length entry
                    // matches the stored bytes; for example, "é" is one character but two bytes.
                    size = value.Length;
                    // Clearing the filter name means no filter entry is written below.
                    sub = null;
                }
                else
                    throw new NotSupportedException();
                reader.Close();
                StreamEncoder par = new StreamEncoder(decoding);
                // The stream dictionary receives the MIME type, the length, the filter if any, and
                // the parameters dictionary.
                ExtGStateDictionary dict = new ExtGStateDictionary(EngineObject());
                if (mimeType != null)
                    dict.Put(StringTable.Get(516305811), new PdfName(mimeType));
                dict.Put(StringTable.Get(516167191), new PdfNumber(size));
                if (sub != null)
                    dict.Put(StringTable.Get(516312299), new PdfName(sub));
                dict.Put(StringTable.Get(516502989), fileParams);
                IAttributeCollection strmDict = new PdfStream(EngineObject(), new StreamContent(par, dict, new System.IO.MemoryStream(value)));
                // The stream is registered as an indirect object with the next object number and
                // generation 0.
                IGraphicsNode strm = FontLoader.CreateIndirect(EngineObject(), EngineObject().GetStyle().NextObjectNumber(), 0, strmDict);
                // This nesting (spec dictionary, embedded-files dictionary, stream) is the same
                // chain that WriteXml walks to find the stream.
                ExtGStateDictionary embeddedFiles = new ExtGStateDictionary(EngineObject());
                embeddedFiles.Put(StringTable.Get(516134064), strm);
                ExtGStateDictionary fileSpecDict = new ExtGStateDictionary(EngineObject());
                fileSpecDict.Put(StringTable.Get(516014273), new PdfName(StringTable.Get(516502992)));
                if (name != null)
                    fileSpecDict.Put(StringTable.Get(516134064), new ContentStream2(EngineObject(), name));
                fileSpecDict.Put(StringTable.Get(516502982), embeddedFiles);
                IGraphicsNode fsDictBase = FontLoader.CreateIndirect(EngineObject(), EngineObject().GetStyle().NextObjectNumber(), 0, fileSpecDict);
                // Set replaces the existing entry; the cache is cleared next so that File is
                // rebuilt from the new dictionary.
                EngineDict().Set(StringTable.Get(516502861), fsDictBase);
                fileSpecification = null;
            }
            else
                throw new PdfException(StringTable.Get(516502561));
            // Base elements are applied from the same collected dictionary, after the file data.
            ReadXfdfElements(elements);
        }
        /// <summary>
        /// Gets the type of the annotation.
        /// </summary>
        /// <value>The type of the annotation.</value>
        public override AnnotationType AnnotationType
        {
            get
            {
                return AnnotationType.FileAttachment;
            }
        }
        /// <summary>
        /// Gets or sets the file specification of the attached file.
        /// </summary>
        /// <value>The file specification.</value>
        public FileSpecification File
        {
            get
            {
                // Lazy rebuild; the getter returns null when the dictionary has no such entry.
                if (fileSpecification == null && EngineDict() != null && EngineDict().Contains(StringTable.Get(516502861)))
                    fileSpecification = new FileSpecification(EngineDict().Get(StringTable.Get(516502861)));
                return fileSpecification;
            }
            set
            {
                fileSpecification = value;
                // The new value must not be null, since ToEngineObject is called on it; it
                // replaces the dictionary entry.
                EngineDict().Set(StringTable.Get(516502861), fileSpecification.ToEngineObject(EngineObject()));
            }
        }
        /// <summary>
        /// Gets or sets the icon.
        /// </summary>
        /// <value>The icon.</value>
        public FileIcon Icon
        {
            get
            {
                IDocumentNode item = EngineDict().Get(StringTable.Get(516014179));
                // A missing icon entry reads as PushPin.
                if (item == null)
                    return FileIcon.PushPin;
                return FileIconConverter.Parse(item.ToString());
            }
            set
            {
                EngineDict().Set(StringTable.Get(516014179), new PdfName(FileIconConverter.ToName(value)));
            }
        }
        /// <summary>
        /// Gets or sets the opacity.
        /// </summary>
        /// <value>The opacity.</value>
        public double Opacity
        {
            get
            {
                IDocumentNode item = EngineDict().Get(StringTable.Get(516297950));
                // A missing opacity entry reads as 1, fully opaque.
                if (item == null)
                    return 1;
                return item.ToPdfNumber().ToDouble();
            }
            set
            {
                EngineDict().Set(StringTable.Get(516297950), new PdfNumber(value));
            }
        }
        /// <summary>
        /// Allow to accept an instance of the <see cref="AnnotationSelector"/> and visits current object
        /// </summary>
        /// <param name="visitor">visitor to accept</param>
        public override void Accept(AnnotationSelector visitor)
        {
            // Double dispatch: the visitor's overload for this type is selected.
            visitor.Visit(this);
        }
    }
}
