using DraneZo.Annotations;
using DraneZo.Forms;
using DraneZo.Operators;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;

namespace DraneZo.Forms
{
	/// <summary>
	/// Represents a button form field.
	/// </summary>
	public sealed class ButtonField : Field
	{
		internal ButtonField(FieldDictionary dictionary, Document document) : 
			base(dictionary, document)
		{
		}

		/// <summary>
		/// Creates a new instance of <see cref="ButtonField" />
		/// </summary>
		public ButtonField() 
		{			
		}

		/// <summary>
		/// Creates a new instance of <see cref="ButtonField" />
		/// </summary>
		/// <param name="page">The <see cref="Page" /> object to which the field will be added. </param>
		/// <param name="rect">The field rectangle.</param>
		public ButtonField(Page page, Rectangle rect) : 
			base(page, rect)
		{
		}

		/// <summary>
		/// Creates new instance of <see cref="ButtonField" /> class. 
		/// </summary>
		/// <param name="doc">The Document object, to which the field will be added. </param>
		/// <param name="rect">The field rectangle.</param>
		public ButtonField(Document doc, Rectangle rect) : 
			base(doc, rect)
		{
		}

		// common function
		string getMKEntryString(string key)
		{
			// Returns null when the appearance-characteristics entry is missing or is not a
			// dictionary.
			if (GetDictionary().ContainsKey(Literals.Get(2023267071)))
			{
				var icon = GetDictionary()[Literals.Get(2023267071)] as PdfDictionary2;
				if (icon != null)
				{
					return DictionaryHelper.GetString(icon, key);
				}

				return null;
			}
			else
			{
				return null;
			}
		}

		void setMKEntryString(string key, string value)
		{			
			// Creates the entry if needed. If it is still not a dictionary, the value is silently
			// not stored.
			DraneZo.Annotations.Characteristics.EnsureEntry(this.GetContext());
			var icon = GetDictionary()[Literals.Get(2023267071)] as PdfDictionary2;
			if (icon != null)
			{
				icon.Set(key, (IPdfValue)new OptionValueItem((PdfContext)this.GetContext(), value));
			}
		}

		XForm getMKEntryXForm(string key)
		{
			if (GetDictionary().ContainsKey(Literals.Get(2023267071)))
			{
				var icon = GetDictionary()[Literals.Get(2023267071)] as PdfDictionary2;
				// An icon is returned only when stored as a form dictionary. Each call wraps it in
				// a new XForm.
				if (icon != null && icon.ContainsKey(key) && icon[key] is FieldDictionary)
				{
					return new XForm(icon[key] as FieldDictionary);
				}

				return null;
			}
			else 
			{
				return null;
			}
		}

		/// <summary>
		/// The caller passes the current icon as oldxf, so its registration is removed before the
		/// new one is stored. xf must be non-null.
		/// </summary>
		void setMKEntryXForm(XForm oldxf, string key, XForm xf)
		{
			if (xf == null)
			{
				throw new ArgumentNullException("value");
			}

			// Remove the reference to old icon
			if (oldxf != null)
			{
				((PdfContext)this.GetContext()).GetRegistry().Remove(oldxf.Form);
			}

			// Ensure the appearance characteristics entry exists
			DraneZo.Annotations.Characteristics.EnsureEntry(this.GetContext());

			// Set data for the icon			
			var icon = GetDictionary()[Literals.Get(2023267071)] as PdfDictionary2;
			if (icon != null)
			{
				icon.Set(key, (IPdfValue)xf.Form);
			}

			// Only the normal icon ("I") is drawn into the N stream. Rollover and alternate icons
			// are only stored in the dictionary.
			if (key == "I")
			{
				// insert the icon into the resources of the Normal state
				// under a unique name
				int c = 0;
				string name;
				// Tries app_0, app_1 and so on until a name is free in the N resources.
				do
				{
					name = string.Format("app_{0}", c++);
				} while (this.States["N"].Resources.Forms[name] != null);
				xf.Name = name;
				this.States["N"].Resources.Forms.Add(xf);

				// insert  Do operator						
				OperatorSelector cs = new OperatorSelector(new BT());
				this.States["N"].Contents.Accept(cs);
				// The icon goes in before the first BT, so the caption text is painted over it.
				// With no BT it goes at index 1.
				int pointer = 1;
				if (cs.Selected.Count > 0)
				{
					pointer = cs.Selected[0].Index;
				}

				// Identity scale with a fixed translation: the icon is drawn at its own size, not
				// fitted to the field rectangle.
				this.States["N"].Contents.Insert(pointer,
					new Operator[] {
						new GSave(),
						new ConcatenateMatrix(1.0,0.0,0.0,1.0,31.9,15.2),
						new Do(name),
						new GRestore()						
					});
			}

			// Setting any icon, including rollover or alternate, overwrites the placement with
			// caption-below-icon.
			ICPosition = DraneZo.Forms.IconCaptionPosition.CaptionBelowIcon;
		}

