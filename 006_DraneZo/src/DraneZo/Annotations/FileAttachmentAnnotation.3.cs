/*
 * Wraps an annotation whose dictionary points to an embedded file, and converts it to and from
 * XML. __ncefea74a214127c3939efaf0 walks the file specification (File) and its embedded-file
 * stream to write attributes plus a content element holding either text or BinHex-encoded bytes.
 * ReadXfdf parses the same attributes and content back and builds a new file-specification
 * dictionary with an embedded-file stream, using the same keys the write side navigates. File
 * caches a FileSpecification in a field, filled lazily from the annotation's entry; ReadXfdf
 * clears that cache after replacing the entry so the next File access rereads it. Icon and Opacity
 * read and write the annotation's entries directly, with defaults when absent.
 */
using DraneZo;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System.IO;
using DraneZo.Annotations.XfdfCore;
using DraneZo.Xmp;
using DraneZo.Xmp.Schema.XmpRightsManagement;
using DraneZo.Xmp.Schema.XmpDublinCore;
using DraneZo.Xmp.Schema.XmpIdentificationManagement;
using DraneZo.Exceptions;
using DraneZo.Structure;
using DraneZo.Xmp.Schema.ResourceEvent;
using DraneZo.Exceptions.Security;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents a special file attachment annotation.
    /// </summary>
    /// <remarks>
    /// FileAttachment annotation could be preview as an icon at page of document and could have any data content 
    /// in attachment.
    /// </remarks>
    public sealed class FileAttachmentAnnotation : MarkupAnnotation
    {
        /// <summary>
        /// Cached specification; null means the File getter must rebuild it from the annotation's
        /// entry. The constructor and the File setter fill it, and ReadXfdf resets it to null.
        /// </summary>
        private FileSpecification fileSpecification;

        /// <summary>
        /// Initialize new instance of the file attachment annotation.
        /// </summary>
        /// <remarks>By default this annotation preview as PushPin icon in document.</remarks>
        /// <param name="page">Page where file attachment will located.</param>
        /// <param name="rect">Rectangle.</param>
        /// <param name="fileSpec">Attached file specification.</param>
        public FileAttachmentAnnotation(Page page, Rectangle rect, FileSpecification fileSpec) : base(page, rect)
        {
            // Written before the file specification, with a fixed name that does not depend on
            // fileSpec.
            this.hcko().__n015ae0946d4d309b01699e0f(ResourceStrings.ezih(936627509), new PdfName(ResourceStrings.ezih(937214943)));
            // Reference to the file is not copied, but shared (aliased) instead
            this.fileSpecification = fileSpec;
            // Add FileSpecification object
            this.hcko().__n015ae0946d4d309b01699e0f(ResourceStrings.ezih(937216961), this.fileSpecification.hfyw(page.hijt));
        }

        /// <summary>
        /// Writes one element: shared attributes from WriteXfdfAttributes, then icon, file
        /// parameters, name and MIME type, then a nested content element, then the shared child
        /// elements. All attributes must come before the nested WriteStartElement, because
        /// XmlWriter only accepts attributes on the start tag that is currently open.
        /// </summary>
        internal override void __ncefea74a214127c3939efaf0(XmlWriter writer)
        {
            IBranchNode embeddedFile;
            writer.WriteStartElement(ResourceStrings.ezih(937216984));
            
          
            WriteXfdfAttributes(writer);
            
            // Icon is written only when its entry exists, so an annotation on the default PushPin
            // produces no icon attribute.
            if (this.hcko().__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936656783)))
            {
                writer.WriteAttributeString(ResourceStrings.ezih(936440691), this.hcko().__n85d06b0286da354e233fcb2b(ResourceStrings.ezih(936656783)).ToString());
            }
            INamedObjectCollection po;
          
            // Parameters are optional, and each attribute is written only when its key exists in
            // File.Params.hfxu. Size and checksum come from File.Params.Size and
            // File.Params.CheckSum, while the other two use the raw entry's ToString().
            if (File.Params != null)
            {
                po = File.Params.hfxu;
                
                if (po.__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936656726)))
                {
                    writer.WriteAttributeString(ResourceStrings.ezih(936640531), File.Params.Size.ToString());
                }
                if (po.__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936627497)))
                {
                    writer.WriteAttributeString(ResourceStrings.ezih(937216995), po.__n85d06b0286da354e233fcb2b(ResourceStrings.ezih(936627497)).ToString());
                }
                if (po.__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936627460)))
                {
                    writer.WriteAttributeString(ResourceStrings.ezih(937217008), po.__n85d06b0286da354e233fcb2b(ResourceStrings.ezih(936627460)).ToString());
                }
                if (po.__n2df2806579443dbb33beeca3(ResourceStrings.ezih(937216897)))
                {
                    writer.WriteAttributeString(ResourceStrings.ezih(937216914), File.Params.CheckSum);
                }
            }
            
            if (File.Name != null)
            {
                writer.WriteAttributeString(ResourceStrings.ezih(936661290) ,File.Name);
            }
            if (File.MIMEType != null)
            {
                writer.WriteAttributeString(ResourceStrings.ezih(936691964), File.MIMEType);
            }
            writer.WriteStartElement(ResourceStrings.ezih(936669342));
            bool isPlainText = false;
            // C# string equality is ordinal, so only an exact, case-sensitive match selects the
            // text path. A null MIME type takes the binary path.
            if (File.MIMEType == ResourceStrings.ezih(936460853))
            {
                isPlainText = true;
            }
            if (isPlainText)
            {
                // This encoding/mode pair is what ReadXfdf compares against to pick its text
                // branch; the pair in the else branch selects its BinHex branch.
                writer.WriteAttributeString(ResourceStrings.ezih(936400323), ResourceStrings.ezih(937216931));
                writer.WriteAttributeString(ResourceStrings.ezih(936661958), ResourceStrings.ezih(936643001));
            }
            else
            {
                writer.WriteAttributeString(ResourceStrings.ezih(936400323), ResourceStrings.ezih(937216956));
                writer.WriteAttributeString(ResourceStrings.ezih(936661958), ResourceStrings.ezih(936557135));
            }
            
            try
            {
                // Follows the file specification through one key and then another to the embedded
                // stream; these are the same two keys ReadXfdf uses when it builds them. Any
                // exception in this chain, including a missing entry, becomes a PdfException with
                // the same message used for a missing length or missing text contents.
                embeddedFile = File.hfyr().__n85d06b0286da354e233fcb2b(ResourceStrings.ezih(937216842)).__nce988007bbac7410c647fb11().__n85d06b0286da354e233fcb2b(ResourceStrings.ezih(936799074)).GetSettings();
            }
            catch (Exception)
            {
                throw new PdfException(ResourceStrings.ezih(937214248));
            }
            INamedObjectCollection embeddedFileDictionary = (INamedObjectCollection)embeddedFile;
            // The length entry is required, and without it the write fails part-way.
            if (embeddedFileDictionary.__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936503676)))
            {
                writer.WriteAttributeString(ResourceStrings.ezih(936651941), embeddedFileDictionary.__n85d06b0286da354e233fcb2b(ResourceStrings.ezih(936503676)).ToString());
            }
            else
            {
                throw new PdfException(ResourceStrings.ezih(937214248));
            }
            // The mode entry is optional; when it is absent, a fixed resource value is written in
            // its place.
            if (embeddedFileDictionary.__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936621533)))
            {
                writer.WriteAttributeString(ResourceStrings.ezih(936649377), embeddedFileDictionary.__n85d06b0286da354e233fcb2b(ResourceStrings.ezih(936621533)).ToString());
            }
            else
            {
                writer.WriteAttributeString(ResourceStrings.ezih(936649377), ResourceStrings.ezih(936612756));
            }
            if (isPlainText)
            {
                if (File.Contents == null)
                {
                    throw new PdfException(ResourceStrings.ezih(937214248));
                }
                // Text is decoded from File.Contents, not from the embedded stream the binary path
                // uses. StreamReader detects a byte order mark and otherwise uses UTF-8, and
                // disposing it also closes File.Contents.
                StreamReader streamReader = new StreamReader(File.Contents);
                writer.WriteString(streamReader.ReadToEnd());
                streamReader.Dispose();
            }
            else
            {
                // The separator is written once before the first chunk and again after every
                // chunk, so N chunks give N+1 separators.
                writer.WriteString(ResourceStrings.ezih(936673062));
                // Each full 40-byte chunk becomes 80 BinHex characters. For example, a 100-byte
                // stream is read as 40, 40 and 20 bytes, giving 80, 80 and 40 characters.
                byte[] buffer = new byte[40];
                System.IO.Stream contentStream = embeddedFile.__nf8beab74df52376dc7dd92a4().__n228ad48fcb304f5ee0b15a1c();
                // The do-while runs at least once, so an empty stream still writes an empty chunk
                // and a separator. The loop ends on Position and Length, so the stream must
                // support both.
                do
                {
                    int bytesRead = contentStream.Read(buffer, 0, 40);
                    writer.WriteBinHex(buffer, 0, bytesRead);
                    writer.WriteString(ResourceStrings.ezih(936673062));
                } while (contentStream.Position < contentStream.Length);
            }
            // Closes the content element; the shared elements written next belong to the outer
            // element, which is closed last.
            writer.WriteEndElement();
           
            WriteXfdfElements(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reverses the write method. It reads attributes into a new parameters dictionary, decodes
        /// the content element into bytes, wraps them in a new embedded-file stream inside a new
        /// file-specification dictionary, and replaces the annotation's entry with it. A missing
        /// content element, an out-of-range length or an unknown encoding/mode pair throws before
        /// ReadXfdfElements runs.
        /// </summary>
        internal override void ReadXfdf(XmlReader reader)
        {
            Dictionary<String, String> elements;
            ReadXfdfAttributes(reader);
            if (reader.MoveToAttribute(ResourceStrings.ezih(936440691)))
            {
                Icon = FileIconConverter.bwbr(reader.GetAttribute(ResourceStrings.ezih(936440691)));
            }
            string fileName;
            string mimeType;
            XmlTextReader contentReader;
            INamedObjectCollection fileParams = new PdfDictionary(hckn());
            if (reader.MoveToAttribute(ResourceStrings.ezih(936640531)))
            {
                // int.Parse throws FormatException or OverflowException for text that is not a
                // number or does not fit an int, which ends the read. The parsed size is stored as
                // a double PdfNumber.
                fileParams.__n015ae0946d4d309b01699e0f(ResourceStrings.ezih(936656726), new PdfNumber((double)int.Parse(reader.GetAttribute(ResourceStrings.ezih(936640531)))));
            }
            if (reader.MoveToAttribute(ResourceStrings.ezih(937216995)))
            {
                fileParams.__n015ae0946d4d309b01699e0f(ResourceStrings.ezih(936627497), new PdfString(hckn(), reader.GetAttribute(ResourceStrings.ezih(937216995))));
            }
            if (reader.MoveToAttribute(ResourceStrings.ezih(937217008)))
            {
                fileParams.__n015ae0946d4d309b01699e0f(ResourceStrings.ezih(936627460), new PdfString(hckn(), reader.GetAttribute(ResourceStrings.ezih(937217008))));
            }
            if (reader.MoveToAttribute(ResourceStrings.ezih(937216914)))
            {
                // The checksum text goes through DictionaryHelper.cdrg before it is stored, while
                // the other two text parameters are stored as read.
                fileParams.__n015ae0946d4d309b01699e0f(ResourceStrings.ezih(937216897), new PdfString(hckn(), DictionaryHelper.cdrg(reader.GetAttribute(ResourceStrings.ezih(937216914)))));
            }
            // GetAttribute returns null for an absent attribute, so fileName and mimeType may be
            // null. Either one is then left out of the new dictionaries.
            fileName = reader.GetAttribute(ResourceStrings.ezih(936661290));
               
            mimeType = reader.GetAttribute(ResourceStrings.ezih(936691964));
            // The content element's value is parsed again as XML below, with its attributes read
            // from the first node, so that value has to carry the element's own markup.
            elements = XfdfReader.GetElements(reader);
            if (elements.ContainsKey(ResourceStrings.ezih(936669342)))
            {
               
                contentReader = new XmlTextReader(new StringReader(elements[ResourceStrings.ezih(936669342)]));
                // With DTD processing prohibited, a DTD in the content text raises an XmlException
                // instead of being processed.
                contentReader.DtdProcessing = DtdProcessing.Prohibit;

                contentReader.Read();
                string contentEncoding = contentReader.GetAttribute(ResourceStrings.ezih(936400323));
                string contentMode = contentReader.GetAttribute(ResourceStrings.ezih(936661958));
               
                // The length attribute is required in both branches, because a missing attribute
                // passes null to int.Parse, which throws ArgumentNullException. The text branch
                // later replaces the parsed value.
                int length = int.Parse(contentReader.GetAttribute(ResourceStrings.ezih(936651941)));
                string modeName = contentReader.GetAttribute(ResourceStrings.ezih(936649377));
                EncryptionMode encryptionMode = 0;
                byte[] data;
                if (contentEncoding == ResourceStrings.ezih(937216956) && contentMode == ResourceStrings.ezih(936557135))
                {
                    // BinHex takes two characters per byte, so the element text bounds the data length
                    if (length < 0 || length > elements[ResourceStrings.ezih(936669342)].Length / 2)
                    {
                        // For example, content text of 100 characters allows a declared length of
                        // at most 50 bytes, so 51 or -1 lands here. ReadBinHex fills at most
                        // length bytes, and any bytes the text does not supply stay zero.
                        contentReader.Close();
                        throw new PdfException(ResourceStrings.ezih(937216877));
                    }
                    data = new byte[length];
                    contentReader.ReadBinHex(data, 0, length);
                    encryptionMode = EncryptionModeConverter.avyz(modeName);
                }else if (contentEncoding == ResourceStrings.ezih(937216931) && contentMode == ResourceStrings.ezih(936643001))
                {
                    // The text is taken as UTF-8 bytes, matching how WriteXfdf reads it.
                    data = new UTF8Encoding().GetBytes(contentReader.ReadString());
                    // Text content has neither an encryption mode nor a mode name, so no mode
                    // entry goes into the stream dictionary.
                    encryptionMode = 0;
                    length = data.Length;
                    modeName = null;
                }
                else
                {
                    // Any other encoding/mode combination, including one with a missing attribute,
                    // is rejected.
                    throw new NotImplementedException();
                }
                
                contentReader.Close();
               
                // The cipher is built from encryptionMode, which is 0 for text, and is given the
                // decoded bytes through a MemoryStream.
                StreamCipher cipher = new StreamCipher(encryptionMode);
                PdfDictionary streamDictionary = new PdfDictionary(hckn());
                if (mimeType != null)
                {
                    streamDictionary.__n015ae0946d4d309b01699e0f(ResourceStrings.ezih(936627509), new PdfName(mimeType));
                }
                // The stored length is the value declared in the attribute, or the byte count of
                // plain-text content, which has no filter.
                streamDictionary.__n015ae0946d4d309b01699e0f(ResourceStrings.ezih(936503676), new PdfNumber(length));
                if (modeName != null)
                {
                    streamDictionary.__n015ae0946d4d309b01699e0f(ResourceStrings.ezih(936621533), new PdfName(modeName));
                }
                // The parameters dictionary is attached even when no parameter attribute was
                // present, so it may be empty.
                streamDictionary.__n015ae0946d4d309b01699e0f(ResourceStrings.ezih(937216833), fileParams);
               
                IBranchNode embeddedFileStream = new EmbeddedFileStream(hckn(), new FileDataSource2(cipher, streamDictionary, new System.IO.MemoryStream(data)));
                
                // The stream is wrapped as an object through PdfObjectFactory.gcsv, with the value
                // from hckn().GetStyle() and 0. The file-specification dictionary below is wrapped
                // the same way.
                IContentStream2 embeddedFileObject = PdfObjectFactory.gcsv(hckn(), hckn().GetStyle().__n10a886427af2c2060bc77da3(), 0, embeddedFileStream);
                INamedObjectCollection embeddedFiles = new PdfDictionary(hckn());
                // This key, together with the one under which embeddedFiles is stored, matches the
                // chain the write method follows, so a later write can reach this stream. The file
                // name is stored under the same key, but in the specification dictionary.
                embeddedFiles.__n015ae0946d4d309b01699e0f(ResourceStrings.ezih(936799074), embeddedFileObject);
                INamedObjectCollection fileSpecDictionary = new PdfDictionary(hckn());
                fileSpecDictionary.__n015ae0946d4d309b01699e0f(ResourceStrings.ezih(936656685), new PdfName(ResourceStrings.ezih(937216860)));
                if (fileName != null)
                {
                    fileSpecDictionary.__n015ae0946d4d309b01699e0f(ResourceStrings.ezih(936799074), new PdfString(hckn(), fileName));
                }
                fileSpecDictionary.__n015ae0946d4d309b01699e0f(ResourceStrings.ezih(937216842), embeddedFiles);
                IContentStream2 fileSpecObject = PdfObjectFactory.gcsv(hckn(), hckn().GetStyle().__n10a886427af2c2060bc77da3(), 0, fileSpecDictionary);
                // Replaces any existing file specification entry. The cached fileSpecification
                // field is cleared so that File re-reads this entry on its next access.
                this.hcko().__n0b2088b2941d5cfd5cadc479(ResourceStrings.ezih(937216961), fileSpecObject);
                this.fileSpecification = null;
            }
            else
            {
                throw new PdfException(ResourceStrings.ezih(937216877));
            }
            // Shared child elements are read last, after the file specification has been replaced.
            ReadXfdfElements(elements);
        }

        /// <summary>Gets type of annotation.</summary>
        /// <value>Value of <see cref="DraneZo.Annotations.AnnotationType.FileAttachment" /> enumeration.</value>
        public override DraneZo.Annotations.AnnotationType AnnotationType
        {
            get
            {
                return DraneZo.Annotations.AnnotationType.FileAttachment;
            }
        }

        /// <summary>
        /// Gets and sets annotation attached file specification.
        /// </summary>
        public FileSpecification File
        {
            // Builds the FileSpecification from the annotation's entry on first access. It stays
            // null when the entry is absent or hcko() returns null, and later reads return the
            // cached object until ReadXfdf or the setter changes it.
            get {
                // Check whether field is not initialized
                if (fileSpecification == null && hcko() != null)
                {
                    // Check whether file specification annotation exists
                    if (hcko().__n2df2806579443dbb33beeca3(ResourceStrings.ezih(937216961)))
                    {
                        // Get file specification object
                        fileSpecification = new FileSpecification(hcko().__n85d06b0286da354e233fcb2b(ResourceStrings.ezih(937216961)));
                    }
                }
                return fileSpecification;
            }
            set
            {
                // Keeps the caller's object and overwrites the entry with hfyw(hckn()), replacing
                // any earlier specification.
                fileSpecification = value;
                // Store file specification within key
                hcko().__n0b2088b2941d5cfd5cadc479(ResourceStrings.ezih(937216961), fileSpecification.hfyw(hckn()));
            }
        }

        /// <summary>
        /// Gets and sets icon, which will be shown at the page.
        /// </summary>
        public FileIcon Icon
        {
            get
            {
                // Get stored icon value
                IDocumentObject name = hcko().__n85d06b0286da354e233fcb2b(ResourceStrings.ezih(936656783));
                //Check whether field is not initialized
                if (name == null)
                {
                    // Return default value
                    return FileIcon.PushPin;
                }
                // A stored name is turned back into a FileIcon through FileIconConverter.bwbr; the
                // setter stores the name produced by bwbq.
                return FileIconConverter.bwbr(name.ToString());
            }
            set
            {
                // Store desirable icon type
                this.hcko().__n0b2088b2941d5cfd5cadc479(ResourceStrings.ezih(936656783), new PdfName(FileIconConverter.bwbq(value)));
            }
        }

        /// <summary>
        /// Gets and sets opacity of annotation.
        /// Values are permitted in range from 0 to 1.
        /// </summary>
        /// <see langword="0">Completely transparent.</see>
        /// <see langword="1">Completely visible.</see>
        public double Opacity
        {
            get
            {
                // Get stored opacity value
                IDocumentObject ca = hcko().__n85d06b0286da354e233fcb2b(ResourceStrings.ezih(936635784));
                //Check whether value is not initialized
                if (ca == null)
                {
                    // Return default value
                    return (Double)1.0f;
                }
                // The stored entry is read as a number through GetSource().
                return ca.GetSource().__nc57dc61ffcc610a8b2ababbb();
            }
            // The value is stored unchanged; this setter does not clamp it to the 0 to 1 range.
            set
            {
                // Store opacity value
                this.hcko().__n0b2088b2941d5cfd5cadc479(ResourceStrings.ezih(936635784), new PdfNumber(value));
            }
        }

        /// <summary>
        /// Accepts the specified visitor.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        public override void Accept(AnnotationSelector visitor)
        {
            // Passes this with the type FileAttachmentAnnotation, so overload resolution picks the
            // most specific Visit the selector offers.
            visitor.Visit(this);
        }
    }
}
