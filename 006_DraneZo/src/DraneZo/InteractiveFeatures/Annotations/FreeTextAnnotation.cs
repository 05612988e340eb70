/*
 * Holds a PDF free-text annotation whose settings live in its annotation dictionary under keys
 * such as DA, DS, Q, IT, CL, RD, LE and Rotate. It converts them to and from an XFDF freetext
 * element and regenerates the normal appearance stream. Setting TextStyle writes DS and calls
 * OnChanged. OnChanged takes the operators from createFrame (background, border, optional callout
 * line and a clip), then lays out, wraps and positions the Contents text for the Rotate angle.
 * InnerRect, shrunk by the RD margins, is the box that both the frame and the text are measured
 * against. WriteXml and ReadXml both require DA.
 */
using System;
using System.Collections;
using System.Xml;

namespace DraneZo.InteractiveFeatures.Annotations
{
	public sealed class FreeTextAnnotation : MarkupAnnotation
	{
		/// <summary>
		/// Parsed from DA on the first read of DefaultAppearanceObject and kept afterwards. Nothing
		/// in this class clears it when DA is rewritten, so it keeps the first parsed value.
		/// </summary>
		private DefaultAppearance defaultAppearanceObject;

		/// <summary>
		/// Built lazily by the TextStyle getter. The DefaultStyle setter nulls it so the next read
		/// rebuilds it from the new DS string, while the TextStyle setter stores the given object
		/// directly.
		/// </summary>
		private TextStyle cachedTextStyle;

		/// <summary>
		/// Maps the LE name to a LineEnding. A missing key, a value that is not a name, or any
		/// exception from the conversion yields LineEnding.None instead of throwing.
		/// </summary>
		public LineEnding EndingStyle
		{
			get
			{
				LineEnding result = LineEnding.None;
				try
				{
					// ContainsKey is checked first so the indexer is only used on a present key,
					// and the null check skips an LE value that is not a name.
					if (GetEngineDictionary().ContainsKey("LE") && GetEngineDictionary()["LE"].AsName() != null)
					{
						PdfFonts.IPdfDestinationName name = GetEngineDictionary().GetValue("LE").AsName();
						result = PdfConversion.LineEndingConverter.Parse(name.ToString());
					}
				}
				catch (Exception)
				{
				}
				return result;
			}
			set
			{
				// The converter's PDF name for the value replaces any existing LE entry.
				GetEngineDictionary().SetValue("LE", new DorroNix.PdfName(PdfConversion.LineEndingConverter.ToName(value)));
			}
		}

		/// <summary>
		/// Joins each element's ToString with commas and no trailing comma, e.g. an array of 1, 2
		/// and 3 gives "1,2,3". An empty array gives an empty string. ParseArray reverses this for
		/// number arrays.
		/// </summary>
		private string JoinArray(PdfModel.IPdfArray array)
		{
			string text = "";
			foreach (PdfModel.IPdfValue current in array)
			{
				if (text != "")
				{
					text += ",";
				}
				text += current.ToString();
			}
			return text;
		}

		/// <summary>
		/// Splits the comma list and parses every part with the invariant culture into a number
		/// array, e.g. "5,5,10,10" becomes four PdfNumbers. Any part that is not a number, such as
		/// one left empty by two adjacent commas, makes double.Parse throw a FormatException.
		/// </summary>
		private PdfModel.IPdfArray ParseArray(PdfModel.IPdfContext context, string text)
		{
			PdfModel.IPdfArray result = new PdfModel.PdfArray(context);
			string[] parts = text.Split(new char[]
			{
				','
			});
			for (int i = 0; i < parts.Length; i++)
			{
				string value = parts[i];
				result.Add(new DorroNix.PdfNumber(double.Parse(value, System.Globalization.CultureInfo.InvariantCulture)));
			}
			return result;
		}