		/// <summary>
		/// Creates the state stream if missing. An empty stream becomes a copy of N with its text
		/// replaced; a non-empty one has only its first text-show operator replaced.
		/// </summary>
		void setCaptionState(string state, string value)
		{
			if (States[state] == null)
			{
				// Create AP stream for the state 
				EnsureAppearance();
				this.States[state] = XForm.Create((PdfContext)this.GetContext());
			}

			// Get Normal caption, as caption appearance streams should be the same as the normal appearance
			XForm normalCaption = this.States["N"];

			if (normalCaption != null)
			{
				if (this.States[state].Contents.Count == 0)
				{
					// Copy the entries missing in the state's form from the normal appearance
					foreach (string name in ((IPdfValue)normalCaption.Form).ToDictionary().GetKeys())
					{
						if (!((IPdfValue)this.States[state].Form).ToDictionary().ContainsKey(name))
						{
							((IPdfValue)this.States[state].Form).ToDictionary().Add(name, ((IPdfValue)normalCaption.Form).ToDictionary()[name]);
						}
					}

					// One slot per N operator: the copy maps one-for-one.
					Operator[]  newAPStateOperators = new Operator[normalCaption.Contents.Count];
					int dfidx = 0;
					foreach (Operator o in normalCaption.Contents)
					{
						if (o is ShowText)
						{
							// replace the text string with the new caption
							ShowText st = new ShowText(value);
							// Keeping the index makes the new text take the old operator's place.
							st.Index = o.Index;
							newAPStateOperators[dfidx++] = st;
						}
						else
						{
							// simply copy
							newAPStateOperators[dfidx++] = o;
						}
					}

					this.States[state].Contents.Add(newAPStateOperators);
				}
				else
				{
					ShowText st;
					// replace instances of ShowText (Tj)
					OperatorSelector scs = new OperatorSelector(new ShowText());				
					this.States[state].Contents.Accept(scs);
					foreach (ShowText o1 in scs.Selected)
					{
						// replace the text string with the new caption
						st = new ShowText(value);
						st.Index = o1.Index;
						this.States[state].Contents.Replace(new Operator[] { st });
						// Only the first text-show operator is replaced.
						break;
					}
				}
			}
		}

		/// <summary>
		///  Gets or sets the normal caption, the text that appears within the widget annotation's bounding rectangle 
		///  (if there is no icon) or adjacently (if there is one) when the annotation(field) is in normal state (N state).
		///	 The default value is null if not specified.
		/// </summary>
		public string NormalCaption
		{
			set
			{
				setMKEntryString("CA", value);
				setCaptionState("N", value);
				// Only the normal caption regenerates the appearance; rollover and alternate
				// captions do not.
				RefreshAppearance();
			}

			get
			{
				return getMKEntryString("CA");
			}
		}

		/// <summary>
		///  Gets or sets the rollover caption, the text that appears within the widget annotation's bounding rectangle 
		///  (if there is no icon) or adjacently (if there is one) when the field is in rollover state (R state).
		/// </summary>
		public string RolloverCaption
		{
			set
			{
				setMKEntryString("RC", value);
				setCaptionState("R", value);
			}

			get
			{
				return getMKEntryString("RC");
			}
		}

