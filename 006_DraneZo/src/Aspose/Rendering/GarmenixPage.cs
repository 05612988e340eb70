using System;
using System.Drawing;
using Aspose.Drawing;

namespace Aspose.Rendering
{
	/// <summary>
	/// Represents a page. Extends GarmenixCompositeNode
	/// </summary>
	[Serializable]
	internal class GarmenixPage : GarmenixCompositeNode
	{
		#region private fields
		private SizeF mSize = SizeF.Empty;
		private readonly int mTray;
		private bool endPage;
		#endregion

		/// <summary>
		/// This overload always uses tray 0.
		/// </summary>
		public GarmenixPage(float width, float height)
			: this(new SizeF(width, height), 0)
		{
			// Do nothing
		}

		/// <summary>
		/// Initializes a new instance of the GarmenixPage class
		/// </summary>
		/// <param name="size">page size</param>
		/// <param name="tray">tray</param>
		public GarmenixPage(SizeF size, int tray):base()
		{
			this.mSize = size;
			this.mTray = tray;
		}

		#region properties
		/// <summary>
		/// Gets or sets size
		/// </summary>
		public SizeF Size
		{
			get
			{
				return this.mSize;
			}
			set
			{
				this.mSize = value;
			}
		}

		/// <summary>
		/// Gets width
		/// </summary>
		public float Width => this.mSize.Width;

		/// <summary>
		/// Gets height
		/// </summary>
		public float Height => this.mSize.Height;

		/// <summary>
		/// Convert.ToInt32 rounds to the nearest integer with ties to even, so 10.5 gives 10 and
		/// 11.5 gives 12.
		/// </summary>
		public int WidthAsInt => Convert.ToInt32(this.Width);

        public int HeightAsInt => Convert.ToInt32(this.Height);

        /// <summary>
        /// Gets tray
        /// </summary>
        public int Tray => this.mTray;

		public bool EndPage
		{
			get
			{
				return endPage;
			}
			set
			{
				this.endPage = value;
			}
		}
		#endregion

		/// <summary>
		/// Vistor
		/// </summary>
		/// <param name="renderer">renderer</param>
		public override void Accept(GarmenixRendererBase renderer)
		{
			// BeginPage runs outside the try, so if it throws, EndPage is not called.
			renderer.BeginPage(this);
			try
			{
				base.Accept(renderer);
			}
			catch (RenderingException)
			{
				// EndPage still runs when a RenderingException escapes a child, keeping begin and
				// end calls paired; other exception types skip EndPage.
				renderer.EndPage(this);
                throw;
			}
			renderer.EndPage(this);
		}
	}
}
