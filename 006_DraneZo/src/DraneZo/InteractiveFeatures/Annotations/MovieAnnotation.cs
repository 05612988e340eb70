using System;

using PdfModel;
using DorroNix;
using PdfConversion;

namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Represents a rectangular region in which a movie or sound is to be presented. PDF 1.5
	/// </summary>
	public sealed class MovieAnnotation : Annotation
	{
		#region Visitor pattern

		public override void Accept(AnnotationSelector visitor)
		{
			visitor.Visit(this);
		}

		#endregion Visitor pattern

		#region Annotation Construction

		private FileSpecification file=null;

		/// <summary>
		/// Construct annotation with desired Rectangle. PDF 1.2
		/// </summary>
		public MovieAnnotation(Page page, Rectangle rect, string movieFile) : base(page, rect)
		{
			this.GetEngineDictionary().Add("Subtype", new PdfName("Movie"));
			this.File = new FileSpecification(movieFile);

			IPdfDictionary movieActivation=new PdfDictionary((IPdfContext)this.GetEngineObject());
			IPdfDictionary movieParameters=new PdfDictionary((IPdfContext)this.GetEngineObject());
			movieParameters.Add("Type", new PdfName("Filespec"));
			movieParameters.Add("F", new PdfString((IPdfContext)movieParameters, movieFile));
			movieActivation.Add("F", movieParameters);
			movieActivation.Add("Poster", new PdfBoolean(true));
			this.GetEngineDictionary().Add("Movie", movieActivation);
		}

		#endregion Annotation Construction

		#region Properties

		/// <summary>
		/// Title - name of annotation. <br /> <i>This value is used<br />
		/// If it's impossible to define window header and when it is wanted to identify the annotation in a menu, combo box or h.t.</i>
		/// </summary>
		public string Title
		{
			get
			{
				return PdfDictionaryHelper.GetString(this.GetEngineDictionary(), "T");
			}
			// Null removes the T entry rather than storing an empty string.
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

		public FileSpecification File
		{
			// File is held only on this object. Changing it does not update the Movie dictionary
			// written by the constructor.
			get  { return file; }
			set  { file = value; }
		}
		#endregion
	}
}
