using System.Drawing;
using DraneZo.Text;

namespace DraneZo.Facades
{
	/// <summary>
	/// Class representing additional information about PDF stamp
	/// </summary>
	public sealed class StampInfo
	{
		/// <summary>
		/// Instances are built by the library for stamps found on a page. Each constructor fills
		/// either image or form and leaves the other null.
		/// </summary>
		private int stampId;
		private int indexOnPage;
		private StampType stampType;
		private Rectangle rectangle;
		private System.Drawing.Image image;
		private DraneZo.XForm form;
		private bool visible;

		/// <summary>
		/// Initializes a new instance of StampInfo class with image
		/// </summary>
		/// <param name="id">Stamp ID of stamp</param>
		/// <param name="stampType">Stamp type(Image, Lines, Form)</param>
		/// <param name="indexOnPage">Order index of stamp on Page</param>
		/// <param name="stampBBox">Bounding box of stamp on the Page</param>
		/// <param name="image">Stamp image</param>
		/// <param name="visible">true if no LayoutFilter. Otherwise returns LayoutFilter config result</param>
		internal StampInfo(int id, StampType stampType, int indexOnPage, Rectangle stampBBox, System.Drawing.Image image, bool visible)
		{
			this.stampId = id;
			this.stampType = stampType;
			this.indexOnPage = indexOnPage;
			this.rectangle = stampBBox;
			this.image = image;
			this.visible = visible;
		}

		/// <summary>
		/// Initializes a new instance of StampInfo class with xForm
		/// </summary>
		/// <param name="id">Stamp ID of stamp</param>
		/// <param name="stampType">Stamp type(Image, Lines, Form)</param>
		/// <param name="indexOnPage">Order index of stamp on Page</param>
		/// <param name="stampBBox">Bounding box of stamp on the Page</param>
		/// <param name="form">XForm object</param>
		/// <param name="visible">true if no LayoutFilter. Otherwise returns LayoutFilter config result</param>
		internal StampInfo(int id, StampType stampType, int indexOnPage, Rectangle stampBBox, XForm form, bool visible)
		{
			this.stampId = id;
			this.stampType = stampType;
			this.indexOnPage = indexOnPage;
			this.rectangle = stampBBox;
			this.form = form;
			this.visible = visible;
		}

		/// <summary>
		/// Stamp ID of stamp
		/// </summary>
		/// <value>Stamp ID</value>
		public int StampId
		{
			get { return stampId; }
		}

		/// <summary>
		/// Order index of stamp on Page
		/// </summary>
		/// <value>Order index</value>
		public int IndexOnPage
		{
			get { return indexOnPage; }
		}

		/// <summary>
		/// Stamp type
		/// </summary>
		/// <value>Stamp type</value>
		public StampType StampType
		{
			get { return stampType; }
		}

		/// <summary>
		/// Rectangle on the Page where the stamp is located
		/// </summary>
		/// <value>Rectangle</value>
		public Rectangle Rectangle
		{
			get { return rectangle; }
		}

		/// <summary>
		/// Stamp image
		/// </summary>
		/// <value>Stamp image</value>
		public System.Drawing.Image Image
		{
			get { return image; }
		}

		/// <summary>
		/// Stamp XForm object
		/// </summary>
		/// <value>Stamp XForm object</value>
		public XForm Form
		{
			get { return form; }
		}

		/// <summary>
		/// Stamp text
		/// </summary>
		/// <value>Text</value>
		public string Text
		{
			// Text is read only from the XForm, so image stamps return an empty string. A new
			// absorber runs on every call, so cache the result when reading it repeatedly.
			get 
			{
				if (this.Form != null)
				{
					TextAbsorber Abs = new TextAbsorber();
					Abs.Visit(this.Form);
					return Abs.Text;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// true if no LayoutFilter. Otherwise returns LayoutFilter configure result
		/// </summary>
		/// <value>bool variable</value>
		public bool Visible
		{
			get { return visible; }
		}
	}
}
