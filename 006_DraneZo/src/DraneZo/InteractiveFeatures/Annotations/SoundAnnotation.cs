/*
 * Converts a sound markup annotation between its PDF dictionary and an XFDF sound element, and
 * keeps the sample data in a SoundData wrapper over the stream behind the Sound entry. WriteXml
 * requires Sound, R, Length and Filter and throws without them, then writes the encoded stream
 * bytes as hex lines. ReadXml reverses this. It decodes the hex data into a new stream, registers
 * that stream as a new indirect object under Sound, and replaces the soundData field. Rate, bits,
 * channels and encoding are then set through the new wrapper.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;

using PdfModel;
using DorroNix;
using PdfStreams;
using PdfConversion;

namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Sound annotation that represents sound (to be played when annotation is activated). PDF 1.2
	/// </summary>
	public sealed class SoundAnnotation : MarkupAnnotation
	{
		#region Methods

		internal override void WriteXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("sound");
			WriteXfdfAttributes(xmlWriter);
			
			if(this.GetEngineDictionary().ContainsKey("Name"))
			{
				// The icon is written with the PDF name form of the converter, not an
				// XFDF-specific form.
				xmlWriter.WriteAttributeString("icon", SoundIconConverter.ToPdfString(this.Icon));
			}

			// Each of these checks throws before any sound attribute is written, so a partly built
			// element is left open in the writer.
			if(!this.GetEngineDictionary().ContainsKey("Sound"))
				throw new ApplicationException(message1);

			if(!this.SoundData.GetDictionary().ContainsKey("R"))
				throw new ApplicationException(message1);

			// Rate is written unconditionally because R was required just above.
			xmlWriter.WriteAttributeString("rate", this.SoundData.Rate.ToString());

			if(this.SoundData.GetDictionary().ContainsKey("B"))
				xmlWriter.WriteAttributeString("bits", this.SoundData.Bits.ToString());

			if(this.SoundData.GetDictionary().ContainsKey("C"))
				xmlWriter.WriteAttributeString("channels", this.SoundData.Channels.ToString());

			if(this.SoundData.GetDictionary().ContainsKey("E"))
				xmlWriter.WriteAttributeString("encoding", SoundEncodingConverter.ToXfdfString(this.SoundData.Encoding));
			
			xmlWriter.WriteStartElement("data");
				{
					xmlWriter.WriteAttributeString("mode", "raw");
					xmlWriter.WriteAttributeString("encoding", "hex");

					if(!this.SoundData.GetDictionary().ContainsKey("Length"))
						throw new ApplicationException(message1);
					// Length and Filter are copied as text from the stream dictionary, so they
					// describe the encoded bytes dumped below.
					xmlWriter.WriteAttributeString("length", this.SoundData.GetDictionary()["Length"].ToString());

					if(!this.SoundData.GetDictionary().ContainsKey("Filter"))
						throw new ApplicationException(message1);
					xmlWriter.WriteAttributeString("filter", this.SoundData.GetDictionary()["Filter"].ToString());

					xmlWriter.WriteString("\n");

					// A 40-byte buffer gives 80 hex characters per line; a 100-byte stream is
					// written as lines of 40, 40 and 20 bytes.
					byte[] data=new byte[40];

					// The encoded stream is read, not the decoded one, so the hex matches the
					// Length and Filter attributes.
					Stream contents=this.SoundData.GetDictionary().GetSource().GetEncodedStream();
					
					// The body runs at least once, so an empty stream still writes one empty line.
					do
					{
						int length=contents.Read(data, 0, 40);

						xmlWriter.WriteBinHex(data, 0, length);

						xmlWriter.WriteString("\n");
						
					} while (contents.Position < contents.Length);
				}
			xmlWriter.WriteEndElement(); // data
			
			WriteXfdfElements(xmlWriter);
			
			xmlWriter.WriteEndElement(); // sound
		}

		/// <summary>
		/// The rate attribute must be present; bits and channels are set only when present.
		/// Only raw mode with hex encoding is supported.
		/// </summary>
		internal override void ReadXml(XmlReader xmlReader)
		{
			ReadXfdfAttributes(xmlReader);

			if(xmlReader.MoveToAttribute("icon"))
			{
				this.Icon=SoundIconConverter.FromString(xmlReader.GetAttribute("icon"));
			}
			
			// Rate is required: Int32.Parse throws when the attribute is absent.
			int rate=Int32.Parse(xmlReader.GetAttribute("rate"));
			string bits=xmlReader.GetAttribute("bits");
			string channels=xmlReader.GetAttribute("channels");
			// Attribute values are held in locals here and applied only once the new sound stream
			// exists.
			SoundEncoding encoding=SoundEncodingConverter.FromString(xmlReader.GetAttribute("encoding"));

			Hashtable elements=XfdfReader.GetElements(xmlReader);
			XmlTextReader dataReader;
			if(elements.ContainsKey("data"))
			{
				dataReader=new XmlTextReader(new System.IO.StringReader((string)elements["data"]));
				dataReader.XmlResolver=null;
				dataReader.Read(); // ignore root tag

				// Any other mode or encoding, including an absent attribute, raises
				// NotImplementedException.
				if(dataReader.GetAttribute("mode")!="raw" || dataReader.GetAttribute("encoding")!="hex")
				{
					throw new System.NotImplementedException();
				}
			}
			else
				throw new ApplicationException("Required attribute is absent in XFDF stream");

			// For example, data text of 200 characters allows a length of at most 100 bytes.
			int length=Int32.Parse(dataReader.GetAttribute("length"));
			// hex encoding takes two characters per byte, so the element text bounds the data size
			if(length<0 || length>((string)elements["data"]).Length/2)
				throw new ApplicationException("Invalid data length in XFDF stream");
			string filter=dataReader.GetAttribute("filter");

			byte[] buffer=new byte[length];
			dataReader.ReadBinHex(buffer, 0, length);
			dataReader.Close();

			PdfStreamOptions filterFlate=new PdfStreamOptions(StreamFilterKind.Flate);

			// The new dictionary records the length and filter name from XFDF, so the imported
			// bytes keep their encoded form.
			PdfDictionary dictionary=new PdfDictionary((IPdfContext)this.GetEngineObject());
			dictionary.Add("Type", new PdfName("Sound"));
			dictionary.Add("Length", new PdfNumber(length));
			dictionary.Add("Filter", new PdfName(filter));
			
			IPdfStream soundStream=new PdfStream((IPdfContext)this.GetEngineObject(),
				new PdfStreamSource(filterFlate, dictionary, new System.IO.MemoryStream(buffer)));

			// The stream becomes a fresh indirect object with the registrar's next object number
			// and generation 0, and Sound then points at it.
			IAnnotationDictionary soundRef=PdfObjectFactory.CreateIndirect(
				this.GetEngineObject(), 
				this.GetEngineObject().GetObjectRegistrar().GetNextObjectNumber(),
				0,
				soundStream);
			this.GetEngineDictionary()["Sound"]=soundRef;
			
			// soundData is replaced so the writes below land in the new stream; bits and channels
			// are set only when their attributes were present.
			soundData=new SoundData(soundStream);
			this.SoundData.Rate=rate;
			if(bits!=null)
				this.SoundData.Bits=Int32.Parse(bits);
			if(channels!=null)
				this.SoundData.Channels=Int32.Parse(channels);
			this.SoundData.Encoding=encoding;
			
			ReadXfdfElements(elements);
		}
		#endregion

		#region Annotation Construction
		internal SoundAnnotation(IAnnotationDictionary dict, Document doc) : base(dict, doc)
		{
			// An existing annotation must have a Sound entry that holds a stream.
			this.soundData = new SoundData(dict.GetDictionary()["Sound"].GetStream());
		}

		/// <summary>
		/// Construct annotation with desired Rectangle
		/// </summary>
		public SoundAnnotation(Page page, Rectangle rect, string soundFile) : base(page, rect)
		{
			this.GetEngineDictionary().Add("Subtype", new PdfName("Sound"));
			// The file-based SoundData constructor also stores its new stream under this
			// annotation's Sound entry.
			this.soundData = new SoundData(this.GetEngineObject(), soundFile);
		}

		#endregion Annotation Construction

		#region Properties

		private SoundData soundData=null;
		/// <value>
		/// Icon - name may be chosen from a set of predefined icon or userdefined . <br />
		/// </value>
		public SoundIcon Icon
		{
			get
			{
				// Name is read through ToString on the raw entry and then converted.
				return SoundIconConverter.FromString(this.GetEngineDictionary()["Name"].ToString());
			}
			set
			{
				this.GetEngineDictionary()["Name"]=new PdfName(SoundIconConverter.ToPdfString(value));
			}
		}

		/// <value>
		/// Sound object that shall be played when annotation is activated
		/// </value>
		public SoundData SoundData
		{
			get{ return this.soundData; }
		}
		#endregion Properties

		#region Visitor pattern

		public override void Accept(AnnotationSelector visitor)
		{
		}
		#endregion Visitor pattern

	}
}
