using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace DraneZo.Annotations
{
	/// <summary>
	/// Class that represents File Attachment Annotation object.
	/// </summary>
	/// <remarks>
	/// 
	/// In the following example, we will create a new empty PDF document, add a file attachment annotation, set the 
	/// properties of annotation, add it to page and finally save the PDF file.
	/// 
	/// <code> 
	/// 
	/// // Create a new empty document instance.
	/// Document doc = new Document();
	/// // Create a page in pdf file.
	/// Page page1 = doc.Pages.Add();
	/// // Specify the file path
	/// 
	/// FileSpecification fileSpecification =
	/// new FileSpecification(dataDir + "MyText.txt", "My Text");
	/// // Create a file attachment annotation with initial size
	/// FileAttachmentAnnotation fileAttach =
	/// new FileAttachmentAnnotation(page1, new DraneZo.Rectangle(100,600,135,635), fileSpecification);
	/// // Specify the icon of annotation
	/// fileAttach.Icon = FileIcon.PushPin;
	/// // Add the annotation to page's annotation collection
	/// page1.Annotations.Add(fileAttach);
	/// // Save the updated document
	/// doc.Save(dataDir + "AttachAnnotation_out.pdf");
	/// 
	/// </code>
	/// </remarks>
	/// 
	public sealed class FileAttachmentAnnotation : MarkupAnnotation
	{
		/// <summary>
		/// Field that represents file specification.
		/// </summary>
		private FileSpecification fileSpec;

		/// <summary>
		/// Initializes a new instance of the FileAttachmentAnnotation class.
		/// </summary>
		/// <param name="page">Page object that specifieis the page instance annotation
		/// associated.</param>
		/// <param name="rect">Specifies rectangle coordinates that define annotation location</param>
		/// <param name="fileSpec">Filespecification with information about attachment</param>
		/// <remarks>
		/// 
		/// In the following example, we will create a new empty PDF document, add a file attachment annotation, set the 
		/// properties of annotation, add it to page and finally save the PDF file.
		/// 
		/// <code> 
		/// 
		/// // Create a new empty document instance.
		/// Document doc = new Document();
		/// // Create a page in pdf file.
		/// Page page1 = doc.Pages.Add();
		/// // Specify the file path
		/// 
		/// FileSpecification fileSpecification =
		/// new FileSpecification(dataDir + "MyText.txt", "My Text");
		/// // Create a file attachment annotation with initial size
		/// FileAttachmentAnnotation fileAttach =
		/// new FileAttachmentAnnotation(page1, new DraneZo.Rectangle(100,600,135,635), fileSpecification);
		/// // Specify the icon of annotation
		/// fileAttach.Icon = FileIcon.PushPin;
		/// // Add the annotation to page's annotation collection
		/// page1.Annotations.Add(fileAttach);
		/// // Save the updated document
		/// doc.Save(dataDir + "AttachAnnotation_out.pdf");
		/// 
		/// </code>
		/// </remarks>
		public FileAttachmentAnnotation(Page page, Rectangle rect, FileSpecification fileSpec)
			: base(page, rect)
		{
			// Subtype and FS go straight into the annotation dictionary, so fileSpec and page must
			// not be null: Appr is called on fileSpec at once.
			GetDictionary().Add("Subtype", new PdfName("FileAttachment"));
			// Keeping the passed object means the File getter returns it as is instead of
			// rebuilding one from FS.
			this.fileSpec = fileSpec;
			GetDictionary().Add("FS", this.fileSpec.Appr(page.EngineDocument));
		}

		/// <remarks>
		/// Http://ftp.adobe.com/pub/adobe/acrobat/xfdf.pdf from
		/// [851]Section 8, XFDF Example illustrates the typical XFDF annotations as 
		/// the direct childre of annots element
		/// 
		/// <p>
		/// &lt;?xml version="1.0" encoding="UTF-8"?&gt;
		/// &lt;xfdf xmlns="http://ns.adobe.com/xfdf/" xml:space="preserve"&gt;
		/// &lt;annots&gt;
		/// &lt;fileattachment modificationdate="D:20060512083001+05'30'" color="#FF0000" flags="print nozoom norotate noview"
		/// icon="Graph" inreplyto="5C84ACC9-BBFB-437E-B7F9-E53C54E78BB5" intent="FileAttachment" name="2C2E7A69-0D21-46E0-AF52-777C68C1DAE1" opacity="1" page="0" rect="554.876709,622.118896,587.000000,650.000000" replyType="R" subject="Test file icon" creationdate="D:20060512082938+05'30'"&gt;
		/// &lt;contents&gt;Test file icon&lt;/contents&gt;
		/// &lt;subject&gt;Test file icon&lt;/subject&gt;
		/// &lt;/fileattachment&gt;
		/// &lt;/annots&gt;
		/// &lt;/xfdf&gt;
		/// </p>
		/// </remarks>
		internal override void WriteXfdf(XmlWriter writer)
		{
			IAttributeMap2 embeddedFile;

			// Every attribute, including icon, size, name and mime-type below, must be written
			// before the data child starts, since XmlWriter accepts attributes only ahead of
			// element content.
			writer.WriteStartElement("fileattachment");
			WriteXfdfAttributes(writer);

			if (GetDictionary().ContainsKey("Name"))
				writer.WriteAttributeString("icon", GetDictionary().GetValue("Name").ToString());

			// Params is optional, and each of its entries is exported only when present.
			if (File.Params != null)
			{
				IPropertyDictionary parameters = File.Params.Dict;
				if (parameters.ContainsKey("Size"))
					writer.WriteAttributeString("size", File.Params.Size.ToString());

				if (parameters.ContainsKey("CreationDate"))
					writer.WriteAttributeString("creationdate", parameters.GetValue("CreationDate").ToString());

				if (parameters.ContainsKey("ModDate"))
					writer.WriteAttributeString("moddate", parameters.GetValue("ModDate").ToString());

				if (parameters.ContainsKey("CheckSum"))
					writer.WriteAttributeString("checksum", File.Params.CheckSum);
			}

			if (File.Name != null)
				writer.WriteAttributeString("name", File.Name);

			if (File.MIMEType != null)
				writer.WriteAttributeString("mime-type", File.MIMEType);

			writer.WriteStartElement("data");
			bool isInlined = false;
			// Only an exact, case-sensitive "text/plain" is inlined; every other type, or none,
			// goes out as hex.
			if (File.MIMEType == "text/plain")
				isInlined = true;

			if (isInlined)
			{
				// The encoding and second-attribute pairs written here are the only two
				// combinations ReadXfdf accepts.
				writer.WriteAttributeString("encoding", "base64");
				writer.WriteAttributeString(StringTable2.GetString2(2122316349), "no");
			}
			else
			{
				writer.WriteAttributeString("encoding", "hex");
				writer.WriteAttributeString(StringTable2.GetString2(2122316349), "#");
			}

			// A missing EF dictionary or F stream at any step becomes the same PdfException.
			try
			{
				embeddedFile = File.GetDictionary().GetValue("EF").GetDocument().GetValue("F").GetNamespace();
			}
			catch
			{
				throw new PdfException(StringTable2.GetString2(2121744947));
			}

			// The stream Length is required and becomes the size attribute that ReadXfdf parses;
			// without it export stops.
			if (((IPropertyDictionary)embeddedFile).ContainsKey("Length"))
				writer.WriteAttributeString("size", ((IPropertyDictionary)embeddedFile).GetValue("Length").ToString());
			else
				throw new PdfException(StringTable2.GetString2(2121744947));
			
			// Falls back to application/octet-stream when the stream has no such entry.
			if (((IPropertyDictionary)embeddedFile).ContainsKey(StringTable2.GetString2(2121821084)))
				writer.WriteAttributeString("mime-type", ((IPropertyDictionary)embeddedFile).GetValue(StringTable2.GetString2(2121821084)).ToString());
			else
				writer.WriteAttributeString("mime-type", "application/octet-stream");

			if (isInlined)
			{
				// Inlined text comes from File.Contents rather than the EF stream, so null
				// contents abort the export.
				if (File.Contents == null)
					throw new PdfException(StringTable2.GetString2(2121744947));

				StreamReader reader = new StreamReader(File.Contents);
				writer.WriteString(reader.ReadToEnd());
				reader.Dispose();
			}
			else
			{
				writer.WriteString("\n");

				// Hex is written 40 bytes per line, that is 80 hex characters; a 100-byte file
				// gives lines of 80, 80 and 40 characters.
				byte[] bytes = new byte[40];
				Stream filestream = embeddedFile.GetNamespace2().OpenTemp();
				do
				{
					int bytesRead = filestream.Read(bytes, 0, 40);
					// Only bytesRead bytes are encoded, so the last short chunk carries no
					// leftover bytes from the previous read.
					writer.WriteBinHex(bytes, 0, bytesRead);
					writer.WriteString("\n");
				} while (filestream.Position < filestream.Length);
			}
			// The data element is closed before the common child elements are written, then
			// fileattachment itself is closed.
			writer.WriteEndElement();

			WriteXfdfElements(writer);
			writer.WriteEndElement();
		}

		/// <remarks>
		/// Http://ftp.adobe.com/pub/adobe/acrobat/xfdf.pdf from
		/// [851]Section 8, XFDF Example illustrates the typical XFDF annotations as 
		/// the direct childre of annots element
		/// 
		/// <p>
		/// &lt;?xml version="1.0" encoding="UTF-8"?&gt;
		/// &lt;xfdf xmlns="http://ns.adobe.com/xfdf/" xml:space="preserve"&gt;
		/// &lt;annots&gt;
		/// &lt;fileattachment modificationdate="D:20060512083001+05'30'" color="#FF0000" flags="print nozoom norotate noview"
		/// icon="Graph" inreplyto="5C84ACC9-BBFB-437E-B7F9-E53C54E78BB5" intent="FileAttachment" name="2C2E7A69-0D21-46E0-AF52-777C68C1DAE1" opacity="1" page="0" rect="554.876709,622.118896,587.000000,650.000000" replyType="R" subject="Test file icon" creationdate="D:20060512082938+05'30'"&gt;
		/// &lt;contents&gt;Test file icon&lt;/contents&gt;
		/// &lt;subject&gt;Test file icon&lt;/subject&gt;
		/// &lt;/fileattachment&gt;
		/// &lt;/annots&gt;
		/// &lt;/xfdf&gt;
		/// </p>
		/// </remarks>
		internal override void ReadXfdf(XmlReader reader)
		{
			// Common attributes are read first; the attributes below are read by name, so their
			// order in the XML does not matter.
			ReadXfdfAttributes(reader);

			if (reader.MoveToAttribute("icon"))
				Icon = FileIconNames.ParseIcon(reader.GetAttribute("icon"));

			CosDictionaryObject fileDictionary;
			IPropertyDictionary parameters = new CosDictionaryObject(GetEngineDocument());
			// A size that is not an integer makes int.Parse throw.
			if (reader.MoveToAttribute("size"))
				parameters.Add("Size", new PdfNumber((double)int.Parse(reader.GetAttribute("size"))));

			if (reader.MoveToAttribute("creationdate"))
				parameters.Add("CreationDate", new PdfStringObject(GetEngineDocument(), reader.GetAttribute("creationdate")));

			if (reader.MoveToAttribute("moddate"))
				parameters.Add("ModDate", new PdfStringObject(GetEngineDocument(), reader.GetAttribute("moddate")));

			// The checksum text is stored as the bytes DictionaryHelper.GetBytes returns for it.
			if (reader.MoveToAttribute("checksum"))
				parameters.Add("CheckSum", new PdfStringObject(GetEngineDocument(), DictionaryHelper.GetBytes(reader.GetAttribute("checksum"))));

			// These come from the fileattachment element; the data element carries its own size
			// and mime-type, read below.
			string fileName = reader.GetAttribute("name");
			string mimeType = reader.GetAttribute("mime-type");

			// The data child is required; without it the import fails with a PdfException.
			Dictionary<string, string> elements = XfdfReader.GetElements(reader);
			if (elements.ContainsKey("data"))
			{

				// The data markup is parsed again on its own with DTD processing off; one Read
				// places the reader on the data element so its attributes can be read.
				XmlTextReader dataReader = new XmlTextReader(new StringReader(elements["data"]));
				dataReader.DtdProcessing = DtdProcessing.Prohibit;
				dataReader.Read();

				string encoding = dataReader.GetAttribute("encoding");
				string links = dataReader.GetAttribute(StringTable2.GetString2(2122316349));
				// A missing size attribute makes int.Parse throw.
				int size = int.Parse(dataReader.GetAttribute("size"));
				string dataMimeType = dataReader.GetAttribute("mime-type");
				PdfCompressionMode filter = PdfCompressionMode.None;
				byte[] bytes;

				// Only the two encoding pairs WriteXfdf produces are accepted; any other pair
				// throws NotImplementedException.
				if ((encoding == "hex") && (links == "#"))
				{
					// The buffer can be no larger than the markup it is decoded from: a size of
					// 1,000,000 on a 300-character element is rejected.
					if (size < 0 || size > elements["data"].Length)
						throw new PdfException(StringTable2.GetString2(2121760255));

					bytes = new byte[size];
					// If fewer hex digits are present than size needs, the rest of the new array
					// stays zero.
					dataReader.ReadBinHex(bytes, 0, size);
					// The compression filter is chosen from the data element's mime-type.
					filter = PdfCompressionParser.Parse(dataMimeType);
				}
				else if ((encoding == "base64") && (links == "no"))
				{
					// The text is taken as UTF-8 bytes without decoding, matching how export reads
					// it.
					bytes = new UTF8Encoding().GetBytes(dataReader.ReadString());
					filter = PdfCompressionMode.None;
					size = bytes.Length;
					dataMimeType = null;
				}
				else
					throw new NotImplementedException();

				dataReader.Close();
				PdfFilterChain dictionaryStream = new PdfFilterChain(filter);
				fileDictionary = new CosDictionaryObject(GetEngineDocument());
				if (mimeType != null)
					fileDictionary.Add("Subtype", new PdfName(mimeType));

				// Length is taken from the size attribute for hex data and from the number of bytes
				// read for text, which has no filter.
				fileDictionary.Add("Length", new PdfNumber((double)size));
				if (dataMimeType != null)
					fileDictionary.Add(StringTable2.GetString2(2121821084), new PdfName(dataMimeType));
				fileDictionary.Add("Params", parameters);
				IAttributeMap2 xformObject = new PdfDocumentWriter(GetEngineDocument(), new PdfFlateFilter(dictionaryStream, fileDictionary, new MemoryStream(bytes)));
				// The embedded stream becomes an indirect object with the next object number and
				// generation 0.
				IShapeNode indirectFile = ColorSpaceFactory.CreateIndirect(GetEngineDocument(), GetEngineDocument().GetOwner().NextObjectNumber(), 0, xformObject);

				IPropertyDictionary refEF = new CosDictionaryObject(GetEngineDocument());
				refEF.Add("F", indirectFile);

				IPropertyDictionary FS = new CosDictionaryObject(GetEngineDocument());
				FS.Add("Type", new PdfName("Filespec"));
				if (fileName != null)
					FS.Add("F", new PdfStringObject(GetEngineDocument(), fileName));

				FS.Add("EF", refEF);

				// Set replaces any FS entry already in the annotation dictionary.
				IShapeNode indirectFS = ColorSpaceFactory.CreateIndirect(GetEngineDocument(), GetEngineDocument().GetOwner().NextObjectNumber(), 0, FS);
				GetDictionary().Set("FS", indirectFS);
				fileSpec = null;
			}
			else
				throw new PdfException(StringTable2.GetString2(2121760255));

			// The remaining child elements, such as contents, are handled after the attachment is
			// built.
			ReadXfdfElements(elements);
		}

		/// <summary>
		/// Gets Annotation type
		/// </summary>
		public override AnnotationType AnnotationType
		{
			get 
			{ 
				return AnnotationType.FileAttachment; 
			}
		}
		/// <summary>
		/// File specification
		/// </summary>
		/// <remarks>
		/// 
		/// In the following example, we will create a new empty PDF document, add a file attachment annotation, set the 
		/// properties of annotation, add it to page and finally save the PDF file.
		/// 
		/// <code> 
		/// 
		/// // Create a new empty document instance.
		/// Document doc = new Document();
		/// // Create a page in pdf file.
		/// Page page1 = doc.Pages.Add();
		/// // Specify the file path
		/// 
		/// FileSpecification fileSpecification =
		/// new FileSpecification(dataDir + "MyText.txt", "My Text");
		/// // Create a file attachment annotation with initial size
		/// FileAttachmentAnnotation fileAttach =
		/// new FileAttachmentAnnotation(page1, new DraneZo.Rectangle(100,600,135,635), fileSpecification);
		/// // Specify the icon of annotation
		/// fileAttach.Icon = FileIcon.PushPin;
		/// // Add the annotation to page's annotation collection
		/// page1.Annotations.Add(fileAttach);
		/// // Save the updated document
		/// doc.Save(dataDir + "AttachAnnotation_out.pdf");
		/// 
		/// </code>
		/// </remarks>
		public FileSpecification File
		{
			get
			{
				// The spec is built from FS on first access; with no FS entry the getter returns
				// null.
				if (fileSpec == null)
				{
					if (GetDictionary() != null && GetDictionary().ContainsKey("FS"))
						fileSpec = new FileSpecification(GetDictionary().GetValue("FS"));
				}
				return fileSpec;
			}
			set
			{
				// The value must not be null, because Appr is called on it.
				fileSpec = value; 
				GetDictionary().Set("FS", fileSpec.Appr(GetEngineDocument()));
			}
		}

		/// <summary>
		/// Icon type to be displayed for the annotation
		/// </summary>
		/// <remarks>
		/// 
		/// In the following example, we will create a new empty PDF document, add a file attachment annotation, set the 
		/// properties of annotation, add it to page and finally save the PDF file.
		/// 
		/// <code> 
		/// 
		/// // Create a new empty document instance.
		/// Document doc = new Document();
		/// // Create a page in pdf file.
		/// Page page1 = doc.Pages.Add();
		/// // Specify the file path
		/// 
		/// FileSpecification fileSpecification =
		/// new FileSpecification(dataDir + "MyText.txt", "My Text");
		/// // Create a file attachment annotation with initial size
		/// FileAttachmentAnnotation fileAttach =
		/// new FileAttachmentAnnotation(page1, new DraneZo.Rectangle(100,600,135,635), fileSpecification);
		/// // Specify the icon of annotation
		/// fileAttach.Icon = FileIcon.PushPin;
		/// // Add the annotation to page's annotation collection
		/// page1.Annotations.Add(fileAttach);
		/// // Save the updated document
		/// doc.Save(dataDir + "AttachAnnotation_out.pdf");
		/// 
		/// </code>
		/// </remarks>
		public FileIcon Icon
		{
			get
			{
				IDomNode primitive = GetDictionary().GetValue("Name");
				// With no Name entry the icon reads as PushPin.
				if (primitive == null)
					return FileIcon.PushPin;

				return FileIconNames.ParseIcon(primitive.ToString());
			}
			set
			{
				GetDictionary().Set("Name", new PdfName(FileIconNames.GetIconName(value)));
			}
		}

		/// <summary>
		/// Opacity of annotation when display it over the remaining of page
		/// </summary>
		public double Opacity
		{
			get
			{
				IDomNode primitive = GetDictionary().GetValue("CA");
				// With no CA entry opacity reads as 1; the setter stores any value without a range
				// check.
				if (primitive == null)
					return 1;

				return primitive.GetBaseUri().ToDouble();
			}
			set
			{
				GetDictionary().Set("CA", new PdfNumber(value));
			}
		}

		public override void Accept(AnnotationSelector visitor) { visitor.Visit(this); }
	}
}
