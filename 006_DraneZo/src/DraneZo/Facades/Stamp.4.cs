using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DraneZo.Annotations;
using DraneZo.Text;
using Rectangle = DraneZo.Rectangle;
namespace DraneZo.Facades
{
	///<summary>   
	/// Class representing new Stamp object 
	/// It supports text, image and PDF page stamps
	/// </summary> 
	public sealed class Stamp
	{
		private FormattedText logo;
		private System.IO.Stream imageStream;
		private string imagePath;
		private string pdfPath;
		private System.IO.Stream sourceStream;
		private Page sourcePage;

		private double xIndent;
		private double yIndent;
		/// <summary>
		/// -1 means no size was set: CreateStamp applies width and height only when above zero, so
		/// the image otherwise keeps its own size.
		/// </summary>
		private double imageWidth=-1;
		private double imageHeight=-1;
		private double opacity=1;

		private int stampPageNumber;
		private int sourcePageNumber;
		private int[] stampPages;

		private bool background;
		private float rotateAngle;
		private int stampId;
		private BlendingColorSpace blendingSpace;

		private DraneZo.Text.TextState logoTextState;
		/// <summary>
		/// Defaults to full quality; the Quality setter keeps the value within 0 to 100.
		/// </summary>
		private int quality=100;
		/// <summary> 
		///Constructor
		/// </summary>          
		public Stamp()
		{
		}
		///<summary>
		/// Gets or sets stamp id.
		/// </summary>
		public int StampId
		{
			get
			{
				return (int)stampId;
			}
			set
			{
				// Zero is the unset default, and CreateStamp assigns an id only when it is above
				// zero, so zero and negatives are rejected here.
				if(value<=0)
					throw new System.Exception("value must be >0");
				stampId=value;
			}
		}
		///<summary>
		/// Gets and sets quality of placed image.
		/// </summary>
		public int Quality
		{
			get
			{
				return (int)quality;
			}
			set
			{
				if(value<0||value>100)
					throw new System.ArgumentException("Image strorage quality must be between 0 and 100");
				quality=value;
			}
		}
		///<summary>
		/// Gets and sets Stamp opacity.
		///</summary>
		public float Opacity
		{
			get
			{
				return (float)opacity;
			}
			set
			{
				// Out-of-range values are clamped, not rejected: 1.5 is stored as 1.0 and -0.2 as
				// 0.0.
				if (value<0.0f)
				{
                    opacity = 0.0;
                    return;
				}
				if (value>1.0f)
				{
                    opacity = 1.0;
                    return;
				}
                opacity = (double)value;
			}
		}        
        ///<summary>
        ///Gets or sets stamp PageNumber.
        ///</summary>
        public int PageNumber
        {
            get
            {
                return stampPageNumber;
            }
            set
            {
                stampPageNumber = value;
            }
        }
        ///<summary>
        ///Gets or sets stamp Pages.
        ///</summary>
        public int[] Pages
        {
            get
            {
                return stampPages;
            }
            set
            {
                stampPages = value;
            }
        }
		///<summary>
		///Gets or sets stamp Rotation
		///</summary>
		public float Rotation
		{
			get
			{
				return rotateAngle;
			}
			set
			{
				rotateAngle=value;
			}
		}
        ///<summary>
        /// Gets or sets IsBackground flag.
        ///</summary>
        public bool IsBackground
        {
            get
            {                
                return background;
            }
            set
            {
                background = value;
            }
        }
		///<summary>
		/// Gets or sets the blending color space.
		/// </summary>
		public BlendingColorSpace BlendingSpace
		{
			get
			{
				return blendingSpace;
			}
			set
			{
				blendingSpace=value;
			}
		}
		
		/// <summary>
		/// Binding PDF file to stamp.
		/// </summary>
		/// <param name="pdfFile">PDF file path.</param>
		/// <param name="pageNumber">Page number inside document.</param>          
		public void BindPdf(String pdfFile, int pageNumber)
		{
			// Clears any earlier text, PDF or image binding so the new source is the one
			// CreateStamp picks up.
			ResetVisuals();
			pdfPath = pdfFile;
            sourcePageNumber = pageNumber;
		}
		/// <summary>
        /// Binding PDF file to stamp.
		/// </summary>
		/// <param name="pdfStream">Pdf file input stream.</param>
        /// <param name="pageNumber">Page number inside document.</param>         
		public void BindPdf(System.IO.Stream pdfStream, int pageNumber)
		{
			ResetVisuals();
			sourceStream = pdfStream;
            sourcePageNumber = pageNumber;
		}
        