		/// <summary>
		/// Writes all attributes before any child element, because XmlWriter cannot add attributes
		/// to an element once content has been written to it. These are the base ones plus
		/// rotation, then border, justification, intent, callout-line, text-recangle and tail, each
		/// only when its dictionary key exists.
		/// </summary>
		internal override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("freetext");
			WriteXfdfAttributes(writer);
			if (GetEngineDictionary().ContainsKey("BS"))
			{
				Border.WriteXfdf(writer);
			}
			if (GetEngineDictionary().ContainsKey("Q"))
			{
				writer.WriteAttributeString("justification", PdfConversion.JustificationConverter.ToXfdfName(Justification));
			}
			if (GetEngineDictionary().ContainsKey("IT"))
			{
				writer.WriteAttributeString("intent", PdfConversion.IntentConverter.ToXfdfName(Intent));
			}
			if (GetEngineDictionary().ContainsKey("CL"))
			{
				// CL and RD are written as comma lists so that ReadXfdfAttributes can parse them
				// back with ParseArray.
				writer.WriteAttributeString("callout-line", JoinArray(GetEngineDictionary()["CL"].AsArray()));
			}
			if (GetEngineDictionary().ContainsKey("RD"))
			{
				writer.WriteAttributeString("text-recangle", JoinArray(GetEngineDictionary()["RD"].AsArray()));
			}
			if (GetEngineDictionary().ContainsKey("LE"))
			{
				// The tail value goes through EndingStyle, so an LE name the converter cannot
				// parse is written as the name of LineEnding.None.
				writer.WriteAttributeString("tail", PdfConversion.LineEndingConverter.ToName(EndingStyle));
			}
			if (GetEngineDictionary().ContainsKey("DS"))
			{
				writer.WriteStartElement("defaultstyle");
				writer.WriteString(DefaultStyle);
				writer.WriteEndElement();
			}
			WriteXfdfElements(writer);
			// DA is mandatory; without it an exception is thrown after the element and its other
			// content have already been partly written.
			if (!GetEngineDictionary().ContainsKey("DA"))
			{
				throw new ApplicationException(message1);
			}
			writer.WriteStartElement("defaultappearance");
			writer.WriteString(DefaultAppearance);
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		/// <summary>
		/// Adds Rotate as an integer rotation attribute, defaulting to 0, after the base
		/// attributes; ReadXfdfAttributes reverses this.
		/// </summary>
		protected internal override void WriteXfdfAttributes(XmlWriter writer)
		{
			base.WriteXfdfAttributes(writer);
			if (GetEngineDictionary().ContainsKey("Rotate"))
			{
				writer.WriteAttributeString("rotation", PdfConversion.PdfDictionaryHelper.GetInt(GetEngineDictionary(), "Rotate", 0).ToString());
			}
		}

		/// <summary>
		/// Reads attributes before XfdfReader.GetElements consumes the children, and applies
		/// defaultstyle before ReadXfdfElements. DA must be present. When there is no defaultstyle
		/// element, the font name, size, text colour and border colour are taken from the parsed DA
		/// string instead.
		/// </summary>
		internal override void ReadXml(XmlReader reader)
		{
			ReadXfdfAttributes(reader);
			// A new Border bound to this annotation replaces any existing one before its XFDF
			// attributes are read into it.
			Border = new Border(this);
			Border.ReadXfdf(reader);
			if (reader.MoveToAttribute("justification"))
			{
				Justification = PdfConversion.JustificationConverter.Parse(reader.GetAttribute("justification"));
			}
			if (reader.MoveToAttribute("intent"))
			{
				Intent = PdfConversion.IntentConverter.Parse(reader.GetAttribute("intent"));
			}
			if (reader.MoveToAttribute("color"))
			{
				// The XFDF color attribute sets the background colour that createFrame fills, not
				// the text colour.
				Characteristics.Background = DraneZo.Color.Parse(reader.GetAttribute("color")).ToRgb();
			}
			Hashtable elements = XfdfReader.GetElements(reader);
			if (elements.ContainsKey("defaultstyle"))
			{
				DefaultStyle = (string)elements["defaultstyle"];
			}
			ReadXfdfElements(elements);
			if (elements.ContainsKey("defaultappearance"))
			{
				DefaultAppearance = (string)elements["defaultappearance"];
				if (!elements.ContainsKey("defaultstyle"))
				{
					// Parses the DA value just stored back out of the dictionary so its parts can
					// seed the text style.
					DefaultAppearance defaultAppearance = new DefaultAppearance(GetEngineDictionary().GetValue("DA"));
					TextStyle.FontName = defaultAppearance.FontName;
					TextStyle.FontSize = defaultAppearance.FontSize;
					TextStyle.Color = defaultAppearance.TextColor;
					// The stroke colour named in DA becomes the border colour that createFrame
					// strokes with.
					Characteristics.Border = defaultAppearance.GetStrokeColor();
					return;
				}
			}
			else
			{
				throw new ApplicationException("Required attribute is absent in XFDF stream");
			}
		}

