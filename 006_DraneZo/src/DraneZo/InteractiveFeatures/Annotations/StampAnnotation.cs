/*
 * Converts a rubber-stamp markup annotation to and from an XFDF stamp element, and lets callers
 * supply a raster image as its normal appearance. WriteXml emits the icon when present and the
 * shared child elements. It then writes an appearance element: the AP entry encoded by
 * StampAppearanceCodec, or a fixed built-in encoded appearance when AP is absent. ReadXml decodes
 * that element back into the dictionary. Setting Image builds a form XObject that paints the image
 * at its pixel size and stores it as the N appearance state.
 */
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

using PdfModel;
using DorroNix;
using PdfConversion;
using PdfAppearances;

namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Interactive rubber star or the words PAID, APPROVED…, etc. _A— name may be chosen from a set of predefined icon or userdefined. Standard values are:
	///   DRAFT, APPROVED, NOT_APPROVED, FOR_PUBLIC_RELEASE, FOR_COMMENT, PUBLIC_RELEASE, REVIEWED, REJECTED, ACCEPTED, NEW_APPROVED, TOP_SECRET, PUBLIC, HIGH_TECHNICAL, LOW_TECHNICAL
	/// </summary>
	public sealed class StampAnnotation : MarkupAnnotation
	{
		#region Methods

		internal override void WriteXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("stamp");
			WriteXfdfAttributes(xmlWriter);

			if(this.GetEngineDictionary().ContainsKey("Name"))
			{
				// The icon is written from the raw Name entry's text, not through
				// StampIconConverter.
				xmlWriter.WriteAttributeString("icon", this.GetEngineDictionary()["Name"].ToString());
			}

			WriteXfdfElements(xmlWriter);
			// In this writer the appearance element comes after the shared elements, so it is the
			// last child of stamp.
			xmlWriter.WriteStartElement("appearance");

		IPdfValue appearance = this.GetEngineDictionary()["AP"];
		string appearanceBase64;
		// A present AP is encoded whatever it contains; only a missing AP selects the built-in
		// text below.
		if (appearance != null)
		{
			appearanceBase64 = StampAppearanceCodec.Encode(appearance);
		}
		else
		{
			StringBuilder appearanceString = new StringBuilder();

			#region Appearance dictionary stream

			// The built-in encoded appearance is emitted unchanged when the annotation has no AP
			// entry.
			appearanceString.Append("PERJQ1QgS0VZPSJBUCI+CjxTVFJFQU0gS0VZPSJOIiBERUZJTkU9IiI+CjxBUlJBWSBLRVk9IkJC\n");
			appearanceString.Append("b3giPgo8RklYRUQgVkFMPSI2NS4xNzQxMDMiLz4KPEZJWEVEIFZBTD0iNDUxLjkyNDAxMSIvPgo8\n");
			appearanceString.Append("RklYRUQgVkFMPSIxNjQuODY3OTk2Ii8+CjxGSVhFRCBWQUw9IjQ4Mi4yNjA5ODYiLz4KPC9BUlJB\n");
			appearanceString.Append("WT4KPElOVCBLRVk9IkZvcm1UeXBlIiBWQUw9IjEiLz4KPElOVCBLRVk9Ikxlbmd0aCIgVkFMPSIx\n");
			appearanceString.Append("MTIiLz4KPEFSUkFZIEtFWT0iTWF0cml4Ij4KPEZJWEVEIFZBTD0iMSIvPgo8RklYRUQgVkFMPSIw\n");
			appearanceString.Append("Ii8+CjxGSVhFRCBWQUw9IjAiLz4KPEZJWEVEIFZBTD0iMSIvPgo8RklYRUQgVkFMPSItNjUuMTc0\n");
			appearanceString.Append("MTAzIi8+CjxGSVhFRCBWQUw9Ii00NTEuOTI0MDExIi8+CjwvQVJSQVk+CjxESUNUIEtFWT0iUmVz\n");
			appearanceString.Append("b3VyY2VzIj4KPEFSUkFZIEtFWT0iUHJvY1NldCI+CjxOQU1FIFZBTD0iUERGIi8+CjwvQVJSQVk+\n");
			appearanceString.Append("CjwvRElDVD4KPE5BTUUgS0VZPSJTdWJ0eXBlIiBWQUw9IkZvcm0iLz4KPE5BTUUgS0VZPSJUeXBl\n");
			appearanceString.Append("IiBWQUw9IlhPYmplY3QiLz4KPERBVEEgTU9ERT0iRklMVEVSRUQiIEVOQ09ESU5HPSJBU0NJSSI+\n");
			appearanceString.Append("NjYuMTc0MSA0NTIuOTI0IDk3LjY5MzkgMjguMzM3IHJlClMKNjYuMTc0MSA0ODEuMjYxIG0KMTYz\n");
			appearanceString.Append("Ljg2OCA0NTIuOTI0IGwKUwoxNjMuODY4IDQ4MS4yNjEgbQo2Ni4xNzQxIDQ1Mi45MjQgbApTCjwv\n");
			appearanceString.Append("REFUQT4KPC9TVFJFQU0+CjwvRElDVD4=");

			#endregion Appearance dictionary stream

			appearanceBase64 = appearanceString.ToString();
		}
			xmlWriter.WriteString(appearanceBase64);

			xmlWriter.WriteEndElement(); // appearance
			xmlWriter.WriteEndElement(); // stamp
		}

		internal override void ReadXml(XmlReader xmlReader)
		{
			ReadXfdfAttributes(xmlReader);

			if(xmlReader.MoveToAttribute("icon"))
			{
				this.Icon=StampIconConverter.FromString(xmlReader.GetAttribute("icon"));
			}

			Hashtable elements=XfdfReader.GetElements(xmlReader);

			// Without an appearance element, the dictionary's existing AP is left as it is.
			if(elements.ContainsKey("appearance"))
			{
				string appearance=(string)elements["appearance"];
				// Decode writes into the annotation's own dictionary rather than returning a
				// value.
				StampAppearanceCodec.Decode(appearance, GetEngineDictionary());
			}
			

			ReadXfdfElements(elements);
		}

		#endregion Methods

		#region Annotation Construction

		/// <summary>
		/// Construct annotation with desired Rectangle. PDF 1.1
		/// </summary>
		public StampAnnotation(Page page, Rectangle rect) : base(page, rect)
		{
			this.GetEngineDictionary().Add("Subtype", new PdfName("Stamp"));
		}

		internal StampAnnotation(IAnnotationDictionary dict, Document doc) : base(dict, doc){}

		#endregion Annotation Construction

		#region Properties

		/// <summary>
		/// Defines old image of annotation
		/// </summary>
		private Stream stream;

		/// <summary>
		/// Defines image of annotation
		/// It's necessary to initialize before annotation invokes! 
		/// </summary>
		public Stream Image
		{
			get { return stream; }
			set	
			{
				// The stream is kept even when null; a null value only skips building the
				// appearance.
				stream=value;

				if (stream != null)
				{
					// An appearance entry is ensured before the new form is added to States under
					// N.
					EnsureAppearanceEntry();

					XForm form = XForm.CreateNewForm(this.GetEngineObject());
					form.Resources.Images.Add(stream);

					// The image is loaded here only for its pixel width and height, and it is
					// disposed once the operators are built.
					System.Drawing.Image image = System.Drawing.Image.FromStream(stream);
					form.Matrix=new DraneZo.DOM.Matrix();
					// BBox and the cm matrix both use the pixel size, so a 200x100 image fills a
					// 200 by 100 box at the origin.
					form.BBox = new Rectangle(0, 0, image.Width, image.Height);

					// GSave and GRestore bracket the scaling so the matrix change stays inside
					// this content.
					form.Contents.Add
						(
						new Operator.GSave(),
						new Operator.ConcatenateMatrix(image.Width, 0, 0, image.Height, 0, 0),
						new Operator.Do("Im0"),
						new Operator.GRestore()
						);
					image.Dispose();

					this.States.Add("N", form);
				}

			}
		}

		/// <value>
		/// Icon - name may be chosen from a set of predefined icon or userdefined . <br />
		/// </value>
		public StampIcon Icon
		{
			get
			{
				// The Name value is read through the helper and converted, so the converter
				// decides the result for a missing Name.
				string iconName=PdfDictionaryHelper.GetNameValue(this.GetEngineDictionary(), "Name");
				
				return StampIconConverter.FromString(iconName);
			}
			set
			{
				this.GetEngineDictionary()["Name"]=new PdfName(StampIconConverter.ToPdfString(value));
			}
		}
		#endregion
		#region Visitor pattern

		public override void Accept(AnnotationSelector visitor)
		{
			visitor.Visit(this);
		}
		#endregion
	}
}
