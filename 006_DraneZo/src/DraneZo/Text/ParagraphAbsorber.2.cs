using System;
using System.Collections.Generic;
using System.Linq;
using DraneZo.Facades;

namespace DraneZo.Text
{
	/// <summary>
	/// Represents a class for markup of a PDF paragraph.
	/// </summary>
	public class ParagraphAbsorber
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.Text.ParagraphAbsorber" /> class.
		/// </summary>
		/// <remarks>Section search depth is set to the default value of 3.
		/// Use <see cref="T:DraneZo.Text.ParagraphAbsorberOptions" /> for special search properties.
		/// </remarks>
		public ParagraphAbsorber()
		{
			this.isMulticolumnAllowed = false;
			this.replaceOptions = new TextReplaceOptions(TextReplaceOptions.Scope.REPLACE_FIRST);
			this.replaceOptions.ReplaceAdjustmentAction = TextReplaceOptions.ReplaceAdjustment.AdjustSpaceWidth;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.Text.ParagraphAbsorber" /> class. For all other
		/// parameters, the default values will be used.
		/// </summary>
		/// <param name="sectionsSearchDepth">Section search depth. The search is a recursive bitwise subdivision
		/// of the page rectangle into 4 parts.</param>
		public ParagraphAbsorber(int sectionsSearchDepth) : this()
		{
			this.sectionsSearchDepth = sectionsSearchDepth;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.Text.ParagraphAbsorber" /> class with the
		/// <see cref="T:DraneZo.Text.ParagraphAbsorberOptions" /> parameters. Section search depth is set to a default
		/// value of 3.
		/// </summary>
		/// <param name="paragraphAbsorberOptions">Defines the behavior settings of the paragraph extractor.</param>
		public ParagraphAbsorber(ParagraphAbsorberOptions paragraphAbsorberOptions) : this()
		{
			this.paragraphAbsorberOptions = paragraphAbsorberOptions;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.Text.ParagraphAbsorber" /> class with the
		/// <see cref="T:DraneZo.Text.ParagraphAbsorberOptions" /> parameters.
		/// </summary>
		/// <param name="sectionsSearchDepth">Section search depth. The search is a recursive bitwise subdivision
		/// of the page rectangle into 4 parts.</param>
		/// <param name="paragraphAbsorberOptions">Defines the behavior settings of the paragraph extractor.</param>
		public ParagraphAbsorber(int sectionsSearchDepth, ParagraphAbsorberOptions paragraphAbsorberOptions) : this()
		{
			this.sectionsSearchDepth = sectionsSearchDepth;
			this.paragraphAbsorberOptions = paragraphAbsorberOptions;
		}

		/// <summary>
		/// Gets a collection of found paragraphs.
		/// </summary>
		public List<PageMarkup> PageMarkups
		{
			get
			{
				return this.pageMarkupCollection;
			}
		}

		/// <summary>
		/// Gets or sets section search depth.
		/// </summary>
		public int SectionsSearchDepth
		{
			get
			{
				return this.sectionsSearchDepth;
			}
			set
			{
				this.sectionsSearchDepth = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether multicolumn paragraphs correction is allowed for the document.
		/// </summary>
		/// <remarks>
		/// Setting of this parameter is only needed for Paragraph Absorber 
		/// and is taken into account during correction of multicolumn markup.
		/// </remarks>
		public bool IsMulticolumnParagraphsAllowed
		{
			get
			{
				return this.isMulticolumnAllowed;
			}
			set
			{
				if (this.isMulticolumnAllowed == value)
				{
					return;
				}
				if (value)
				{
					this.CorrectMulticolumnParagraphsMarkup();
				}
				else
				{
					this.ReturnOriginalParagraphsMarkup();
				}
				this.isMulticolumnAllowed = value;
			}
		}

		/// <summary>
		/// Gets or sets the options that determine the behavior settings of the paragraph extractor.
		/// </summary>
		public ParagraphAbsorberOptions ParagraphAbsorberOptions
		{
			get
			{
				return this.paragraphAbsorberOptions;
			}
			set
			{
				this.paragraphAbsorberOptions = value;
			}
		}

		/// <summary>
		/// Gets or sets the options that determine the behavior settings when replacing text in the PDF paragraphs.
		/// </summary>
		public TextReplaceOptions TextReplaceOptions
		{
			get
			{
				return this.replaceOptions;
			}
			set
			{
				this.replaceOptions = value;
			}
		}

		/// <summary>
		/// Extracts all paragraphs in the document.
		/// </summary>
		/// <param name="doc">Document for paragraphs extraction.</param>
		public void Visit(Document doc)
		{
			foreach (object obj in doc.Pages)
			{
				Page page = (Page)obj;
				this.Visit(page);
			}
			if (this.IsMulticolumnParagraphsAllowed)
			{
				this.CorrectMulticolumnParagraphsMarkup();
			}
		}

		/// <summary>
		/// Extracts all paragraphs of the page. When you call the Visit() method again, new data will be added
		/// to the collection.
		/// </summary>
		/// <param name="page">Page for paragraphs extraction.</param>
		public void Visit(Page page)
		{
			PageMarkup pageMarkup;
			if (this.paragraphAbsorberOptions != null)
			{
				this.sectionUnbreakingAreaOverPageVertical = this.paragraphAbsorberOptions.SectionUnbreakingVerticalOverride;
				this.sectionUnbreakingAreaOverPageHorizontal = this.paragraphAbsorberOptions.SectionUnbreakingHorizontalOverride;
				pageMarkup = new PageMarkup(this.paragraphAbsorberOptions.SearchRectangle, this.replaceOptions);
			}
			else
			{
				pageMarkup = new PageMarkup(this.replaceOptions);
			}
			pageMarkup.AbsorbPage(page);
			this.DecompositePageMarkup(pageMarkup);
			pageMarkup.FilterSectionFragments();
			Matrix matrix = new Matrix();
			if (Math.Abs(pageMarkup.Rectangle.LowerLeftX) > 0.0001 || Math.Abs(pageMarkup.Rectangle.LowerLeftY) > 0.0001)
			{
				matrix = new Matrix(1.0, 0.0, 0.0, 1.0, -1.0 * pageMarkup.Rectangle.LowerLeftX, -1.0 * pageMarkup.Rectangle.LowerLeftY);
			}
			foreach (MarkupSection markupSection in pageMarkup.Sections)
			{
				markupSection.ParagraphSplitTest();
				markupSection.TransposeParagraphsToSection(matrix);
				foreach (MarkupParagraph markupParagraph in markupSection.Paragraphs)
				{
					markupParagraph.RecalculateInfoTransformation(page.RotationMatrix.Reverse().Multiply(matrix));
				}
			}
			this.pageMarkupCollection.Add(pageMarkup);
		}

		/// <summary>
		/// Divides the page into several sections to enhance the accuracy of markup for multicolumn PDF documents.
		/// </summary>
		/// <param name="pageMarkup">The markup of the required page.</param>
		private void DecompositePageMarkup(PageMarkup pageMarkup)
		{
			this.rowOccupancyThreshold = (int)Math.Round((double)pageMarkup.GetOccupancyGrid().GetUpperBound(0) * this.rowOccupancyFactor);
			this.columnOccupancyThreshold = (int)Math.Round((double)pageMarkup.GetOccupancyGrid().GetUpperBound(1) * this.columnOccupancyFactor);
			this.verticalGapThreshold = (int)Math.Round((double)pageMarkup.GetOccupancyGrid().GetUpperBound(1) * this.sectionUnbreakingAreaOverPageVertical);
			this.horizontalGapThreshold = (int)Math.Round((double)pageMarkup.GetOccupancyGrid().GetUpperBound(0) * this.sectionUnbreakingAreaOverPageHorizontal);
			int num = (int)Math.Floor(pageMarkup.GetAverageFontSize() * 0.8);
			this.horizontalGapThreshold = Math.Max(this.horizontalGapThreshold, num);
			for (int i = 1; i <= 2 * this.sectionsSearchDepth; i++)
			{
				List<MarkupSection> list = new List<MarkupSection>();
				foreach (MarkupSection markupSection in pageMarkup.Sections)
				{
					List<MarkupSection> list2 = new List<MarkupSection>();
					if (i % 2 == 1)
					{
						this.VerticalLinesChecking(markupSection, pageMarkup.GetOccupancyGrid(), ref list2);
					}
					else
					{
						this.HorizontalLinesChecking(markupSection, pageMarkup.GetOccupancyGrid(), ref list2);
					}
					list.AddRange(list2);
				}
				pageMarkup.SetSections(list);
			}
			pageMarkup.SetSections(this.OrderMarkedSections(pageMarkup.Sections));
		}

		/// <summary>
		/// Splits the section into horizontal bands separated by runs of rows that hold no more occupied points
		/// than the row threshold.
		/// </summary>
		/// <param name="section">The section to decomposite.</param>
		/// <param name="exclusivePoints">Matrix representing page areas, with a point at some coordinates
		/// indicating a glyph.</param>
		/// <param name="decomposedSections">The new sections.</param>
		private void VerticalLinesChecking(MarkupSection section, byte[,] exclusivePoints, ref List<MarkupSection> decomposedSections)
		{
			int[] intPageBoundaries = ParagraphAbsorber.ToPixelBounds(section.Rectangle, (double)section.GetTransposedTextFragmentsResolutionFactor());
			int[] array = new int[intPageBoundaries[3] - intPageBoundaries[1] + 1];
			for (int i = intPageBoundaries[0]; i <= intPageBoundaries[2]; i++)
			{
				for (int j = intPageBoundaries[1]; j <= intPageBoundaries[3]; j++)
				{
					array[j - intPageBoundaries[1]] += (int)exclusivePoints[i, j];
				}
			}
			int num = intPageBoundaries[1];
			int num2 = intPageBoundaries[1];
			bool flag = false;
			int num3 = 0;
			for (int k = intPageBoundaries[1]; k <= intPageBoundaries[3]; k++)
			{
				if (!flag)
				{
					num = k;
					num2 = k;
				}
				if (array[k - intPageBoundaries[1]] > this.rowOccupancyThreshold)
				{
					flag = true;
					num2 = k;
					num3 = 0;
				}
				else
				{
					num3++;
					if (flag && num3 > this.verticalGapThreshold)
					{
						int[] pageDim = new int[]
						{
							intPageBoundaries[0],
							num,
							intPageBoundaries[2],
							num2
						};
						decomposedSections.Add(new MarkupSection(ParagraphAbsorber.ToRectangle(pageDim, (double)section.GetTransposedTextFragmentsResolutionFactor()), section.GetOldToNewSectionMatrix(), this.replaceOptions));
						flag = false;
					}
				}
			}
			if (!flag)
			{
				return;
			}
			int[] pageDim2 = new int[]
			{
				intPageBoundaries[0],
				num,
				intPageBoundaries[2],
				num2
			};
			if (pageDim2[3] - pageDim2[1] > 0)
			{
				decomposedSections.Add(new MarkupSection(ParagraphAbsorber.ToRectangle(pageDim2, (double)section.GetTransposedTextFragmentsResolutionFactor()), section.GetOldToNewSectionMatrix(), this.replaceOptions));
			}
		}

		/// <summary>
		/// Splits the section into vertical columns separated by runs of columns that hold no more occupied points
		/// than the column threshold.
		/// </summary>
		/// <param name="section">The section to decomposite.</param>
		/// <param name="exclusivePoints">Matrix representing page areas, with a point at some coordinates
		/// indicating a glyph.</param>
		/// <param name="decomposedSections">The new sections.</param>
		private void HorizontalLinesChecking(MarkupSection section, byte[,] exclusivePoints, ref List<MarkupSection> decomposedSections)
		{
			int[] intPageBoundaries = ParagraphAbsorber.ToPixelBounds(section.Rectangle, (double)section.GetTransposedTextFragmentsResolutionFactor());
			int[] array = new int[intPageBoundaries[2] - intPageBoundaries[0] + 1];
			for (int i = intPageBoundaries[1]; i <= intPageBoundaries[3]; i++)
			{
				for (int j = intPageBoundaries[0]; j <= intPageBoundaries[2]; j++)
				{
					array[j - intPageBoundaries[0]] += (int)exclusivePoints[j, i];
				}
			}
			int num = intPageBoundaries[0];
			int num2 = intPageBoundaries[0];
			bool flag = false;
			int num3 = 0;
			for (int k = intPageBoundaries[0]; k <= intPageBoundaries[2]; k++)
			{
				if (!flag)
				{
					num = k;
					num2 = k;
				}
				if (array[k - intPageBoundaries[0]] > this.columnOccupancyThreshold)
				{
					flag = true;
					num2 = k;
					num3 = 0;
				}
				else
				{
					num3++;
					if (flag && num3 > this.horizontalGapThreshold)
					{
						int[] pageDim = new int[]
						{
							num,
							intPageBoundaries[1],
							num2,
							intPageBoundaries[3]
						};
						decomposedSections.Add(new MarkupSection(ParagraphAbsorber.ToRectangle(pageDim, (double)section.GetTransposedTextFragmentsResolutionFactor()), section.GetOldToNewSectionMatrix(), this.replaceOptions));
						flag = false;
					}
				}
			}
			if (!flag)
			{
				return;
			}
			int[] pageDim2 = new int[]
			{
				num,
				intPageBoundaries[1],
				num2,
				intPageBoundaries[3]
			};
			if (pageDim2[2] - pageDim2[0] > 0)
			{
				decomposedSections.Add(new MarkupSection(ParagraphAbsorber.ToRectangle(pageDim2, (double)section.GetTransposedTextFragmentsResolutionFactor()), section.GetOldToNewSectionMatrix(), this.replaceOptions));
			}
		}

		/// <summary>
		/// Orders the markup sections from top to bottom and, at an equal low boundary, from left to right.
		/// The sections are placed in an associative array using the key ( low boundary * 10000 ) - left boundary,
		/// whose order is then reversed. Sections with a duplicate key are dropped.
		/// </summary>
		/// <param name="sectionsUnOrdered">Unordered section list.</param>
		/// <returns>Ordering of the section list.</returns>
		private List<MarkupSection> OrderMarkedSections(List<MarkupSection> sectionsUnOrdered)
		{
			if (sectionsUnOrdered == null || sectionsUnOrdered.Count < 2)
			{
				return sectionsUnOrdered;
			}
			SortedDictionary<double, MarkupSection> sortedDictionary = new SortedDictionary<double, MarkupSection>();
			foreach (MarkupSection markupSection in sectionsUnOrdered)
			{
				double num = markupSection.Rectangle.LowerLeftY * 10000.0 - markupSection.Rectangle.LowerLeftX;
				if (!sortedDictionary.ContainsKey(num))
				{
					sortedDictionary.Add(num, markupSection);
				}
			}
			List<MarkupSection> list = new List<MarkupSection>();
			MarkupSection[] array = new MarkupSection[sortedDictionary.Count];
			sortedDictionary.Values.CopyTo(array, 0);
			for (int i = array.Length - 1; i >= 0; i--)
			{
				list.Add(array[i]);
			}
			return list;
		}

		private void CorrectMulticolumnParagraphsMarkup()
		{
			if (this.PageMarkups.Count == 0)
			{
				return;
			}
			this.PageMarkups[0].IsMulticolumnParagraphsAllowed = true;
			for (int i = 1; i < this.PageMarkups.Count; i++)
			{
				PageMarkup pageMarkup = this.PageMarkups[i];
				PageMarkup pageMarkup2 = this.PageMarkups[i - 1];
				PageMarkup firstPageMarkup;
				if (pageMarkup.Number - pageMarkup2.Number == 1)
				{
					firstPageMarkup = pageMarkup2;
				}
				else
				{
					firstPageMarkup = null;
				}
				pageMarkup.MergeContinuedParagraphs(firstPageMarkup);
			}
		}

		private void ReturnOriginalParagraphsMarkup()
		{
			if (this.PageMarkups.Count == 0)
			{
				return;
			}
			this.PageMarkups[0].IsMulticolumnParagraphsAllowed = false;
			for (int i = 1; i < this.PageMarkups.Count; i++)
			{
				this.PageMarkups[i].RestoreMovedParagraphs(this.PageMarkups[i - 1]);
			}
		}

		/// <summary>
		/// Auxiliary method for converting a rectangle to integer grid bounds. The lower left coordinates are
		/// rounded down and limited to zero, the upper right coordinates are rounded up.
		/// </summary>
		/// <param name="pageDim">Page dimensions.</param>
		/// <param name="resolution">Image resolution; only 1 is supported.</param>
		/// <returns>Matrix with page boundaries.</returns>
		internal static int[] ToPixelBounds(Rectangle pageDim, double resolution)
		{
			if (Math.Abs(resolution - 1.0) > 0.001)
			{
				throw new NotImplementedException();
			}
			int num = Math.Max((int)Math.Floor(pageDim.LowerLeftX), 0);
			int num2 = Math.Max((int)Math.Floor(pageDim.LowerLeftY), 0);
			int num3 = (int)Math.Ceiling(pageDim.UpperRightX);
			int num4 = (int)Math.Ceiling(pageDim.UpperRightY);
			return new int[]
			{
				num,
				num2,
				num3,
				num4
			};
		}

		/// <summary>
		/// Auxiliary method for converting the table with the minimum and maximum coordinate boundaries in the matrix
		/// to a rectangle slightly inside these boundaries.
		/// </summary>
		/// <param name="matrixDim">Matrix boundaries.</param>
		/// <param name="resolution">Image resolution; only 1 is supported.</param>
		/// <returns>Markup rectangle.</returns>
		internal static Rectangle ToRectangle(int[] matrixDim, double resolution)
		{
			if (Math.Abs(resolution - 1.0) > 0.001)
			{
				throw new NotImplementedException();
			}
			double num = 1E-06;
			return new Rectangle((double)matrixDim[0] + num, (double)matrixDim[1] + num, (double)matrixDim[2] - num, (double)matrixDim[3] - num, true);
		}

		/// <summary>
		/// Auxiliary method for returning an integer on the boundaries of the matrix.
		/// </summary>
		/// <param name="value">Page boundary.</param>
		/// <param name="resolution">Image resolution; only 1 is supported.</param>
		/// <returns>Integer bounds of the page.</returns>
		internal static int GetPixelCoordinate(double value, double resolution)
		{
			double num = resolution;
			if (Math.Abs(num - 1.0) > 0.001)
			{
				throw new NotImplementedException();
			}
			return Math.Max((int)Math.Floor(value), 0);
		}

		/// <summary>
		/// Checks whether a character is neither one of the alphabetic presentation form ligatures
		/// (0xFB00 to 0xFB17) nor changed by conversion to upper case.
		/// </summary>
		/// <param name="character">Character to check.</param>
		/// <returns>Boolean value, false if the character is a ligature or a lower case letter, true otherwise.</returns>
		internal static bool IsPlainCharacter(char character)
		{
			if (character >= '\ufb00' && character <= '\ufb17')
			{
				return false;
			}
			return char.ToUpperInvariant(character) == character;
		}

		private int rowOccupancyThreshold;

		private int columnOccupancyThreshold;

		private double sectionUnbreakingAreaOverPageVertical = 0.005;

		private double sectionUnbreakingAreaOverPageHorizontal = 0.005;

		private int verticalGapThreshold;

		private int horizontalGapThreshold;

		private double rowOccupancyFactor;

		private double columnOccupancyFactor;

		private List<PageMarkup> pageMarkupCollection = new List<PageMarkup>();

		private int sectionsSearchDepth = 3;

		private bool isMulticolumnAllowed;

		private ParagraphAbsorberOptions paragraphAbsorberOptions;

		private TextReplaceOptions replaceOptions;
	}
}
