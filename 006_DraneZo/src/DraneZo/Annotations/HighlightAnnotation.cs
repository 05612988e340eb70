/*
 * Writes and reads this highlight's XFDF form and draws its appearance. CreateAppearance adds a
 * named graphics state with the annotation's opacity to the form resources.
 * BuildAppearanceOperators selects that state by the same name, then fills and strokes one closed
 * path per group of four quad points. Coordinates are shifted so that the lower-left corner of
 * Rect becomes the origin.
 */
using System.Collections.Generic;
using System.Xml;
using DraneZo.Operators;

namespace DraneZo.Annotations
{
	/// <summary>
	/// Represents a PDF highlight annotation.
	/// </summary>
	public sealed class HighlightAnnotation : TextMarkupAnnotation
	{
		/// <summary>
		/// Gets the AnnotationType of this annotation.
		/// </summary>
		public override AnnotationType AnnotationType
		{
			get
			{
				return AnnotationType.Highlight;
			}
		}

		internal override void WriteXfdf(XmlWriter fj)
		{
			// The element is opened before the attribute and child writers run, so their output
			// nests inside it.
			fj.WriteStartElement(MessageLookup.GetString(1580674466));
			WriteXfdfAttributes(fj);
			WriteXfdfElements(fj);
			fj.WriteEndElement();
		}

		internal override void ReadXfdf(XmlReader xr)
		{
			// Attributes are read first; the child elements then supply QuadPoints, from which the
			// bounding rectangle is rebuilt.
			ReadXfdfAttributes(xr);
			base.ReadXfdfElements(XfdfReader.GetElements(xr));
			Rectangle rectangle = Rectangle.FromQuadPoints(QuadPoints);
			// Rect is assigned only when the rebuilt rectangle differs, so a matching stored value
			// is left untouched.
			if (!Rect.IsEqual(rectangle))
			{
				Rect = rectangle;
			}
		}

		/// <summary>
		/// Accepts an <see cref="AnnotationSelector"/> implementation. Implements Visitor design pattern.
		/// </summary>
		/// <param name="visitor">Instance of <see cref="AnnotationSelector"/> implementation.</param>
		public override void Accept(AnnotationSelector visitor)
		{
			visitor.Visit(this);
		}

		internal override bool IsMarkup()
		{
			return true;
		}

		internal override XForm CreateAppearance(string strokingColorSpaceName, Annotation annot)
		{
			INamedValueMap dictionary = GetAnnotationDictionary();
			XForm xForm = base.CreateAppearance(strokingColorSpaceName, annot);
			// The outer dictionary maps one name to one graphics-state dictionary and is stored in
			// the form resources under a looked-up key.
			DictionaryNode graphicsStates = new DictionaryNode((DocumentContext)dictionary);
			DictionaryNode graphicsState = new DictionaryNode((DocumentContext)dictionary);
			graphicsState.SetChild(MessageLookup.GetString(1580725613), new PathReference(MessageLookup.GetString(1580250524)));
			graphicsState.SetChild(MessageLookup.GetString(1580206008), new PdfBoolean(false));
			graphicsState.SetChild(MessageLookup.GetString(1580205985), new PathReference(MessageLookup.GetString(1581203484)));
			// Opacity is written under two separate keys, giving both entries the same value.
			graphicsState.SetChild(MessageLookup.GetString(1580205998), new NumericValue4(Opacity));
			graphicsState.SetChild(MessageLookup.GetString(1580644808), new NumericValue4(Opacity));
			graphicsStates.SetChild(MessageLookup.GetString(1581216715), (IStreamObject)graphicsState);
			xForm.GetResources().GetDictionary().SetChild(MessageLookup.GetString(1580250524), (IStreamObject)graphicsStates);
			return xForm;
		}

		private static Point[] SortQuadPoints(Point[] points)
		{
			// Only whole groups of four are copied, so with six points the last two array slots
			// keep their default values.
			Point[] array = new Point[points.Length];
			int num = 0;
			List<Point> list = new List<Point>(4);
			for (int i = 0; i < points.Length / 4; i++)
			{
				list.Clear();
				list.Add(points[num++]);
				list.Add(points[num++]);
				list.Add(points[num++]);
				list.Add(points[num++]);
				list.Sort(new QuadPointComparer());
				// Writing the sorted points in the order 0, 1, 3, 2 exchanges the last two, so the
				// path visits the corners in sequence instead of crossing between them.
				array[4 * i] = list[0];
				array[4 * i + 1] = list[1];
				array[4 * i + 2] = list[3];
				array[4 * i + 3] = list[2];
			}

			return array;
		}

		internal override List<Operator> BuildAppearanceOperators(Annotation.AnnotationContext sourceFormResources, Annotation annot)
		{
			List<Operator> list = new List<Operator>();
			// Without quad points nothing is drawn and an empty operator list is returned.
			if (QuadPoints != null)
			{
				list.Add(new DraneZo.Operators.GSave());
				// This name must match the one CreateAppearance registers in the form resources.
				list.Add(new DraneZo.Operators.GS(MessageLookup.GetString(1581216715)));
				DraneZo.Color color = DraneZo.Color.Yellow;
				// Yellow is kept unless the annotation dictionary holds its own color entry.
				if (GetAnnotationDictionary().ContainsKey(MessageLookup.GetString(1580565778)))
				{
					color = this.Color;
				}

				list.Add(new DraneZo.Operators.SetRGBColor(color.ToRgb()));
				list.Add(new DraneZo.Operators.SetRGBColorStroke(color.ToRgb()));
				Point[] points = SortQuadPoints(QuadPoints);
				int num = 0;
				for (int i = 0; i < points.Length / 4; i++)
				{
					// Points are offset by the lower-left corner of Rect: with LLX 100 and LLY
					// 200, the point (110, 220) is drawn at (10, 20).
					list.Add(new DraneZo.Operators.MoveTo(points[num].X - Rect.LLX, points[num].Y - Rect.LLY));
					num++;
					list.Add(new DraneZo.Operators.LineTo(points[num].X - Rect.LLX, points[num].Y - Rect.LLY));
					num++;
					list.Add(new DraneZo.Operators.LineTo(points[num].X - Rect.LLX, points[num].Y - Rect.LLY));
					num++;
					list.Add(new DraneZo.Operators.LineTo(points[num].X - Rect.LLX, points[num].Y - Rect.LLY));
					num++;
					list.Add(new DraneZo.Operators.ClosePath());
					list.Add(new DraneZo.Operators.FillStroke());
				}

				list.Add(new DraneZo.Operators.GRestore());
			}

			return list;
		}

		private sealed class QuadPointComparer : IComparer<Point>
		{
			public int Compare(Point first, Point second)
			{
				Point point = first;
				Point point2 = second;
				// Points are equal only when both coordinates match; otherwise a larger Y or a
				// larger X ranks the first point higher.
				if (point.Y == point2.Y && point.X == point2.X)
				{
					return 0;
				}
				else if (point.Y > point2.Y || point.X > point2.X)
				{
					return 1;
				}
				else
				{
					return -1;
				}
			}
		}
	}
}