		/// <summary>
		///  Gets or sets the alternate caption, the text that appears within the widget annotation's bounding rectangle 
		///  (if there is no icon) or adjacently (if there is one) when the field  is in down state.
		/// </summary>
		public string AlternateCaption
		{
			set
			{
				setMKEntryString("AC", value);
				setCaptionState("D", value);
			}

			get
			{
				return getMKEntryString("AC");
			}
		}

		/// <summary>
		/// Gets or sets the icon volume that appears within the widget annotation's bounding rectangle when the annotation (field)
		/// is not in a specific state (off state).
		/// </summary>
		/// <example><code source="..\Examples\CSharp\Forms\ButtonField_WorkingWithNormalIcon.cs" lang="cs" range="39-85" />
		/// </example>
		public XForm NormalIcon
		{
			set
			{
				// Handle old and new icons, and new icon insertion into the Normal state AP stream
				setMKEntryXForm(NormalIcon, "I", value);
			}

			get
			{
				return getMKEntryXForm("I");
			}
		}

		/// <summary>
		/// Gets or sets the rollover icon, that appears within the widget annotation's bounding rectangle when the annotation(field) is in 
		/// rollover state.
		/// </summary>
		/// <example><code source="..\Examples\CSharp\Forms\ButtonField_WorkingWithRollOverCaptionAndIcon.cs" lang="cs" range="39-76" />
		/// </example>
		public XForm RolloverIcon
		{
			set
			{
				setMKEntryXForm(RolloverIcon, "RI", value);
			}

			get
			{
				return getMKEntryXForm("RI");
			}
		}

		/// <summary>
		/// Gets or sets the icon volume that appears within the widget annotation's bounding rectangle when the annotation (field) 
		/// is in 'down' state.
		/// </summary>
		/// <example><code source="..\Examples\CSharp\Forms\ButtonField_WorkingWithAlternateCaptionAndIcon.cs" lang="cs" range="39-76" />
		/// </example>
		public XForm AlternateIcon
		{
			set
			{
				setMKEntryXForm(AlternateIcon, "IX", value);
			}

			get
			{
				return getMKEntryXForm("IX");
			}
		}

		///<summary >
		/// Gets IconFit instance that will be applied to the icon.
		///</summary>
		public IconFit IconFit
		{
			get {
				// Returns a new IconFit on each call.
				return new IconFit(this.GetContext());
			}
		}

		/// <summary>
		/// Gets or sets icon and caption position according to <see cref="DraneZo.Forms.IconCaptionPosition"/>
		/// </summary>
		public IconCaptionPosition ICPosition
		{
			set
			{
				DraneZo.Annotations.Characteristics.EnsureEntry(this.GetContext());				
				GetDictionary()[Literals.Get(2023267071)].ToDictionary().Set(Literals.Get(2022983868), (IPdfValue)new NumberValue((double)getPlacement(value)));
			}

			get
			{
				if (GetDictionary().ContainsKey(Literals.Get(2023267071)))
				{					
					// A missing placement reads as 0, which is NoIcon, the same as a missing
					// characteristics entry.
					int placement = DictionaryHelper.GetInt(GetDictionary()[Literals.Get(2023267071)].ToDictionary(), Literals.Get(2022983868), 0);
					return getIconPos(placement);
				}
				else
				{
					return IconCaptionPosition.NoIcon;
				}
			}
		}

		/// <summary>
		/// Returns [x, y, w, h] fitting the icon inside the rectangle, centred, keeping aspect.
		/// Rect 100x50 with icon 40x40: a=1 &lt;= ra=2, so h=50, w=50, x=25, y=0. If any size is
		/// not positive, all four stay 0.
		/// </summary>
		private double[] getMatrixFit(double iconW, double iconH)
		{
			Rectangle rect = this.GetRectangle(true);
			double[] matrix = new double[4];
			double w, h, a;
			double x = 0;
			double y = 0;
			w = 0;
			h = 0;
			if (iconH > 0.0 && rect.Height > 0.0 && iconW > 0.0 && rect.Width > 0.0)
			{
				a = iconW / iconH;
				// calc image ratio
				double ra = rect.Width / rect.Height;
				if (a > ra)
				{
					// found width
					w = rect.Width;
					h = w / a;
				}
				else
				{
					h = rect.Height;
					w = h * a;
				}

				x = (rect.Width - w) / 2;
				y = (rect.Height - h) / 2;
				matrix[0] = x;
				matrix[1] = y;
				matrix[2] = w;
				matrix[3] = h;
			}

			return matrix;
		}