		/// <summary>
		/// Maps rotation to the Rotate number, and callout-line and text-recangle comma lists to CL
		/// and RD number arrays. The tail value is stored as an LE name exactly as written, without
		/// passing through the line-ending converter. A non-integer rotation makes int.Parse throw.
		/// </summary>
		protected internal override void ReadXfdfAttributes(XmlReader reader)
		{
			base.ReadXfdfAttributes(reader);
			if (reader.MoveToAttribute("rotation"))
			{
				int value = int.Parse(reader.GetAttribute("rotation"));
				GetEngineDictionary().SetValue("Rotate", new DorroNix.PdfNumber((double)value));
			}
			if (reader.MoveToAttribute("callout-line"))
			{
				PdfModel.IPdfArray value2 = ParseArray(GetEngineDictionary(), reader.GetAttribute("callout-line"));
				GetEngineDictionary().SetValue("CL", value2);
			}
			if (reader.MoveToAttribute("text-recangle"))
			{
				PdfModel.IPdfArray value3 = ParseArray(GetEngineDictionary(), reader.GetAttribute("text-recangle"));
				GetEngineDictionary().SetValue("RD", value3);
			}
			if (reader.MoveToAttribute("tail"))
			{
				GetEngineDictionary().SetValue("LE", new DorroNix.PdfName(reader.GetAttribute("tail")));
			}
		}

		/// <summary>
		/// Stored as the integer Q. A missing Q reads as 0 cast to Justification, and the setter
		/// writes the enum's numeric value.
		/// </summary>
		public Justification Justification
		{
			get
			{
				return (Justification)PdfConversion.PdfDictionaryHelper.GetInt(GetEngineDictionary(), "Q", 0);
			}
			set
			{
				GetEngineDictionary().SetValue("Q", new DorroNix.PdfNumber((double)((int)value)));
			}
		}

		/// <summary>
		/// Double dispatch: calls the visitor's overload for this type.
		/// </summary>
		public override void Accept(AnnotationSelector visitor)
		{
			visitor.Visit(this);
		}

		/// <summary>
		/// Wraps an existing annotation dictionary read from a document without adding anything to
		/// it.
		/// </summary>
		internal FreeTextAnnotation(PdfModel.IAnnotationDictionary dictionary, Document document) : base(dictionary, document)
		{
		}

		/// <summary>
		/// Sets Subtype to FreeText and falls back to Helv at 12 points in black when appearance is
		/// null. It copies that font, size and colour into TextStyle and stores the appearance text
		/// as DA.
		/// </summary>
		public FreeTextAnnotation(Page page, Rectangle rect, DefaultAppearance appearance) : base(page, rect)
		{
			GetEngineDictionary().Add("Subtype", new DorroNix.PdfName("FreeText"));
			DefaultAppearance defaultAppearance = (appearance != null) ? appearance : new DefaultAppearance("Helv", 12.0, System.Drawing.Color.Black);
			TextStyle.FontName = defaultAppearance.FontName;
			TextStyle.FontSize = defaultAppearance.FontSize;
			TextStyle.Color = defaultAppearance.TextColor;
			DefaultAppearance = defaultAppearance.Text;
		}

		public string DefaultAppearance
		{
			get
			{
				return PdfConversion.PdfDictionaryHelper.GetString(GetEngineDictionary(), "DA");
			}
			set
			{
				// A null value is ignored, leaving any existing DA entry in place.
				if (value != null)
				{
					GetEngineDictionary().SetValue("DA", new DorroNix.PdfString(GetEngineDictionary(), value));
				}
			}
		}

		public DefaultAppearance DefaultAppearanceObject
		{
			get
			{
				if (defaultAppearanceObject == null)
				{
					defaultAppearanceObject = new DefaultAppearance(GetEngineDictionary()["DA"]);
				}
				return defaultAppearanceObject;
			}
		}

		public FreeTextIntent Intent
		{
			get
			{
				// IT is read as a name and mapped by the intent converter; the setter writes the
				// converter's PDF name back.
				return PdfConversion.IntentConverter.Parse(PdfConversion.PdfDictionaryHelper.GetName(GetEngineDictionary(), "IT"));
			}
			set
			{
				GetEngineDictionary().SetValue("IT", new DorroNix.PdfName(PdfConversion.IntentConverter.ToPdfName(value)));
			}
		}

		public string DefaultStyle
		{
			get
			{
				return PdfConversion.PdfDictionaryHelper.GetString(GetEngineDictionary(), "DS");
			}
			set
			{
				GetEngineDictionary().SetValue("DS", new DorroNix.PdfString(GetEngineDictionary(), value));
				// Clearing the cache makes TextStyle parse the new DS string on its next read.
				cachedTextStyle = null;
			}
		}

