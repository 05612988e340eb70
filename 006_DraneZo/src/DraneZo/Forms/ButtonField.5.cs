/*
 * Implements a push-button form field whose captions and icons live in a sub-dictionary of the
 * field dictionary and are mirrored into its appearance-state forms. Caption setters store the
 * text, then rewrite the ShowText operators of the matching state form, copying the normal form
 * into a new empty state on first use. Icon setters store the form, and for the normal icon also
 * register it as a named resource and draw it before the first text block. UpdateAppearance
 * rebuilds one state from BuildAppearanceOperators, which draws a filled, two-tone bevelled box
 * with the caption. AddImage encodes an image as JPEG and draws it into two appearance states.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DraneZo.Annotations;
using DraneZo.Operators;
using DraneZo.Text;

namespace DraneZo.Forms
{
	
	
	
	public sealed class ButtonField : Field
	{
		internal ButtonField(FieldContext widget, Document document) : base(widget, document)
		{
		}
		
		
		
		
		
		
		public ButtonField() : base()
		{
		}
		
		
		
		
		
		
		public ButtonField(Page page, Rectangle rect) : base(page, rect)
		{
		}
		
		
		
		
		
		
		public ButtonField(Document doc, Rectangle rect) : base(doc, rect)
		{
		}
		
		/// <summary>
		/// Returns null when the sub-dictionary is missing or is not a PdfDictionary; otherwise
		/// returns the entry read by ValueReader, which may itself be absent.
		/// </summary>
		private string GetCaption(string NVKey)
		{
			if (eiww().aata(StringTable.belq(-8902623)))
			{
				PdfDictionary dictionary = eiww()[StringTable.belq(-8902623)] as PdfDictionary;
				if (dictionary != null)
				{
					return ValueReader.bgyp(dictionary, NVKey);
				}
				return null;
			}
			return null;
		}
		
		private void SetCaption(string NVKey, string value)
		{
			// domj is called before the lookup. If the entry is still not a PdfDictionary
			// afterwards, the caption is not stored, but UpdateStateCaption still runs.
			DraneZo.Annotations.Characteristics.domj(dokl());
			PdfDictionary dictionary = eiww()[StringTable.belq(-8902623)] as PdfDictionary;
			if (dictionary != null)
			{
				dictionary.aata(NVKey, new FormAction((AnnotationContext)dokl(), value));
			}
		}
		
		private DraneZo.Forms.XForm GetIcon(string NVKey)
		{
			if (eiww().aata(StringTable.belq(-8902623)))
			{
				PdfDictionary dictionary = eiww()[StringTable.belq(-8902623)] as PdfDictionary;
				// Only entries held as a FieldContext are wrapped in an XForm; any other kind of
				// value yields null.
				if (dictionary != null && dictionary.aata(NVKey) && dictionary[NVKey] is FieldContext)
				{
					return new DraneZo.Forms.XForm(dictionary[NVKey] as FieldContext);
				}
				return null;
			}
			return null;
		}
		
		private void SetIcon(DraneZo.Forms.XForm old, string NVKey, DraneZo.Forms.XForm value)
		{
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}

			// The previous icon, read through the getter, is passed to ajjj before the new one
			// replaces it.
			if (old != null)
			{
				((AnnotationContext)dokl()).adfj().ajjj(old.dsbf);
			}
			DraneZo.Annotations.Characteristics.domj(dokl());
			PdfDictionary dictionary = eiww()[StringTable.belq(-8902623)] as PdfDictionary;
			if (dictionary != null)
			{
				dictionary.aata(NVKey, (IPdfValue)value.dsbf);
			}
			// Only the key used by NormalIcon also draws the icon into the appearance state; other
			// icons are stored in the dictionary only.
			if (NVKey == StringTable.belq(-8406694))
			{
				int counter = 0;
				string name;
				XFormCollection resources;
				// Tries names built from the format string with counter values 0, 1, 2 and so on,
				// stopping at the first one unused in that state's form resources; if the names
				// for 0 and 1 exist, the name for 2 is chosen. The state form must already exist
				// here.
				while (true)
				{
					resources = States[StringTable.belq(-8436328)].Resources.Forms;
					string candidate = string.Format(StringTable.belq(-8903819), (object)counter++);
					name = candidate;
					if (resources[candidate] == null)
					{
						break;
					}
				}
				value.Name = name;
				States[StringTable.belq(-8436328)].Resources.Forms.Add(value);
				OperatorSelector operatorSelector = new OperatorSelector(new DraneZo.Operators.BT());
				States[StringTable.belq(-8436328)].Contents.Accept(operatorSelector);
				// The icon is inserted at the first BT so it is painted before the caption text;
				// with no BT it goes in at index 1. The matrix applies a fixed translation of
				// (31.9, 15.2) with no scaling.
				int index = 1;
				if (operatorSelector.Selected.Count > 0)
				{
					index = operatorSelector.Selected[0].Index;
				}
				States[StringTable.belq(-8436328)].Contents.Insert(index, new Operator[]
				{
					new DraneZo.Operators.GSave(),
					new DraneZo.Operators.ConcatenateMatrix(1.0, 0.0, 0.0, 1.0, 31.9, 15.2),
					new DraneZo.Operators.Do(name),
					new DraneZo.Operators.GRestore()
				});
			}
			// Setting any of the three icons sets the position to CaptionBelowIcon.
			ICPosition = IconCaptionPosition.CaptionBelowIcon;
		}
		
		/// <summary>
		/// Creates the state form when it is missing. An empty state is filled by copying the
		/// source form's dictionary entries that it lacks, then every operator, with each ShowText
		/// replaced by one carrying the new caption and the original Index. A non-empty state only
		/// has its first ShowText replaced.
		/// </summary>
		private void UpdateStateCaption(string apdKey, string value)
		{
			if (States[apdKey] == null)
			{
				dokm();
				States[apdKey] = DraneZo.Forms.XForm.dsbg((AnnotationContext)dokl());
			}
			DraneZo.Forms.XForm xForm = States[StringTable.belq(-8436328)];
			if (xForm != null)
			{
				if (States[apdKey].Contents.Count == 0)
				{
					// Copies only keys the target lacks, so entries already present in the new
					// form are kept.
					foreach (string key in ((IPdfValue)xForm.dsbf).aasw().aata())
					{
						if (!((IPdfValue)States[apdKey].dsbf).aasw().aata(key))
						{
							((IPdfValue)States[apdKey].dsbf).aasw().aasz(key, ((IPdfValue)xForm.dsbf).aasw()[key]);
						}
					}
					Operator[] operators = new Operator[xForm.Contents.Count];
					int position = 0;
					DraneZo.Operators.ShowText showText;
					foreach (Operator current in xForm.Contents)
					{
						if (current is DraneZo.Operators.ShowText)
						{
							showText = new DraneZo.Operators.ShowText(value);
							showText.Index = current.Index;
							operators[position++] = showText;
						}
						else
						{
							operators[position++] = current;
						}
					}
					States[apdKey].Contents.Add(operators);
				}
				else
				{
					OperatorSelector operatorSelector = new OperatorSelector(new DraneZo.Operators.ShowText());
					States[apdKey].Contents.Accept(operatorSelector);
					foreach (DraneZo.Operators.ShowText selectedText in operatorSelector.Selected)
					{
						DraneZo.Operators.ShowText replacement = new DraneZo.Operators.ShowText(value);
						replacement.Index = selectedText.Index;
						States[apdKey].Contents.Replace(new Operator[]
						{
							replacement
						});
						// Stops after the first ShowText, so later text operators keep their old
						// string.
						break;
					}
				}
			}
		}
		
		
		
		
		
		public string NormalCaption
		{
			get
			{
				return GetCaption(StringTable.belq(-8442905));
			}
			set
			{
				SetCaption(StringTable.belq(-8442905), value);
				UpdateStateCaption(StringTable.belq(-8436328), value);
				// Only the normal caption setter calls doko() afterwards.
				doko();
			}
		}
		
		
		
		
		
		public string RolloverCaption
		{
			get
			{
				return GetCaption(StringTable.belq(-8907993));
			}
			set
			{
				SetCaption(StringTable.belq(-8907993), value);
				UpdateStateCaption(StringTable.belq(-8426508), value);
			}
		}
		
		
		
		
		
		public string AlternateCaption
		{
			get
			{
				return GetCaption(StringTable.belq(-8890411));
			}
			set
			{
				SetCaption(StringTable.belq(-8890411), value);
				UpdateStateCaption(StringTable.belq(-8416438), value);
			}
		}
		
		
		
		
		
		
		
		
		
		
		
		public DraneZo.Forms.XForm NormalIcon
		{
			get
			{
				return GetIcon(StringTable.belq(-8406694));
			}
			set
			{
				// Passes the current icon as the old value, so it is released before the
				// replacement is stored.
				SetIcon(NormalIcon, StringTable.belq(-8406694), value);
			}
		}
		
		
		
		
		
		public DraneZo.Forms.XForm RolloverIcon
		{
			get
			{
				return GetIcon(StringTable.belq(-8917252));
			}
			set
			{
				SetIcon(RolloverIcon, StringTable.belq(-8917252), value);
			}
		}
		
		
		
		
		
		public DraneZo.Forms.XForm AlternateIcon
		{
			get
			{
				return GetIcon(StringTable.belq(-9081487));
			}
			set
			{
				SetIcon(AlternateIcon, StringTable.belq(-9081487), value);
			}
		}
		
		
		
		
		
		public IconFit IconFit
		{
			get
			{
				// A new IconFit wrapper is built on every read.
				return new IconFit(dokl());
			}
		}
		
		
		
		
		
		
		
		
		
		
		
		public IconCaptionPosition ICPosition
		{
			get
			{
				// Gives NoIcon when the sub-dictionary is missing, and uses code 0 when the entry
				// is missing.
				if (eiww().aata(StringTable.belq(-8902623)))
				{
					return ToIconCaptionPosition(ValueReader.bgyp(eiww()[StringTable.belq(-8902623)].aasw(), StringTable.belq(-9110942), 0));
				}
				return IconCaptionPosition.NoIcon;
			}
			set
			{
				// Unlike GetCaption, this indexes the sub-dictionary directly, so it throws if the
				// entry is still absent after domj.
				DraneZo.Annotations.Characteristics.domj(dokl());
				eiww()[StringTable.belq(-8902623)].aasw().aata(StringTable.belq(-9110942), new PdfNumber((double)ToCaptionPositionCode(value)));
			}
		}
		
		/// <summary>
		/// Fits the image inside the field rectangle, keeping its aspect ratio and centring it. For
		/// example, a 200×100 image (ratio 2) in a 100×100 rectangle (ratio 1) gives width 100,
		/// height 50 and offsets 0 and 25, returning [0, 25, 100, 50]. Any non-positive dimension
		/// returns all zeros.
		/// </summary>
		private double[] ComputeImagePlacement(double width, double height)
		{
			double[] placement = new double[4];
			Rectangle rectangle = GetRectangle(true);
			double offsetX = 0.0;
			double offsetY = 0.0;
			double scaledWidth = 0.0;
			double scaledHeight = 0.0;
			if (height > 0.0 && rectangle.Height > 0.0 && width > 0.0 && rectangle.Width > 0.0)
			{
				double imageRatio = width / height;
				double rectangleRatio = rectangle.Width / rectangle.Height;
				if (imageRatio > rectangleRatio)
				{
					scaledWidth = rectangle.Width;
					scaledHeight = scaledWidth / imageRatio;
				}
				else
				{
					scaledHeight = rectangle.Height;
					scaledWidth = scaledHeight * imageRatio;
				}
				offsetX = (rectangle.Width - scaledWidth) / 2.0;
				offsetY = (rectangle.Height - scaledHeight) / 2.0;
				placement[0] = offsetX;
				placement[1] = offsetY;
				placement[2] = scaledWidth;
				placement[3] = scaledHeight;
			}
			return placement;
		}
		
		
		
		
		
		public void AddImage(System.Drawing.Image image)
		{
			DrawImage(image, false);
		}
		
		/// <summary>
		/// The image is encoded once to a JPEG stream that is reused for every target form. When
		/// isUseRectAndPreserveSize is true, the image is stretched to fill the whole rectangle
		/// instead of being fitted.
		/// </summary>
		internal void DrawImage(System.Drawing.Image image, bool isUseRectAndPreserveSize)
		{
			DraneZo.Annotations.AppearanceDictionary appearance = Appearance;
			MemoryStream memoryStream = new MemoryStream();
			image.Save(memoryStream, ImageFormat.Jpeg);
			double[] placement = null;
			Rectangle rectangle = GetRectangle(true);
			if (isUseRectAndPreserveSize)
			{
				placement = new double[]
				{
					0.0,
					0.0,
					rectangle.Width,
					rectangle.Height
				};
			}
			else
			{
				placement = ComputeImagePlacement((double)image.Width, (double)image.Height);
			}
			// When this dictionary entry exists, the image is drawn into two state forms of each
			// widget; otherwise it is drawn into two state forms of the field itself.
			if (eiww().aata(StringTable.belq(-8449991)))
			{
				using (IEnumerator<DraneZo.Annotations.WidgetAnnotation> enumerator = this.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						DraneZo.Annotations.WidgetAnnotation current = enumerator.Current;
						AddImageToForm(cgnv(StringTable.belq(-8436328), current), memoryStream, placement);
						AddImageToForm(cgnv(StringTable.belq(-8416438), current), memoryStream, placement);
					}
					return;
				}
			}
			AddImageToForm(cgnv(StringTable.belq(-8436328), this), memoryStream, placement);
			AddImageToForm(cgnv(StringTable.belq(-8416438), this), memoryStream, placement);
		}
		
		/// <summary>
		/// Inverse of ToCaptionPositionCode; any code outside 0–6 maps to NoIcon.
		/// </summary>
		private IconCaptionPosition ToIconCaptionPosition(int value)
		{
			switch (value)
			{
			case 0:
				return IconCaptionPosition.NoIcon;
			case 1:
				return IconCaptionPosition.NoCaption;
			case 2:
				return IconCaptionPosition.CaptionBelowIcon;
			case 3:
				return IconCaptionPosition.CaptionAboveIcon;
			case 4:
				return IconCaptionPosition.CaptionToTheRight;
			case 5:
				return IconCaptionPosition.CaptionToTheLeft;
			case 6:
				return IconCaptionPosition.CaptionOverlaid;
			}
			return IconCaptionPosition.NoIcon;
		}
		
		internal override void UpdateAppearance(DraneZo.Annotations.Annotation widget)
		{
			// eizc and eizm bracket the rebuild, and the finally block makes eizm run even when a
			// step throws.
			DraneZo.Document.eizc();
			try
			{
				base.UpdateAppearance(widget);
				DraneZo.Annotations.AppearanceDictionary appearance = widget.Appearance;
				DraneZo.Forms.XForm xForm = appearance[StringTable.belq(-8416438)];
				if (xForm == null)
				{
					xForm = DraneZo.Forms.XForm.dsbg((AnnotationContext)dokl());
					appearance[StringTable.belq(-8416438)] = xForm;
				}
				xForm.Resources.Fonts.drjx(StringTable.belq(-8640159), StringTable.belq(-8438793));
				xForm.BBox = new Rectangle(0.0, 0.0, Rect.Width, Rect.Height);
				xForm.Matrix = new DraneZo.Matrix();
				// Clearing before adding keeps repeated updates from stacking duplicate drawing
				// operators.
				xForm.Contents.Clear();
				xForm.Contents.Add(BuildAppearanceOperators(new DraneZo.Annotations.Annotation.AppearanceKind(StringTable.belq(-8416438)), widget));
			}
			finally
			{
				DraneZo.Document.eizm();
			}
		}
		
		internal override void InitializeDefaults(AnnotationContext context)
		{
			base.InitializeDefaults(context);
			eiww().aasz(StringTable.belq(-8890540), new PdfName(StringTable.belq(-8903989)));
			eiww().aasz(StringTable.belq(-8903876), new PdfNumber(65536.0));
			eiww().aasz(StringTable.belq(-8436709), new PdfNumber(4.0));
			eiww().aasz(StringTable.belq(-8436693), new PdfName(StringTable.belq(-8406669)));
		}
		
		/// <summary>
		/// Keeps alpha and multiplies each channel, truncating the result; for example, (200, 100,
		/// 50) scaled by 0.5 gives (100, 50, 25). Factors up to 1 keep channels within 0–255.
		/// </summary>
		private System.Drawing.Color ScaleColor(System.Drawing.Color color, double mul)
		{
			return System.Drawing.Color.FromArgb((int)color.A, (int)((double)color.R * mul), (int)((double)color.G * mul), (int)((double)color.B * mul));
		}
		
		internal override bool RequiresAppearance()
		{
			return true;
		}
		
		internal override System.Collections.Generic.List<Operator> BuildAppearanceOperators(DraneZo.Annotations.Annotation.AppearanceKind appearanceState, DraneZo.Annotations.Annotation widget)
		{
			// The caption falls back from NormalCaption to Value, and then to an empty string.
			string caption = NormalCaption;
			if (caption == null || caption == string.Empty)
			{
				caption = Value;
			}
			if (caption == null)
			{
				caption = string.Empty;
			}
			// The font size is half the field height, capped at 14; a height of 20 gives 10 and a
			// height of 40 gives 14. A positive size in DefaultAppearance overrides it.
			double fontSize = Rect.Height / 2.0;
			if (fontSize > 14.0)
			{
				fontSize = 14.0;
			}
			string fontName = StringTable.belq(-8640159);
			if (DefaultAppearance != null)
			{
				if (DefaultAppearance.FontSize > 0.0)
				{
					fontSize = DefaultAppearance.FontSize;
				}
				if (DefaultAppearance.FontName != string.Empty && DefaultAppearance.FontName != null)
				{
					fontName = DefaultAppearance.FontName;
				}
			}
			System.Collections.Generic.List<Operator> list = new System.Collections.Generic.List<Operator>();
			System.Drawing.Color background = System.Drawing.Color.LightGray;
			if (Characteristics.Background is System.Drawing.Color)
			{
				background = (System.Drawing.Color)Characteristics.Background;
			}
			System.Drawing.Color shadow = System.Drawing.Color.Black;
			System.Drawing.Color highlight = System.Drawing.Color.White;
			System.Drawing.Color stroke = System.Drawing.Color.Black;
			// A border colour becomes the highlight, and the shadow is that colour at half
			// intensity.
			if (Characteristics.Border is System.Drawing.Color)
			{
				highlight = (System.Drawing.Color)Characteristics.Border;
				shadow = ScaleColor(highlight, 0.5);
			}
			if (base.Color != null)
			{
				stroke = base.Color.ToRgb();
			}
			// For this state all four colours are darkened to 85%.
			if (appearanceState.dokp == StringTable.belq(-8416438))
			{
				background = ScaleColor(background, 0.85);
				shadow = ScaleColor(shadow, 0.85);
				highlight = ScaleColor(highlight, 0.85);
				stroke = ScaleColor(stroke, 0.85);
			}
			list.Add(new DraneZo.Operators.GSave());
			list.Add(new DraneZo.Operators.Re(0.0, 0.0, Rect.Width, Rect.Height));
			list.Add(new DraneZo.Operators.SetRGBColor(background));
			list.Add(new DraneZo.Operators.Fill());
			list.Add(new DraneZo.Operators.SetRGBColorStroke(shadow));
			list.Add(new DraneZo.Operators.Re(0.0, 0.0, Rect.Width, Rect.Height));
			list.Add(new DraneZo.Operators.ClosePathStroke());
			double inset = 1.0;
			// The left and top edges use the highlight only in the state matching this key, and
			// the shadow otherwise. The right and bottom edges below use the opposite colour, both
			// inset by 1.
			list.Add(new DraneZo.Operators.SetRGBColorStroke((appearanceState.dokp == StringTable.belq(-8436328)) ? highlight : shadow));
			list.Add(new DraneZo.Operators.MoveTo(inset, inset));
			list.Add(new DraneZo.Operators.LineTo(inset, Rect.Height - inset));
			list.Add(new DraneZo.Operators.LineTo(Rect.Width - inset, Rect.Height - inset));
			list.Add(new DraneZo.Operators.Stroke());
			list.Add(new DraneZo.Operators.SetRGBColorStroke((appearanceState.dokp == StringTable.belq(-8436328)) ? shadow : highlight));
			list.Add(new DraneZo.Operators.MoveTo(Rect.Width - inset, Rect.Height - inset));
			list.Add(new DraneZo.Operators.LineTo(Rect.Width - inset, inset));
			list.Add(new DraneZo.Operators.LineTo(inset, inset));
			list.Add(new DraneZo.Operators.Stroke());
			// Centres the font box vertically; a height of 20 and a size of 10 gives 1 + (20 - 10
			// - 2) / 2 = 5.
			double textY = 1.0 + (Rect.Height - fontSize - 2.0) / 2.0;
			double textX = 2.0;
			// Used as the text width when no font can measure the caption; lookup and measuring
			// errors are swallowed and leave this fallback.
			double textWidth = Rect.Width - Rect.Height;
			DraneZo.Text.Font font = null;
			if (States != null)
			{
				// Looks in this state's font resources, or in the form's default resources when
				// the state has no font collection.
				if (States[appearanceState.dokp].Resources.Fonts != null)
				{
					try
					{
						font = States[appearanceState.dokp].Resources.Fonts[fontName];
					}
					catch
					{
					}
				}
				else
				{
					try
					{
						font = FormsHost.Form.DefaultResources.Fonts[fontName];
					}
					catch
					{
					}
				}
			}
			if (font != null)
			{
				try
				{
					textWidth = font.drjl().abbw(caption, fontSize);
				}
				catch
				{
				}
			}
			double borderWidth = 0.0;
			if (Border != null)
			{
				borderWidth = Border.Width;
			}
			// Centre alignment is used unless the field dictionary holds this entry.
			HorizontalAlignment horizontalAlignment = DraneZo.HorizontalAlignment.Center;
			if (eiww().aata(StringTable.belq(-8436476)))
			{
				horizontalAlignment = HorizontalAlignment;
			}
			switch (horizontalAlignment)
			{
			case DraneZo.HorizontalAlignment.Left:
				textX = borderWidth * 2.0 + 1.0;
				break;
			case DraneZo.HorizontalAlignment.Center:
				// For example, a width of 100 and a text width of 40 give 1 + (100 - 40 - 2) / 2 =
				// 30.
				textX = 1.0 + (Rect.Width - textWidth - 2.0) / 2.0;
				break;
			case DraneZo.HorizontalAlignment.Right:
				textX = Rect.Width - borderWidth - textWidth - 1.0;
				break;
			}
			if (appearanceState.dokp == StringTable.belq(-8416438))
			{
				// In this state the text shifts one unit right and one unit down.
				textX += 1.0;
				textY -= 1.0;
			}
			list.Add(new DraneZo.Operators.BT());
			list.Add(new DraneZo.Operators.SetRGBColor(stroke));
			list.Add(new DraneZo.Operators.SelectFont(fontName, fontSize));
			list.Add(new DraneZo.Operators.MoveTextPosition(textX, textY));
			list.Add(new DraneZo.Operators.ShowText(caption));
			list.Add(new DraneZo.Operators.ET());
			list.Add(new DraneZo.Operators.GRestore());
			return list;
		}
		
		/// <summary>
		/// Unknown values map to code 0, which matches the default used when reading the entry.
		/// </summary>
		private int ToCaptionPositionCode(IconCaptionPosition value)
		{
			switch (value)
			{
			case IconCaptionPosition.NoIcon:
				return 0;
			case IconCaptionPosition.NoCaption:
				return 1;
			case IconCaptionPosition.CaptionBelowIcon:
				return 2;
			case IconCaptionPosition.CaptionAboveIcon:
				return 3;
			case IconCaptionPosition.CaptionToTheRight:
				return 4;
			case IconCaptionPosition.CaptionToTheLeft:
				return 5;
			case IconCaptionPosition.CaptionOverlaid:
				return 6;
			}
			return 0;
		}
		
		private void AddImageToForm(DraneZo.Forms.XForm xform, Stream stream, double[] args)
		{
			if (xform != null)
			{
				// The shared stream is rewound before each add, because a previous add leaves it
				// at its end.
				stream.Seek(0L, SeekOrigin.Begin);
				int imageIndex = xform.Resources.Images.Count + 1;
				xform.Resources.Images.Add(stream);
				// Reads back the just-added image at position Count + 1 to get its resource name.
				// The matrix scales unit image space to args[2] by args[3] and translates it to
				// (args[0], args[1]).
				string imageName = xform.Resources.Images[imageIndex].Name;
				xform.Contents.Add(new Operator[]
				{
					new DraneZo.Operators.GSave(),
					new DraneZo.Operators.ConcatenateMatrix(args[2], 0.0, 0.0, args[3], args[0], args[1]),
					new DraneZo.Operators.Do(imageName),
					new DraneZo.Operators.GRestore()
				});
			}
		}
	}
}