		/// <summary>
		/// Adds an image to the normal state of the button field.
		/// </summary>
		/// <param name="image">An instance of System.Drawing.Image to be added to the normal state of button field.</param>
		/// <example>
		/// <code source="..\Examples\CSharp\Forms\ButtonField_Image.cs" lang="cs" range="29-173" />
		/// </example>
		public void AddImage(System.Drawing.Image image)
		{
			DrawImage(image, false);
		}

		/// <summary>
		/// The image is always re-encoded as JPEG, so any alpha channel is dropped. With scale, it
		/// is stretched to the full rectangle regardless of aspect.
		/// </summary>
		internal void DrawImage(System.Drawing.Image image, bool scale)
		{
			// make sure the appearance is available before it is modified
			_ = Appearance;

			System.IO.MemoryStream stream = new System.IO.MemoryStream();
			image.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
			double[] m = null;
			Rectangle rect = GetRectangle(true);
			if (scale)
			{
				m = new double[] {0, 0, rect.Width, rect.Height};
			}
			else
			{
				m = getMatrixFit(image.Width, image.Height);
			}

			// With this entry present, every widget enumerated from the field gets the image in
			// its N and D states; otherwise only the field's own states do.
			if (GetDictionary().ContainsKey(Literals.Get(2023727847)))
			{
				// loop for each a 
				foreach (WidgetAnnotation a in this)
				{
					// The same stream is reused for each state; insertImage rewinds it every time.
					insertImage(GetStateAppearance("N", a), stream, m);
					insertImage(GetStateAppearance("D", a), stream, m);
				}
			}
			else
			{
				insertImage(GetStateAppearance("N", this), stream, m);
				insertImage(GetStateAppearance("D", this), stream, m);
			}
		}

		/// <summary>
		/// Inverse of getPlacement. Unknown values map to NoIcon.
		/// </summary>
		IconCaptionPosition getIconPos(int i)
		{
			switch (i)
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
				default:
					return IconCaptionPosition.NoIcon;
			}
		}

		internal override void ApplyAppearance(Annotation annotation)
		{
			// The document is unlocked in finally, even if building the appearance throws.
			Document.lockDocument();
			try
			{
				base.ApplyAppearance(annotation);
				// Check if the down appearance exists
				AppearanceDictionary appearance = annotation.Appearance;
				XForm downAppearance = appearance["D"];
				if (downAppearance == null)
				{
					// A missing down state is created, then rebuilt entirely below. Clearing its
					// contents drops anything added to D earlier, such as an image.
					downAppearance = XForm.Create((PdfContext)this.GetContext());
					appearance["D"] = downAppearance;
				}

				downAppearance.Resources.Fonts.AddStandardFont("FONTDEFAULT", Literals.Get(2023721257));
				// BBox matches the field size with an identity matrix, so the operators work in
				// field-local units.
				downAppearance.BBox = new Rectangle(0.0, 0.0, this.Rect.Width, this.Rect.Height);
				downAppearance.Matrix = new DraneZo.Matrix();
				downAppearance.Contents.Clear();
				downAppearance.Contents.Add(BuildAppearanceOperators(new DraneZo.Annotations.Annotation.AppearanceMode("D"), annotation));
			}
			finally
			{
				Document.unlockDocument();
			}
		}

		internal override void WriteAnnotationValues(PdfContext context)
		{
			base.WriteAnnotationValues(context);
			GetDictionary().Add(Literals.Get(2023286154), (IPdfValue)new NameValue(Literals.Get(2023264277)));
			GetDictionary().Add(Literals.Get(2023264738), (IPdfValue)new NumberValue(65536d));
			GetDictionary().Add(Literals.Get(2023749317), (IPdfValue)new NumberValue(4d));
			GetDictionary().Add(Literals.Get(2023749365), (IPdfValue)new NameValue(Literals.Get(2023689133)));
		}

