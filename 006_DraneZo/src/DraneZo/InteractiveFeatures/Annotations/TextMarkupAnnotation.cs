/*
 * Base class for text markup annotations, storing QuadPoints as a flat PDF number array of x,y
 * pairs. The public constructor seeds one quad covering Rect. The XFDF coords attribute carries
 * the same pairs as an invariant-culture comma list, read and written by this class. Assigning
 * QuadPoints calls NotifyChanged so that a subclass can rebuild its appearance.
 */
using System;
using System.Xml;
using System.Text;

namespace DraneZo.InteractiveFeatures.Annotations
{
	public abstract class TextMarkupAnnotation : MarkupAnnotation
	{
		internal TextMarkupAnnotation(PdfModel.IAnnotationDictionary dictionary, Document document)
			: base(dictionary, document)
		{
		}

		protected TextMarkupAnnotation(Page page, Rectangle rect) : base(page, rect)
		{
			// Corners go in the order upper-left, upper-right, lower-left, lower-right; for
			// example, Rect (10,20,110,40) gives [10 40 110 40 10 20 110 20].
			PdfModel.IPdfArray array = new PdfModel.PdfArray((PdfModel.IPdfContext)page.engineContext);
			array.Add(new DorroNix.PdfNumber(Rect.LLX));
			array.Add(new DorroNix.PdfNumber(Rect.URY));
			array.Add(new DorroNix.PdfNumber(Rect.URX));
			array.Add(new DorroNix.PdfNumber(Rect.URY));
			array.Add(new DorroNix.PdfNumber(Rect.LLX));
			array.Add(new DorroNix.PdfNumber(Rect.LLY));
			array.Add(new DorroNix.PdfNumber(Rect.URX));
			array.Add(new DorroNix.PdfNumber(Rect.LLY));
			GetEngineDictionary().Add("QuadPoints", array);
		}

		/// <summary>
		/// Writes each point as "x,y," so the attribute reads, for example, "10,40,110,40"; a
		/// missing QuadPoints entry throws.
		/// </summary>
		protected internal override void WriteXfdfAttributes(XmlWriter writer)
		{
			base.WriteXfdfAttributes(writer);
			StringBuilder stringBuilder;
			if (GetEngineDictionary().ContainsKey("QuadPoints"))
			{
				stringBuilder = new StringBuilder();
				Point[] quadPoints = QuadPoints;
				for (int i = 0; i < quadPoints.Length; i++)
				{
					Point point = quadPoints[i];
					stringBuilder.AppendFormat(invariantCulture, "{0},{1},", new object[]
					{
						point.X,
						point.Y
					});
				}
			}
			else
			{
				throw new ApplicationException("Required attribute is absent in XFDF stream");
			}
			// Drops the trailing comma; with zero points the builder is empty and is written as is.
			writer.WriteAttributeString("coords", stringBuilder.Length > 0 ? stringBuilder.Remove(stringBuilder.Length - 1, 1).ToString() : string.Empty);
		}

		/// <summary>
		/// Parses coords as pairs and drops an odd trailing value, so "1,2,3" yields the single
		/// point (1,2). A missing coords attribute throws. Assigning QuadPoints here runs
		/// NotifyChanged.
		/// </summary>
		protected internal override void ReadXfdfAttributes(XmlReader reader)
		{
			base.ReadXfdfAttributes(reader);
			if (reader.MoveToAttribute("coords"))
			{
				string[] array = reader.GetAttribute("coords").Split(new char[]
				{
					','
				});
				int count = array.Length / 2;
				Point[] value = new Point[count];
				for (int i = 0; i < count; i++)
				{
					double x = double.Parse(array[2 * i], invariantCulture);
					double y = double.Parse(array[2 * i + 1], invariantCulture);
					value[i] = new Point(x, y);
				}
				QuadPoints = value;
			}
			else
			{
				throw new ApplicationException("Required attribute is absent in XFDF stream");
			}
		}

		internal override void ReadXml(XmlReader reader)
		{
			ReadXfdfAttributes(reader);
			ReadXfdfElements(XfdfReader.GetElements(reader));
		}

		/// <summary>
		/// The getter reads count/2 points from the array and returns null when the key is absent.
		/// The setter builds a new array, replaces the entry and calls NotifyChanged.
		/// </summary>
		public Point[] QuadPoints
		{
			get
			{
				if (GetEngineDictionary().ContainsKey("QuadPoints"))
				{
					PdfModel.IPdfArray coordinates = GetEngineDictionary().GetValue("QuadPoints").AsArray();
					int count = coordinates.Count() / 2;
					Point[] array = new Point[count];
					for (int i = 0; i < count; i++)
					{
						array[i] = new Point(coordinates[2 * i].AsNumber().ToDouble(), coordinates[2 * i + 1].AsNumber().ToDouble());
					}
					return array;
				}
				return null;
			}
			set
			{
				PdfModel.IPdfArray coordinates = new PdfModel.PdfArray(GetEngineDictionary());
				Point[] array = value;
				for (int i = 0; i < array.Length; i++)
				{
					Point point = array[i];
					coordinates.Add(new DorroNix.PdfNumber(point.X));
					coordinates.Add(new DorroNix.PdfNumber(point.Y));
				}
				GetEngineDictionary().SetValue("QuadPoints", coordinates);
				NotifyChanged();
			}
		}
	}
}