		/// <summary>
		/// A callout line is drawn only for the callout intent, and only when CL exists and is an
		/// array.
		/// </summary>
		private bool HasCalloutLine()
		{
			return Intent == FreeTextIntent.FreeTextCallout && GetEngineDictionary().ContainsKey("CL") && GetEngineDictionary()["CL"].AsArray() != null;
		}

		/// <summary>
		/// Builds a three-point open arrowhead whose tip is points[1]. Its two 10-unit wings run
		/// back toward points[0], turned 0.26 radians (15 degrees) to either side. Fewer than two
		/// points, or a null point, gives an empty list.
		/// </summary>
		private IList BuildArrowHead(double[][] points)
		{
			System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
			if (points.Length >= 2 && points[0] != null && points[1] != null)
			{
				double[] direction = new double[2];
				for (int i = 0; i < 2; i++)
				{
					// Direction runs from points[1] to points[0]. When the two points coincide the
					// length is 0, normalisation is skipped, and all three arrow points collapse
					// onto the tip.
					direction[i] = points[0][i] - points[1][i];
				}
				double length = 0;
				for (int j = 0; j < 2; j++)
				{
					length += direction[j] * direction[j];
				}
				length = System.Math.Sqrt(length);
				for (int k = 0; k < 2; k++)
				{
					if (length > 0.0)
					{
						direction[k] /= length;
					}
				}
				double arrowLength = 10.0;
				double arrowAngle = 0.2617993877991494;
				double[][] arrowPoints = new double[3][];
				for (int l = 0; l < 3; l++)
				{
					arrowPoints[l] = new double[2];
				}
				double sin = System.Math.Sin(arrowAngle);
				double cos = System.Math.Cos(arrowAngle);
				// Wing 0 is the unit direction rotated clockwise by the angle and wing 2
				// counter-clockwise, both scaled to 10; arrowPoints[1] stays (0,0), which is the
				// tip. For example, with tip (0,0) and other point (10,0) the path is a move to
				// (9.66,-2.59), a line to (0,0) and a line to (9.66,2.59).
				arrowPoints[0][0] = arrowLength * (direction[0] * cos + direction[1] * sin);
				arrowPoints[0][1] = arrowLength * (-direction[0] * sin + direction[1] * cos);
				arrowPoints[2][0] = arrowLength * (direction[0] * cos - direction[1] * sin);
				arrowPoints[2][1] = arrowLength * (direction[0] * sin + direction[1] * cos);
				for (int m = 0; m < 3; m++)
				{
					if (m == 0)
					{
						arrayList.Add(new Operator.MoveTo(points[1][0] + arrowPoints[m][0], points[1][1] + arrowPoints[m][1]));
					}
					else
					{
						arrayList.Add(new Operator.LineTo(points[1][0] + arrowPoints[m][0], points[1][1] + arrowPoints[m][1]));
					}
				}
			}
			return arrayList;
		}

		/// <summary>
		/// Reads CL as x,y pairs, emitting a move-to for the first and line-to for the rest, then a
		/// Stroke. For example, CL [10 20 30 40 50 60] gives a move to (10,20), then lines to
		/// (30,40) and (50,60). A missing or non-number coordinate counts as 0, so an odd count
		/// pads the last y with 0. The result is empty when HasCalloutLine is false.
		/// </summary>
		private IList BuildCalloutLine()
		{
			System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
			if (HasCalloutLine())
			{
				PdfModel.IPdfArray calloutLine = GetEngineDictionary()["CL"].AsArray();
				int index = 0;
				System.Collections.ArrayList points = new System.Collections.ArrayList();
				bool isFirst = true;
				// Each pass consumes two entries, so index advances by 2 even when it steps past
				// the end of the array.
				while (index < calloutLine.Count())
				{
					double[] point = new double[2];
					for (int i = 0; i < 2; i++)
					{
						if (index < calloutLine.Count() && calloutLine[index].AsNumber() != null)
						{
							point[i] = calloutLine[index].AsNumber().ToDouble();
						}
						else
						{
							point[i] = 0.0;
						}
						index++;
					}
					if (isFirst)
					{
						arrayList.Add(new Operator.MoveTo(point[0], point[1]));
					}
					else
					{
						arrayList.Add(new Operator.LineTo(point[0], point[1]));
					}
					points.Add(point);
					isFirst = false;
				}
				if (EndingStyle == LineEnding.OpenArrow)
				{
					// The first two CL points are passed in reverse so that BuildArrowHead puts
					// the tip on the first point, aimed along the first segment.
					double[][] lastSegment = new double[][]
					{
						(double[])points[1],
						(double[])points[0]
					};
					IList arrowHead = BuildArrowHead(lastSegment);
					foreach (Operator current in arrowHead)
					{
						arrayList.Add(current);
					}
				}
				arrayList.Add(new Operator.Stroke());
			}
			return arrayList;
		}