		private System.Drawing.Color lightenColor(System.Drawing.Color color, double factor)
		{
			// Multiplies each colour channel by factor and keeps alpha. (200,100,50) at 0.5 gives
			// (100,50,25). A factor that pushes a channel above 255 makes FromArgb throw.
			return System.Drawing.Color.FromArgb(color.A, (int)((double)(color.R) * factor), (int)((double)(color.G) * factor), (int)((double)(color.B) * factor));
		}

		internal override bool ShouldIncludeInOutput()
		{
			return true;
		}

		internal override List<Operator> BuildAppearanceOperators(Annotation.AppearanceMode state, Annotation annotation)
		{
			// Caption fallback order: NormalCaption, then Value, then the empty string.
			string caption = NormalCaption;
			if (caption == null || caption.Equals(string.Empty))
			{
				caption = this.Value;
			}

			if (caption == null)
			{
				caption = string.Empty;
			}

			// Half the height, capped at 14: height 20 gives 10, height 40 gives 14. A positive
			// default-appearance size overrides even above the cap.
			double fontSize = Rect.Height / 2;
			if (fontSize > 14)
			{
				fontSize = 14;
			}

			System.Drawing.Color tlColor, brColor;
			double x;
			string fontName = "FONTDEFAULT";
			//if have user define font size and name using it for drawing
			if (DefaultAppearance != null)
			{
				if (DefaultAppearance.FontSize > 0)
				{
					fontSize = DefaultAppearance.FontSize;
				}

				if (DefaultAppearance.FontName != string.Empty && DefaultAppearance.FontName != null)
				{
					fontName = DefaultAppearance.FontName;
				}
			}

			List<Operator> operators = new List<Operator>();
			// Set default background color
			System.Drawing.Color defaultBg = System.Drawing.Color.LightGray;
			if (this.Characteristics.Background is System.Drawing.Color)
			{
				defaultBg = (System.Drawing.Color)Characteristics.Background;
			}

			// Set default border color
			brColor = System.Drawing.Color.Black;
			tlColor = System.Drawing.Color.White;
			System.Drawing.Color textColor = System.Drawing.Color.Black;
			if (this.Characteristics.Border is System.Drawing.Color)
			{
				tlColor = (System.Drawing.Color)Characteristics.Border;
				// When a border colour is set it lights the top-left, and the bottom-right gets
				// half its intensity.
				brColor = lightenColor(tlColor, 0.5);
			}

			if (this.Color != null)
			{
				textColor = this.Color.ToRgb();
			}

			// if state == down, lighten colors
			if (state.Value == "D")
			{
				// The down state scales every colour by 0.85.
				defaultBg = lightenColor(defaultBg, 0.85);
				brColor = lightenColor(brColor, 0.85);
				tlColor = lightenColor(tlColor, 0.85);
				textColor = lightenColor(textColor, 0.85);
			}

			// apply background color
			operators.Add(new DraneZo.Operators.GSave());
			operators.Add(new Re(0, 0, Rect.Width, Rect.Height));
			operators.Add(new SetRGBColor(defaultBg));
			operators.Add(new Fill());

			// apply inital border
			operators.Add(new SetRGBColorStroke(brColor));
			operators.Add(new Re(0, 0, Rect.Width, Rect.Height));
			operators.Add(new ClosePathStroke());
			// add upper + left border
			double BORDER_WIDTH = 1;
			// N draws light top-left and dark bottom-right. Every other state swaps them, which
			// gives the pressed look.
			operators.Add(new SetRGBColorStroke(state.Value == "N" ? tlColor : brColor));
			operators.Add(new MoveTo(BORDER_WIDTH, BORDER_WIDTH));
			operators.Add(new LineTo(BORDER_WIDTH, Rect.Height - BORDER_WIDTH));
			operators.Add(new LineTo(Rect.Width - BORDER_WIDTH, Rect.Height - BORDER_WIDTH));
			operators.Add(new Stroke());

			// add lower + right border
			operators.Add(new SetRGBColorStroke(state.Value == "N" ? brColor : tlColor));
			operators.Add(new MoveTo(Rect.Width - BORDER_WIDTH, Rect.Height - BORDER_WIDTH));
			operators.Add(new LineTo(Rect.Width - BORDER_WIDTH, BORDER_WIDTH));
			operators.Add(new LineTo(BORDER_WIDTH, BORDER_WIDTH));
			operators.Add(new Stroke());

			// calculate text width
			double textWidth;
			// Baseline offset: height 20 with font 10 gives 1 + (20 - 10 - 2) / 2 = 5.
			double textHeight = 1 + ((Rect.Height - fontSize - 2) / 2);
			x = 2;
			// Fallback text width used when the font cannot be found or measured.
			double rectWidth = Rect.Width - Rect.Height;
			DraneZo.Text.Font fontText = null;
			if (this.States != null)
			{
				// Looks in the state's own fonts, or in the form defaults when the state has none.
				// A failed lookup leaves fontText null.
				if (States[state.Value].Resources.Fonts != null)
				{
					try {
						fontText = States[state.Value].Resources.Fonts[fontName];
					}
					catch {
					}
				}
				else
				{
					try
					{
						fontText = FormDefaults.Form.DefaultResources.Fonts[fontName];
					}
					catch
					{
					}
				}
			}

			if (fontText != null)
			{
				try
				{
					textWidth = fontText.getFontStyle().calculateStringWidth(caption, fontSize);
					rectWidth = textWidth;
				}
				catch {
				}
			}

			double borderW = 0;
			if (Border != null)
			{
				borderW = Border.Width;
			}

			DraneZo.HorizontalAlignment horiz = DraneZo.HorizontalAlignment.Center;
			// The stored alignment is used only when this entry exists; otherwise the text is
			// centred.
			if (GetDictionary().ContainsKey(Literals.Get(2023749594)))
				horiz = this.HorizontalAlignment;
			switch (horiz)
			{
				case DraneZo.HorizontalAlignment.Left:
					x = (borderW * 2) + 1;
					break;
				case DraneZo.HorizontalAlignment.Center:
					// Width 100 with text width 40 gives x = 1 + (100 - 40 - 2) / 2 = 30.
					x = 1 + ((Rect.Width - rectWidth - 2) / 2);
					break;
				case DraneZo.HorizontalAlignment.Right:
					x = Rect.Width - borderW - rectWidth - 1;
					break;
			}

			if (state.Value == "D")
			{
				// Down state moves the text 1 right and 1 down, in step with the swapped border.
				x++;
				textHeight--;
			}

			operators.Add(new DraneZo.Operators.BT());
			operators.Add(new SetRGBColor(textColor));
			operators.Add(new SelectFont(fontName, fontSize));
			operators.Add(new MoveTextPosition(x, textHeight));
			operators.Add(new ShowText(caption));

			operators.Add(new ET());
			operators.Add(new DraneZo.Operators.GRestore());

			return operators;
		}

