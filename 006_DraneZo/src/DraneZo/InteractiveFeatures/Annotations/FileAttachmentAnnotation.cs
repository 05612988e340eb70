using PdfModel;
using ns5;
using DorroNix;
using PdfConversion;
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Text;

namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Represents type of annotation that displays an icon and stored file.
	/// </summary>
	/// <remarks>Appearance objects doesn't exist.
	/// User interface should change appearance dynamically.
	/// Also, note the Pdf specification doesn't describe behavior 
	/// for this annotation type, because it uses Acrobat behavior.
	/// Also, use good logical structure of stored file.
	/// The following table shows possible icon kinds:
	/// Graph
	/// Paperclip
	/// PushPin
	/// Tag
	/// <code>
	/// <para>// Loading docuemtn
	/// Document doc = new Document(...);</para>
	/// <para>// Creating new instance of file specification supporting file embedding
	/// FileSpecification file = new FileSpecification(path);</para>
	/// <para>// Creating new instance of annotation
	/// FileAttachmentAnnotation annot = new FileAttachmentAnnotation(page, Rectangle.Trivial, file)</para>
	/// <para>// Setting thapearrance properties of annotation
	/// annot.Icon = FileIcon.PushPin;</para>
	/// <para>// Adding annotation to document
	/// doc.Pages[1].Annotations.Add(annot);</para>
	/// <para>// Saving document
	/// doc.Save(...);</para>
	/// </code>	
	/// </remarks>
	public sealed class FileAttachmentAnnotation : MarkupAnnotation
	{
		private FileSpecification fileSpecification;

		internal override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("fileattachment");
			this.WriteXfdfAttributes(writer);
			if (this.GetEngineDictionary().imethod_47("Name"))
			{
				writer.WriteAttributeString("icon", this.GetEngineDictionary().imethod_43("Name").ToString());
			}

			// Size, dates and checksum are written only for entries present in the Params
			// dictionary. ReadXml rebuilds that dictionary from the same attribute names.
			if (this.File.Params != null)
			{
				IPdfDictionary params1 = this.File.Params.interface8_0;
				if (params1.imethod_47("Size"))
				{
					writer.WriteAttributeString("size", this.File.Params.Size.ToString());
				}
				if (params1.imethod_47("ModDate"))
				{
					writer.WriteAttributeString("modification", params1.imethod_43("ModDate").ToString());
				}
				if (params1.imethod_47("CreationDate"))
				{
					writer.WriteAttributeString("creation", params1.imethod_43("CreationDate").ToString());
				}

				if (params1.imethod_47("CheckSum"))
					writer.WriteAttributeString("checksum", this.File.Params.CheckSum);
			}

			if (this.File.Name != null)
				writer.WriteAttributeString("file", this.File.Name);
			if (this.File.MIMEType != null)
				writer.WriteAttributeString("mimetype", this.File.MIMEType);

			writer.WriteStartElement("data");
			// Only text/plain contents are written as filtered ASCII text. Every other MIME type,
			// including a null one, is written as raw hex.
			bool textMode = false;
			if (this.File.MIMEType == "text/plain")
				textMode = true;
			if (textMode)
			{
				writer.WriteAttributeString("mode", "filtered");
				writer.WriteAttributeString("encoding", "ascii");
			}
			else
			{
				writer.WriteAttributeString("mode", "raw");
				writer.WriteAttributeString("encoding", "hex");
			}

			IPdfDictionary dictionary;
			IPdfStream stream;
			// Any failure to reach the EF/F embedded stream is reported as the same
			// ApplicationException as the other missing-data cases below.
			try
			{
				dictionary = this.File.method_2().imethod_43("EF").imethod_18();
				stream = dictionary.imethod_43("F").imethod_15();
			}
			catch (Exception)
			{
				throw new ApplicationException(Annotation.message1);
			}

			// Both Length and Filter must be present, otherwise the write fails. ReadXml parses
			// "length" as a required attribute.
			if (stream.imethod_47("Length"))
			{
				writer.WriteAttributeString("length", stream.imethod_43("Length").ToString());
				if (stream.imethod_47("Filter"))
				{
					writer.WriteAttributeString("filter", stream.imethod_43("Filter").ToString());

					if (textMode)
					{
						// Text mode writes the contents read from File.Contents, not the bytes of
						// the stored stream.
						if (this.File.Contents == null)
							throw new ApplicationException(Annotation.message1);
						StreamReader reader = new StreamReader(this.File.Contents);
						writer.WriteString(reader.ReadToEnd());
						reader.Close();
					}
					else
					{
						writer.WriteString("\n");
						// Raw bytes go out in lines of 40 bytes, which is 80 hex digits each. For
						// example, 100 bytes give lines of 80, 80 and 40 digits. The position
						// check comes after the write, so an empty stream still produces one empty
						// line.
						byte[] buffer = new byte[40];

						Stream fileStream = stream.imethod_52().imethod_6();

						while (true)
						{
							int length = fileStream.Read(buffer, 0, 40);
							writer.WriteBinHex(buffer, 0, length);
							writer.WriteString("\n");
							if (fileStream.Position >= fileStream.Length)
								break;
						}
					}
				}
				else
					throw new ApplicationException(Annotation.message1);
			}
			else
				throw new ApplicationException(Annotation.message1);
			// The data element is closed before the shared XFDF child elements are written. The
			// fileattachment element is closed last.
			writer.WriteEndElement();

			this.WriteXfdfElements(writer);

			writer.WriteEndElement();
		}
		internal override void ReadXml(XmlReader reader)
		{
			this.ReadXfdfAttributes(reader);

			if (reader.MoveToAttribute("icon"))
			{
				this.Icon = FileIconConverter.smethod_1(reader.GetAttribute("icon"));
			}

			// This Params dictionary is filled from the attributes here and attached to the
			// embedded file stream further down.
			IPdfDictionary params1 = new PdfDictionary(this.GetEngineObject());
			if (reader.MoveToAttribute("size"))
			{
				params1.imethod_50("Size", new PdfNumber(int.Parse(reader.GetAttribute("size"))));
			}
			if (reader.MoveToAttribute("modification"))
			{
				params1.imethod_50("ModDate", new PdfString(this.GetEngineObject(), reader.GetAttribute("modification")));
			}
			if (reader.MoveToAttribute("creation"))
			{
				params1.imethod_50("CreationDate", new PdfString(this.GetEngineObject(), reader.GetAttribute("creation")));
			}
			if (reader.MoveToAttribute("checksum"))
			{
				params1.imethod_50("CheckSum", new PdfString(this.GetEngineObject(), PdfDictionaryHelper.smethod_14(reader.GetAttribute("checksum"))));
			}

			// Both values are captured while the reader is still on the element's attributes,
			// before its children are read.
			string fileName = reader.GetAttribute("file");
			string mimeType = reader.GetAttribute("mimetype");

			Hashtable elements = XfdfReader.GetElements(reader);

			if (elements.ContainsKey("data"))
			{
				// Reading contents
				string dataXml = (string)elements["data"];
				XmlTextReader dataReader = new XmlTextReader(new StringReader(dataXml));
				dataReader.DtdProcessing = DtdProcessing.Prohibit;

				dataReader.Read();
				string mode = dataReader.GetAttribute("mode");
				string encoding = dataReader.GetAttribute("encoding");
				// The "length" attribute is required. int.Parse throws when it is absent or not an
				// integer.
				int length = int.Parse(dataReader.GetAttribute("length"));
				string filter = dataReader.GetAttribute("filter");
				StreamFilterKind coderType = StreamFilterKind.const_0;

				byte[] buffer;

				if (mode == "raw" && encoding == "hex")
				{
					// Rejects a declared length that is negative or larger than the character
					// count of the data fragment, before any buffer is allocated from it.
					if (length < 0 || length > dataXml.Length)
						throw new ApplicationException("Invalid data length in XFDF stream");
					buffer = new byte[length];
					dataReader.ReadBinHex(buffer, 0, length);
					coderType = StreamFilterConverter.smethod_1(filter);
				}
				else if (mode == "filtered" && encoding == "ascii")
				{
					// Text mode stores the UTF-8 bytes, matching how export reads the contents,
					// with the default filter kind, the same value set at the top.
					UTF8Encoding enc = new UTF8Encoding();
					buffer = enc.GetBytes(dataReader.ReadString());
					coderType = StreamFilterKind.const_0;
					length = buffer.Length;
					filter = null;
				}
				else
					throw new NotSupportedException("Unsupported data mode or encoding in XFDF stream");

				dataReader.Close();

				PdfStreamOptions decriptItem = new PdfStreamOptions(coderType);

				PdfDictionary fDict = new PdfDictionary(this.GetEngineObject());
				if (mimeType != null)
					fDict.imethod_50("Subtype", new PdfName(mimeType));
				fDict.imethod_50("Length", new PdfNumber(length));
				if (filter != null)
					fDict.imethod_50("Filter", new PdfName(filter));
				fDict.imethod_50("Params", params1);

				IPdfStream streamToCrypt = new PdfStream(this.GetEngineObject(), new PdfStreamSource(decriptItem, fDict, new MemoryStream(buffer)));

				// The embedded stream and the file specification each become their own indirect
				// object. The FS entry points to {Type: Filespec, F: name, EF: {F: stream}}.
				IAnnotationDictionary embeddedFile = PdfObjectFactory.smethod_14(this.GetEngineObject(), this.GetEngineObject().imethod_28().imethod_10(), 0, streamToCrypt);

                IPdfDictionary efDict = new PdfDictionary(this.GetEngineObject());
                efDict.imethod_50("F", embeddedFile);

				IPdfDictionary fileSpecDict = new PdfDictionary(this.GetEngineObject());
				fileSpecDict.imethod_50("Type", new PdfName("Filespec"));
				if (fileName != null)
					fileSpecDict.imethod_50("F", new PdfString(this.GetEngineObject(), fileName));
                fileSpecDict.imethod_50("EF", efDict);

                IAnnotationDictionary fsObj = PdfObjectFactory.smethod_14(this.GetEngineObject(), this.GetEngineObject().imethod_28().imethod_10(), 0, fileSpecDict);

				// This replaces any FS entry the annotation already had, and File follows it.
				this.GetEngineDictionary().imethod_46("FS", fsObj);
				this.fileSpecification = new FileSpecification(this.GetEngineDictionary().imethod_43("FS"));
			}
			else
				throw new ApplicationException("Required attribute is absent in XFDF stream");

			this.ReadXfdfElements(elements);
		}

		/// <summary>
		/// Gets or sets file specification.
		/// </summary>
		public FileSpecification File
		{
			get
			{
				return this.fileSpecification; ;
			}
			set
			{
				this.fileSpecification = value;
			}
		}
		/// <summary>
		/// Gets or sets icon.
		/// </summary>
		public FileIcon Icon
		{
			get
			{
				IPdfValue iface = this.GetEngineDictionary().imethod_43("Name");
				if (iface == null)
					return FileIcon.PushPin;
				return FileIconConverter.smethod_1(iface.ToString());
			}
			set
			{
				this.GetEngineDictionary().imethod_46("Name", new PdfName(FileIconConverter.smethod_0(value)));
			}
		}
		/// <summary>
		/// Gets or sets opacity.
		/// </summary>
		public double Opacity
		{
			get
			{
				IPdfValue iface = this.GetEngineDictionary().imethod_43("CA");
				if (iface == null)
					return 1.0D;
				return iface.imethod_24().imethod_41();
			}
			set
			{
				this.GetEngineDictionary().imethod_46("CA", new PdfNumber(value));
			}
		}

		internal FileAttachmentAnnotation(IAnnotationDictionary annotationDictionary, Document document) : base(annotationDictionary, document)
		{
			
			// File stays null when the dictionary has no FS entry.
			if (annotationDictionary.imethod_18().imethod_43("FS") != null)
			{
				this.fileSpecification = new FileSpecification(annotationDictionary.imethod_18().imethod_43("FS"));
			}
		}

		/// <summary>
		/// Accepts annotation visitor.
		/// </summary>
		/// <param name="visitor">AnnotationSelector object.</param>
		public override void Accept(AnnotationSelector visitor)
		{
			visitor.Visit(this);
		}

		/// <summary>
		/// Crates new instance of this class.
		/// </summary>
		/// <param name="page">Parent page of annotation.</param>
		/// <param name="rect">Rectangle for annotation.</param>
		/// <param name="fileSpec">Specification of storing file.</param>
		public FileAttachmentAnnotation(Page page, Rectangle rect, FileSpecification fileSpec) : base(page, rect)
		{
			this.GetEngineDictionary().imethod_50("Subtype", new PdfName("FileAttachment"));
			this.fileSpecification = fileSpec;
            // The FS entry is built from fileSpec for this page's document, so fileSpec must not
            // be null.
            this.GetEngineDictionary().imethod_50("FS", this.fileSpecification.method_4(page.interface31_0));

		}
	}
}
