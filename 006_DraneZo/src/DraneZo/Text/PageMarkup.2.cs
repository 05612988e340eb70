/*
 * Builds the layout description of one PDF page from its text fragments. AbsorbPage must run
 * first: it records the page number and media box, sizes the occupancy grid, collects the
 * fragments row by row, marks their boxes on the grid and adds a single whole-page section. Later
 * callers replace the sections through SetSections and pass the fragment list through them with
 * FilterSectionFragments. MergeContinuedParagraphs moves the leading paragraph of a section onto
 * an earlier paragraph, and RestoreMovedParagraphs undoes this; both use movedParagraphs and the
 * correction flag, which they share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace DraneZo.Text
{
	/// <summary>
	/// Provides access to a description of a PDF page. See <see cref="P:DraneZo.Text.PageMarkup.Sections" />.
	/// </summary>
	public sealed class PageMarkup
	{
		/// <summary>
		/// Without a search rectangle, AbsorbPage searches the whole page for fragments.
		/// </summary>
		internal PageMarkup(TextReplaceOptions replaceOptions)
		{
			this.replaceOptions = replaceOptions;
		}

		/// <summary>
		/// With a search rectangle, AbsorbPage restricts the fragment search to it through
		/// TextSearchOptions.
		/// </summary>
		internal PageMarkup(Rectangle searchRectangle, TextReplaceOptions replaceOptions) : this(replaceOptions)
		{
			this.searchRectangle = searchRectangle;
		}

		/// <summary>
		/// Gets the page number.
		/// </summary>
		public int Number
		{
			get
			{
				return this.number;
			}
		}

		/// <summary>
		/// Gets the rectangle to absorb paragraphs.
		/// </summary>
		public Rectangle Rectangle
		{
			get
			{
				return this.rectangle;
			}
		}

		/// <summary>
		/// Gets markup of sections in the page.
		/// </summary>
		public List<MarkupSection> Sections
		{
			get
			{
				return this.sections;
			}
		}

		/// <summary>
		/// Sets new markup sections in the page.
		/// </summary>
		internal void SetSections(List<MarkupSection> newSections)
		{
			this.sections = newSections;
		}

		/// <summary>
		/// Gets a list of paragraphs markup in the page.
		/// </summary>
		public List<MarkupParagraph> Paragraphs
		{
			get
			{
				return this.paragraphs;
			}
		}

		/// <summary>
		/// Gets a list of paragraphs of the current page that were joined to preceding paragraphs during
		/// markup correction for multicolumn formatting.
		/// </summary>
		/// <returns>Returns the list of moved paragraphs.</returns>
		internal List<MarkupParagraph> GetMovedParagraphs()
		{
			return this.movedParagraphs;
		}

		/// <summary>
		/// Gets a list of all fragments of text on the page.
		/// </summary>
		public List<TextFragment> TextFragments
		{
			get
			{
				return this.textFragmentsOnPage;
			}
		}

		/// <summary>
		/// Gets a value indicating whether multicolumn paragraphs correction is allowed for a page.
		/// </summary>
		/// <remarks>Setting of this parameter is only needed for Paragraph Absorber
		/// and is taken into account during correction of multicolumn markup.
		/// </remarks>
		public bool IsMulticolumnParagraphsAllowed
		{
			get
			{
				return this.isMulticolumnMarkupCorrected;
			}
			// Merge or restore runs only when the value changes, and both get null, so no previous
			// page is consulted from here.
			set
			{
				if (this.isMulticolumnMarkupCorrected == value)
				{
					return;
				}
				if (value)
				{
					this.MergeContinuedParagraphs(null);
				}
				else
				{
					this.RestoreMovedParagraphs(null);
				}
				this.isMulticolumnMarkupCorrected = value;
			}
		}

		/// <summary>
		/// The grid is indexed [x, y] in whole units of the unrotated page; a cell holds 1 when a
		/// fragment box covers it.
		/// </summary>
		internal byte[,] GetOccupancyGrid()
		{
			return this.exclusiveTextPoints;
		}

		/// <summary>
		/// Grid size comes from ToPixelBounds, which floors the lower corner (clamped at 0) and
		/// ceils the upper one, so a 0,0,612,792 media box gives a 613 by 793 grid.
		/// FillExclusiveTextPoints needs textFragmentsOnPage filled first.
		/// </summary>
		internal void AbsorbPage(Page page)
		{
			this.number = page.Number;
			this.rectangle = page.MediaBox;
			int[] array = ParagraphAbsorber.ToPixelBounds(this.rectangle, this.resolutionFactor);
			this.exclusiveTextPoints = new byte[array[2] + 1, array[3] + 1];
			TextFragmentAbsorber textFragmentAbsorber = new TextFragmentAbsorber();
			if (this.searchRectangle != null)
			{
				textFragmentAbsorber.TextSearchOptions = new TextSearchOptions(this.searchRectangle);
			}
			page.Accept(textFragmentAbsorber);
			// The reversed rotation maps fragment positions to unrotated page coordinates, so that
			// rows lie along transformed Y.
			Matrix matrix = page.RotationMatrix.Reverse();
			this.ProcessPageTextFragments(textFragmentAbsorber.TextFragments, matrix);
			this.FillExclusiveTextPoints(matrix);
			this.sections.Add(new MarkupSection(this.rectangle, matrix, this.replaceOptions));
		}

		/// <summary>
		/// Groups fragments into rows keyed by transformed Y. It appends them to
		/// textFragmentsOnPage in ascending row key and, within a row, left to right, dropping
		/// whitespace fragments at either end of a row.
		/// </summary>
		private void ProcessPageTextFragments(TextFragmentCollection pageTextFragments, Matrix transformationMatrix)
		{
			SortedDictionary<double, List<TextFragment>> sortedDictionary = new SortedDictionary<double, List<TextFragment>>();
			foreach (TextFragment textFragment in pageTextFragments)
			{
				double num = transformationMatrix.Transform(new Point(textFragment.Position.XIndent, textFragment.Position.YIndent)).Y;
				// A fragment joins the first existing key within 1.0 of its Y, checked in
				// ascending order; with key 100.0, a fragment at 100.6 joins it, one at 101.2
				// opens a new row.
				foreach (double num3 in sortedDictionary.Keys)
				{
					if (Math.Abs(num3 - num) <= 1.0)
					{
						num = num3;
						break;
					}
				}
				List<TextFragment> list;
				if (!sortedDictionary.TryGetValue(num, out list))
				{
					list = new List<TextFragment>();
					sortedDictionary[num] = list;
				}
				list.Add(textFragment);
			}
			foreach (KeyValuePair<double, List<TextFragment>> keyValuePair in sortedDictionary)
			{
				List<TextFragment> value = keyValuePair.Value;
				// A row made of one whitespace fragment is skipped entirely.
				if (value.Count != 1 || !string.IsNullOrWhiteSpace(value[0].Text))
				{
					value.Sort(new PageMarkup.TransformedXComparer(transformationMatrix));
					int num4;
					// num4 ends at the first non-whitespace fragment and num5 at the last; an
					// all-whitespace row leaves num4 equal to Count, so the copy loop does not
					// run.
					for (num4 = 0; num4 < value.Count; num4++)
					{
						if (!string.IsNullOrWhiteSpace(value[num4].Text))
						{
							break;
						}
					}
					int num5;
					for (num5 = value.Count - 1; num5 >= num4; num5--)
					{
						if (!string.IsNullOrWhiteSpace(value[num5].Text))
						{
							break;
						}
					}
					for (int i = num4; i <= num5; i++)
					{
						TextFragment textFragment2 = value[i];
						if (!string.IsNullOrWhiteSpace(textFragment2.Text))
						{
							this.textFragmentsOnPage.Add(textFragment2);
						}
						else if (i > num4 && i < num5)
						{
							// An interior whitespace fragment is kept only if the next fragment's
							// text differs from the looked-up string and starts no farther right
							// than three times the segment-1 MaxWidth. For example, a width of 4
							// allows a gap of 12.
							TextFragment textFragment3 = value[i + 1];
							double num6 = textFragment2.Segments[1].MaxWidth();
							if (textFragment3.Text != StringTable5.Lookup(-844756260) && transformationMatrix.Transform(new Point(textFragment3.Position.XIndent, textFragment3.Position.YIndent)).X - transformationMatrix.Transform(new Point(textFragment2.Position.XIndent, textFragment2.Position.YIndent)).X <= num6 * 3.0)
							{
								this.textFragmentsOnPage.Add(textFragment2);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Each section receives the list returned by the previous section's SelectTextFragments,
		/// so section order affects the result.
		/// </summary>
		internal void FilterSectionFragments()
		{
			List<TextFragment> list = this.textFragmentsOnPage;
			foreach (MarkupSection markupSection in this.sections)
			{
				list = markupSection.SelectTextFragments(list);
			}
		}

		/// <summary>
		/// Averages FontSize over fragments that have a text state and whose rotation modulo 180 is
		/// not within 0.1 of 90. Returns 0 for an empty list or when the skipped count exceeds
		/// Count / 2 (integer division): with 9 fragments, 5 skipped gives 0, while 4 skipped gives
		/// the sum of 5 sizes divided by 5.
		/// </summary>
		internal double GetAverageFontSize()
		{
			double num = 0.0;
			int num2 = 0;
			if (this.textFragmentsOnPage == null || this.textFragmentsOnPage.Count == 0)
			{
				return 0.0;
			}
			foreach (TextFragment textFragment in this.textFragmentsOnPage)
			{
				if (textFragment.TextState == null || MathHelper.AlmostEqual(textFragment.TextState.Rotation % 180.0, 90.0, 0.1))
				{
					num2++;
				}
				else
				{
					num += textFragment.TextState.FontSize;
				}
			}
			if (num2 > this.textFragmentsOnPage.Count / 2)
			{
				return 0.0;
			}
			return num / (double)(this.textFragmentsOnPage.Count - num2);
		}

		/// <summary>
		/// Eliminates the possibility of getting a paragraph with missing lines, for example, due to its movement
		/// to the second page.
		/// This behavior provides moving the part of paragraph to a previous page.
		/// </summary>
		internal void MergeContinuedParagraphs(PageMarkup firstPageMarkup)
		{
			// Only the first paragraph of each section is examined; it counts as a continuation
			// when it starts with a letter that is lower case or a ligature.
			using (List<MarkupSection>.Enumerator enumerator = this.Sections.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MarkupSection markupSection = enumerator.Current;
					if (markupSection.Paragraphs.Count != 0)
					{
						MarkupParagraph markupParagraph = markupSection.Paragraphs[0];
						if (char.IsLetter(markupParagraph.Text[0]) && !ParagraphAbsorber.IsPlainCharacter(markupParagraph.Text[0]))
						{
							// Candidates come first from this page's sections and paragraphs lying
							// left of this section's left edge minus 10. If there are none, and a
							// previous page is given, all of that page's paragraphs up to its
							// right edge are used.
							List<MarkupParagraph> list = this.GetOrderedParagraphsFromSection(this, markupSection.Rectangle.LowerLeftX - 10.0);
							if (list.Count == 0 && firstPageMarkup != null)
							{
								list = this.GetOrderedParagraphsFromSection(firstPageMarkup, firstPageMarkup.Rectangle.UpperRightX);
							}
							foreach (MarkupParagraph list2 in list)
							{
								// The first candidate whose last line does not end in a paragraph
								// marker takes the fragments, lines, points and this page number,
								// and its ordered text is reset. The break limits the move to one
								// target.
								if (!MarkupSection.IsParagraphMarkerCharacter(MarkupSection.GetLastChar(list2.Lines[list2.Lines.Count - 1], true)))
								{
									list2.Fragments.AddRange(markupParagraph.Fragments);
									list2.Lines.AddRange(markupParagraph.Lines);
									if (list2.SecondaryPoints == null)
									{
										list2.SetSecondaryPoints(new List<Point[]>());
									}
									list2.SecondaryPoints.Add(markupParagraph.Points);
									if (list2.ContinuationPageNumbers == null)
									{
										list2.SetContinuationPageNumbers(new List<int>());
									}
									list2.ContinuationPageNumbers.Add(this.Number);
									list2.SetOrderedText(string.Empty);
									markupSection.Paragraphs.Remove(markupParagraph);
									this.movedParagraphs.Add(markupParagraph);
									break;
								}
							}
						}
					}
				}
			}
			// The flag is set even when no paragraph was moved.
			this.isMulticolumnMarkupCorrected = true;
		}

		/// <summary>
		/// For each moved paragraph, the receiving paragraphs are found by whether their Lines
		/// contain its first line list, and all of its lines and fragments are removed from them.
		/// The paragraph is then put back at index 0 of every section of this page whose rectangle
		/// contains its first point.
		/// </summary>
		internal void RestoreMovedParagraphs(PageMarkup firstPageMarkup)
		{
			foreach (MarkupParagraph movedParagraph in this.movedParagraphs)
			{
				if (movedParagraph.Fragments.Count != 0)
				{
					List<TextFragment> fragment = movedParagraph.Lines[0];
					if (firstPageMarkup != null)
					{
						foreach (MarkupSection previousSection in firstPageMarkup.Sections)
						{
							foreach (MarkupParagraph previousParagraph in previousSection.Paragraphs)
							{
								if (previousParagraph.Lines.Contains(fragment))
								{
									foreach (List<TextFragment> list in movedParagraph.Lines)
									{
										previousParagraph.Lines.Remove(list);
										foreach (TextFragment item in list)
										{
											previousParagraph.Fragments.Remove(item);
										}
										previousParagraph.ClearMbrExtension();
										previousParagraph.SetOrderedText(string.Empty);
									}
									// Secondary points and continuation numbers are cleared as
									// whole lists, not only the entries for this page.
									previousParagraph.SetSecondaryPoints(null);
									previousParagraph.SetContinuationPageNumbers(null);
								}
							}
						}
					}
					foreach (MarkupSection markupSection in this.Sections)
					{
						foreach (MarkupParagraph markupParagraph in markupSection.Paragraphs)
						{
							if (markupParagraph.Lines.Contains(fragment))
							{
								foreach (List<TextFragment> list in movedParagraph.Lines)
								{
									markupParagraph.Lines.Remove(list);
									foreach (TextFragment item in list)
									{
										markupParagraph.Fragments.Remove(item);
									}
									markupParagraph.ClearMbrExtension();
									markupParagraph.SetOrderedText(string.Empty);
								}
								markupParagraph.SetSecondaryPoints(null);
								markupParagraph.SetContinuationPageNumbers(null);
							}
						}
						// A zero-size rectangle at the paragraph's first point is used only for
						// the containment test.
						Rectangle rectangle = new Rectangle(movedParagraph.Points[0].X, movedParagraph.Points[0].Y, movedParagraph.Points[0].X, movedParagraph.Points[0].Y, true);
						if (markupSection.Rectangle.ContainsRotated(rectangle, 0.0))
						{
							markupSection.Paragraphs.Insert(0, movedParagraph);
						}
					}
				}
			}
			// Clearing the list means a later merge starts from no moved paragraphs.
			this.movedParagraphs.Clear();
			this.isMulticolumnMarkupCorrected = false;
		}

		/// <summary>
		/// Each cell in the inclusive integer bounds of every transformed fragment box is set to 1.
		/// Indices are clamped to the grid's upper bounds, so text reaching past the media box
		/// marks the last row or column.
		/// </summary>
		private void FillExclusiveTextPoints(Matrix matrix)
		{
			foreach (TextFragment textFragment in this.textFragmentsOnPage)
			{
				int[] fragmentPoints = ParagraphAbsorber.ToPixelBounds(matrix.Transform(textFragment.Rectangle), this.resolutionFactor);
				int num = fragmentPoints[0];
				while (num <= fragmentPoints[2])
				{
					for (int i = fragmentPoints[1]; i <= fragmentPoints[3]; i++)
					{
						int num2 = Math.Min(num, this.GetOccupancyGrid().GetUpperBound(0));
						int num3 = Math.Min(i, this.GetOccupancyGrid().GetUpperBound(1));
						this.GetOccupancyGrid()[num2, num3] = 1;
					}
					num++;
				}
			}
		}

		/// <summary>
		/// The sort key is 1e8 times the band, plus 1e4 times floor(Y), plus floor(x). The band is
		/// (this page's grid x bound minus the pixel x) divided by 20. On a 612-wide grid, x 320
		/// gives band 14 and x 50 gives band 28, so right-hand paragraphs come first, then lower Y
		/// within a band.
		/// </summary>
		private List<MarkupParagraph> GetOrderedParagraphsFromSection(PageMarkup pageMarkup, double leftLimit)
		{
			List<MarkupParagraph> list = new List<MarkupParagraph>();
			SortedDictionary<double, MarkupParagraph> sortedDictionary = new SortedDictionary<double, MarkupParagraph>();
			foreach (MarkupSection markupSection in pageMarkup.Sections)
			{
				// A section is searched only when its own left edge is also within the limit.
				if (markupSection.Rectangle.LowerLeftX <= leftLimit)
				{
					foreach (MarkupParagraph markupParagraph in markupSection.Paragraphs)
					{
						double x = (double)markupParagraph.Points[0].X;
						if (x <= leftLimit)
						{
							int intPoint = ParagraphAbsorber.GetPixelCoordinate(x, this.resolutionFactor);
							int num = (this.GetOccupancyGrid().GetUpperBound(0) - intPoint) / 20;
							double num2 = 100000000.0 * num + 10000.0 * Math.Floor((double)markupParagraph.Points[0].Y) + Math.Floor(x);
							sortedDictionary.Add(num2, markupParagraph);
						}
					}
				}
			}
			list.AddRange(sortedDictionary.Values);
			return list;
		}

		private int number;

		private Rectangle rectangle;

		/// <summary>
		/// Replaced as a whole by SetSections during decomposition.
		/// </summary>
		private List<MarkupSection> sections = new List<MarkupSection>();

		private readonly List<MarkupParagraph> paragraphs = new List<MarkupParagraph>();

		private readonly List<TextFragment> textFragmentsOnPage = new List<TextFragment>();

		/// <summary>
		/// Holds paragraphs taken out of sections by MergeContinuedParagraphs until
		/// RestoreMovedParagraphs puts them back.
		/// </summary>
		private List<MarkupParagraph> movedParagraphs = new List<MarkupParagraph>();

		private readonly Rectangle searchRectangle;

		private bool isMulticolumnMarkupCorrected;

		private TextReplaceOptions replaceOptions;

		/// <summary>
		/// Null until AbsorbPage allocates it.
		/// </summary>
		private byte[,] exclusiveTextPoints;

		/// <summary>
		/// ToPixelBounds and GetPixelCoordinate throw for any resolution other than 1.
		/// </summary>
		private readonly int resolutionFactor = 1;

		/// <summary>
		/// Orders fragments by X after the rotation transform, with nulls first.
		/// </summary>
		private sealed class TransformedXComparer : IComparer<TextFragment>
		{
			public TransformedXComparer(Matrix transformationMatrix)
			{
				this.transformationMatrix = transformationMatrix;
			}

			public int Compare(TextFragment firstFragment, TextFragment secondFragment)
			{
				if (firstFragment == null && secondFragment == null)
				{
					return 0;
				}
				if (firstFragment == null)
				{
					return -1;
				}
				if (secondFragment == null)
				{
					return 1;
				}
				double num = this.transformationMatrix.Transform(new Point(firstFragment.Position.XIndent, firstFragment.Position.YIndent)).X;
				double num2 = this.transformationMatrix.Transform(new Point(secondFragment.Position.XIndent, secondFragment.Position.YIndent)).X;
				return num.CompareTo(num2);
			}

			private readonly Matrix transformationMatrix;
		}
	}
}
