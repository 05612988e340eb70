using System;
using System.Globalization;
using System.IO;
using System.Text;

using PdfModel;
using DorroNix;
using PdfStreams;
using PdfConversion;


namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Screen annotation. Displays content from Shockwave file. PDF 1.5
	/// </summary>
	public sealed class ScreenAnnotation : Annotation
	{
		#region Annotation Construction


		internal ScreenAnnotation(IAnnotationDictionary dict, Document doc) : base(dict, doc){}

		/// <summary>
		/// Construct annotation with desired Rectangle. PDF 1.5
		/// </summary>
		/// <param name="page">Page to add annotation</param>
		/// <param name="rect">Location of annotation</param>
		/// <param name="mediaFile">Shockwave file with content</param>
		public ScreenAnnotation(Page page, Rectangle rect, string mediaFile) : base(page, rect)
		{
			// The match is case-sensitive, so only ".swf" and ".SWF" pass. ".Swf" is rejected.
			string extension=Path.GetExtension(mediaFile);
			if(!(extension==".swf" || extension==".SWF"))
				throw new System.NotImplementedException("Only SWF files are supported now.");

			this.GetEngineDictionary().Add("Subtype", new PdfName("Screen"));

			// The action is created before the title and appearance. The constructor throws before
			// the dictionary is changed when the extension is wrong.
			this.Action=new RenditionAction(mediaFile, this);

			this.Title="Annotation from "+Path.GetFileName(mediaFile);

			// Draw the rectangle with a black one point- width line
			Rectangle internalRect=new Rectangle(0, 0, rect.URX-rect.LLX-1, rect.URY-rect.LLY-1);
			// Coordinates are offset by half a point so the 1-point stroke lies inside the box.
			// For a 100x50 rect, internalRect is 0 0 99 49 and the drawn rectangle is "0.5 0.5 98
			// 48 re".
			string contens=string.Format(CultureInfo.InvariantCulture, "0 G 1 w {0} {1} {2} {3} re s", internalRect.LLX+0.5, internalRect.LLY+0.5, internalRect.URX-1, internalRect.URY-1);
			
			IPdfDictionary appearance=PdfObjectFactory.CreateDictionary(page.enginePage);
			IPdfStream drawing=PdfObjectFactory.CreateStream(appearance, StreamFilterKind.None, Encoding.ASCII.GetBytes(contens));
			drawing.Add("BBox", internalRect.ToArray(drawing));
			drawing.Add("Type", PdfObjectFactory.CreateName("XObject"));
			drawing.Add("Subtype", PdfObjectFactory.CreateName("Form"));
			appearance.Add("N", drawing);
			this.GetEngineDictionary().Add("AP", appearance);
		}
		#endregion Annotation Construction

		#region Visitor pattern

		public override void Accept(AnnotationSelector visitor)
		{
			visitor.Visit(this);
		}

		#endregion Visitor pattern

		#region Properties
		/// <value>
		/// Title - name of annotation. <br /> <i>This value is used<br />
		/// If it's impossible to define window header and when it is wanted to identify the annotation in a menu, combo box or h.t.</i>
		/// </value>
		public string Title
		{
			get
			{
				return PdfDictionaryHelper.GetString(this.GetEngineDictionary(), "T");
			}
			set
			{
				if(value!=null)
				{
					this.GetEngineDictionary()["T"]=new PdfString((IPdfContext)this.GetEngineObject(), value);
				}
				else
				{
					this.GetEngineDictionary().Remove("T");
				}
			}
		}

		/// <summary>
		/// Specifies an action to be performed when the annotation is activated 
		/// </summary>
		public PdfAction Action
		{
			get
			{
				// Throws when there is no A entry.
				IPdfDictionary first=this.GetEngineDictionary()["A"].GetDictionary();
				return PdfAction.CreateHandler(first);
			}
			private set
			{
				IPdfValue indirectObject;
				// An existing indirect reference is reused so that the action object is shared
				// rather than copied.
				if(value.GetIndirectReference() != null)
				{
					indirectObject=value.GetIndirectReference();
				}
				else
				{
					indirectObject=value.ToPdfObject();
				}
				this.GetEngineDictionary()["A"]=indirectObject;
			}
		}
		#endregion Properties
	}
}
