/*
 * Models a free-text markup annotation whose properties read and write entries of the annotation's
 * PDF dictionary, some under literal keys such as LE, Q, DA, CL and RD and some under keys fetched
 * through ResourceStrings. WriteXfdf and ReadXfdf exchange these entries with XFDF.
 * BuildAppearanceOperators builds the normal appearance as a list of content-stream operators: it
 * prepares the form XObject and a graphics-state resource, calls BuildBorderOperators for fill,
 * callout and border, then adds text from BuildRichTextOperators or BuildTextOperators. InnerRect
 * and GetTextRect shrink the rectangle by the RD margins first, and the cached DA and style
 * objects are reset by their string setters.
 */
using DraneZo.Operators;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace DraneZo.Annotations
{
	public sealed class FreeTextAnnotation : MarkupAnnotation
	{
		/// <summary>
		/// Parsed DA object. The constructors set it, DefaultAppearanceObject replaces it whenever
		/// DA exists, and the DefaultAppearance setter clears it.
		/// </summary>
		private DefaultAppearance defaultAppearanceCache;

		/// <summary>
		/// Built lazily by the TextStyle getter. The DefaultStyle setter clears it so the next read
		/// rebuilds it from the new style string.
		/// </summary>
		private TextStyle textStyleCache;

		/// <summary>
		/// Written by the Rotate setter, but the Rotate getter returns it only when GetDictionary()
		/// yields null.
		/// </summary>
		private Rotation rotation;

		/// <summary>
		/// Becomes true once BuildAppearanceOperators has replaced Rect with its rotated bounding
		/// box, so later builds do not grow the box again.
		/// </summary>
		private bool rectRotated;

		/// <summary>
		/// Rotated bounding box saved at that moment. It is the layout box for angles other than 0,
		/// 90, 180 and 270.
		/// </summary>
		private Rectangle rotatedRect;

		/// <summary>
		/// Reads and writes the same LE value as EndingStyle.
		/// </summary>
		public LineEnding StartingStyle
		{
			get
			{
				return EndingStyle;
			}
			set
			{
				EndingStyle = value;
			}
		}

		/// <summary>
		/// LE may be a single name or an array of names, and for an array the first name is used. A
		/// missing entry, an empty array or a non-name value gives LineEnding.None. The setter
		/// always stores a single name and then calls Update.
		/// </summary>
		public LineEnding EndingStyle
		{
			get
			{
				LineEnding result = LineEnding.None;
				IPropertyMap dictionary = GetDictionary();
				if (dictionary.ContainsKey("LE"))
				{
					PdfObject pdfObject = dictionary["LE"];
					if (pdfObject.AsName() != null)
					{
						result = LineEndingConverter.Parse(pdfObject.AsName().GetValue());
					}
					else if (pdfObject.AsArray() != null && pdfObject.AsArray().ItemCount() > 0 && pdfObject.AsArray()[0].AsName() != null)
					{
						result = LineEndingConverter.Parse(pdfObject.AsArray()[0].AsName().GetValue());
					}
				}
				return result;
			}
			set
			{
				GetDictionary().SetEntry("LE", new PdfName(LineEndingConverter.Format(value)));
				Update();
			}
		}

		/// <summary>
		/// Used when there is no page. A null appearance falls back to a size 10 black default,
		/// which is only cached here. Unlike the page constructor, this one writes neither DA nor
		/// the text style.
		/// </summary>
		public FreeTextAnnotation(Document document, DefaultAppearance appearance)
			: base(document)
		{
			GetDictionary().Add(ResourceStrings.Get(9434706), new PdfName(ResourceStrings.Get(8421419)));
			DefaultAppearance defaultAppearance = ((appearance != null) ? appearance : new DefaultAppearance(ResourceStrings.Get(9146410), 10.0, System.Drawing.Color.Black));
			defaultAppearanceCache = defaultAppearance;
			base.Border = new Border(this);
		}

		/// <summary>
		/// Copies the appearance into TextStyle, preferring the embedded Font object's name, before
		/// writing DA. The DefaultAppearance setter then clears defaultAppearanceCache, so later
		/// reads of DefaultAppearanceObject reparse the DA string just written.
		/// </summary>
		public FreeTextAnnotation(Page page, Rectangle rect, DefaultAppearance appearance)
			: base(page, rect)
		{
			GetDictionary().Add(ResourceStrings.Get(9434706), new PdfName(ResourceStrings.Get(8421419)));
			DefaultAppearance defaultAppearance = ((appearance != null) ? appearance : new DefaultAppearance(ResourceStrings.Get(9146410), 10.0, System.Drawing.Color.Black));
			defaultAppearanceCache = defaultAppearance;
			if (defaultAppearance.Font != null)
			{
				TextStyle.FontName = defaultAppearance.Font.FontName;
			}
			else
			{
				TextStyle.FontName = defaultAppearance.FontName;
			}
			TextStyle.FontSize = defaultAppearance.FontSize;
			TextStyle.Color = defaultAppearance.TextColor;
			DefaultAppearance = defaultAppearance.Text;
			base.Border = new Border(this);
		}

		/// <summary>
		/// Joins the items' string forms with single spaces, so [1 2 3] becomes "1 2 3" and an
		/// empty array becomes an empty string. Feeds the XFDF callout and rect2 attributes.
		/// </summary>
		private string FormatArray(INodeList2 array)
		{
			string text = string.Empty;
			foreach (PdfObject item in array)
			{
				if (text != string.Empty)
				{
					text += " ";
				}
				text += item.ToString();
			}
			return text;
		}

		/// <summary>
		/// Trims the value, splits it on commas and parses each non-empty piece with the invariant
		/// culture. The empty catch drops pieces that fail to parse, so "1,2,x,4" yields [1 2 4].
		/// </summary>
		private INodeList2 ParseArray(PdfContext context, string value)
		{
			INodeList2 list = new PdfArray(context);
			if (value != null || value != string.Empty)
			{
				string[] array = value.Trim().Split(',');
				foreach (string text in array)
				{
					try
					{
						if (text != string.Empty)
						{
							list.Add(new PdfNumber(double.Parse(text, CultureInfo.InvariantCulture)));
						}
					}
					catch (Exception)
					{
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Emits one freetext element. Each attribute is written only when its dictionary key
		/// exists. Every WriteAttributeString call must come before the first child element,
		/// because XmlWriter cannot add attributes once content has started.
		/// </summary>
		internal override void WriteXfdf(XmlWriter writer)
		{
			writer.WriteStartElement("freetext");
			// Writes the base attributes and also the rotation attribute added by this class's
			// override.
			WriteXfdfAttributes(writer);
			if (GetDictionary().ContainsKey(ResourceStrings.Get(8421868)))
			{
				base.Border.WriteXfdfAttributes(writer);
			}
			if (GetDictionary().ContainsKey("Q"))
			{
				writer.WriteAttributeString("justification", JustificationConverter.Format(Justification));
			}
			if (GetDictionary().ContainsKey(ResourceStrings.Get(8425144)))
			{
				writer.WriteAttributeString(ResourceStrings.Get(8425144), FreeTextIntentConverter.ToXfdfString(Intent));
			}
			if (GetDictionary().ContainsKey("CL"))
			{
				writer.WriteAttributeString("callout", FormatArray(GetDictionary()["CL"].AsArray()));
			}
			if (GetDictionary().ContainsKey("RD"))
			{
				writer.WriteAttributeString("rect2", FormatArray(GetDictionary()["RD"].AsArray()));
			}
			if (GetDictionary().ContainsKey("LE"))
			{
				// Both attributes are formatted from the single LE entry, since StartingStyle
				// reads EndingStyle.
				writer.WriteAttributeString("head", LineEndingConverter.Format(StartingStyle));
				writer.WriteAttributeString("tail", LineEndingConverter.Format(EndingStyle));
			}
			// The ds child is written before the base elements and defaultappearance after them,
			// matching the order ReadXfdf reads them back.
			if (GetDictionary().ContainsKey(ResourceStrings.Get(8423529)))
			{
				writer.WriteStartElement("ds");
				writer.WriteString(DefaultStyle);
				writer.WriteEndElement();
			}
			WriteXfdfElements(writer);
			if (GetDictionary().ContainsKey("DA"))
			{
				writer.WriteStartElement("defaultappearance");
				writer.WriteString(DefaultAppearance);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Rotation is written as an integer read from the dictionary, with 0 if the value can't be
		/// read as one.
		/// </summary>
		protected internal override void WriteXfdfAttributes(XmlWriter writer)
		{
			base.WriteXfdfAttributes(writer);
			if (GetDictionary().ContainsKey(ResourceStrings.Get(9435530)))
			{
				int value = FloatingPointUtils.GetInt(GetDictionary(), ResourceStrings.Get(9435530), 0);
				writer.WriteAttributeString("rotation", value.ToString());
			}
		}

		/// <summary>
		/// Attributes are read first, including rotation, callout, rect2 and line endings, and then
		/// a fresh Border reads its own attributes from the same element. Child elements are
		/// gathered next. A missing defaultappearance element throws PdfException. Without a ds
		/// element, the text style and border colour are taken from the DA just stored.
		/// </summary>
		internal override void ReadXfdf(XmlReader reader)
		{
			ReadXfdfAttributes(reader);
			base.Border = new Border(this);
			base.Border.ReadXfdfAttributes(reader);
			if (reader.MoveToAttribute("justification"))
			{
				Justification = JustificationConverter.Parse(reader.GetAttribute("justification"));
			}
			if (reader.MoveToAttribute("intent"))
			{
				Intent = FreeTextIntentConverter.Parse(reader.GetAttribute("intent"));
			}
			if (reader.MoveToAttribute("interiorcolor"))
			{
				base.Characteristics.Background = DraneZo.Color.Parse(reader.GetAttribute("interiorcolor")).ToRgb();
			}
			Dictionary<string, string> elements = XfdfReader.GetElements(reader);
			if (elements.ContainsKey("ds"))
			{
				DefaultStyle = elements["ds"];
			}
			// MoveToElement returns the reader from an attribute to the element node, so that
			// IsEmptyElement reports on the element itself.
			reader.MoveToElement();
			if (!reader.IsEmptyElement)
			{
				ReadXfdfElements(elements);
			}
			if (!elements.ContainsKey("defaultappearance"))
			{
				throw new PdfException("FreeText annotation must contain 'defaultappearance' element");
			}
			DefaultAppearance = elements["defaultappearance"];
			if (!elements.ContainsKey("ds"))
			{
				// Parses the DA entry just written by the DefaultAppearance setter on the previous
				// line, so this order has to stay.
				DefaultAppearance defaultAppearance = new DefaultAppearance(GetDictionary().Lookup("DA"));
				TextStyle.FontName = defaultAppearance.FontName;
				TextStyle.FontSize = defaultAppearance.FontSize;
				TextStyle.Color = defaultAppearance.TextColor;
				base.Characteristics.Border = defaultAppearance.GetBorderColor();
			}
		}

		/// <summary>
		/// The rotation value is parsed as a double with the invariant culture, and non-numeric
		/// text throws FormatException. Callout and rect2 go through ParseArray into CL and RD.
		/// </summary>
		protected internal override void ReadXfdfAttributes(XmlReader reader)
		{
			base.ReadXfdfAttributes(reader);
			if (reader.MoveToAttribute("rotation"))
			{
				double value = double.Parse(reader.GetAttribute("rotation"), CultureInfo.InvariantCulture);
				GetDictionary().SetEntry(ResourceStrings.Get(9435530), new PdfNumber(value));
			}
			if (reader.MoveToAttribute("callout"))
			{
				INodeList2 value2 = ParseArray(GetDictionary(), reader.GetAttribute("callout"));
				GetDictionary().SetEntry("CL", (PdfObject)value2);
			}
			if (reader.MoveToAttribute("rect2"))
			{
				INodeList2 value3 = ParseArray(GetDictionary(), reader.GetAttribute("rect2"));
				GetDictionary().SetEntry("RD", (PdfObject)value3);
			}
			// Head and tail both assign EndingStyle, so when both are present the tail value is
			// the one kept.
			if (reader.MoveToAttribute("head"))
			{
				EndingStyle = LineEndingConverter.Parse(reader.GetAttribute("head"));
			}
			if (reader.MoveToAttribute("tail"))
			{
				EndingStyle = LineEndingConverter.Parse(reader.GetAttribute("tail"));
			}
			if (reader.MoveToAttribute(ResourceStrings.Get(8425144)))
			{
				Intent = FreeTextIntentConverter.Parse(reader.GetAttribute(ResourceStrings.Get(8425144)));
			}
		}

		/// <summary>
		/// Stored as the integer entry Q. A missing entry reads as 0 cast to the enum. Unlike
		/// Intent, the setter does not call Update.
		/// </summary>
		public Justification Justification
		{
			get
			{
				return (Justification)FloatingPointUtils.GetInt(GetDictionary(), "Q", 0);
			}
			set
			{
				GetDictionary().SetEntry("Q", new PdfNumber((int)value));
			}
		}

		/// <summary>
		/// Double dispatch: the visitor receives the concrete FreeTextAnnotation type.
		/// </summary>
		public override void Accept(AnnotationSelector visitor)
		{
			visitor.Visit(this);
		}

		/// <summary>
		/// A null value leaves DA untouched but still clears the cache, which forces
		/// DefaultAppearanceObject to reparse the existing DA.
		/// </summary>
		public string DefaultAppearance
		{
			get
			{
				return FloatingPointUtils.GetString(GetDictionary(), "DA");
			}
			set
			{
				if (value != null)
				{
					GetDictionary().SetEntry("DA", new CosStringObject(GetDictionary(), value));
				}
				defaultAppearanceCache = null;
			}
		}

		/// <summary>
		/// Tells callers that this annotation type builds its own appearance.
		/// </summary>
		internal override bool CanGenerateAppearance()
		{
			return true;
		}

		/// <summary>
		/// When DA is present, it is reparsed on every read and replaces the cache. Otherwise the
		/// cached object is returned, which is null after the DefaultAppearance setter runs.
		/// GetTextColor and GetFontName guard against that null.
		/// </summary>
		public DefaultAppearance DefaultAppearanceObject
		{
			get
			{
				if (GetDictionary().ContainsKey("DA"))
				{
					defaultAppearanceCache = new DefaultAppearance(GetDictionary()["DA"]);
				}
				return defaultAppearanceCache;
			}
		}

		/// <summary>
		/// Read from a name entry under a ResourceStrings key. The setter writes the name form and
		/// calls Update.
		/// </summary>
		public FreeTextIntent Intent
		{
			get
			{
				return FreeTextIntentConverter.Parse(FloatingPointUtils.GetName(GetDictionary(), ResourceStrings.Get(8425144)));
			}
			set
			{
				GetDictionary().SetEntry(ResourceStrings.Get(8425144), new PdfName(FreeTextIntentConverter.ToName(value)));
				Update();
			}
		}

		/// <summary>
		/// The setter clears textStyleCache so that TextStyle is rebuilt from the new string.
		/// </summary>
		public string DefaultStyle
		{
			get
			{
				return FloatingPointUtils.GetString(GetDictionary(), ResourceStrings.Get(8423529));
			}
			set
			{
				GetDictionary().SetEntry(ResourceStrings.Get(8423529), new CosStringObject(GetDictionary(), value));
				textStyleCache = null;
			}
		}

		/// <summary>
		/// True only when Intent is FreeTextCallout and CL holds an array.
		/// </summary>
		private bool HasCallout()
		{
			if (Intent == FreeTextIntent.FreeTextCallout && GetDictionary().ContainsKey("CL"))
			{
				return GetDictionary()["CL"].AsArray() != null;
			}
			return false;
		}

		/// <summary>
		/// Adds a stroke colour, a polyline through the callout points and the line-ending
		/// operators built from the first two points. The path is not painted here:
		/// BuildBorderOperators strokes it together with the border path. Callout returns three
		/// points or null, so with fewer than six CL numbers only the colour operator is added.
		/// </summary>
		private List<Operator> BuildCalloutOperators()
		{
			List<Operator> list = new List<Operator>();
			if (HasCallout())
			{
				System.Drawing.Color color = GetTextColor();
				list.Add(new SetRGBColorStroke(color));
				Point[] callout = Callout;
				if (callout != null && callout.Length > 2)
				{
					list.Add(new MoveTo(callout[0].X, callout[0].Y));
					for (int j = 1; j < callout.Length; j++)
					{
						list.Add(new LineTo(callout[j].X, callout[j].Y));
					}
					list.AddRange(GetLineEndingOperators(callout[0], callout[1], EndingStyle));
				}
			}
			return list;
		}

		/// <summary>
		/// The setter writes the style's string form into DefaultStyle, which clears the cache, and
		/// then stores the passed object. This order lets later reads return that same instance
		/// before the appearance is regenerated.
		/// </summary>
		public TextStyle TextStyle
		{
			get
			{
				if (textStyleCache == null)
				{
					textStyleCache = new TextStyle(this);
				}
				return textStyleCache;
			}
			set
			{
				DefaultStyle = value.ToString();
				textStyleCache = value;
				UpdateAppearance(this);
			}
		}

		/// <summary>
		/// The getter maps the integer entry through Page.IntToRotation, defaulting to 0. The
		/// setter updates both the field and the entry, then regenerates the appearance.
		/// </summary>
		public Rotation Rotate
		{
			get
			{
				if (GetDictionary() != null)
				{
					return Page.IntToRotation(FloatingPointUtils.GetInt(GetDictionary(), ResourceStrings.Get(9435530), 0));
				}
				return rotation;
			}
			set
			{
				rotation = value;
				if (GetDictionary() != null)
				{
					GetDictionary().SetEntry(ResourceStrings.Get(9435530), new PdfNumber(Page.RotationToInt(value)));
				}
				UpdateAppearance(this);
			}
		}

		/// <summary>
		/// Returns true when XmlDocumentChecker loads the text. Any exception returns false, which
		/// routes non-XML rich text to plain-text layout.
		/// </summary>
		private bool IsXml(string text)
		{
			try
			{
				new XmlDocumentChecker().LoadXml(text);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Uses the DA text colour when a DA object exists, and black otherwise.
		/// </summary>
		private System.Drawing.Color GetTextColor()
		{
			if (DefaultAppearanceObject != null)
			{
				return DefaultAppearanceObject.TextColor;
			}
			return System.Drawing.Color.Black;
		}

		/// <summary>
		/// Angle in degrees, since the callers convert it with PI/180. It comes from the rotation
		/// key, falling back to a value nested in a dictionary under another key, and then to 0.
		/// </summary>
		private double GetRotationAngle()
		{
			if (GetDictionary().ContainsKey(ResourceStrings.Get(9435530)))
			{
				return FloatingPointUtils.GetDouble(GetDictionary(), ResourceStrings.Get(9435530), 0.0);
			}
			if (GetDictionary().ContainsKey(ResourceStrings.Get(8423019)))
			{
				IPropertyMap dictionary = GetDictionary()[ResourceStrings.Get(8423019)].AsDictionary();
				if (dictionary.ContainsKey(ResourceStrings.Get(8972566)))
				{
					return FloatingPointUtils.GetDouble(dictionary, ResourceStrings.Get(8972566), 0.0);
				}
			}
			return 0.0;
		}

		/// <summary>
		/// RichTextRenderer lays out the rich text in the RD-shrunk Rect. Positioning operators are
		/// then inserted at index 1, which means the rendered list must hold at least one operator.
		/// For 0, 90, 180 and 270 degrees, a fixed quarter-turn matrix plus a move to the matching
		/// box corner is used. All offsets are zero.
		/// </summary>
		private List<Operator> BuildRichTextOperators(XForm xForm)
		{
			Rectangle rectangle = InnerRect;
			double num = GetRotationAngle();
			Rectangle textRect = GetTextRect();
			RichTextRenderer renderer = new RichTextRenderer(this, textRect, true, xForm, num);
			renderer.Load(RichText, DefaultStyle);
			List<Operator> list = renderer.Render();
			double offsetX = 0.0;
			double offsetY = 0.0;
			double extraOffset = 0.0;
			List<Operator> list2 = new List<Operator>();
			if (num == 0.0)
			{
				list2.Add(new MoveTextPosition(rectangle.LLX + offsetX, rectangle.LLY + offsetY));
			}
			else if (num == 90.0)
			{
				list2.Add(new ConcatenateMatrix(0.0, 1.0, -1.0, 0.0, 0.0, 0.0));
				list2.Add(new MoveTextPosition(rectangle.LLY + offsetX, 0.0 - rectangle.LLX - rectangle.Height));
			}
			else if (num == 180.0)
			{
				list2.Add(new ConcatenateMatrix(-1.0, 0.0, 0.0, -1.0, 0.0, 0.0));
				list2.Add(new MoveTextPosition(0.0 - rectangle.URX + offsetX, 0.0 - rectangle.URY + offsetY + extraOffset));
			}
			else if (num == 270.0)
			{
				list2.Add(new ConcatenateMatrix(0.0, -1.0, 1.0, 0.0, 0.0, 0.0));
				list2.Add(new MoveTextPosition(0.0 - rectangle.URY + offsetX, rectangle.URX - rectangle.Height));
			}
			else
			{
				rectangle = rotatedRect;
				// Whole degrees only: 29.6 rounds to 30. Example: at 30 degrees, with a 210 by 105
				// box centred at (100,100), the translation is 100-100*0.866=13.4 and
				// 100-50*0.5=75.
				double angle = Math.Round(num) * Math.PI / 180.0;
				double num6 = Math.Cos(angle);
				double num5 = Math.Sin(angle);
				Point point = rectangle.Center();
				Matrix matrix = new Matrix(num6, num5, 0.0 - num5, num6, point.X - rotatedRect.Width / 2.1 * num6, point.Y - rotatedRect.Height / 2.1 * num5);
				list2.Add(new ConcatenateMatrix(matrix));
			}
			list.InsertRange(1, list2);
			return list;
		}

		/// <summary>
		/// Lays out plain text. It opens with BT, resolves and registers a font in the form's font
		/// dictionary, positions for the rotation, wraps words to the box width, then emits one
		/// relative move and ShowText per line before ET.
		/// </summary>
		private List<Operator> BuildTextOperators(string text, XForm xForm)
		{
			TextStyle textStyle = TextStyle;
			Rectangle rectangle = InnerRect;
			List<Operator> list = new List<Operator>();
			list.Add(new BT());
			// CRLF is folded to LF first so it is not split twice. For example, "a\r\nb" gives
			// ["a","b"], while a lone CR still splits.
			string[] array = text.Replace("\r\n", "\n").Split('\r', '\n');
			double fontSize = TextStyle.FontSize;
			string text2 = GetFontName();
			ITextBuffer textState = null;
			FontResolver.ResolveFont(new IFontSource[3]
			{
				new NamedFontSource(text2),
				new FontFileSource(text2),
				new DefaultFontSource()
			}, FloatingPointUtils.NormalizeText(text), xForm.GetResources().FontDictionary, FontSubsetFlag.Enabled, true, UseFontSubset, out textState, out var font, out var fontName);
			textState = EnsureTextBuffer(font, FloatingPointUtils.NormalizeText(text), textState);
			list.Add(new SelectFont(fontName, textStyle.FontSize));
			double num = font.GetTextWidth(textState, textStyle.FontSize);
			double indent = 0.0;
			double num2 = 0.0;
			// num3 is a 2-unit padding kept on each side.
			double num3 = 2.0;
			// Starting height above LLY is the box height minus the border width. Example: height
			// 50 and border 1 start at 49, and the first line's -fontSize move of 12 puts the
			// baseline at 37.
			num2 = (0.0 - ((Border != null) ? Border.Width : 0.0)) + rectangle.Height;
			// Indent uses the width of the whole text, not of a single line. Example: with box
			// width 100 and text width 40, Left gives 2, Right gives 58 and Center gives 2+30=32.
			switch (textStyle.HorizontalAlignment)
			{
			case HorizontalAlignment.Left:
				indent = num3;
				break;
			case HorizontalAlignment.Right:
				indent = rectangle.Width - num3 - num;
				break;
			case HorizontalAlignment.Center:
				indent = num3 + (rectangle.Width - num) / 2.0;
				break;
			}
			// Available line width. At 90 and 270 degrees the text runs along the box's height, so
			// that height minus both paddings is used instead.
			double num4 = rectangle.Width;
			double num5 = GetRotationAngle();
			if (num5 == 0.0 || num5 == 90.0 || num5 == 180.0 || num5 == 270.0)
			{
				switch (num5)
				{
				case 0.0:
					list.Add(new MoveTextPosition(rectangle.LLX + indent, rectangle.LLY + num2));
					break;
				case 90.0:
					list.Add(new ConcatenateMatrix(0.0, 1.0, -1.0, 0.0, 0.0, 0.0));
					list.Add(new MoveTextPosition(rectangle.LLY + indent, 0.0 - rectangle.LLX));
					num4 = rectangle.Height - 2.0 * num3;
					break;
				case 180.0:
					list.Add(new ConcatenateMatrix(-1.0, 0.0, 0.0, -1.0, 0.0, 0.0));
					list.Add(new MoveTextPosition(0.0 - rectangle.URX + indent, 0.0 - rectangle.URY + num2 + num3));
					break;
				case 270.0:
					list.Add(new ConcatenateMatrix(0.0, -1.0, 1.0, 0.0, 0.0, 0.0));
					list.Add(new MoveTextPosition(0.0 - rectangle.URY + indent, rectangle.URX));
					num4 = rectangle.Height - 2.0 * num3;
					break;
				}
			}
			else
			{
				// Other angles use the saved rotatedRect and a rotation matrix around its centre.
				// No MoveTextPosition is added, so lines start at the translated origin.
				rectangle = rotatedRect;
				double value = Math.Round(num5) * Math.PI / 180.0;
				double num6 = Math.Cos(value);
				double num7 = Math.Sin(value);
				Point point = rectangle.Center();
				Matrix matrix = new Matrix(num6, num7, 0.0 - num7, num6, point.X - rotatedRect.Width / 2.1 * num6, point.Y - rotatedRect.Height / 2.1 * num7);
				list.Add(new ConcatenateMatrix(matrix));
			}
			// Wraps each source line. A word wider than the box plus padding is split into single
			// characters, and only the last one keeps the trailing space. With 25-unit words,
			// 3-unit spaces and a width of 60, "aa bb" needs 57, while adding "cc" needs 85, so
			// "aa bb" is emitted and "cc" starts the next line.
			List<string> list2 = new List<string>();
			string[] array2 = array;
			foreach (string text3 in array2)
			{
				string[] array3 = text3.Split(' ');
				List<TextFragment2> list3 = new List<TextFragment2>();
				string[] array4 = array3;
				foreach (string text4 in array4)
				{
					if (font.GetTextWidth(text4, fontSize) + num3 * 2.0 > num4)
					{
						for (int num8 = 0; num8 < text4.Length; num8++)
						{
							list3.Add(new TextFragment2(text4[num8].ToString(), num8 == text4.Length - 1));
						}
					}
					else
					{
						list3.Add(new TextFragment2(text4, true));
					}
				}
				StringBuilder stringBuilder = new StringBuilder();
				foreach (TextFragment2 item in list3)
				{
					IRenderContext2 renderContext = font;
					StringBuilder stringBuilder2 = stringBuilder;
					string value2 = stringBuilder2?.ToString();
					if (renderContext.GetTextWidth(value2 + item.GetText(), fontSize) + num3 * 2.0 > num4)
					{
						list2.Add(stringBuilder.ToString().TrimEnd());
						stringBuilder.Clear();
					}
					stringBuilder.Append(item.GetText());
					if (item.HasTrailingSpace())
					{
						stringBuilder.Append(' ');
					}
				}
				// A blank source line still leaves one space in the builder, so it adds an empty
				// entry and keeps its vertical gap.
				if (stringBuilder.Length > 0)
				{
					list2.Add(stringBuilder.ToString().TrimEnd());
				}
			}
			// num10 tracks the current x, because MoveTextPosition is relative to the previous
			// line start. Each line moves down by fontSize, plus 2.38 after the first line: at
			// size 12 that is -12, then -14.38.
			int num9 = 0;
			double num10 = 0.0;
			foreach (string item2 in list2)
			{
				double num11 = 0.0 - fontSize;
				if (num9 > 0)
				{
					num11 -= 2.38;
				}
				// Encodes this line into a text buffer. EnsureTextBuffer supplies one if encoding
				// left it null.
				font.Encode(item2, out textState, null);
				textState = EnsureTextBuffer(font, FloatingPointUtils.NormalizeText(text), textState);
				double num12 = num3;
				double num13 = font.GetTextWidth(item2, fontSize);
				// Justification applies only when the text fits on one line; otherwise x stays at
				// the 2-unit padding. Example: with width 100 and text 40, Right gives 58 and
				// Center gives 30.
				if (list2.Count == 1)
				{
					switch (Justification)
					{
					case Justification.Center:
						num12 = (num4 - num13) / 2.0;
						break;
					case Justification.Right:
						num12 = num4 - num3 - num13;
						break;
					}
				}
				double num14 = num12 - num10;
				num10 += num14;
				list.Add(new MoveTextPosition(num14, num11));
				list.Add(new ShowText(-1, new TextOperand(new FontTextInfo(textState.GetText(), textState.IsEmpty(), textState.GetCursor(), (textState.GetVisualElement() == null) ? ((int?)null) : new int?(textState.GetVisualElement().GetWidth()), (textState.GetVisualElement() == null) ? ((int?)null) : new int?(textState.GetVisualElement().GetHeight())))));
				num9++;
			}
			list.Add(new ET());
			return list;
		}

		/// <summary>
		/// Uses the TextStyle font name, then the DA font or font name, then "Helvetica". A name
		/// equal to a specific ResourceStrings value is also replaced by "Helvetica".
		/// </summary>
		private string GetFontName()
		{
			string text = TextStyle.FontName;
			if (string.IsNullOrEmpty(text))
			{
				if (DefaultAppearanceObject != null)
				{
					text = ((DefaultAppearanceObject.Font == null) ? DefaultAppearanceObject.FontName : DefaultAppearanceObject.Font.FontName);
				}
			}
			if (text == null)
			{
				text = "Helvetica";
			}
			if (text == ResourceStrings.Get(9146410))
			{
				text = "Helvetica";
			}
			return text;
		}

		/// <summary>
		/// When no buffer is given, one is encoded with the font. If that still leaves null, an
		/// empty buffer from the engine context is created, so ShowText has something to read.
		/// </summary>
		private ITextBuffer EnsureTextBuffer(IRenderContext2 font, string contents, ITextBuffer textState)
		{
			if (font != null && textState == null)
			{
				FontResolver.EncodeText(font, contents, new FontLookupOptions(true), out textState);
			}
			if (textState == null)
			{
				textState = PdfFontFactory.CreateTextBuffer(string.Empty, (PdfContext)GetEngineObject());
			}
			return textState;
		}

		/// <summary>
		/// When there is no normal appearance, a form XObject is created, a simple font is added
		/// and it is stored in Appearance under a ResourceStrings key. A nonzero angle replaces
		/// Rect with its rotated bounding box, once per instance.
		/// </summary>
		internal override List<Operator> BuildAppearanceOperators(Annotation.AppearanceStreamBuilder builder, Annotation annotation)
		{
			XForm xForm = NormalAppearance;
			if (xForm == null)
			{
				xForm = XForm.Create((PdfContext)GetEngineObject());
				xForm.GetResources().Fonts.AddSimpleFont(ResourceStrings.Get(9146410), "Helvetica");
				base.Appearance[ResourceStrings.Get(9069549)] = xForm;
			}
			DefaultAppearance defaultAppearance = DefaultAppearanceObject;
			// When DA carries a Font object but no resource name, the font is added to the form's
			// font resources under a generated name.
			if (defaultAppearance != null && defaultAppearance.Font != null && defaultAppearance.FontName == null && xForm.GetResources().Fonts != null)
			{
				xForm.GetResources().Fonts.Add(DefaultAppearanceObject.Font, out string resourceName);
				DefaultAppearanceObject.FontName = resourceName;
			}
			double num = GetRotationAngle();
			if (!FloatingPointUtils.IsZero(num) && !rectRotated)
			{
				base.Rect = base.Rect.RotatedBoundingBox(num);
				rotatedRect = base.Rect;
				rectRotated = true;
			}
			xForm.BBox = base.Rect;
			// BBox is Rect and the matrix shifts by -LLX and -LLY. For example, a Rect starting at
			// (100,200) is drawn with translate(-100,-200).
			xForm.Matrix = new Matrix(1.0, 0.0, 0.0, 1.0, 0.0 - base.Rect.LLX, 0.0 - base.Rect.LLY);
			TextStyle textStyle = TextStyle;
			IPropertyMap annotationDictionary = annotation.GetDictionary();
			// Builds a graphics state with a blend mode, stroke and fill alpha taken from Opacity,
			// and AIS false. It is registered as Gs inside a resource sub-dictionary named by a
			// ResourceStrings key.
			IPropertyMap graphicsState = new CosDictionaryValue(annotationDictionary);
			graphicsState.Add("BM", new PdfName(ResourceStrings.Get(9390079)));
			graphicsState.Add("CA", new PdfNumber(Opacity));
			graphicsState.Add("ca", new PdfNumber(Opacity));
			graphicsState.Add("AIS", new PdfBoolean(false));
			IPropertyMap graphicsStates = new CosDictionaryValue(annotationDictionary);
			graphicsStates.Add("Gs", (PdfObject)graphicsState);
			xForm.GetResources().GetEngineDictionary().Add(ResourceStrings.Get(9390079), (PdfObject)graphicsStates);
			List<Operator> list = BuildBorderOperators(new Annotation.AppearanceStreamBuilder(ResourceStrings.Get(9069549)), this);
			list.Insert(0, new GSave());
			list.Add(new SetRGBColor(textStyle.Color));
			// Rotated rich text falls back to plain Contents when Contents exists. Otherwise rich
			// text that parses as XML goes to the rich renderer, and other rich text is drawn as
			// plain text.
			if (RichText != null)
			{
				if (!FloatingPointUtils.IsZero(num) && base.Contents != null)
				{
					list.AddRange(BuildTextOperators(base.Contents, xForm));
				}
				else if (IsXml(RichText))
				{
					list.AddRange(BuildRichTextOperators(xForm));
				}
				else
				{
					list.AddRange(BuildTextOperators(RichText, xForm));
				}
			}
			else if (base.Contents != null)
			{
				list.AddRange(BuildTextOperators(base.Contents, xForm));
			}
			// The resource state is applied as the very first operator, ahead of the GSave
			// inserted at index 0 above. So the opacity from CA and ca holds for the whole
			// stream.
			list.Insert(0, new GS("Gs"));
			// Closes the GSave inserted before the border operators.
			list.Add(new GRestore());
			return list;
		}

		/// <summary>
		/// RotatedRect shrunk by the RD margins in the order left, bottom, right, top. Non-number
		/// entries count as 0, and fewer than four entries leave it unchanged. Example:
		/// (0,0,100,50) with [5 5 5 5] becomes (5,5,95,45).
		/// </summary>
		protected internal override Rectangle InnerRect
		{
			get
			{
				Rectangle rectangle = RotatedRect;
				if (GetDictionary().ContainsKey("RD"))
				{
					if (GetDictionary()["RD"].AsArray() != null)
					{
						INodeList2 array = GetDictionary()["RD"].AsArray();
						if (array.ItemCount() >= 4)
						{
							double[] margins = new double[4];
							for (int i = 0; i < 4; i++)
							{
								if (array[i].AsNumber() != null)
								{
									margins[i] = array[i].AsNumber().ToDouble();
								}
							}
							rectangle = new Rectangle(rectangle.LLX + margins[0], rectangle.LLY + margins[1], rectangle.URX - margins[2], rectangle.URY - margins[3], true);
						}
					}
				}
				return rectangle;
			}
		}

		/// <summary>
		/// Same margin rule as InnerRect, but applied to Rect rather than RotatedRect. Used only
		/// for rich-text layout.
		/// </summary>
		private Rectangle GetTextRect()
		{
			Rectangle rectangle = base.Rect;
			if (GetDictionary().ContainsKey("RD"))
			{
				if (GetDictionary()["RD"].AsArray() != null)
				{
					INodeList2 array = GetDictionary()["RD"].AsArray();
					if (array.ItemCount() >= 4)
					{
						double[] margins = new double[4];
						for (int i = 0; i < 4; i++)
						{
							if (array[i].AsNumber() != null)
							{
								margins[i] = array[i].AsNumber().ToDouble();
							}
						}
						rectangle = new Rectangle(rectangle.LLX + margins[0], rectangle.LLY + margins[1], rectangle.URX - margins[2], rectangle.URY - margins[3], true);
					}
				}
			}
			return rectangle;
		}

		/// <summary>
		/// Repositions by assigning Rect and then calling Update.
		/// </summary>
		internal override void UpdatePosition(Page page, Rectangle rect)
		{
			Rect = rect;
			Update();
		}

		/// <summary>
		/// Fills InnerRect with the interior colour when that colour has nonzero alpha. The stroke
		/// colour comes from GetTextColor. When that colour is visible, the callout path and border
		/// path are stroked together. A clip path is then set for the text that follows.
		/// </summary>
		internal override List<Operator> BuildBorderOperators(Annotation.AppearanceStreamBuilder builder, Annotation annotation)
		{
			List<Operator> list = new List<Operator>();
			Rectangle rectangle = InnerRect;
			Border border = null;
			System.Drawing.Color background = System.Drawing.Color.Empty;
			System.Drawing.Color color = System.Drawing.Color.Empty;
			BorderStyle style = BorderStyle.Solid;
			if (base.Border == null)
			{
				base.Border = new Border(annotation);
			}
			double num = 1.0;
			color = (annotation as FreeTextAnnotation).TextStyle.Color;
			if (annotation.Border != null)
			{
				border = annotation.Border;
			}
			else if (base.Border != null)
			{
				border = base.Border;
			}
			if (annotation.Characteristics != null && annotation.Characteristics.Border.A != 0)
			{
				color = annotation.Characteristics.Border;
			}
			if (base.Characteristics != null && color.A == 0)
			{
				color = base.Characteristics.Border;
			}
			background = GetInteriorColor();
			list.Add(new GSave());
			Rectangle clipRect = annotation.RotatedRect;
			if (background.A != 0)
			{
				list.Add(new SetRGBColor(background));
				list.Add(new Re(rectangle.LLX, rectangle.LLY, rectangle.Width, rectangle.Height));
				list.Add(new Fill());
			}
			if (border != null)
			{
				num = border.Width;
				style = border.Style;
			}
			color = GetTextColor();
			if (color.A != 0)
			{
				list.Add(new GSave());
				list.Add(new SetRGBColorStroke(color));
				list.AddRange(BuildCalloutOperators());
				if (num > 0.0)
				{
					if (style == BorderStyle.Underline)
					{
						list.Add(new MoveTo(rectangle.LLX, rectangle.LLY + num / 2.0));
						list.Add(new LineTo(rectangle.LLX + rectangle.Width, rectangle.LLY + border.Width / 2.0));
					}
					else
					{
						// The rectangle is inset by half the line width so the stroke stays inside
						// the box. Example: width 2 on (0,0,100,50) gives Re(1,1,98,48).
						list.Add(new Re(rectangle.LLX + num / 2.0, rectangle.LLY + num / 2.0, rectangle.Width - num, rectangle.Height - num));
					}
					list.Add(new SetLineWidth(num));
					if (border != null && style == BorderStyle.Dashed)
					{
						// Dashed borders default to a 3-unit dash unless the border defines its
						// own pattern.
						int[] array = new int[1] { 3 };
						if (base.Border.Dash != null)
						{
							array = base.Border.Dash.Pattern;
						}
						list.Add(new SetDash(array, 0));
					}
					list.Add(new ClosePathStroke());
					// Draws two three-sided strokes in light gray (192) and dark gray (64), with
					// the colours swapped between Beveled and Inset.
					if (style == BorderStyle.Beveled || style == BorderStyle.Inset)
					{
						System.Drawing.Color color3 = System.Drawing.Color.FromArgb(192, 192, 192);
						System.Drawing.Color color4 = System.Drawing.Color.FromArgb(64, 64, 64);
						list.Add(new SetRGBColorStroke((base.Border.Style == BorderStyle.Beveled) ? color4 : color3));
						list.Add(new MoveTo((double)border.Width, (double)(3 * border.Width / 2)));
						list.Add(new LineTo((double)(rectangle.Width - 3 * border.Width / 2), (double)(3 * border.Width / 2)));
						list.Add(new LineTo((double)(rectangle.Width - 3 * border.Width / 2), (double)(rectangle.Height - 3 * border.Width / 2)));
						list.Add(new Stroke());
						list.Add(new SetRGBColorStroke((border.Style == BorderStyle.Beveled) ? color3 : color4));
						list.Add(new MoveTo((double)(rectangle.Width - border.Width), (double)(rectangle.Height - 3 * border.Width / 2)));
						list.Add(new LineTo((double)(3 * border.Width / 2), (double)(rectangle.Height - 3 * border.Width / 2)));
						list.Add(new LineTo((double)(3 * border.Width / 2), (double)(3 * border.Width / 2)));
						list.Add(new Stroke());
					}
				}
				else if (HasCallout() && Callout != null)
				{
					list.Add(new Stroke());
				}
				list.Add(new GRestore());
			}
			list.Add(new GRestore());
			// Sits after the outer GRestore, so the clip stays in force for the text operators the
			// caller appends. The clip is RotatedRect inset by the border width on every side, and
			// EndPath sets it without painting.
			list.Add(new Re(clipRect.LLX + num, clipRect.LLY + num, clipRect.Width - num * 2.0, clipRect.Height - num * 2.0));
			list.Add(new Clip());
			list.Add(new EndPath());
			return list;
		}

		public override AnnotationType AnnotationType => AnnotationType.FreeText;

		/// <summary>
		/// Reads the first six CL numbers as three points, with non-number entries as 0; fewer than
		/// six gives null. The setter throws for fewer than three points, writes only the first
		/// three and does not call Update.
		/// </summary>
		public Point[] Callout
		{
			get
			{
				if (GetDictionary().ContainsKey("CL") && GetDictionary()["CL"].AsArray() != null && GetDictionary()["CL"].AsArray().ItemCount() >= 6)
				{
					INodeList2 list = GetDictionary()["CL"].AsArray();
					Point[] array = new Point[3];
					for (int i = 0; i < 3; i++)
					{
						double x = 0.0;
						double y = 0.0;
						if (list[i * 2].AsNumber() != null)
						{
							x = list[i * 2].AsNumber().GetValue();
						}
						if (list[i * 2 + 1].AsNumber() != null)
						{
							y = list[i * 2 + 1].AsNumber().GetValue();
						}
						Point point = new Point(x, y);
						array[i] = point;
					}
					return array;
				}
				return null;
			}
			set
			{
				if (value.Length < 3)
				{
					throw new ArgumentException("Arrays length must be greater then 3.");
				}
				INodeList2 list = new PdfArray(GetDictionary());
				for (int i = 0; i < 3; i++)
				{
					list.Add(new PdfNumber(value[i].X));
					list.Add(new PdfNumber(value[i].Y));
				}
				GetDictionary().SetEntry("CL", (PdfObject)list);
			}
		}

		/// <summary>
		/// The getter builds a Rectangle straight from the four RD numbers, using zeros when they
		/// are missing. The setter writes LLX, LLY, URX and URY to RD in that order, the same entry
		/// that InnerRect reads as margins.
		/// </summary>
		public Rectangle TextRectangle
		{
			get
			{
				double[] array = new double[4];
				if (GetDictionary().ContainsKey("RD"))
				{
					PdfObject pdfObject = GetDictionary()["RD"];
					if (pdfObject.AsArray() != null && pdfObject.AsArray().ItemCount() >= 4)
					{
						for (int i = 0; i < 4; i++)
						{
							if (pdfObject.AsArray()[i].AsNumber() != null)
							{
								array[i] = pdfObject.AsArray()[i].AsNumber().GetValue();
							}
						}
					}
				}
				return new Rectangle(array[0], array[1], array[2], array[3], true);
			}
			set
			{
				INodeList2 list = new PdfArray(GetDictionary());
				list.Add(new PdfNumber(value.LLX));
				list.Add(new PdfNumber(value.LLY));
				list.Add(new PdfNumber(value.URX));
				list.Add(new PdfNumber(value.URY));
				GetDictionary().SetEntry("RD", (PdfObject)list);
			}
		}

		/// <summary>
		/// Takes plain text from the rich text's XML inner text, or from Contents, styles it with
		/// RichTextStyler and wraps it in body and p. The null XmlResolver stops external entities
		/// from being resolved, and malformed rich text throws from LoadXml.
		/// </summary>
		public void SetTextStyle(RichTextFontStyles textStyles, string fontName, double fontSize, System.Drawing.Color fontColor)
		{
			string text;
			if (RichText != null)
			{
				System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
				xmlDocument.XmlResolver = null;
				xmlDocument.LoadXml(RichText);
				text = xmlDocument.InnerText;
			}
			else
			{
				text = base.Contents;
			}
			string text2 = RichTextStyler.Apply(text, textStyles, fontSize, fontName, fontColor);
			RichText = "<body><p>" + text2 + "</p></body>";
		}

		/// <summary>
		/// Existing rich text is restyled in place over the index range. Otherwise Contents is
		/// styled using the current size, colour and GetFontName. With no rich text, ClearExisting
		/// does nothing.
		/// </summary>
		public void SetTextStyle(int fromInd, int toInd, RichTextFontStyles textStyles)
		{
			if (!string.IsNullOrEmpty(RichText))
			{
				RichText = RichTextStyler.ApplyToRichText(RichText, fromInd, toInd, textStyles);
			}
			else if (textStyles != RichTextFontStyles.ClearExisting)
			{
				TextStyle textStyle = TextStyle;
				string contents = RichTextStyler.Apply(base.Contents, fromInd, toInd, textStyles, textStyle.FontSize, GetFontName(), textStyle.Color);
				RichText = "<body><p>" + contents + "</p></body>";
			}
		}

		/// <summary>
		/// One wrap unit for BuildTextOperators. The trailing-space flag tells the line builder
		/// whether to append a space after the text.
		/// </summary>
		private sealed class TextFragment2
		{
			private string text;

			private bool trailingSpace;

			public TextFragment2(string text, bool trailingSpace)
			{
				this.text = text;
				this.trailingSpace = trailingSpace;
			}

			public string GetText()
			{
				return text;
			}

			public bool HasTrailingSpace()
			{
				return trailingSpace;
			}
		}
	}
}
