/*
 * Highlight markup annotation that serialises as an XFDF highlight element with the shared
 * text-markup attributes. It builds its own normal appearance by filling every quad in the
 * annotation colour, under a Multiply blend with the annotation opacity. The public constructor
 * calls NotifyChanged right away, and the base QuadPoints setter calls it again, so the appearance
 * follows the quads.
 */
using System;
using System.Collections;
using System.Xml;

namespace DraneZo.InteractiveFeatures.Annotations
{
	public sealed class HighlightAnnotation : TextMarkupAnnotation
	{
		internal override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("highlight");
			WriteXfdfAttributes(writer);
			WriteXfdfElements(writer);
			writer.WriteEndElement();
		}

		public override void Accept(AnnotationSelector visitor)
		{
			visitor.Visit(this);
		}

		internal HighlightAnnotation(PdfModel.IAnnotationDictionary dictionary, Document document) : base(dictionary, document)
		{
		}

		public HighlightAnnotation(Page page, Rectangle rect) : base(page, rect)
		{
			GetEngineDictionary().Add("Subtype", new DorroNix.PdfName("Highlight"));
			this.NotifyChanged();
		}

		/// <summary>
		/// Creates the N form if needed, maps it onto Rect, and registers the TransGs state. It
		/// then replaces the content with one closed path per group of four ordered points, all
		/// painted by a single Fill.
		/// </summary>
		internal override void NotifyChanged()
		{
			XForm normalAppearance = NormalAppearance;
			if (normalAppearance == null)
			{
				normalAppearance = XForm.CreateNew(GetEngineObject());
				Appearance["N"] = normalAppearance;
			}
			normalAppearance.BBox = Rect;
			normalAppearance.Matrix = new DraneZo.DOM.Matrix(1.0, 0.0, 0.0, 1.0, -Rect.LLX, -(Rect.LLY));
			PdfModel.IPdfContext context = new DorroNix.PdfContext();
			PdfModel.IPdfDictionary graphicsState = new PdfModel.PdfDictionary(context);
			graphicsState.Add("Type", new DorroNix.PdfName("ExtGState"));
			graphicsState.Add("AIS", new DorroNix.PdfBoolean(false));
			// Multiply darkens rather than covers, so page text under the highlight stays
			// readable.
			graphicsState.Add("BM", new DorroNix.PdfName("Multiply"));
			graphicsState.Add("CA", new DorroNix.PdfNumber(Opacity));
			graphicsState.Add("ca", new DorroNix.PdfNumber(Opacity));
			PdfModel.IPdfDictionary graphicsStates = new PdfModel.PdfDictionary(context);
			graphicsStates.Add("TransGs", graphicsState);
			normalAppearance.Resources.GetDictionary().Add("ExtGState", graphicsStates);
			System.Collections.IList list = new System.Collections.ArrayList();
			list.Add(new Operator.GS("TransGs"));
			list.Add(new Operator.SetRGBColor(Color.ToRgb()));
			Point[] points = OrderQuadPoints(QuadPoints);
			int index = 0;
			// Each statement reads X and Y from the same point, since the index++ in the Y
			// argument runs after X is evaluated. Points left over after the last full group of
			// four are not drawn.
			for (int i = 0; i < points.Length / 4; i++)
			{
				list.Add(new Operator.MoveTo(points[index].X, points[index++].Y));
				list.Add(new Operator.LineTo(points[index].X, points[index++].Y));
				list.Add(new Operator.LineTo(points[index].X, points[index++].Y));
				list.Add(new Operator.LineTo(points[index].X, points[index++].Y));
				list.Add(new Operator.ClosePath());
			}
			list.Add(new Operator.Fill());
			normalAppearance.Contents.Clear();
			normalAppearance.Contents.Add(list);
		}

		/// <summary>
		/// Sorts each group of four with PointOrderComparer, then writes the sorted points in the
		/// order 0, 1, 3, 2, swapping the last two.
		/// </summary>
		private static Point[] OrderQuadPoints(Point[] points)
		{
			Point[] result = new Point[points.Length];
			int index = 0;
			System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
			for (int i = 0; i < points.Length / 4; i++)
			{
				arrayList.Clear();
				arrayList.Add(points[index++]);
				arrayList.Add(points[index++]);
				arrayList.Add(points[index++]);
				arrayList.Add(points[index++]);
				arrayList.Sort(new HighlightAnnotation.PointOrderComparer());
				result[4 * i] = (Point)arrayList[0];
				result[4 * i + 1] = (Point)arrayList[1];
				result[4 * i + 2] = (Point)arrayList[3];
				result[4 * i + 3] = (Point)arrayList[2];
			}
			return result;
		}

		/// <summary>
		/// Returns 0 for equal points, and -1 when x is both at or below y and at or left of it.
		/// Otherwise it returns 1, including for pairs where neither point lies lower-left of the
		/// other.
		/// </summary>
		private class PointOrderComparer : System.Collections.IComparer
		{
			public int Compare(object x, object y)
			{
				Point point = (Point)x;
				Point point2 = (Point)y;
				if (point.Y == point2.Y && point.X == point2.X)
				{
					return 0;
				}
				if (point.Y <= point2.Y && point.X <= point2.X)
				{
					return -1;
				}
				return 1;
			}
		}
	}
}