		/// <summary>
		/// Binding image to stamp.
		/// </summary>
		/// <param name="imageFile">Image file path</param>          
		public void BindImage(String imageFile)
		{
			ResetVisuals();
			imageStream=null;
			imagePath=imageFile;
		}
	
    
		/// <summary>
		/// Binding text to stamp.
		/// </summary>
		/// <param name="formattedText">Fortmatted text object.</param>          
		public void BindLogo(FormattedText formattedText)
		{
			ResetVisuals();
			logo = formattedText;
		}
		/// <summary>
		/// Binding TextState to stamp.
		/// </summary>
		/// <param name="textState">Text state object.</param> 
		public void BindTextState(DraneZo.Text.TextState textState)
		{
			// Does not reset other bindings; the state is used only when a text logo is bound.
			logoTextState = textState;
		}
		///<summary>
		/// Setting Stamp location.
		///</summary>    
		public void SetOrigin(float originX, float originY)
		{
            xIndent = originX;
            yIndent = originY;
		}
		/// <summary>
		/// Setting Stamp image size.
		///</summary> 
		public void SetImageSize(float width, float height)
		{
            imageWidth = width;
            imageHeight = height;
		}

		/// <summary>
		/// Binding image to stamp.
		/// </summary>
		/// <param name="image">Image input stream.</param>          
        public void BindImage(System.IO.Stream image)
		{
			ResetVisuals();
			imagePath=null;
			imageStream=image;
		}
    
    
    
		/// <summary>
		/// Loads any bound source PDF first so sourcePage is set, then chooses text, image or page
		/// stamp in that order. Each call loads the source document again. With nothing bound it
		/// throws ArgumentException.
		/// </summary>
		internal DraneZo.Stamp CreateStamp()
		{
			if (sourceStream != null)
			{			    
                SetFileObjectStamp(new Document(sourceStream), sourcePageNumber);
			}
			else if (pdfPath != null)
			{
                SetFileObjectStamp(new Document(pdfPath), sourcePageNumber);
			}
		

			DraneZo.Stamp n=null;
			//Binding text
			if (logo != null)
			{
				n = new DraneZo.TextStamp(logo);
                // The bound text state is applied first; the colour, font and size taken from the
                // logo below then overwrite those fields.
                if (logoTextState!=null)
                {
                    ((TextStamp)n).TextState.ApplyChangesFrom(logoTextState);
                }                
				((DraneZo.TextStamp)n).TextState.ForegroundColor =DraneZo.Color.FromRgb(logo.hdpr());
				((DraneZo.TextStamp)n).TextState.BackgroundColor =DraneZo.Color.FromRgb(logo.hdps());
				((DraneZo.TextStamp)n).TextState.Font =logo.hdpt();
				((DraneZo.TextStamp)n).TextState.FontSize =logo.hdpu();
			}
			//Binding image
			else if (imageStream != null || imagePath != null)
			{
				if (imageStream != null)
				{ 
					n =new DraneZo.ImageStamp(imageStream);	

				}
				else if (imagePath != null)
				{
					n = new DraneZo.ImageStamp(imagePath);
				}
                
				if (imageWidth > 0)
				{
					((DraneZo.ImageStamp)n).Width=(double)imageWidth;
				}
				if (imageHeight > 0)
				{
					((DraneZo.ImageStamp)n).Height =(double)imageHeight;
				}
                ((ImageStamp)n).Quality = Quality;				
			}
			//Binding pdf page
			else if (sourcePage != null)
			{
				n =new DraneZo.PdfPageStamp(sourcePage);
			}
			else
			{
				throw new System.ArgumentException("Unsupported stamp type.");
			}
			// Placement, opacity, layering and rotation apply the same way to every stamp kind.
			n.XIndent =xIndent;
			n.YIndent =yIndent;
			n.Opacity =opacity;
			n.Background = IsBackground;  
			n.RotateAngle = rotateAngle;
			if(StampId>0)
			{
				n.setStampId(StampId);
			}  
			return n;
		}

		private void ResetVisuals()
		{
			imageStream = null;
			imagePath = null;
			logo = null;
            sourcePage = null;
			sourceStream = null;
			pdfPath = null;
            sourcePageNumber = 0;			
		}
		private void SetFileObjectStamp(Document doc, int page)
		{
			// Page numbers are 1-based; the 0 left by ResetVisuals, or a number above the page
			// count, is rejected.
			if(page < 1 || page >doc.Pages.Count)
			{
				doc.Dispose();
				throw new Exception("The page number can not be negative or greater then page count in source file");
			}
            sourcePage = doc.Pages.hhnq(page);
		}
	}	
}
