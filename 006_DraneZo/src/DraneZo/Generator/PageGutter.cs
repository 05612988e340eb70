namespace DraneZo.Generator
{
    using System;

    /// <summary>
    /// Represents info about gutter in the page.
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class PageGutter
	{
		/// <summary>
		/// Size starts at 0 and placement at the enum's default. Neither is checked against the
		/// page size or margins.
		/// </summary>
		private float gutterSize;
		private GutterPlacementType gutterPlacement;

		/// <summary>
		/// Initializes a new instance of the 
		/// DraneZo.Generator.PageGutter class.
		/// </summary>
		public PageGutter()
		{
		}

		/// <summary>
		/// Gets or sets the size of the gutter.
		/// </summary>
		public float Size
		{
			get{return this.gutterSize;}
			set{this.gutterSize = value;}
		}

		/// <summary>
		/// Gets or sets the placement of the gutter.
		/// </summary>
		public GutterPlacementType Placement
		{
			get{return this.gutterPlacement;}
			set{this.gutterPlacement = value;}
		}
	}
}
