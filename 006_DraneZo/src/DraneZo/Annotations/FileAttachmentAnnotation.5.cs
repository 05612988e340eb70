/*
 * Represents a markup annotation that carries an embedded file, stored under the annotation's FS
 * key. WriteXfdf exports it as an XFDF fileattachment element: file metadata goes into attributes,
 * and a data child holds the file either as plain text (for text/plain) or as hex lines. ReadXfdf
 * does the reverse. It rebuilds a Params dictionary, an embedded-file stream, an EF dictionary and
 * a Filespec dictionary, then points FS at the new Filespec. The File property lazily wraps FS in
 * a FileSpecification and caches it in _fileSpec, which ReadXfdf clears so the next get re-wraps
 * the new entry.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;


namespace DraneZo.Annotations;

/// <summary>
/// Represents a file attachment annotation.
/// </summary>
public sealed class FileAttachmentAnnotation : MarkupAnnotation
{
    /// <summary>
    /// Cached wrapper of the FS entry. Null means the File getter rebuilds it from FS on its next
    /// call.
    /// </summary>
    private FileSpecification _fileSpec;

    /// <summary>
    /// Creates a file attachment annotation.
    /// </summary>
    /// <param name="page">A page, to which the annotation should be added.</param>
    /// <param name="rect">Annotation rectangle.</param>
    /// <param name="fileSpec">Embedded file specification.</param>
    public FileAttachmentAnnotation(Page page, Rectangle rect, FileSpecification fileSpec)
        : base(page, rect)
    {
        // FS is written from the given specification converted against the page's engine object,
        // so fileSpec must be non-null.
        GetEngineDict().AddItem("Subtype", new PdfName("FileAttachment"));
        _fileSpec = fileSpec;
        GetEngineDict().AddItem("FS", _fileSpec.ToPdfObject(page.EngineObject));
    }


    internal override void WriteXfdf(XmlWriter writer)
    {
        // Holds the EF/F embedded-file stream object, whose dictionary supplies the Length and
        // Filter attributes.
        IKeyedCollection embeddedFile;
        writer.WriteStartElement("fileattachment");
        WriteXfdfAttributes(writer);
        if (GetEngineDict().ContainsKey("Name"))
        {
            writer.WriteAttributeString("icon", GetEngineDict().GetItem("Name").ToString());
        }

        // Params is optional, and each attribute is written only when its key is present in the
        // Params dictionary.
        if (File.Params != null)
        {
            INodeCollection fileParams = File.Params.EngineDict;
            if (fileParams.ContainsKey("Size"))
            {
                int size = File.Params.Size;
                writer.WriteAttributeString("size", size.ToString());
            }

            if (fileParams.ContainsKey("CreationDate"))
            {
                writer.WriteAttributeString("creation", fileParams.GetItem("CreationDate").ToString());
            }

            if (fileParams.ContainsKey("ModDate"))
            {
                writer.WriteAttributeString("moddate", fileParams.GetItem("ModDate").ToString());
            }

            if (fileParams.ContainsKey("CheckSum"))
            {
                writer.WriteAttributeString("checksum", File.Params.CheckSum);
            }
        }

        if (File.Name != null)
        {
            writer.WriteAttributeString("name", File.Name);
        }

        if (File.MIMEType != null)
        {
            writer.WriteAttributeString("mimetype", File.MIMEType);
        }

        // The data element is nested inside fileattachment. Its encoding is "text" only when the
        // MIME type is exactly text/plain; every other type, including null, gets "hex".
        writer.WriteStartElement("data");
        bool isTextType = false;
        if (File.MIMEType == "text/plain")
        {
            isTextType = true;
        }
        if (isTextType)
        {
            writer.WriteAttributeString("raw", "no");
            writer.WriteAttributeString("encoding", "text");
        }
        else
        {
            writer.WriteAttributeString("raw", "no");
            writer.WriteAttributeString("encoding", "hex");
        }
        
        // Any failure while resolving EF and then F, such as a missing key, is turned into the
        // same PdfException.
        try
        {
            embeddedFile = File.GetEngineDict().GetItem("EF").ToCollection().GetItem("F").Reset();
        }
        catch (Exception)
        {
            throw new PdfException(EXCEPTION_STREAM_CONTENTS_CAN_T_BE_NULL);
        }

        // Length is required. Without it an exception is thrown, and the XML already written stays
        // incomplete.
        if (((INodeCollection)embeddedFile).ContainsKey("Length"))
        {
            writer.WriteAttributeString("length", ((INodeCollection)embeddedFile).GetItem("Length").ToString());
        }
        else
        {
            throw new PdfException(EXCEPTION_STREAM_CONTENTS_CAN_T_BE_NULL);
        }

        if (((INodeCollection)embeddedFile).ContainsKey("Filter"))
        {
            writer.WriteAttributeString("filter", ((INodeCollection)embeddedFile).GetItem("Filter").ToString());
        }
        else
        {
            // FlateDecode is written as the default when the stream dictionary has no Filter.
            writer.WriteAttributeString("filter", "FlateDecode");
        }

        // The text branch writes File.Contents rather than the decoded EF stream. It fails when
        // Contents is null.
        if (isTextType)
        {
            if (File.Contents == null)
            {
                throw new PdfException(EXCEPTION_STREAM_CONTENTS_CAN_T_BE_NULL);
            }

            StreamReader contentsReader = new StreamReader(File.Contents);
            writer.WriteString(contentsReader.ReadToEnd());
            contentsReader.Dispose();
        }
        else
        {
            // The hex body starts on a new line and has one line per read of up to 40 bytes. For
            // example, a 100-byte stream gives lines of 80, 80 and 40 hex characters. The do-while
            // always performs at least one read.
            writer.WriteString("\n");
            byte[] data = new byte[40];
            Stream embeddedFileStrem = embeddedFile.GetHead().GetDecodedStream();
            do
            {
                int n = embeddedFileStrem.Read(data, 0, 40);
                writer.WriteBinHex(data, 0, n);
                writer.WriteString("\n");
            } while (embeddedFileStrem.Position < embeddedFileStrem.Length);
        }

        // Closes data, lets the base class write its child elements, then closes fileattachment.
        writer.WriteEndElement();

        WriteXfdfElements(writer);
        writer.WriteEndElement();
    }

    internal override void ReadXfdf(XmlReader reader)
    {
        ReadXfdfAttributes(reader);
        // The icon attribute is applied through the Icon setter, which writes the Name entry.
        if (reader.MoveToAttribute("icon"))
        {
            Icon = FileIconMapper.Parse(reader.GetAttribute("icon"));
        }

        XmlTextReader fileReader;

        // Collects the Size, CreationDate, ModDate and CheckSum attributes. This dictionary
        // becomes the Params entry of the new stream dictionary.
        INodeCollection fileParams = new PdfDictionary2((IElementContext)GetEngineObject());

        if (reader.MoveToAttribute("size"))
        {
            // int.Parse throws when size is not an integer.
            fileParams.AddItem("Size", new PdfNumber(int.Parse(reader.GetAttribute("size"))));
        }

        if (reader.MoveToAttribute("creation"))
        {
            fileParams.AddItem("CreationDate", new DateValue((IElementContext)GetEngineObject(), reader.GetAttribute("creation")));
        }

        if (reader.MoveToAttribute("moddate"))
        {
            fileParams.AddItem("ModDate", new DateValue((IElementContext)GetEngineObject(), reader.GetAttribute("moddate")));
        }

        if (reader.MoveToAttribute("checksum"))
        {
            fileParams.AddItem("CheckSum",
                new DateValue((IElementContext)GetEngineObject(), DoubleComparer.ConvertToBuffer(reader.GetAttribute("checksum"))));
        }

        // Both attributes are read before XfdfReader.GetElements is called on the same reader.
        // Either may be null.
        string name = reader.GetAttribute("name");
        string mimeType = reader.GetAttribute("mimetype");

        // The child elements are looked up by name. A missing data element ends in the
        // PdfException at the bottom.
        var nameElement = XfdfReader.GetElements(reader);
        if (nameElement.ContainsKey("data"))
        {
            string dataXml = nameElement["data"];
            fileReader = new XmlTextReader(new StringReader(dataXml));
            fileReader.DtdProcessing = DtdProcessing.Prohibit;
            // Moves onto the data element so that its attributes can be read.
            fileReader.Read();

            string raw = fileReader.GetAttribute("raw");
            string encoding = fileReader.GetAttribute("encoding");
            // length is required and must not be negative. A missing attribute makes int.Parse
            // throw.
            int length = int.Parse(fileReader.GetAttribute("length"));
            if (length < 0)
            {
                throw new PdfException(EXCEPTION_IS_NOT_PDF_XFDF_FILE);
            }

            string filter = fileReader.GetAttribute("filter");
            EncodingFilter e = EncodingFilter.None;
            byte[] data;

            // Only raw="no" combined with hex or text encoding is handled; anything else throws
            // NotImplementedException.
            if (raw == "no" && encoding == "hex")
            {
                // hex content holds at most one byte per character of the element
                if (length > dataXml.Length)
                {
                    throw new PdfException(EXCEPTION_IS_NOT_PDF_XFDF_FILE);
                }

                data = new byte[length];
                // Reads up to length bytes, two hex digits per byte; for example, "0A0B0C" with
                // length 3 gives 0x0A, 0x0B, 0x0C. The filter name is parsed into the decoding
                // spec and is also stored in the stream dictionary.
                fileReader.ReadBinHex(data, 0, length);
                e = FilterParser.Parse(filter);
            }
            else if (raw == "no" && encoding == "text")
            {
                // The text is taken as UTF-8 bytes, matching how WriteXfdf reads it.
                data = new UTF8Encoding().GetBytes(fileReader.ReadString());
                e = EncodingFilter.None;
                // For text, Length is recomputed from the UTF-8 byte count, and no Filter entry is
                // written.
                length = data.Length;
                filter = null;
            }
            else
            {
                throw new NotImplementedException();
            }

            fileReader.Close();

            FilterSpec filterSpec = new FilterSpec(e);

            // Builds the stream dictionary: Subtype from the MIME type, then Length, Filter and
            // Params.
            PdfDictionary2 embeddedFileDescription = new PdfDictionary2((IElementContext)GetEngineObject());

            if (mimeType != null)
                embeddedFileDescription.AddItem("Subtype", new PdfName(mimeType));
            embeddedFileDescription.AddItem("Length", new PdfNumber(length));
            if (filter != null)
                embeddedFileDescription.AddItem("Filter", new PdfName(filter));
            embeddedFileDescription.AddItem("Params", (INode3)fileParams);

            IKeyedCollection embeddedFileStream = new PdfStreamObject((IElementContext)GetEngineObject(),
                new DecodingStream(filterSpec, embeddedFileDescription, new MemoryStream(data)));
            // The stream becomes an indirect object with the next object number and generation 0.
            // The Filespec below takes another number, so each import uses two.
            IOutlineNode embeddedFileReference = FontFactory2.CreateIndirect((IElementContext)GetEngineObject(),
                GetEngineObject().GetRegistrar().NextObjectNumber(), 0, (INode3)embeddedFileStream);

            INodeCollection embeddedFilesCollection = new PdfDictionary2((IElementContext)GetEngineObject());
            embeddedFilesCollection.AddItem("F", (INode3)embeddedFileReference);

            INodeCollection fileSpecElement = new PdfDictionary2((IElementContext)GetEngineObject());
            fileSpecElement.AddItem("Type", new PdfName("Filespec"));
            if (name != null)
            {
                // The F entry holds the file name as a string object, created only when a name
                // attribute was present.
                fileSpecElement.AddItem("F", new DateValue((IElementContext)GetEngineObject(), name));
            }

            fileSpecElement.AddItem("EF", (INode3)embeddedFilesCollection);

            IOutlineNode fileSpecification = FontFactory2.CreateIndirect((IElementContext)GetEngineObject(),
                GetEngineObject().GetRegistrar().NextObjectNumber(), 0, (INode3)fileSpecElement);

            // Points FS at the new Filespec and clears the cache, so that File wraps this entry on
            // its next get.
            GetEngineDict().SetItem("FS", (INode3)fileSpecification);
            _fileSpec = null;
        }
        else
        {
            throw new PdfException(EXCEPTION_IS_NOT_PDF_XFDF_FILE);
        }

        // Hands the remaining child elements to the base class.
        ReadXfdfElements(nameElement);
    }
    
    /// <summary>
    /// Gets type of annotation.
    /// </summary>
    public override AnnotationType AnnotationType => AnnotationType.FileAttachment;

    /// <summary>
    /// Gets or sets embedded file specification.
    /// </summary>
    /// <value>Object, which contains file name.</value>
    public FileSpecification File
    {
        get
        {
            // Wraps FS only once; the getter returns null when FS is absent.
            if ((_fileSpec == null) && (GetEngineDict() != null) && GetEngineDict().ContainsKey("FS"))
            {
                _fileSpec = new FileSpecification(GetEngineDict().GetItem("FS"));
            }

            return _fileSpec;
        }

        set
        {
            _fileSpec = value;
            // The new specification is converted against this annotation's engine object and
            // replaces FS.
            GetEngineDict().SetItem("FS", _fileSpec.ToPdfObject(GetEngineObject()));
        }
    }

    /// <summary>
    /// Gets or sets style of icon to be used in displaying the annotation.
    /// </summary>
    /// <value>Style of icon.</value>
    public FileIcon Icon
    {
        get
        {
            INode3 icon = GetEngineDict().GetItem("Name");
            if (icon == null)
            {
                // PushPin is returned when no Name entry exists.
                return FileIcon.PushPin;
            }

            return FileIconMapper.Parse(icon.ToString());
        }

        set
        {
            GetEngineDict().SetItem("Name", new PdfName(FileIconMapper.GetValue(value)));
        }
    }

    /// <summary>
    /// Gets or sets the constant opacity value to be used in painting operations 
    /// on the annotation.
    /// </summary>
    public double Opacity
    {
        get
        {
            INode3 ca = GetEngineDict().GetItem("CA");
            if (ca == null)
            {
                // CA defaults to 1.0, fully opaque, when absent. The setter stores any value
                // unchanged.
                return 1.0;
            }

            return ca.GetBinding().ToDouble();
        }

        set
        {
            GetEngineDict().SetItem("CA", new PdfNumber(value));
        }
    }


    public override void Accept(AnnotationSelector visitor)
    {
        // Double dispatch: the visitor receives this instance as its concrete
        // FileAttachmentAnnotation type.
        visitor.Visit(this);
    }
}
