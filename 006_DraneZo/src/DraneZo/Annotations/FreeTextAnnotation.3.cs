/*
 * Models a PDF free-text annotation whose properties read and write the LE, Q, DA, IT, DS, CL, RD
 * and Rotate entries on the object returned by hcko(). Parsed DefaultAppearance and TextStyle
 * objects are cached, and the DA and DS setters drop those caches. XFDF export writes a freetext
 * element from whichever entries are present. Import reads attributes, then the border, then child
 * elements, and fails without a defaultappearance element. BuildAppearanceOperators reuses or
 * creates the normal appearance form, rotates Rect once and registers a GS1 opacity state. It then
 * joins the background, border, callout and clip from BuildBorderOperators with rich-text or
 * plain-text operators, all inside a save/restore pair.
 */
using DraneZo.Operators;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace DraneZo.Annotations
{
	public sealed class FreeTextAnnotation : MarkupAnnotation
	{
		/// <summary>
		/// Cached parse of DA. The DefaultAppearance setter clears it, the constructors seed it,
		/// and DefaultAppearanceObject replaces it whenever DA exists.
		/// </summary>
		private DefaultAppearance defaultAppearanceObject;

		/// <summary>
		/// Built on first TextStyle read and reused until the DefaultStyle setter clears it.
		/// </summary>
		private TextStyle textStyle;

		/// <summary>
		/// Rotation kept only for the case where hcko() is null; otherwise Rotate reads and writes
		/// the entry.
		/// </summary>
		private Rotation rotation;

		/// <summary>
		/// Set once BuildAppearanceOperators has replaced Rect with its rotated bounds, so later
		/// builds do not rotate an already rotated Rect.
		/// </summary>
		private bool rectRotated;

		/// <summary>
		/// Rect after that one-time rotation; handed to both text builders and left at its default
		/// until a rotation is applied.
		/// </summary>
		private Rectangle rotatedBounds;

		/// <summary>
		/// Reads and writes the same single LE entry as EndingStyle, so both properties always
		/// report the same value.
		/// </summary>
		public LineEnding StartingStyle
		{
			get
			{
				return this.EndingStyle;
			}
			set
			{
				this.EndingStyle = value;
			}
		}

		public LineEnding EndingStyle
		{
			get
			{
				// None is returned when LE is absent, or when it holds neither a direct value nor
				// a non-empty list whose first item has a value.
				LineEnding result = LineEnding.None;
				if (base.hcko().__n2df2806579443dbb33beeca3("LE"))
				{
					// LE may be a single value or a list; for a list only the first item is
					// converted.
					if (base.hcko()["LE"].GetAttributes() != null)
					{
						result = LineEndingConverter.aspw(base.hcko()["LE"].GetAttributes().__nb2ad29ba93a5c32eaf47706f());
					}
					else if (base.hcko()["LE"].GetLayout() != null && base.hcko()["LE"].GetLayout().GetCount() > 0 && base.hcko()["LE"].GetLayout()[0].GetAttributes() != null)
					{
						result = LineEndingConverter.aspw(base.hcko()["LE"].GetLayout()[0].GetAttributes().__nb2ad29ba93a5c32eaf47706f());
					}
				}
				return result;
			}
			set
			{
                base.hcko().__n0b2088b2941d5cfd5cadc479("LE", new PdfName(LineEndingConverter.aspv(value)));
                this.__n6392c5c36768a72822fd4068();
			}
		}

		public Justification Justification
		{
			get
			{
				// A missing Q reads as 0, which is cast directly to Justification.
				return (Justification)DictionaryHelper.cdqy(base.hcko(), "Q", 0);
			}
			set
			{
                base.hcko().__n0b2088b2941d5cfd5cadc479("Q", new PdfNumber((int)value));
			}
		}

		public string DefaultAppearance
		{
			get
			{
				return DictionaryHelper.cdqs(base.hcko(), "DA");
			}
			set
			{
				// A null value leaves DA as it was, but the cache is still cleared so the next
				// DefaultAppearanceObject read re-parses DA.
				if (value != null)
				{
                    base.hcko().__n0b2088b2941d5cfd5cadc479("DA", new PdfString(base.hcko(), value));
				}
				this.defaultAppearanceObject = null;
			}
		}

		internal override bool SupportsAppearanceStream()
		{
			return true;
		}

		public DefaultAppearance DefaultAppearanceObject
		{
			get
			{
                // When DA exists, each read parses a new object and overwrites the cache; without
                // DA the cached object, or null, is returned.
                if (base.hcko().__n2df2806579443dbb33beeca3("DA"))
                    this.defaultAppearanceObject = new DefaultAppearance(base.hcko()["DA"]);

				return this.defaultAppearanceObject;
			}
		}

		public FreeTextIntent Intent
		{
			get
			{
				// IT is read as a string and converted; the setter below stores the converted form
				// as a name.
				return IntentConverter.fykd(DictionaryHelper.cdqt(base.hcko(), "IT"));
			}
			set
			{
                base.hcko().__n0b2088b2941d5cfd5cadc479("IT", new PdfName(IntentConverter.fykb(value)));
                this.__n6392c5c36768a72822fd4068();
			}
		}

		public string DefaultStyle
		{
			get
			{
				return DictionaryHelper.cdqs(base.hcko(), "DS");
			}
			set
			{
                // Clearing the cached style afterwards makes the next TextStyle read build a fresh
                // object for the new DS.
                base.hcko().__n0b2088b2941d5cfd5cadc479("DS", new PdfString(base.hcko(), value));
				this.textStyle = null;
			}
		}

		public TextStyle TextStyle
		{
			get
			{
				if (this.textStyle == null)
				{
					// Created from this annotation only on first access; later reads return the
					// same instance.
					this.textStyle = new TextStyle(this);
				}
				return this.textStyle;
			}
			set
			{
				// DS is written first because its setter clears the cache; assigning the field
				// afterwards keeps the caller's object as the cached style.
				this.DefaultStyle = value.ToString();
				this.textStyle = value;
				this.__ne89caf9caab6b4ebefc38982(this);
			}
		}

		public new Rotation Rotate
		{
			get
			{
				// When hcko() exists the Rotate entry wins and defaults to 0; the field is used
				// only without it.
				if (base.hcko() != null)
				{
					return Page.IntToRotation(DictionaryHelper.cdqy(base.hcko(), "Rotate", 0));
				}
				return this.rotation;
			}
			set
			{
				// The field is updated even when the entry is written, so both stay in step.
				this.rotation = value;
				if (base.hcko() != null)
				{
                    base.hcko().__n0b2088b2941d5cfd5cadc479("Rotate", new PdfNumber((double)Page.RotationToInt(value)));
				}
				this.__ne89caf9caab6b4ebefc38982(this);
			}
		}

		public Point[] Callout
		{
			get
			{
				// At least six numbers are needed, and only the first three x,y pairs are read,
				// e.g. CL [10 20 30 40 50 60] gives (10,20), (30,40), (50,60). A pair item without
				// a value reads as 0.
				if (base.hcko().__n2df2806579443dbb33beeca3("CL") && base.hcko()["CL"].GetLayout() != null && base.hcko()["CL"].GetLayout().GetCount() >= 6)
				{
					IItemList3 items = base.hcko()["CL"].GetLayout();
					Point[] array = new Point[3];
					for (int i = 0; i < 3; i++)
					{
						double x = 0.0;
						double y = 0.0;
						if (items[i * 2].GetSource() != null)
						{
							x = items[i * 2].GetSource().__nb2ad29ba93a5c32eaf47706f();
						}
						if (items[i * 2 + 1].GetSource() != null)
						{
							y = items[i * 2 + 1].GetSource().__nb2ad29ba93a5c32eaf47706f();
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
				// Only the first three points are stored; any further points are ignored.
				if (value.Length < 3)
				{
					throw new System.ArgumentException("Number of points is less than 3 which is not Callout.");
				}
				IItemList3 items = new DirectPdfArray(base.hcko());
				for (int i = 0; i < 3; i++)
				{
					items.__n015ae0946d4d309b01699e0f(new PdfNumber(value[i].X));
					items.__n015ae0946d4d309b01699e0f(new PdfNumber(value[i].Y));
				}
                base.hcko().__n0b2088b2941d5cfd5cadc479("CL", items);
			}
		}

		public Rectangle TextRectangle
		{
			get
			{
				// A missing or short RD yields all zeros. The Rectangle's LLX, LLY, URX and URY
				// carry the four RD differences, which InnerRect applies as left, bottom, right
				// and top insets.
				double[] array = new double[4];
				if (base.hcko().__n2df2806579443dbb33beeca3("RD"))
				{
					IDocumentObject entry = base.hcko()["RD"];
					if (entry.GetLayout() != null && entry.GetLayout().GetCount() >= 4)
					{
						for (int i = 0; i < 4; i++)
						{
							if (entry.GetLayout()[i].GetSource() != null)
							{
								array[i] = entry.GetLayout()[i].GetSource().__nb2ad29ba93a5c32eaf47706f();
							}
						}
					}
				}
				return new Rectangle(array[0], array[1], array[2], array[3], true);
			}
			set
			{
				// Written in the same left, bottom, right, top order that the getter and InnerRect
				// read.
				DirectPdfArray items = new DirectPdfArray(base.hcko());
				items.__n015ae0946d4d309b01699e0f(new PdfNumber(value.LLX));
				items.__n015ae0946d4d309b01699e0f(new PdfNumber(value.LLY));
				items.__n015ae0946d4d309b01699e0f(new PdfNumber(value.URX));
				items.__n015ae0946d4d309b01699e0f(new PdfNumber(value.URY));
				base.hcko().__n0b2088b2941d5cfd5cadc479("RD", items);
			}
		}

		public FreeTextAnnotation(Document document, DefaultAppearance appearance) : base(document)
		{
            // A null appearance falls back to Helvetica 10 in black. Unlike the page constructor,
            // this one neither copies font settings into TextStyle nor writes DA.
            base.hcko().__n015ae0946d4d309b01699e0f("Subtype", new PdfName("FreeText"));
            this.defaultAppearanceObject = ((appearance != null) ? appearance : new DefaultAppearance("Helvetica", 10.0, System.Drawing.Color.Black));
            this.Border = new Border(this);
        }

        public FreeTextAnnotation(Page page, Rectangle rect, DefaultAppearance appearance) : base(page, rect)
		{
            base.hcko().__n015ae0946d4d309b01699e0f("Subtype", new PdfName("FreeText"));
            // The chosen appearance seeds TextStyle: a font object's name is preferred over the
            // plain font name, then size and color are copied.
            DefaultAppearance defaultAppearance = (appearance != null) ? appearance : new DefaultAppearance("Helvetica", 10.0, System.Drawing.Color.Black);
			this.defaultAppearanceObject = defaultAppearance;
			if (defaultAppearance.Font != null)
			{
				this.TextStyle.FontName = defaultAppearance.Font.FontName;
			}
			else
			{
				this.TextStyle.FontName = defaultAppearance.FontName;
			}
			this.TextStyle.FontSize = defaultAppearance.FontSize;
			this.TextStyle.Color = defaultAppearance.TextColor;
			// Storing the text as DA also clears the cache set just above, so later reads parse DA
			// again.
			this.DefaultAppearance = defaultAppearance.Text;
			this.Border = new Border(this);
		}

		private string JoinArray(IItemList3 items)
		{
			// Joins each item's ToString with single spaces, giving an empty string for an empty
			// list; used for the callout and fringe attributes.
			string text = string.Empty;
			foreach (IDocumentObject current in items)
			{
				if (text != string.Empty)
				{
					text += " ";
				}
				text += current.ToString();
			}
			return text;
		}

		private IItemList3 ParseNumberArray(INodeBase owner, string values)
		{
			// Splits on commas and parses each nonempty part with the invariant culture. Parts
			// that fail to parse are skipped silently, so "1,x,3" becomes [1 3].
			IItemList3 items = new DirectPdfArray(owner);
			if (values != null || values != string.Empty)
			{
				string[] array = values.Trim().Split(new char[]
				{
					','
				});
				for (int i = 0; i < array.Length; i++)
				{
					string value = array[i];
					try
					{
						if (value != string.Empty)
						{
							items.__n015ae0946d4d309b01699e0f(new PdfNumber(double.Parse(value, CultureInfo.InvariantCulture)));
						}
					}
					catch (System.Exception)
					{
					}
				}
			}
			return items;
		}

		internal override void __ncefea74a214127c3939efaf0(XmlWriter xmlWriter)
		{
			// XmlWriter needs every attribute written before the first child element, so all
			// attribute writes come before defaultstyle and the base elements.
			xmlWriter.WriteStartElement("freetext");
			this.WriteXfdfAttributes(xmlWriter);
            if (base.hcko().__n2df2806579443dbb33beeca3("BS"))
                this.Border.hcnn(xmlWriter);

			if (base.hcko().__n2df2806579443dbb33beeca3("Q"))
			{
                xmlWriter.WriteAttributeString("justification", JustificationConverter.drcu(this.Justification));
            }
			if (base.hcko().__n2df2806579443dbb33beeca3("IT"))
			{
                xmlWriter.WriteAttributeString("IT", IntentConverter.fykc(this.Intent));
            }
			if (base.hcko().__n2df2806579443dbb33beeca3("CL"))
			{
				xmlWriter.WriteAttributeString("callout", this.JoinArray(base.hcko()["CL"].GetLayout()));
			}
			if (base.hcko().__n2df2806579443dbb33beeca3("RD"))
			{
				xmlWriter.WriteAttributeString("fringe", this.JoinArray(base.hcko()["RD"].GetLayout()));
			}
			if (base.hcko().__n2df2806579443dbb33beeca3("LE"))
			{
				// head and tail are both written from the one LE value.
				xmlWriter.WriteAttributeString("head", LineEndingConverter.aspv(this.StartingStyle));
                xmlWriter.WriteAttributeString("tail", LineEndingConverter.aspv(this.EndingStyle));
            }
			if (base.hcko().__n2df2806579443dbb33beeca3("DS"))
			{
				xmlWriter.WriteStartElement("defaultstyle");
				xmlWriter.WriteString(this.DefaultStyle);
				xmlWriter.WriteEndElement();
			}
			// Base elements go between defaultstyle and defaultappearance, which fixes the child
			// order in the output.
			this.WriteXfdfElements(xmlWriter);
			if (base.hcko().__n2df2806579443dbb33beeca3("DA"))
			{
				xmlWriter.WriteStartElement("defaultappearance");
                xmlWriter.WriteString(this.DefaultAppearance);
                xmlWriter.WriteEndElement();
			}
            xmlWriter.WriteEndElement();
		}

		protected internal override void WriteXfdfAttributes(XmlWriter writer)
		{
            // Rotate is written as an integer, while ReadXfdfAttributes stores whatever double it
            // parses.
            base.WriteXfdfAttributes(writer);
			if (base.hcko().__n2df2806579443dbb33beeca3("Rotate"))
			{
				int num = DictionaryHelper.cdqy(base.hcko(), "Rotate", 0);
				writer.WriteAttributeString("rotation", num.ToString());
			}
		}

		internal override void ReadXfdf(System.Xml.XmlReader reader)
		{
            // Attributes are read first; in ReadXfdfAttributes an IT attribute sets Intent, and an
            // intent attribute read below overrides it.
            this.ReadXfdfAttributes(reader);
			// A fresh Border replaces any existing one before its XFDF attributes are read.
			this.Border = new Border(this);
			this.Border.hcnp(reader);
			if (reader.MoveToAttribute("justification"))
			{
				this.Justification = JustificationConverter.drcv(reader.GetAttribute("justification"));
			}
			if (reader.MoveToAttribute("intent"))
			{
				this.Intent = IntentConverter.fykd(reader.GetAttribute("intent"));
			}
			if (reader.MoveToAttribute("interior-color"))
			{
				DraneZo.Color color = DraneZo.Color.Parse(reader.GetAttribute("interior-color"));
				// The parsed interior color becomes the background that BuildBorderOperators fills
				// behind the text.
				this.Characteristics.Background = color.ToRgb();
			}
			Dictionary<string, string> elements = XfdfReader.GetElements(reader);
			if (elements.ContainsKey("defaultstyle"))
			{
				// defaultstyle is applied before defaultappearance. When both exist, TextStyle
				// comes from DS; otherwise the block below derives font name, size, color and
				// border color from DA.
				this.DefaultStyle = elements["defaultstyle"];
			}
            // MoveToElement moves the reader from an attribute back to its element, so
            // IsEmptyElement is checked on that element.
            reader.MoveToElement();
            if (!reader.IsEmptyElement)
            {
                ReadXfdfElements(elements);
            }
            if (elements.ContainsKey("defaultappearance"))
            {
                DefaultAppearance = elements["defaultappearance"];
                if (!elements.ContainsKey("defaultstyle"))
                {
					DefaultAppearance defaultAppearance = new DefaultAppearance(base.hcko().__n85d06b0286da354e233fcb2b("DA"));
					this.TextStyle.FontName = defaultAppearance.FontName;
					this.TextStyle.FontSize = defaultAppearance.FontSize;
					this.TextStyle.Color = defaultAppearance.TextColor;
					this.Characteristics.Border = defaultAppearance.GetStrokeColor();
				}

			}
			else
			{
				// A missing defaultappearance element raises a PdfException after the other values
				// have already been stored on the annotation.
				throw new PdfException(ResourceStrings.ezih(937217510));
			}
		}

		protected internal override void ReadXfdfAttributes(System.Xml.XmlReader reader)
		{
			base.ReadXfdfAttributes(reader);
			// The rotation attribute must parse as an invariant-culture number; otherwise
			// double.Parse throws.
			if (reader.MoveToAttribute("rotation"))
			{
				double num = double.Parse(reader.GetAttribute("rotation"), CultureInfo.InvariantCulture);
                base.hcko().__n0b2088b2941d5cfd5cadc479("Rotate", new PdfNumber(num));
			}
			if (reader.MoveToAttribute("callout"))
			{
				IItemList3 callout = this.ParseNumberArray(base.hcko(), reader.GetAttribute("callout"));
                base.hcko().__n0b2088b2941d5cfd5cadc479("CL", callout);
			}
			if (reader.MoveToAttribute("fringe"))
			{
				IItemList3 rectDifferences = this.ParseNumberArray(base.hcko(), reader.GetAttribute("fringe"));
                base.hcko().__n0b2088b2941d5cfd5cadc479("RD", rectDifferences);
			}
			if (reader.MoveToAttribute("head"))
			{
				// head and tail both set LE through EndingStyle, so when both are present the tail
				// value is the one that remains.
				this.EndingStyle = LineEndingConverter.aspw(reader.GetAttribute("head"));
			}
			if (reader.MoveToAttribute("tail"))
			{
				this.EndingStyle = LineEndingConverter.aspw(reader.GetAttribute("tail"));
			}
			if (reader.MoveToAttribute("IT"))
			{
				this.Intent = IntentConverter.fykd(reader.GetAttribute("IT"));
			}
		}

		public override void Accept(AnnotationSelector visitor)
		{
			// Double dispatch: the visitor receives this object with its FreeTextAnnotation type.
			visitor.Visit(this);
		}

		internal static bool IsValidRichText(string text)
		{
			bool result;
			try
			{
				// Any exception while loading, including for text that is not XML, yields false;
				// the parsed document is discarded.
				new XmlSourceDocument().LoadXml(text);
				result = true;
			}
			catch (System.Exception)
			{
				result = false;
			}
			return result;
		}

		private bool HasCallout()
		{
			// A callout is drawn only when Intent is the callout intent and a CL list is present.
			return this.Intent == FreeTextIntent.FreeTextCallout && base.hcko().__n2df2806579443dbb33beeca3("CL") && base.hcko()["CL"].GetLayout() != null;
		}

		private List<Operator> BuildCalloutOperators()
		{
			List<Operator> list = new List<Operator>();
			if (this.HasCallout())
			{
				// Callout color follows the DA text color, falling back to black.
				System.Drawing.Color color = this.GetTextColor();
				list.Add(new DraneZo.Operators.SetRGBColorStroke(color));
				Point[] callout = this.Callout;
				// A polyline from point 0 through each later point, with the line ending built
				// from the first two points. No stroke is issued here; BuildBorderOperators
				// strokes it together with the border path.
				if (callout != null && callout.Length > 2)
				{
					list.Add(new DraneZo.Operators.MoveTo(callout[0].X, callout[0].Y));
					for (int i = 1; i < callout.Length; i++)
					{
						list.Add(new DraneZo.Operators.LineTo(callout[i].X, callout[i].Y));
					}
					list.AddRange(this.BuildLineEndingOperators(callout[0], callout[1], this.EndingStyle));
				}
			}
			return list;
		}

		private System.Drawing.Color GetTextColor()
		{
			if (this.DefaultAppearanceObject != null)
			{
				return this.DefaultAppearanceObject.TextColor;
			}
			return System.Drawing.Color.Black;
		}

		private double GetRotation()
		{
			// Rotate takes precedence, then R inside the MK entry, else 0.
			if (base.hcko().__n2df2806579443dbb33beeca3("Rotate"))
			{
				return DictionaryHelper.cdqz(base.hcko(), "Rotate", 0.0);
			}
			if (base.hcko().__n2df2806579443dbb33beeca3("MK"))
			{
				INamedObjectCollection characteristics = base.hcko()["MK"].__nce988007bbac7410c647fb11();
				if (characteristics.__n2df2806579443dbb33beeca3("R"))
				{
					return DictionaryHelper.cdqz(characteristics, "R", 0.0);
				}
			}
			return 0.0;
		}

		private List<Operator> BuildRichTextOperators(XForm form)
		{
			// The rich-text builder receives both the rotated inner rect and the one derived from
			// the unrotated Rect, plus the rotated bounds.
			Rectangle innerRect = this.InnerRect;
			double rotation = this.GetRotation();
			Rectangle unrotatedInnerRect = this.GetUnrotatedInnerRect();
			RichTextAppearanceBuilder builder = new RichTextAppearanceBuilder();
			return builder.dtyw(this.RichText, this.DefaultStyle, innerRect, unrotatedInnerRect, rotation, this.rotatedBounds, form.GetResources().hizs(), form.BBox, base.hcko());
		}

		private List<Operator> BuildPlainTextOperators(string text, XForm form)
		{
			RichTextAppearanceBuilder builder = new RichTextAppearanceBuilder();
			// Font size and alignment come from TextStyle, the font name from GetFontName, and the
			// font subset setting from Annotation.UseFontSubset.
			List<Operator> result = builder.dtyy(text, this.InnerRect, this.GetFontName(), this.TextStyle.FontSize, this.TextStyle.HorizontalAlignment, this.Justification, this.Border, this.rotatedBounds, form.GetResources().hizs(), this.hckn(), this.GetRotation(), Annotation.UseFontSubset);
			return result;
		}

		private string GetFontName()
		{
			// Precedence is TextStyle's name, then DA's font object name, then DA's plain name.
			// Only null falls back to Helvetica; an empty name from DA stays empty.
			string text = this.TextStyle.FontName;
			if (string.IsNullOrEmpty(text) && this.DefaultAppearanceObject != null)
			{
				if (this.DefaultAppearanceObject.Font != null)
				{
					text = this.DefaultAppearanceObject.Font.FontName;
				}
				else
				{
					text = this.DefaultAppearanceObject.FontName;
				}
			}
			if (text == null)
			{
				text = "Helvetica";
			}
			if (text == "Helvetica")
			{
				text = "Helvetica";
			}
			return text;
		}

		internal override List<Operator> BuildAppearanceOperators(Annotation.AppearanceContext context, Annotation annotation)
		{
			// Reuses the existing normal appearance if one is set.
			XForm xForm = this.NormalAppearance;
			if (xForm == null)
			{
				// A new form gets Helvetica registered in its font resources and is stored as the
				// N appearance.
				xForm = XForm.hlej(this.hckn());
				xForm.GetResources().Fonts.hjqw("Helvetica", "Helvetica");
                this.Appearance["N"] = xForm;
            }
            DefaultAppearance defaultAppearanceObject = this.DefaultAppearanceObject;
			// A DA with a font object but no name gets that font added to the form's resources,
			// and the returned resource name is assigned as FontName.
			if (defaultAppearanceObject != null && defaultAppearanceObject.Font != null && defaultAppearanceObject.FontName == null && xForm.GetResources().Fonts != null)
			{
				string fontName;
				xForm.GetResources().Fonts.Add(this.DefaultAppearanceObject.Font, out fontName);
				this.DefaultAppearanceObject.FontName = fontName;
			}
			double rotation = this.GetRotation();
			// When cdsv(rotation) is false and no rotation has yet been applied, Rect is replaced
			// by its rotated bounds; rectRotated prevents a second rotation on later builds.
			if (!DictionaryHelper.cdsv(rotation) && !this.rectRotated)
			{
				this.Rect = this.Rect.GetRotatedBounds(rotation);
				this.rotatedBounds = this.Rect;
				this.rectRotated = true;
			}
            // The matrix translates by -LLX and -LLY, e.g. Rect (100,200)-(300,250) maps BBox
            // corner (100,200) to the form origin.
            xForm.BBox = this.Rect;
            xForm.Matrix = new Matrix(1.0, 0.0, 0.0, 1.0, -this.Rect.LLX, -this.Rect.LLY);
			TextStyle textStyle = this.TextStyle;
			INodeBase owner = annotation.hcko();
			// GS1 sets both the fill alpha (ca) and the stroke alpha (CA) to Opacity, with AIS
			// false. The ExtGState resource is rebuilt on every call.
			PdfDictionary extGState = new PdfDictionary(owner);
			extGState.__n015ae0946d4d309b01699e0f("Type", new PdfName("ExtGState"));
			extGState.__n015ae0946d4d309b01699e0f("AIS", new PdfBoolean(false));
			extGState.__n015ae0946d4d309b01699e0f("ca", new PdfNumber(this.Opacity));
			extGState.__n015ae0946d4d309b01699e0f("CA", new PdfNumber(this.Opacity));
			PdfDictionary extGStates = new PdfDictionary(owner);
			extGStates.__n015ae0946d4d309b01699e0f("GS1", extGState);
            xForm.GetResources().hizt().__n015ae0946d4d309b01699e0f("ExtGState", extGStates);
            // Border operators always use the N context, whatever context was passed in.
            List<Operator> list = this.BuildBorderOperators(new Annotation.AppearanceContext("N"), this);
			list.Insert(0, new GSave());
            list.Add(new DraneZo.Operators.SetRGBColor(textStyle.Color));
			// With a rotation and Contents present, Contents is drawn as plain text even when
			// RichText exists. Otherwise valid rich text uses the rich builder, and text that
			// fails to load is passed raw to the plain builder.
			if (this.RichText != null)
			{
				if (!DictionaryHelper.cdsv(rotation) && this.Contents != null)
				{
					list.AddRange(this.BuildPlainTextOperators(this.Contents, xForm));
				}
				else if (FreeTextAnnotation.IsValidRichText(this.RichText))
				{
					list.AddRange(this.BuildRichTextOperators(xForm));
				}
				else
				{
					list.AddRange(this.BuildPlainTextOperators(this.RichText, xForm));
				}
			}
			else if (this.Contents != null)
			{
				list.AddRange(this.BuildPlainTextOperators(this.Contents, xForm));
			}
			// Inserted at index 0 after GSave, so GS1 is applied before the outer save and affects
			// everything drawn below.
			list.Insert(0, new DraneZo.Operators.GS("GS1"));
			list.Add(new DraneZo.Operators.GRestore());
			return list;
		}

		protected internal override Rectangle InnerRect
		{
			get
			{
				// RotatedRect shrunk by the RD insets, e.g. (0,0)-(200,100) with RD [5 10 5 10]
				// gives (5,10)-(195,90); a short or missing RD leaves it unchanged.
				Rectangle result = this.RotatedRect;
				if (base.hcko().__n2df2806579443dbb33beeca3("RD") && base.hcko()["RD"].GetLayout() != null)
				{
					IItemList3 items = base.hcko()["RD"].GetLayout();
					if (items.GetCount() >= 4)
					{
						double[] array = new double[4];
						for (int i = 0; i < 4; i++)
						{
							if (items[i].GetSource() != null)
							{
								array[i] = items[i].GetSource().__nc57dc61ffcc610a8b2ababbb();
							}
						}
						result = new Rectangle(result.LLX + array[0], result.LLY + array[1], result.URX - array[2], result.URY - array[3], true);
					}
				}
				return result;
			}
		}

		private Rectangle GetUnrotatedInnerRect()
		{
			// Same RD inset arithmetic as InnerRect, but starting from Rect instead of
			// RotatedRect.
			Rectangle result = this.Rect;
            if (base.hcko().__n2df2806579443dbb33beeca3("RD") && base.hcko()["RD"].GetLayout() != null)
            {
                IItemList3 items = base.hcko()["RD"].GetLayout();
				if (items.GetCount() >= 4)
				{
					double[] array = new double[4];
					for (int i = 0; i < 4; i++)
					{
						if (items[i].GetSource() != null)
						{
							array[i] = items[i].GetSource().__nc57dc61ffcc610a8b2ababbb();
						}
					}
					result = new Rectangle(result.LLX + array[0], result.LLY + array[1], result.URX - array[2], result.URY - array[3], true);
				}
			}
			return result;
		}

		internal override void __n6a16a6a074fe111527eeec7c(Page page, Rectangle rect)
		{
			// Sets the new Rect, then calls the same internal method used after LE and IT change.
			this.Rect = rect;
			this.__n6392c5c36768a72822fd4068();
		}

		internal override List<Operator> BuildBorderOperators(Annotation.AppearanceContext context, Annotation annotation)
		{
			// Emits a background fill, then border and callout strokes inside nested save/restore
			// pairs. It finishes with a clip path that is left active for the text operators
			// appended by the caller.
			List<Operator> list = new List<Operator>();
			Rectangle innerRect = this.InnerRect;
			Border border = null;
			BorderStyle style = BorderStyle.Solid;
			if (this.Border == null)
			{
				this.Border = new Border(annotation);
			}
			double num = 1;
			System.Drawing.Color color = (annotation as FreeTextAnnotation).TextStyle.Color;
			if (annotation.Border != null)
			{
				border = annotation.Border;
			}
			else if (this.Border != null)
			{
				border = this.Border;
			}
			if (annotation.Characteristics != null && annotation.Characteristics.Border.A != 0)
			{
				color = annotation.Characteristics.Border;
			}
			if (this.Characteristics != null && color.A == 0)
			{
				color = this.Characteristics.Border;
			}
			// The background is filled over the inner rect only when its alpha is nonzero.
			System.Drawing.Color background = this.__n9ba1c9a231c6c546be7687a6();
			list.Add(new GSave());
			Rectangle rotatedRect = annotation.RotatedRect;
			if (background.A != 0)
			{
				list.Add(new DraneZo.Operators.SetRGBColor(background));
				list.Add(new DraneZo.Operators.Re(innerRect.LLX, innerRect.LLY, innerRect.Width, innerRect.Height));
				list.Add(new Fill());
			}
			if (border != null)
			{
				num = border.Width;
				style = border.Style;
			}
			// The stroke color used below is the DA text color, replacing the value chosen above.
			color = this.GetTextColor();
			// A fully transparent text color skips the border and callout drawing, but the clip at
			// the end is still emitted.
			if (color.A != 0u)
			{
				list.Add(new GSave());
				list.Add(new DraneZo.Operators.SetRGBColorStroke(color));
				list.AddRange(this.BuildCalloutOperators());
				if (num > 0.0)
				{
					if (style == BorderStyle.Underline)
					{
						list.Add(new MoveTo(innerRect.LLX, innerRect.LLY + num / 2.0));
						list.Add(new DraneZo.Operators.LineTo(innerRect.LLX + innerRect.Width, innerRect.LLY + border.Width / 2.0));
					}
					else
					{
						// Inset by half the width so the stroke lies inside the rect, e.g. width 2
						// on a 100x50 inner rect draws a 98x48 rectangle offset by 1.
						list.Add(new DraneZo.Operators.Re(innerRect.LLX + num / 2.0, innerRect.LLY + num / 2.0, innerRect.Width - num, innerRect.Height - num));
					}
                    list.Add(new DraneZo.Operators.SetLineWidth(num));
					if (border != null && style == BorderStyle.Dashed)
					{
						// Dashed borders default to a pattern of [3] unless the Border defines its
						// own dash pattern.
						int[] array = new int[]
						{
							3
						};
						if (this.Border.Dash != null)
						{
							array = this.Border.Dash.Pattern;
						}
						list.Add(new DraneZo.Operators.SetDash(array, 0));
					}
					// Strokes the callout polyline and the border path together, since both were
					// added to the same path.
					list.Add(new DraneZo.Operators.ClosePathStroke());
					if (style == BorderStyle.Beveled || style == BorderStyle.Inset)
					{
						// Beveled and inset borders add light (192 gray) and dark (64 gray) edge
						// lines; beveled uses dark for the first polyline and light for the
						// second, and inset swaps them.
						System.Drawing.Color color2 = System.Drawing.Color.FromArgb(192, 192, 192);
						System.Drawing.Color color3 = System.Drawing.Color.FromArgb(64, 64, 64);
						color = ((this.Border.Style == BorderStyle.Beveled) ? color3 : color2);
						System.Drawing.Color color4 = (border.Style == BorderStyle.Beveled) ? color2 : color3;
						list.Add(new DraneZo.Operators.SetRGBColorStroke(color));
						list.Add(new MoveTo(num, 3 * border.Width / 2));
						list.Add(new DraneZo.Operators.LineTo(innerRect.Width - 3 * border.Width / 2, 3 * border.Width / 2));
						list.Add(new DraneZo.Operators.LineTo(innerRect.Width - 3 * border.Width / 2, innerRect.Height - 3 * border.Width / 2));
						list.Add(new Stroke());
						list.Add(new DraneZo.Operators.SetRGBColorStroke(color4));
						list.Add(new MoveTo(innerRect.Width - border.Width, innerRect.Height - 3 * border.Width / 2));
						list.Add(new DraneZo.Operators.LineTo(3 * border.Width / 2, innerRect.Height - 3 * border.Width / 2));
						list.Add(new DraneZo.Operators.LineTo(3 * border.Width / 2, 3 * border.Width / 2));
						list.Add(new Stroke());
					}
				}
				else if (this.HasCallout() && this.Callout != null)
				{
					list.Add(new Stroke());
				}
				list.Add(new GRestore());
			}
			// After the outer restore, the clip is set to RotatedRect inset by the border width,
			// e.g. width 1 on (0,0)-(200,100) clips to (1,1) with size 198x98. EndPath applies the
			// clip without painting.
			list.Add(new GRestore());
			list.Add(new DraneZo.Operators.Re(rotatedRect.LLX + num, rotatedRect.LLY + num, rotatedRect.Width - num * 2.0, rotatedRect.Height - num * 2.0));
			list.Add(new Clip());
			list.Add(new EndPath());
			return list;
		}

		public override AnnotationType AnnotationType
		{
			get
			{
				return AnnotationType.FreeText;
			}
		}

		public void SetTextStyle(RichTextFontStyles textStyles, string fontName, double fontSize, System.Drawing.Color fontColor)
		{
			string richText = this.RichText;
			string value;
			if (richText != null)
			{
				// Existing rich text is reduced to its inner text, dropping all earlier
				// formatting. The resolver is cleared so no external resources are fetched while
				// loading.
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.XmlResolver = null;
				xmlDocument.LoadXml(richText);
				value = xmlDocument.InnerText;
			}
			else
			{
				value = this.Contents;
			}
			// The formatted whole text is wrapped in an XHTML body and paragraph and replaces
			// RichText.
			string arg = RichTextFormatter.dlfr(value, textStyles, fontSize, fontName, fontColor);
            this.RichText = "<?xml version=\"1.0\"?><body xmlns=\"http://www.w3.org/1999/xhtml\" xmlns:xfa=\"http://www.xfa.org/schema/xfa-data/1.0/\" xfa:APIVersion=\"Acrobat:7.0.7.0\" xfa:spec=\"2.0.2\"><p dir=\"ltr\">" + arg + "</p></body>";
		}

		public void SetTextStyle(int fromInd, int toInd, RichTextFontStyles textStyles)
		{
			// Without rich text, ClearExisting does nothing. Any other style formats the given
			// range of Contents using TextStyle's size and color and GetFontName.
			if (string.IsNullOrEmpty(this.RichText))
			{
				if (textStyles != RichTextFontStyles.ClearExisting)
				{
					TextStyle textStyle = this.TextStyle;
					string arg = RichTextFormatter.dlfr(this.Contents, fromInd, toInd, textStyles, textStyle.FontSize, this.GetFontName(), textStyle.Color);
					this.RichText = "<?xml version=\"1.0\" encoding=\"utf-8\"?><body xmlns=\"http://www.w3.org/1999/xhtml\" xmlns:xfa=\"http://www.xfa.org/schema/xfa-data/1.0/\" xfa:APIVersion=\"Acrobat:7.0.7.0\" xfa:spec=\"2.0.2\"><p dir=\"ltr\">" + arg + "</p></body>";
					return;
				}
			}
			else
			{
				// Existing rich text has the range restyled in place by dlfs.
				this.RichText = RichTextFormatter.dlfs(this.RichText, fromInd, toInd, textStyles);
			}
		}
	}
}