		public TextStyle TextStyle
		{
			get
			{
				if (cachedTextStyle == null)
				{
					cachedTextStyle = new TextStyle(this);
				}
				return cachedTextStyle;
			}
			set
			{
				// The DefaultStyle setter clears the cache, so the given value must be stored
				// after it; swapping these two lines would drop it, and a later read would build a
				// fresh style from DS.
				DefaultStyle = value.ToString();
				cachedTextStyle = value;
				// Regenerates the appearance stream so that it matches the new style.
				OnChanged(this);
			}
		}

		/// <summary>
		/// Rebuilds the N appearance only when the changed annotation is this one. It creates the
		/// form if needed, with Helvetica registered as Helv, and adds an ExtGState named TransGs
		/// carrying Opacity for stroke and fill. It then replaces the form content with: GS
		/// TransGs, GSave, the createFrame operators, the text colour, an optional text block and
		/// GRestore.
		/// </summary>
		internal override void OnChanged(Annotation annotation)
		{
			if ((object)annotation == (object)this)
			{
				Rectangle innerRect = InnerRect;
				XForm normalAppearance = NormalAppearance;
				if (normalAppearance == null)
				{
					normalAppearance = XForm.CreateNew(GetEngineObject());
					normalAppearance.Resources.Fonts.AddStandardFont("Helv", "Helvetica");
					Appearance["N"] = normalAppearance;
				}
				normalAppearance.BBox = Rect;
				// BBox equals Rect, so the operators below use page coordinates; the matrix
				// translates that box by (-LLX,-LLY) to the origin.
				normalAppearance.Matrix = new DraneZo.DOM.Matrix(1.0, 0.0, 0.0, 1.0, -Rect.LLX, -(Rect.LLY));
				TextStyle textStyle = TextStyle;
				PdfModel.IPdfContext context = new DorroNix.PdfContext();
				PdfModel.IPdfDictionary graphicsState = new PdfModel.PdfDictionary(context);
				graphicsState.Add("Type", new DorroNix.PdfName("ExtGState"));
				// AIS false makes CA and ca act as constant opacity values rather than shape
				// values.
				graphicsState.Add("AIS", new DorroNix.PdfBoolean(false));
				graphicsState.Add("CA", new DorroNix.PdfNumber(Opacity));
				graphicsState.Add("ca", new DorroNix.PdfNumber(Opacity));
				PdfModel.IPdfDictionary graphicsStates = new PdfModel.PdfDictionary(context);
				graphicsStates.Add("TransGs", graphicsState);
				normalAppearance.Resources.GetDictionary().Add("ExtGState", graphicsStates);
				IList list = createFrame(new Annotation.AppearanceParameters("N"), this);
				// GSave goes first so that the GRestore below undoes both the clip set at the end
				// of createFrame and the text colour.
				list.Insert(0, new Operator.GSave());
				list.Add(new Operator.SetRGBColor(textStyle.Color));
				string contents = Contents;
				if (contents != null)
				{
					list.Add(new Operator.BT());
					// Splitting on both \r and \n turns a CRLF break into an extra empty entry,
					// which the wrap loop skips along with any blank line.
					string[] lines = contents.Split(new char[]
					{
						'\r',
						'\n'
					});
					string resourceFontName = string.Empty;
					string fontName = DefaultAppearanceObject.FontName;
					// The DA short name Helv is looked up as Helvetica.
					if (fontName == "Helv")
					{
						fontName = "Helvetica";
					}
					// Font sources are tried in this order: exact name, font family, then a
					// standard font.
					PdfFonts.IFontSource[] selectorRules = new PdfFonts.IFontSource[]
					{
						new PdfFonts.FontNameFontSource(fontName),
						new PdfFonts.FontFamilyFontSource(fontName),
						new PdfFonts.StandardFontSource()
					};
					DorroNix.IDateValue encodedText;
					PdfFonts.IFontMetrics fontMetrics;
					// Resolve encodes contents and returns the font metrics plus the resource name
					// under which the font sits in the form's resources, which SelectFont then
					// uses.
					PdfFonts.FontResolver.Resolve(selectorRules, PdfConversion.PdfDictionaryHelper.GetUsedCharacters(contents), normalAppearance.Resources.engineResources, PdfFonts.FontLookupMode.Standard2, true, false, out encodedText, out fontMetrics, out resourceFontName);
					list.Add(new Operator.SelectFont(resourceFontName, textStyle.FontSize));
					// This width is measured once for the whole contents string and sets the
					// alignment offset for every line.
					double textWidth = fontMetrics.MeasureEncoded(encodedText, textStyle.FontSize);
					double offsetX = 0.0;
					double offsetY = 0.0;
					double margin = 2.0;
					// Text starts at the top of the inner box less the border width; for example,
					// an inner height of 100 and a border width of 1 give offsetY 99.
					offsetY = -(double)((Border != null) ? Border.Width : 0) + innerRect.Height;
					// Worked example with inner width 200 and text width 100: Left gives 2, Center
					// gives 2 + 50 = 52, and Right gives 200 - 2 - 100 = 98. Any other alignment
					// leaves offsetX at 0.
					switch (textStyle.HorizontalAlignment)
					{
						case HorizontalAlignment.Left:
							offsetX = margin;
							break;
						case HorizontalAlignment.Center:
							offsetX = margin + (innerRect.Width - textWidth) / 2.0;
							break;
						case HorizontalAlignment.Right:
							offsetX = innerRect.Width - margin - textWidth;
							break;
					}
					double maxLineWidth = innerRect.Width;
					int rotation = PdfConversion.PdfDictionaryHelper.GetInt(GetEngineDictionary(), "Rotate", 0);
					// Each supported Rotate value sets a rotation matrix and a start point in the
					// rotated space. For 90 and 270 the wrap width becomes Rect.Height minus two
					// margins. Any other value throws.
					switch (rotation)
					{
						case 0:
							list.Add(new Operator.ConcatenateMatrix(1.0, 0.0, 0.0, 1.0, 0.0, 0.0));
							list.Add(new Operator.MoveTextPosition(innerRect.LLX + offsetX, innerRect.LLY + offsetY));
							break;
						case 90:
							list.Add(new Operator.ConcatenateMatrix(0.0, 1.0, -1.0, 0.0, 0.0, 0.0));
							list.Add(new Operator.MoveTextPosition(innerRect.LLY + offsetX, -(innerRect.LLX)));
							maxLineWidth = Rect.Height - 2.0 * margin;
							break;
						case 180:
							list.Add(new Operator.ConcatenateMatrix(-1.0, 0.0, 0.0, -1.0, 0.0, 0.0));
							list.Add(new Operator.MoveTextPosition(-(innerRect.URX) + offsetX, -(innerRect.URY) + offsetY + margin));
							break;
						case 270:
							list.Add(new Operator.ConcatenateMatrix(0.0, -1.0, 1.0, 0.0, 0.0, 0.0));
							list.Add(new Operator.MoveTextPosition(-(innerRect.URY) + offsetX, innerRect.URX));
							maxLineWidth = Rect.Height - 2.0 * margin;
							break;
						default:
							throw new ApplicationException("Unknown rotation angle of the text in free text annotation.");
					}
					// Greedy word wrap: words are appended while the measured line stays within
					// maxLineWidth. When a word would exceed it, the line so far is emitted with
					// its trailing space and the word starts a new line. The first word is always
					// placed, even if it is wider than the limit. For example, "aa bb cc" where
					// only "aa bb" fits gives "aa bb " and "cc".
					System.Collections.Generic.IList<string> wrappedLines = new System.Collections.Generic.List<string>();
					for (int i = 0; i < lines.Length; i++)
					{
						string line = lines[i];
						if (line != null && line.Length != 0)
						{
							string[] words = line.Split(new char[]
							{
								' '
							});
							string currentLine = words[0] + " ";
							for (int j = 1; j < words.Length; j++)
							{
								double lineWidth = fontMetrics.MeasureString(currentLine + words[j], textStyle.FontSize);
								if (lineWidth > maxLineWidth)
								{
									wrappedLines.Add(currentLine);
									currentLine = string.Empty;
								}
								currentLine = currentLine + words[j] + " ";
							}
							// TrimEnd with an empty array trims trailing whitespace, so only the
							// last piece of each source line loses its space.
							wrappedLines.Add(currentLine.TrimEnd(new char[0]));
						}
					}
					int lineIndex = 0;
					foreach (string str in wrappedLines)
					{
						// Td moves are relative to the previous line start, so each line drops by
						// the font size, plus 2.38 after the first. With Rotate 0, font size 12
						// and offsetY 99, the first two baselines sit 87 and 72.62 above the inner
						// box bottom.
						double lineShift = -(double)textStyle.FontSize;
						if (lineIndex > 0)
						{
							lineShift -= 2.38;
						}
						// Each line is re-encoded with the resolved font so that ShowText gets a
						// value in that font's encoding.
						fontMetrics.Encode(str, out encodedText);
						list.Add(new Operator.MoveTextPosition(0.0, lineShift));
						list.Add(new Operator.ShowText(-1, new PdfText.FontOperand(encodedText)));
						lineIndex++;
					}
					list.Add(new Operator.ET());
				}
				list.Add(new Operator.GRestore());
				// Inserted last at index 0 so that the opacity state is set outside, and before,
				// the outer GSave.
				list.Insert(0, new Operator.GS("TransGs"));
				// Clearing first means each call replaces the previous content instead of
				// appending to it.
				normalAppearance.Contents.Clear();
				normalAppearance.Contents.Add(list);
			}
		}

