using System.Linq;

namespace DraneZo.Text
{
	/// <summary>
	/// Markup options to modify PDF paragraphs extraction algorithm.
	/// Provides the ability to set the search region, the break length of the sections
	/// into which the PDF page is divided.
	/// </summary>
	public sealed class ParagraphAbsorberOptions
	{
		/// <summary>
		/// Gets or sets a horizontal threshold size to split sections when this
		/// size of the page contains only permeable points.
		/// </summary>
		/// <remarks>Relative to the page size. Values from 0.0 to 1.0.
		/// </remarks>
		public double SectionUnbreakingHorizontalOverride
		{
			get
			{
				return this.sectionUnbreakingAreaOverPageHorizontal;
			}
			set
			{
				this.sectionUnbreakingAreaOverPageHorizontal = value;
			}
		}

		/// <summary>
		/// Gets or sets a vertical threshold size to split sections when this
		/// size of the page contains only permeable points.
		/// </summary>
		/// <remarks>Relative to the page size. Values from 0.0 to 1.0.
		/// </remarks>
		public double SectionUnbreakingVerticalOverride
		{
			get
			{
				return this.sectionUnbreakingAreaOverPageVertical;
			}
			set
			{
				this.sectionUnbreakingAreaOverPageVertical = value;
			}
		}

		/// <summary>
		/// Gets or sets a rectangular area to search paragraphs.
		/// </summary>
		public Rectangle SearchRectangle
		{
			get
			{
				return this.searchRectangle;
			}
			set
			{
				this.searchRectangle = value;
			}
		}

		private Rectangle searchRectangle;

		private double sectionUnbreakingAreaOverPageVertical = 0.005;

		private double sectionUnbreakingAreaOverPageHorizontal = 0.005;
	}
}
