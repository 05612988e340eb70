/*
 * Two annotation helpers built over the engine dictionary of an annotation. TextStyle parses a
 * free-text annotation's default style string into font, size, colour and alignment. Once the
 * annotation is attached, each TextStyle setter rebuilds the whole string with ToString and stores
 * it under "DS". PolyAnnotation maps its vertices, interior colour, line endings and intent to the
 * "Vertices", "IC", "LE" and "IT" entries. It also writes these to XFDF and reads them back, and
 * ReadXml reads attributes before elements.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;
using PdfConversion;
using DorroNix;
using PdfModel;

namespace DraneZo.InteractiveFeatures.Annotations
{
	public class TextStyle
	{
		/// <summary>
		/// Stays null while the constructor parses, so setters called there do not write back; it
		/// is assigned in finally, so it is set even when parsing throws.
		/// </summary>
		private Annotation annotation;

		private string fontName;

		/// <summary>
		/// Each *Set flag records an explicit value. Otherwise the getters fall back to Helvetica,
		/// 12, black and Left, and ToString emits only the flagged parts.
		/// </summary>
		private bool fontNameSet;

		private bool fontSizeSet;

		private bool colorSet;

		private bool alignmentSet;

		/// <summary>
		/// Never returned while fontSizeSet is false; the getter yields 12 instead.
		/// </summary>
		private double fontSize = -1.0;

		private HorizontalAlignment horizontalAlignment = HorizontalAlignment.Left;

		private System.Drawing.Color color = System.Drawing.Color.Black;

		/// <summary>
		/// Replaces the DS entry with the full serialised style and raises OnChanged; it does
		/// nothing while annotation is null, which is the case throughout the constructor.
		/// </summary>
		private void UpdateDefaultStyle()
		{
			if (annotation != null)
			{
				string value = ToString();
				annotation.GetEngineDictionary().imethod_46("DS", new PdfString(annotation.GetEngineDictionary(), value));
				annotation.OnChanged(annotation);
			}
		}

		public string FontName
		{
			get
			{
				if (fontNameSet)
				{
					return fontName;
				}
				return "Helvetica";
			}
			set
			{
				fontName = value;
				fontNameSet = true;
				UpdateDefaultStyle();
			}
		}

		public double FontSize
		{
			get
			{
				if (fontSizeSet)
				{
					return fontSize;
				}
				return 12.0;
			}
			set
			{
				fontSize = value;
				fontSizeSet = true;
				UpdateDefaultStyle();
			}
		}

		/// <summary>
		/// Converts to and from HorizontalAlignment; only Left, Center and Right convert, and any
		/// other value throws in either direction.
		/// </summary>
		[Obsolete("Use HorizontalAlignment property")]
		public TextAlignment Alignment
		{
			get
			{
				switch (HorizontalAlignment)
				{
				case HorizontalAlignment.Left:
					return TextAlignment.Left;
				case HorizontalAlignment.Center:
					return TextAlignment.Center;
				case HorizontalAlignment.Right:
					return TextAlignment.Right;
				default:
					throw new ApplicationException("Unknown alignment type");
				}
			}
			set
			{
				HorizontalAlignment = value switch
				{
					TextAlignment.Left => HorizontalAlignment.Left, 
					TextAlignment.Center => HorizontalAlignment.Center, 
					TextAlignment.Right => HorizontalAlignment.Right, 
					_ => throw new NotSupportedException("Center, Right, Left values are valid only"), 
				};
			}
		}

		public HorizontalAlignment HorizontalAlignment
		{
			get
			{
				if (alignmentSet)
				{
					return horizontalAlignment;
				}
				return HorizontalAlignment.Left;
			}
			set
			{
				alignmentSet = true;
				horizontalAlignment = value;
				UpdateDefaultStyle();
			}
		}

		public System.Drawing.Color Color
		{
			get
			{
				if (colorSet)
				{
					return color;
				}
				return System.Drawing.Color.Black;
			}
			set
			{
				colorSet = true;
				color = value;
				UpdateDefaultStyle();
			}
		}

		/// <summary>
		/// A null DefaultStyle keeps every default. Example: "font: Arial,Bold 10.5pt; color:
		/// #FF0000; text-align: center" gives FontName Arial, FontSize 10.5, Color (255,0,0) and
		/// Center, with all four flags set.
		/// </summary>
		internal TextStyle(FreeTextAnnotation freeTextAnnotation)
		{
			try
			{
				Regex regex = new Regex("font:\\s*([A-Z a-z , \\-]+)\\s(\\d+(\\.\\d*)?)pt");
				Regex regex2 = new Regex("color:\\s*#(([0-9 A-F a-f]{2})([0-9 A-F a-f]{2})([0-9 A-F a-f]{2}))");
				// The value may be followed by a non-word character or by the end of the string.
				Regex regex3 = new Regex("text-align:\\s*(\\w+)(\\W|$)");
				string defaultStyle = freeTextAnnotation.DefaultStyle;
				if (defaultStyle == null)
				{
					return;
				}
				Match match = regex.Match(defaultStyle);
				Match match2 = regex2.Match(defaultStyle);
				Match match3 = regex3.Match(defaultStyle);
				// A failed match has no captures, so each block runs only when its pattern was
				// found.
				if (match.Captures.Count > 0)
				{
					string text = match.Groups[1].Value;
					// Only the first family of a comma-separated list is kept, so "Arial,Bold"
					// becomes "Arial".
					int num = text.IndexOf(',');
					if (num != -1)
					{
						text = text.Substring(0, num);
					}
					FontName = text;
					// The invariant culture makes "10.5" parse the same under any locale, matching
					// the format ToString writes.
					FontSize = Convert.ToDouble(match.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture);
				}
				if (match2.Captures.Count > 0)
				{
					// Each two-digit pair is read as base 16, so "FF" gives 255.
					int red = Convert.ToInt16(match2.Groups[2].Value, 16);
					int green = Convert.ToInt16(match2.Groups[3].Value, 16);
					int blue = Convert.ToInt16(match2.Groups[4].Value, 16);
					Color = System.Drawing.Color.FromArgb(red, green, blue);
				}
				if (match3.Captures.Count > 0)
				{
					HorizontalAlignment = ParseAlignment(match3.Groups[1].Value);
				}
			}
			finally
			{
				annotation = freeTextAnnotation;
			}
		}

		/// <summary>
		/// Matches lowercase names exactly, and any other text maps to Left. Because the setter
		/// still flags alignment, ToString then writes "text-align: left".
		/// </summary>
		private static HorizontalAlignment ParseAlignment(string name)
		{
			if (name == "left")
			{
				return HorizontalAlignment.Left;
			}
			if (name == "center")
			{
				return HorizontalAlignment.Center;
			}
			if (name == "right")
			{
				return HorizontalAlignment.Right;
			}
			return HorizontalAlignment.Left;
		}

		/// <summary>
		/// Inverse of ParseAlignment, and unknown values serialise as "left".
		/// </summary>
		private static string AlignmentToName(HorizontalAlignment alignment)
		{
			return alignment switch
			{
				HorizontalAlignment.Left => "left", 
				HorizontalAlignment.Center => "center", 
				HorizontalAlignment.Right => "right", 
				_ => "left", 
			};
		}

		/// <summary>
		/// Joins the flagged parts with ';' in the order font, colour, alignment. Font is written
		/// when either the name or the size was set, using the default for the other. Example:
		/// setting only Color = (255, 8, 0) yields "color: #ff0800".
		/// </summary>
		public override string ToString()
		{
			string text = "";
			if (fontNameSet || fontSizeSet)
			{
				if (text != "")
				{
					text += ";";
				}
				text = text + "font: " + FontName + " " + FontSize.ToString(CultureInfo.InvariantCulture) + "pt";
			}
			if (colorSet)
			{
				if (text != "")
				{
					text += ";";
				}
				string text2 = Convert.ToString(Color.R, 16);
				string text3 = Convert.ToString(Color.G, 16);
				string text4 = Convert.ToString(Color.B, 16);
				// Convert.ToString with base 16 drops leading zeros, so 8 becomes "8" and is
				// padded here to "08".
				if (text2.Length < 2)
				{
					text2 = "0" + text2;
				}
				if (text3.Length < 2)
				{
					text3 = "0" + text3;
				}
				if (text4.Length < 2)
				{
					text4 = "0" + text4;
				}
				text = text + "color: #" + text2 + text3 + text4;
			}
			if (alignmentSet)
			{
				if (text != "")
				{
					text += ";";
				}
				text = text + "text-align: " + AlignmentToName(HorizontalAlignment);
			}
			return text;
		}
	}
	/// <summary>
	/// Markup annotation defined by a vertex list; each property reads or writes one key of the
	/// engine dictionary.
	/// </summary>
	public abstract class PolyAnnotation : MarkupAnnotation
	{
		/// <summary>
		/// Vertices are stored flat as x0, y0, x1, y1 and so on.
		/// </summary>
		public Point[] Vertices
		{
			get
			{
				try
				{
					IPdfArray entries = GetEngineDictionary().imethod_43("Vertices").imethod_19();
					// Integer division drops an odd trailing number, so [10, 20, 30, 40, 50]
					// yields two points, (10,20) and (30,40).
					int num = entries.imethod_39() / 2;
					Point[] array = new Point[num];
					for (int i = 0; i < num; i++)
					{
						array[i] = new Point(entries[2 * i].imethod_24().imethod_41(), entries[2 * i + 1].imethod_24().imethod_41());
					}
					return array;
				}
				catch (Exception)
				{
					// Any failure, such as a missing Vertices entry, yields null rather than an
					// exception.
					return null;
				}
			}
			// A null value is ignored and leaves the existing entry; otherwise a new flat array
			// replaces it.
			set
			{
				if (value != null)
				{
					IPdfArray entries = new PdfArray(GetEngineDictionary());
					Point[] array = value;
					foreach (Point point in array)
					{
						entries.imethod_40(new PdfNumber(point.X));
						entries.imethod_40(new PdfNumber(point.Y));
					}
					GetEngineDictionary().imethod_46("Vertices", entries);
				}
			}
		}

		/// <summary>
		/// Returns null when IC is absent; otherwise builds a Color from a copy of every stored
		/// component.
		/// </summary>
		public Color InteriorColor
		{
			get
			{
				if (GetEngineDictionary().imethod_47("IC"))
				{
					IPdfArray entries = GetEngineDictionary().imethod_43("IC").imethod_19();
					double[] array = new double[entries.imethod_39()];
					for (int i = 0; i < entries.imethod_39(); i++)
					{
						array[i] = entries[i].imethod_24().imethod_41();
					}
					return new Color(array);
				}
				return null;
			}
			set
			{
				IPdfArray entries = new PdfArray(GetEngineDictionary());
				foreach (double arg in value.Data)
				{
					double num = arg;
					entries.imethod_40(new PdfNumber(num));
				}
				GetEngineDictionary().imethod_46("IC", entries);
			}
		}

		/// <summary>
		/// LE holds two names, the start style at index 0 and the end style at index 1; the getter
		/// returns None on any failure.
		/// </summary>
		public LineEnding StartingStyle
		{
			get
			{
				try
				{
					IPdfArray entries = GetEngineDictionary().imethod_43("LE").imethod_19();
					return LineEndingConverter.smethod_1(entries[0].imethod_17().ToString());
				}
				catch (Exception)
				{
					return LineEnding.None;
				}
			}
			// An existing LE must have exactly two entries or this throws; a missing one is
			// created as [None, None]. Then slot 0 is rewritten with the converted name.
			set
			{
				IPdfArray entries;
				if (GetEngineDictionary().imethod_47("LE"))
				{
					entries = GetEngineDictionary().imethod_43("LE").imethod_19();
					if (entries.imethod_39() != 2)
					{
						throw new ApplicationException("Invalid internal array");
					}
				}
				else
				{
					entries = new PdfArray(GetEngineDictionary());
					entries.imethod_40(new PdfName("None"));
					entries.imethod_40(new PdfName("None"));
					GetEngineDictionary().imethod_46("LE", entries);
				}
				entries.imethod_44(0);
				entries.imethod_42(new PdfName(LineEndingConverter.smethod_0(value)), 0);
			}
		}

		/// <summary>
		/// Same as StartingStyle, but works on slot 1 of the LE array.
		/// </summary>
		public LineEnding EndingStyle
		{
			get
			{
				try
				{
					IPdfArray entries = GetEngineDictionary().imethod_43("LE").imethod_19();
					return LineEndingConverter.smethod_1(entries[1].imethod_17().ToString());
				}
				catch (Exception)
				{
					return LineEnding.None;
				}
			}
			set
			{
				IPdfArray entries;
				if (GetEngineDictionary().imethod_47("LE"))
				{
					entries = GetEngineDictionary().imethod_43("LE").imethod_19();
					if (entries.imethod_39() != 2)
					{
						throw new ApplicationException("Invalid internal array");
					}
				}
				else
				{
					entries = new PdfArray(GetEngineDictionary());
					entries.imethod_40(new PdfName("None"));
					entries.imethod_40(new PdfName("None"));
					GetEngineDictionary().imethod_46("LE", entries);
				}
				entries.imethod_44(1);
				entries.imethod_42(new PdfName(LineEndingConverter.smethod_0(value)), 1);
			}
		}

		public PolyIntent Intent
		{
			get
			{
				return PolyIntentConverter.smethod_2(PdfDictionaryHelper.smethod_1(GetEngineDictionary(), "IT"));
			}
			set
			{
				// The enum's zero value is skipped, leaving any existing IT entry in place.
				if (value != 0)
				{
					GetEngineDictionary().imethod_46("IT", new PdfName(PolyIntentConverter.smethod_0(value)));
				}
			}
		}

		internal PolyAnnotation(IAnnotationDictionary dictionary, Document document)
			: base(dictionary, document)
		{
		}

		protected PolyAnnotation(Page page, Rectangle rect, Point[] vertices)
			: base(page, rect)
		{
			Vertices = vertices;
		}

		/// <summary>
		/// The base attributes come first; each optional attribute is written only when its key
		/// exists, and head and tail are both written when LE exists.
		/// </summary>
		protected internal override void WriteXfdfAttributes(XmlWriter writer)
		{
			base.WriteXfdfAttributes(writer);
			if (GetEngineDictionary().imethod_47("BS"))
			{
				Border.method_2(writer);
			}
			if (GetEngineDictionary().imethod_47("IC"))
			{
				writer.WriteAttributeString("interior-color", InteriorColor.ToString());
			}
			if (GetEngineDictionary().imethod_47("LE"))
			{
				writer.WriteAttributeString("head", LineEndingConverter.smethod_0(StartingStyle));
				writer.WriteAttributeString("tail", LineEndingConverter.smethod_0(EndingStyle));
			}
			if (GetEngineDictionary().imethod_47("IT"))
			{
				writer.WriteAttributeString("intent", PolyIntentConverter.smethod_1(Intent));
			}
		}

		/// <summary>
		/// Writes the points as "x,y;" pairs in the invariant culture, so (1,2) and (3.5,4) become
		/// "1,2;3.5,4". A dictionary with no Vertices entry throws.
		/// </summary>
		protected internal override void WriteXfdfElements(XmlWriter writer)
		{
			if (GetEngineDictionary().imethod_47("Vertices"))
			{
				writer.WriteStartElement("vertices");
				System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
				Point[] vertices = Vertices;
				foreach (Point point in vertices)
				{
					stringBuilder.AppendFormat(invariantCulture, "{0},{1};", new object[2] { point.X, point.Y });
				}
				// Drops the separator after the last pair.
				stringBuilder.Remove(stringBuilder.Length - 1, 1);
				writer.WriteString(stringBuilder.ToString());
				writer.WriteEndElement();
				base.WriteXfdfElements(writer);
				return;
			}
			throw new ApplicationException(message1);
		}

		/// <summary>
		/// Each optional attribute is applied only when present, through the same setters that API
		/// callers use.
		/// </summary>
		protected internal override void ReadXfdfAttributes(XmlReader reader)
		{
			base.ReadXfdfAttributes(reader);
			// Border is always replaced with a new instance before it reads from the reader.
			Border = new Border(this);
			Border.method_3(reader);
			if (reader.MoveToAttribute("interior-color"))
			{
				InteriorColor = DraneZo.Color.Parse(reader.GetAttribute("interior-color"));
			}
			if (reader.MoveToAttribute("head"))
			{
				StartingStyle = LineEndingConverter.smethod_1(reader.GetAttribute("head"));
			}
			if (reader.MoveToAttribute("tail"))
			{
				EndingStyle = LineEndingConverter.smethod_1(reader.GetAttribute("tail"));
			}
			if (reader.MoveToAttribute("intent"))
			{
				Intent = PolyIntentConverter.smethod_2(reader.GetAttribute("intent"));
			}
		}

		/// <summary>
		/// Inverse of WriteXfdfElements: "1,2;3.5,4" parses back to (1,2) and (3.5,4) in the
		/// invariant culture, and a table without "vertices" throws.
		/// </summary>
		protected internal override void ReadXfdfElements(Hashtable table)
		{
			char[] trimChars;
			Point[] array2;
			if (table.ContainsKey("vertices"))
			{
				string text = (string)table["vertices"];
				trimChars = new char[1] { ';' };
				string[] array = text.Split(trimChars);
				int num = array.Length;
				array2 = new Point[num];
				for (int i = 0; i < num; i++)
				{
					string text2 = array[i];
					trimChars = new char[1] { ',' };
					string[] array3 = text2.Split(trimChars);
					double x = double.Parse(array3[0], invariantCulture);
					double y = double.Parse(array3[1], invariantCulture);
					array2[i] = new Point(x, y);
				}
			}
			else
			{
				throw new ApplicationException("Required attribute is absent in XFDF stream");
			}
			// The vertices are stored before the base class reads its remaining elements.
			Vertices = array2;
			base.ReadXfdfElements(table);
		}

		/// <summary>
		/// Reads the attributes first, then the child elements collected by XfdfReader.GetElements.
		/// </summary>
		internal override void ReadXml(XmlReader reader)
		{
			ReadXfdfAttributes(reader);
			ReadXfdfElements(XfdfReader.GetElements(reader));
		}
	}
}