		/// <summary>
		/// Shrinks RotatedRect by the RD margins in left, bottom, right, top order; for example,
		/// (0,0,100,50) with RD [5 5 5 5] gives (5,5,95,45). With no RD array, or one with fewer
		/// than four entries, RotatedRect is returned unchanged. A non-number entry counts as 0.
		/// </summary>
		protected internal override Rectangle InnerRect
		{
			get
			{
				Rectangle rotatedRect = RotatedRect;
				if (GetEngineDictionary().ContainsKey("RD") && GetEngineDictionary()["RD"].AsArray() != null)
				{
					PdfModel.IPdfArray differences = GetEngineDictionary()["RD"].AsArray();
					if (differences.Count() >= 4)
					{
						double[] margins = new double[4];
						for (int i = 0; i < 4; i++)
						{
							if (differences[i].AsNumber() != null)
							{
								margins[i] = differences[i].AsNumber().ToDouble();
							}
						}
						rotatedRect = new Rectangle(rotatedRect.LLX + margins[0], rotatedRect.LLY + margins[1], rotatedRect.URX - margins[2], rotatedRect.URY - margins[3]);
					}
				}
				return rotatedRect;
			}
		}

		/// <summary>
		/// Builds the frame inside GSave/GRestore: a background fill over the inner box, an
		/// optional callout line, and a border in the chosen style. It then clips to RotatedRect
		/// inset by the border width on every side. Width defaults to 1 and stroke colour to the
		/// text colour. Values from the passed annotation's Border and Characteristics take
		/// precedence, with this annotation's Characteristics as the fallback.
		/// </summary>
		protected internal override IList createFrame(Annotation.AppearanceParameters parametes, Annotation annotation)
		{
			IList list = new System.Collections.ArrayList();
			Rectangle innerRect = annotation.InnerRect;
			Border border = null;
			object background = null;
			object borderColor = null;
			double borderWidth = 0.0;
			BorderStyle borderStyle = BorderStyle.Solid;
			// Ensures this annotation has a Border, so the selection below always ends with a
			// non-null border.
			if (Border == null)
			{
				Border = new Border(annotation);
			}
			borderWidth = 1.0;
			borderColor = (annotation as FreeTextAnnotation).TextStyle.Color;
			if (annotation.Border != null)
			{
				border = annotation.Border;
			}
			else if (Border != null)
			{
				border = Border;
			}
			if (annotation.Characteristics != null)
			{
				if (annotation.Characteristics.Background != null)
				{
					background = annotation.Characteristics.Background;
				}
				if (annotation.Characteristics.Border != null)
				{
					borderColor = annotation.Characteristics.Border;
				}
			}
			if (Characteristics != null)
			{
				if (background == null)
				{
					background = Characteristics.Background;
				}
				if (borderColor == null)
				{
					borderColor = Characteristics.Border;
				}
			}
			list.Add(new Operator.GSave());
			Rectangle rotatedRect = annotation.RotatedRect;
			// Only a System.Drawing.Color that is not Transparent is filled; null or any other
			// object type skips the fill.
			if (background is System.Drawing.Color && (System.Drawing.Color)background != System.Drawing.Color.Transparent)
			{
				list.Add(new Operator.SetRGBColor((System.Drawing.Color)background));
				list.Add(new Operator.Re(innerRect.LLX, innerRect.LLY, innerRect.Width, innerRect.Height));
				list.Add(new Operator.Fill());
			}
			if (border != null)
			{
				borderWidth = border.Width;
				borderStyle = border.Style;
			}
			if (borderColor is System.Drawing.Color && (System.Drawing.Color)borderColor != System.Drawing.Color.Transparent)
			{
				list.Add(new Operator.GSave());
				list.Add(new Operator.SetRGBColorStroke((System.Drawing.Color)borderColor));
				if (HasCalloutLine())
				{
					IList calloutOperators = BuildCalloutLine();
					foreach (Operator operators in calloutOperators)
					{
						list.Add(operators);
					}
				}
				if (borderWidth > 0.0)
				{
					if (borderStyle == BorderStyle.Underline)
					{
						// Underline draws one line across the bottom, raised by half the width so
						// the stroke stays inside the box.
						list.Add(new Operator.MoveTo(innerRect.LLX, innerRect.LLY + borderWidth / 2.0));
						list.Add(new Operator.LineTo(innerRect.LLX + innerRect.Width, innerRect.LLY + border.Width / 2.0));
					}
					else
					{
						// Other styles stroke a rectangle inset by half the width so the stroke's
						// outer edge meets the box edge; for example, an inner box of (0,0,100,50)
						// at width 2 gives re 1 1 98 48.
						list.Add(new Operator.Re(innerRect.LLX + borderWidth / 2.0, innerRect.LLY + borderWidth / 2.0, innerRect.Width - borderWidth, innerRect.Height - borderWidth));
					}
					list.Add(new Operator.SetLineWidth(borderWidth));
					if (border != null && borderStyle == BorderStyle.Dashed)
					{
						// A dashed border uses a dash of 3 on and 3 off unless Border.Dash
						// supplies on and off lengths.
						int[] dashPattern = new int[]
						{
							3
						};
						if (Border.Dash != null)
						{
							dashPattern = new int[]
							{
								Border.Dash.On,
								Border.Dash.Off
							};
						}
						list.Add(new Operator.SetDash(dashPattern, 0));
					}
					list.Add(new Operator.ClosePathStroke());
					// Beveled and Inset add two inner strokes in fixed greys. The bottom and right
					// edges come first, dark for Beveled and light for Inset, then the top and
					// left in the other shade. For example, width 2 on a 100 by 50 box makes the
					// first stroke run (2,3) to (97,3) to (97,47).
					if (borderStyle == BorderStyle.Beveled || borderStyle == BorderStyle.Inset)
					{
						System.Drawing.Color lightColor = System.Drawing.Color.FromArgb(192, 192, 192);
						System.Drawing.Color darkColor = System.Drawing.Color.FromArgb(64, 64, 64);
						list.Add(new Operator.SetRGBColorStroke((Border.Style == BorderStyle.Beveled) ? darkColor : lightColor));
						list.Add(new Operator.MoveTo((double)border.Width, (double)(3 * border.Width / 2)));
						list.Add(new Operator.LineTo((double)(innerRect.Width - 3 * border.Width / 2), (double)(3 * border.Width / 2)));
						list.Add(new Operator.LineTo((double)(innerRect.Width - 3 * border.Width / 2), (double)(innerRect.Height - 3 * border.Width / 2)));
						list.Add(new Operator.Stroke());
						list.Add(new Operator.SetRGBColorStroke((border.Style == BorderStyle.Beveled) ? lightColor : darkColor));
						list.Add(new Operator.MoveTo((double)innerRect.Width - border.Width, (double)innerRect.Height - 3 * border.Width / 2));
						list.Add(new Operator.LineTo((double)(3 * border.Width / 2), (double)innerRect.Height - 3 * border.Width / 2));
						list.Add(new Operator.LineTo((double)(3 * border.Width / 2), (double)(3 * border.Width / 2)));
						list.Add(new Operator.Stroke());
					}
				}
				list.Add(new Operator.GRestore());
			}
			list.Add(new Operator.GRestore());
			// The clip comes after the frame's outer GRestore, so it stays in force for the text
			// drawn after createFrame returns; EndPath ends the path without painting it.
			list.Add(new Operator.Re(rotatedRect.LLX + borderWidth, rotatedRect.LLY + borderWidth, rotatedRect.Width - borderWidth * 2.0, rotatedRect.Height - borderWidth * 2.0));
			list.Add(new Operator.Clip());
			list.Add(new Operator.EndPath());
			return list;
		}
	}
}
