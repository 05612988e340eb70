/*
 * Models a detected paragraph as lines of text fragments and derives from them, on first use, a
 * flattened fragment list, the paragraph text and an outline polygon. ComputePoints traces the
 * outline under the paragraph matrix and maps it back through the inverse. TransformPoints and
 * AppendPoints then edit that cached outline.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DraneZo.Text
{
	/// <summary>Class represents detected paragraph</summary>
	public sealed class MarkupParagraph
	{
		private Matrix transformMatrix = new Matrix();

		private readonly List<TextFragment> fragments = new List<TextFragment>();

		private Point[] points;

		private List<Point[]> secondaryPoints;

		private List<int> continuationPageNumbers;

		private string text = string.Empty;

		private readonly List<List<TextFragment>> lines = new List<List<TextFragment>>();

		private TextReplaceOptions replaceOptions;

		internal MarkupParagraph(TextReplaceOptions options)
		{
			replaceOptions = options;
		}

		internal MarkupParagraph(Matrix matrix, TextReplaceOptions options)
			: this(options)
		{
			transformMatrix = matrix;
		}

		/// <summary>Gets Points array for markup paragraph</summary>
		public Point[] Points
		{
			get
			{
				// Null is returned when the paragraph has no lines, since ComputePoints then
				// leaves points unset.
				if (points == null)
				{
					ComputePoints();
				}
				return points;
			}
		}

		/// <summary>Gets number of points that represent paragraph</summary>
		public List<Point[]> SecondaryPoints => secondaryPoints;

		internal void SetSecondaryPoints(List<Point[]> value)
		{
			secondaryPoints = value;
		}

		/// <summary>Gets a list of continuation page numbers of markup paragraph</summary>
		public List<int> ContinuationPageNumbers => continuationPageNumbers;

		internal void SetContinuationPageNumbers(List<int> value)
		{
			continuationPageNumbers = value;
		}

		/// <summary>Gets set of markup font fragments</summary>
		public List<TextFragment> Fragments
		{
			get
			{
				// The cache is refilled only while it is empty, so lines added after the first
				// nonempty read are not reflected.
				if (fragments.Count == 0)
				{
					foreach (List<TextFragment> line in lines)
					{
						fragments.AddRange(line);
					}
				}
				return fragments;
			}
		}

		/// <summary>Gets markup lines contained in markup paragraph</summary>
		public List<List<TextFragment>> Lines => lines;

		/// <summary>Gets the text of markup font.</summary>
		public string Text
		{
			get
			{
				// An empty cached string counts as not computed, so the text is regenerated on
				// each read until it is nonempty.
				if (!string.IsNullOrEmpty(text))
				{
					return text;
				}
				if (Fragments.Count == 0)
				{
					return string.Empty;
				}
				text = generateText();
				return text;
			}
			set
			{
				if (Fragments.Count != 0)
				{
					// The combined fragment carries every segment of every fragment and starts
					// with the current text, so the assignment below acts on the whole paragraph.
					TextFragmentCollection textFragmentCollection = new TextFragmentCollection();
					TextSegmentCollection textSegmentCollection = new TextSegmentCollection();
					foreach (TextFragment fragment in Fragments)
					{
						textFragmentCollection.Add(fragment);
						foreach (TextSegment segment in fragment.Segments)
						{
							textSegmentCollection.Add(segment);
						}
					}
					TextFragment textFragment = new TextFragment(Fragments[0].GetPageContext(), Text, textSegmentCollection);
					textFragment.SetFragmentCollection(textFragmentCollection);
					textFragment.SetReplaceOptions(replaceOptions);
					textFragment.Text = value;
					text = value;
				}
			}
		}

		internal void SetText(string value)
		{
			text = value;
		}

		internal Matrix GetMatrix()
		{
			return transformMatrix;
		}

		internal void TransformPoints(Matrix value)
		{
			if (lines.Count < 1)
			{
				return;
			}
			if (points == null)
			{
				ComputePoints();
			}
			// Each outline point is replaced in place by its image under value; transformMatrix
			// itself is left unchanged.
			for (int i = 0; i < points.Length; i++)
			{
				points[i] = value.Transform(points[i]);
			}
		}

		internal void AppendPoints(Point[] value)
		{
			// Requires points to be set already; value is placed after the existing points in a
			// new array.
			Point[] array = points;
			points = new Point[array.Length + value.Length];
			array.CopyTo(points, 0);
			value.CopyTo(points, array.Length);
		}

		internal void ComputePoints()
		{
			if (lines.Count < 1)
			{
				return;
			}
			// list gathers the bottom edge, right side and top, and list2 gathers left-side steps;
			// the walk runs from the last line to the first, tracking open corners in point and
			// item.
			List<Point> list = new List<Point>();
			List<Point> list2 = new List<Point>();
			List<TextFragment> list3 = lines[lines.Count - 1];
			Rectangle first = transformMatrix.Transform(list3[0].Rectangle);
			Rectangle last = transformMatrix.Transform(list3[list3.Count - 1].Rectangle);
			list.Add(new Point(first.LLX, first.LLY));
			list.Add(new Point(last.URX, first.LLY));
			Point point = new Point(first.LLX, first.URY);
			Point item = new Point(last.URX, first.URY);
			for (int num6 = lines.Count - 2; num6 >= 0; num6--)
			{
				List<TextFragment> list4 = lines[num6];
				first = transformMatrix.Transform(list4[0].Rectangle);
				last = transformMatrix.Transform(list4[list4.Count - 1].Rectangle);
				// A left-edge shift above 1 unit closes the current edge. For example, if the
				// bottom line starts at x 10 and the line above at x 20, list2 gets (10, bottom
				// URY) and then (20, upper LLY).
				if (Math.Abs(first.LLX - point.X) > 1.0)
				{
					list2.Add(point);
					list2.Add(new Point(first.LLX, first.LLY));
					point = new Point(first.LLX, first.URY);
				}
				else
				{
					point.Y = first.URY;
				}
				if (Math.Abs(last.URX - item.X) > 1.0)
				{
					list.Add(item);
					list.Add(new Point(last.URX, first.LLY));
					item = new Point(last.URX, first.URY);
				}
				else
				{
					item.Y = first.URY;
				}
			}
			list.Add(item);
			list.Add(point);
			// Left-side corners are added in reverse so the polygon runs from the top-left back
			// down toward its start.
			for (int num12 = list2.Count - 1; num12 >= 0; num12--)
			{
				list.Add(list2[num12]);
			}
			points = new Point[list.Count];
			// The corners were built in transformed space, so the inverse matrix returns them to
			// the paragraph's own coordinates.
			Matrix matrix = transformMatrix.Reverse();
			for (int i = 0; i < list.Count; i++)
			{
				Point value = list[i];
				points[i] = matrix.Transform(value);
			}
		}

		private string generateText()
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < Lines.Count; i++)
			{
				List<TextFragment> list = Lines[i];
				if (list.Count > 0)
				{
					TextFragment textFragment = list[0];
					stringBuilder.Append(textFragment.Text);
					double num = textFragment.Rectangle.URX;
					// A gap wider than 0.13636 of the previous fragment's height becomes a space;
					// with height 11 the limit is about 1.5, so a gap of 2 adds one.
					double num2 = textFragment.Rectangle.Height * 0.13636;
					for (int j = 1; j < list.Count; j++)
					{
						TextFragment textFragment2 = list[j];
						if (textFragment2.Rectangle.LLX - num > num2)
						{
							stringBuilder.Append(' ');
						}
						stringBuilder.Append(textFragment2.Text);
						textFragment = textFragment2;
						num = textFragment.Rectangle.URX;
						num2 = textFragment.Rectangle.Height * 0.13636;
					}
				}
				// A separator string goes between lines but not after the last one.
				if (i < Lines.Count - 1)
				{
					stringBuilder.Append(ResourceStrings.GetString(1580694430));
				}
			}
			return stringBuilder.ToString();
		}
	}
}