		private int getPlacement(IconCaptionPosition a)
		{
			switch (a)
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
				default:
					return 0;
			}
		}

		/// <summary>
		/// The first text-show operator in the normal appearance, or empty if there is none.
		/// </summary>
		string activeCaption()
		{
			foreach (Operator o in this.NormalAppearance.Contents)
			{
				if (o is TextShowOperator)
				{
					return ((TextShowOperator)o).Text;
				}
			}

			return string.Empty;
		}

		private void insertImage(DraneZo.XForm appearance, System.IO.Stream content, double[] matrix)
		{
			if (appearance != null)
			{
				// The stream is shared across calls, so it is rewound before each read.
				content.Seek(0, System.IO.SeekOrigin.Begin);

				// Expects the added image at Count + 1, a one-based index read right after Add.
				int bindex = appearance.Resources.Images.Count + 1;
				appearance.Resources.Images.Add(content);
				string theImageName = appearance.Resources.Images[bindex].Name;
				// matrix holds [x, y, w, h]; the matrix scales the image's unit square to w by h
				// and places it at (x, y).
				appearance.Contents.Add(new Operator[] {
						new GSave(),
						new ConcatenateMatrix(matrix[2], 0, 0, matrix[3], matrix[0], matrix[1]),
						new Do(theImageName),
						new GRestore()
					});
			}
		}
	}
}
