/*
 * Two form field classes that keep their settings in the field's node dictionary and build
 * appearance content as lists of operators. The barcode field only reads settings, from a nested
 * dictionary that must exist first. After the base appearance update, it replaces the text-showing
 * operators in one appearance form with ones built from Value. The button field keeps captions,
 * icons and the icon/caption position in a nested dictionary, which
 * Characteristics.EnsureColorDictionary creates before writes, and copies caption and icon changes
 * into the state forms in States. Images pass through PlaceImage into two appearance forms, and
 * BuildAppearanceOperators draws background, border and one caption line.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Forms {
	/// <summary>
	/// Every property getter runs CheckBarcodeDictionary before GetBarcodeDictionary, so reading
	/// any setting throws FormatException when the nested entry is absent.
	/// </summary>
	public sealed class BarcodeField : TextBoxField {
		/// <summary>
		/// Throws when GetDictionary returns null, or when it lacks the nested key. The null test
		/// comes first, so Contains is never called on a null dictionary.
		/// </summary>
		private void CheckBarcodeDictionary() {
			if (GetDictionary() == null || !GetDictionary().Contains(StringTable5.Lookup(-844310518))) {
				throw new FormatException(StringTable5.Lookup(-844303901));
			}
		}

		/// <summary>
		/// Indexes without any check, so callers must run CheckBarcodeDictionary first, as each
		/// getter here does.
		/// </summary>
		private INamedNodeCollection GetBarcodeDictionary() {
			return GetDictionary()[StringTable5.Lookup(-844310518)].AsDictionary();
		}

		public int Resolution {
			get {
				CheckBarcodeDictionary();
				// Reads an integer item and passes 300 as ReadIntItem's third argument.
				return PdfUtilities.ReadIntItem(GetBarcodeDictionary(), StringTable5.Lookup(-844303980), 300);
			}
		}

		public string Caption {
			get {
				CheckBarcodeDictionary();
				return PdfUtilities.ReadStringItem(GetBarcodeDictionary(), StringTable5.Lookup(-844728982));
			}
		}

		public Symbology Symbology {
			get {
				CheckBarcodeDictionary();
				// Reads the item as text and maps that name to the Symbology enum through
				// SymbologyNames.NameToSymbology.
				return SymbologyNames.NameToSymbology(PdfUtilities.ReadTextItem(GetBarcodeDictionary(), StringTable5.Lookup(-844303965)));
			}
		}

		public int XSymWidth {
			get {
				CheckBarcodeDictionary();
				return PdfUtilities.ReadIntItem(GetBarcodeDictionary(), StringTable5.Lookup(-844303949), 0);
			}
		}

		public int XSymHeight {
			get {
				CheckBarcodeDictionary();
				// The third argument is XSymWidth, so this getter also reads the width item and
				// runs CheckBarcodeDictionary a second time.
				return PdfUtilities.ReadIntItem(GetBarcodeDictionary(), StringTable5.Lookup(-844303805), XSymWidth);
			}
		}

		public int ECC {
			get {
				CheckBarcodeDictionary();
				return PdfUtilities.ReadIntItem(GetBarcodeDictionary(), StringTable5.Lookup(-844303790), 0);
			}
		}

		/// <summary>
		/// The base update runs first, so its output is what gets edited here. A null Value leaves
		/// the base appearance as it is.
		/// </summary>
		internal override void UpdateAppearance(DraneZo.Annotations.Annotation a) {
			base.UpdateAppearance(a);
			if (Value != null) {
				XForm xForm = a.Appearance[StringTable5.Lookup(-844883899)];
				OperatorSelector operatorSelector = new OperatorSelector(new DraneZo.Operators.ShowText());
				// Selection must come before deletion, because Delete takes the operators the
				// selector has just collected from this form's contents.
				xForm.Contents.Accept(operatorSelector);
				xForm.Contents.Delete(operatorSelector.Selected);
				TextShowUpdater updater = new TextShowUpdater(Value);
				updater.Apply(xForm);
			}
		}
	}

	/// <summary>
	/// Every helper here reads and writes one nested dictionary stored under the same key of the
	/// field dictionary.
	/// </summary>
	public class ButtonField : Field {
		/// <summary>
		/// Returns null in two cases: when the nested entry is absent, and when it is present but
		/// not an INamedNodeCollection. Otherwise ReadStringItem reads the key.
		/// </summary>
		private string GetCharacteristicString(string key) {
			if (GetDictionary().Contains(StringTable5.Lookup(-844186465))) {
				INamedNodeCollection characteristics = GetDictionary()[StringTable5.Lookup(-844186465)] as INamedNodeCollection;
				if (characteristics == null) {
					return null;
				}
				return PdfUtilities.ReadStringItem(characteristics, key);
			}
			return null;
		}

		/// <summary>
		/// EnsureColorDictionary runs first so the nested entry exists before the lookup. If the
		/// entry is still not a collection, the method returns without writing. The string is
		/// created with the object node as its container.
		/// </summary>
		private void SetCharacteristicString(string key, string value) {
			DraneZo.Annotations.Characteristics.EnsureColorDictionary(GetObjectNode());
			INamedNodeCollection characteristics = GetDictionary()[StringTable5.Lookup(-844186465)] as INamedNodeCollection;
			if (characteristics == null) {
				return;
			}
			characteristics.Set(key, new PdfString((INodeContainer)GetObjectNode(), value));
		}

		/// <summary>
		/// Each call wraps the stored IFlowNode in a new XForm object. A missing entry, or one that
		/// is not a flow node, gives null.
		/// </summary>
		private XForm GetCharacteristicForm(string key) {
			if (GetDictionary().Contains(StringTable5.Lookup(-844186465))) {
				INamedNodeCollection characteristics = GetDictionary()[StringTable5.Lookup(-844186465)] as INamedNodeCollection;
				if (characteristics != null && characteristics.Contains(key) && characteristics[key] is IFlowNode) {
					return new XForm(characteristics[key] as IFlowNode);
				}
				return null;
			}
			return null;
		}

		/// <summary>
		/// Callers pass the current getter result as oldForm, so the previous form's engine object
		/// is released before the new one is stored. A null newForm throws before anything changes.
		/// Any key ends by setting ICPosition to CaptionBelowIcon.
		/// </summary>
		private void SetCharacteristicForm(XForm oldForm, string key, XForm newForm) {
			if (newForm == null) {
				throw new ArgumentNullException(nameof(newForm));
			}
			if (oldForm != null) {
				GetObjectNode().GetStyle().Release(oldForm.EngineObject);
			}
			DraneZo.Annotations.Characteristics.EnsureColorDictionary(GetObjectNode());
			INamedNodeCollection characteristics = GetDictionary()[StringTable5.Lookup(-844186465)] as INamedNodeCollection;
			if (characteristics != null) {
				characteristics.Set(key, (PdfObject)newForm.EngineObject);
			}
			// Only for the key NormalIcon uses, the new form is also registered in one state
			// form's resources and drawn in its content.
			if (key == StringTable5.Lookup(-844737606)) {
				int num2 = 0;
				XFormCollection forms;
				string text;
				// Counter num2 is post-incremented, so the names are tried for 0, 1, 2 and onward.
				// If names for 0 and 1 are already in Forms, the loop stops on the name built from
				// 2.
				do {
					forms = States[StringTable5.Lookup(-844883899)].GetResources().Forms;
					text = string.Format(StringTable5.Lookup(-844189496), num2++);
				} while (forms[text] != null);
				newForm.Name = text;
				States[StringTable5.Lookup(-844883899)].GetResources().Forms.Add(newForm);
				// Finds BT operators so the icon is drawn before the first text block. Without any
				// BT, the insert goes at index 1.
				OperatorSelector operatorSelector2 = new OperatorSelector(new DraneZo.Operators.BT());
				States[StringTable5.Lookup(-844883899)].Contents.Accept(operatorSelector2);
				int num = 1;
				if (operatorSelector2.Selected.Count > 0) {
					num = operatorSelector2.Selected[0].Index;
				}
				// GSave and GRestore bracket the fixed translation, so the matrix change does not
				// reach the operators that follow.
				States[StringTable5.Lookup(-844883899)].Contents.Insert(num, new DraneZo.Operators.GSave(), new DraneZo.Operators.ConcatenateMatrix(1.0, 0.0, 0.0, 1.0, 31.9, 15.2), new DraneZo.Operators.Do(text), new DraneZo.Operators.GRestore());
			}
			ICPosition = IconCaptionPosition.CaptionBelowIcon;
		}

		/// <summary>
		/// Creates the state form if it is missing, after PrepareAppearance. One fixed state form
		/// is the source for copying, and without it nothing more happens. An empty target is
		/// filled from the source, with every ShowText given the new caption. A non-empty target
		/// has only its first ShowText replaced.
		/// </summary>
		private void UpdateStateCaption(string state, string caption) {
			if (States[state] == null) {
				PrepareAppearance();
				States[state] = XForm.CreateNewForm((INodeContainer)GetObjectNode());
			}
			XForm xForm = States[StringTable5.Lookup(-844883899)];
			if (xForm == null) {
				return;
			}

			if (States[state].Contents.IsEmpty()) {
				// Keys the target already has are skipped, so its own entries are kept over the
				// source's.
				foreach (string item in xForm.EngineObject.AsDictionary().Keys()) {
					if (States[state].EngineObject.AsDictionary().Contains(item)) {
						continue;
					}
					States[state].EngineObject.AsDictionary().Add(item,
						xForm.EngineObject.AsDictionary()[item]);
				}
				// The array keeps the source order and indexes. Only ShowText operators are
				// rebuilt; each other operator object goes into the array unchanged.
				Operator[] array = new Operator[xForm.Contents.Count];
				int num = 0;
				foreach (Operator item2 in xForm.Contents) {
					if (item2 is DraneZo.Operators.ShowText) {
						DraneZo.Operators.ShowText obj = new DraneZo.Operators.ShowText(caption) {
							Index = item2.Index
						};
						array[num++] = obj;
					} else {
						array[num++] = item2;
					}
				}

				States[state].Contents.Add(array);
			} else {
				OperatorSelector operatorSelector = new OperatorSelector(new DraneZo.Operators.ShowText());
				States[state].Contents.Accept(operatorSelector);
				// The break stops after the first ShowText, so later ones in the same form keep
				// their text.
				foreach (DraneZo.Operators.ShowText selected in operatorSelector.Selected) {
					DraneZo.Operators.ShowText showText = new DraneZo.Operators.ShowText(caption);
					showText.Index = selected.Index;
					States[state].Contents.Replace(showText);
					break;
				}
			}
		}

		public string NormalCaption {
			get {
				return GetCharacteristicString(StringTable5.Lookup(-845047517));
			}
			// Only this setter also calls RefreshCaption. Its state key is the same one
			// UpdateStateCaption uses as the copy source.
			set {
				SetCharacteristicString(StringTable5.Lookup(-845047517), value);
				UpdateStateCaption(StringTable5.Lookup(-844883899), value);
				RefreshCaption();
			}
		}

		public string RolloverCaption {
			get {
				return GetCharacteristicString(StringTable5.Lookup(-844182382));
			}
			set {
				SetCharacteristicString(StringTable5.Lookup(-844182382), value);
				UpdateStateCaption(StringTable5.Lookup(-844714477), value);
			}
		}

		public string AlternateCaption {
			get {
				return GetCharacteristicString(StringTable5.Lookup(-844202212));
			}
			set {
				SetCharacteristicString(StringTable5.Lookup(-844202212), value);
				UpdateStateCaption(StringTable5.Lookup(-844728932), value);
			}
		}

		public XForm NormalIcon {
			get {
				return GetCharacteristicForm(StringTable5.Lookup(-844737606));
			}
			// Passing the current NormalIcon as oldForm lets SetCharacteristicForm release the
			// form being replaced.
			set {
				SetCharacteristicForm(NormalIcon, StringTable5.Lookup(-844737606), value);
			}
		}

		public XForm RolloverIcon {
			get {
				return GetCharacteristicForm(StringTable5.Lookup(-844163753));
			}
			set {
				SetCharacteristicForm(RolloverIcon, StringTable5.Lookup(-844163753), value);
			}
		}

		public XForm AlternateIcon {
			get {
				return GetCharacteristicForm(StringTable5.Lookup(-844334053));
			}
			set {
				SetCharacteristicForm(AlternateIcon, StringTable5.Lookup(-844334053), value);
			}
		}

		/// <summary>
		/// Builds a new IconFit over the object node on each read.
		/// </summary>
		public IconFit IconFit {
			get {
				return new IconFit(GetObjectNode());
			}
		}

		/// <summary>
		/// Returns NoIcon when the nested dictionary is absent. Otherwise it maps the stored
		/// integer, read with 0 as the third argument, through ToIconCaptionPosition. The setter
		/// ensures the nested dictionary exists, then stores FromIconCaptionPosition(value).
		/// </summary>
		public IconCaptionPosition ICPosition {
			get {
				if (!GetDictionary().Contains(StringTable5.Lookup(-844186465))) {
					return IconCaptionPosition.NoIcon;
				}
				return ToIconCaptionPosition(PdfUtilities.ReadIntItem(GetDictionary()[StringTable5.Lookup(-844186465)].AsDictionary(),
					StringTable5.Lookup(-844303762), 0));
			}
			set {
				DraneZo.Annotations.Characteristics.EnsureColorDictionary(GetObjectNode());
				GetDictionary()[StringTable5.Lookup(-844186465)].AsDictionary().Set(
					StringTable5.Lookup(-844303762), new PdfNumber(FromIconCaptionPosition(value)));
			}
		}

		/// <summary>
		/// Returns {x, y, width, height}: the largest box with the image's aspect ratio that fits
		/// the widget rectangle, centred in it. If any dimension is not positive, it returns all
		/// zeros.
		/// </summary>
		private double[] CalculateImageBox(double width, double height) {
			double num = 0.0;
			double num2 = 0.0;
			double num3 = 0.0;
			double num5 = 0.0;
			double num6;
			Rectangle rectangle;
			double[] array = new double[4];
			rectangle = GetRectangle(true);
			if (height > 0.0 && rectangle.Height > 0.0 && width > 0.0 && rectangle.Width > 0.0) {
				num6 = width / height;
				double num7 = rectangle.Width / rectangle.Height;
				// Example: a 200×100 image (ratio 2) in a 100×100 rectangle (ratio 1) takes the
				// width branch. That gives width 100 and height 50, then x 0 and y (100−50)/2 =
				// 25.
				if (num6 > num7) {
					num3 = rectangle.Width;
					num2 = num3 / num6;
				} else {
					num2 = rectangle.Height;
					num3 = num2 * num6;
				}

				num5 = (rectangle.Width - num3) / 2.0;
				num = (rectangle.Height - num2) / 2.0;
				array[0] = num5;
				array[1] = num;
				array[2] = num3;
				array[3] = num2;
			}
			return array;
		}

		public void AddImage(System.Drawing.Image image) {
			// Passes fill false, so the image keeps its aspect ratio through CalculateImageBox.
			SetImage(image, false);
		}

		internal void SetImage(System.Drawing.Image image, bool fill) {
			// The Appearance getter is evaluated only for its effect; its value is discarded.
			_ = Appearance;
			ImageSource3 source = new ImageSource3();
			source.LoadImage(image);
			PlaceImage(source, image.Width, image.Height, fill);
		}

		internal void SetImage(Stream stream, bool fill) {
			_ = Appearance;
			// The same stream is decoded into an Image and then also given to LoadStream.
			System.Drawing.Image image = System.Drawing.Image.FromStream(stream);
			ImageSource3 source = new ImageSource3();
			source.LoadImage(image);
			source.LoadStream(stream);
			PlaceImage(source, image.Width, image.Height, fill);
		}

		/// <summary>
		/// With fill, the box is the whole rectangle; otherwise it is the aspect-fit box. When the
		/// field dictionary has the tested key, each widget enumerated from this field gets the
		/// image in two appearance forms. Otherwise the field itself does. Both forms get the same
		/// image and box.
		/// </summary>
		private void PlaceImage(ImageSource3 image, int width, int height, bool fill) {
			double[] r = null;
			Rectangle rectangle = GetRectangle(true);
			if (fill) {
				r = new double[4] { 0.0, 0.0, rectangle.Width, rectangle.Height };
			} else {
				r = CalculateImageBox(width, height);
			}
			if (GetDictionary().Contains(StringTable5.Lookup(-845035597))) {
				foreach (DraneZo.Annotations.WidgetAnnotation item in this) {
					DrawImage(CreateAppearanceForm(StringTable5.Lookup(-844883899), item), image, r);
					DrawImage(CreateAppearanceForm(StringTable5.Lookup(-844728932), item), image, r);
				}
				return;
			}
			DrawImage(CreateAppearanceForm(StringTable5.Lookup(-844883899), this), image, r);
			DrawImage(CreateAppearanceForm(StringTable5.Lookup(-844728932), this), image, r);
		}

		/// <summary>
		/// Values 0 to 6 map in order, and any other stored number reads back as NoIcon.
		/// FromIconCaptionPosition is the inverse mapping.
		/// </summary>
		private IconCaptionPosition ToIconCaptionPosition(int value) {
			switch (value) {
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

		internal override void UpdateAppearance(DraneZo.Annotations.Annotation annotation) {
			// The whole update is skipped while SuppressAppearanceUpdate is set.
			if (SuppressAppearanceUpdate) {
				return;
			}
			// BeginUpdate and EndUpdate are paired in try/finally, so EndUpdate runs even if the
			// base update or operator building throws.
			Document.BeginUpdate();
			try {
				base.UpdateAppearance(annotation);
				// After the base update, operators built for one named state are appended to that
				// state's form, which CreateAppearanceForm obtains.
				CreateAppearanceForm(StringTable5.Lookup(-844728932), annotation).Contents.Add(
					BuildAppearanceOperators(new DraneZo.Annotations.Annotation.AppearanceContext(StringTable5.Lookup(-844728932)), annotation));
			} finally {
				Document.EndUpdate();
			}
		}

		internal override void SetDefaultValues(INodeContainer container) {
			// The base defaults go in first. Then four fixed entries are added with Add: two names
			// and the numbers 65536 and 4.
			base.SetDefaultValues(container);
			GetDictionary().Add(StringTable5.Lookup(-844202076),
				new PdfName(StringTable5.Lookup(-844187835)));
			GetDictionary().Add(StringTable5.Lookup(-844189567), new PdfNumber(65536.0));
			GetDictionary().Add(StringTable5.Lookup(-844882035), new PdfNumber(4.0));
			GetDictionary().Add(StringTable5.Lookup(-844882019),
				new PdfName(StringTable5.Lookup(-844735391)));
		}

		/// <summary>
		/// Scales R, G and B by factor, keeps alpha, and truncates each result toward zero. For
		/// example, 200 × 0.85 gives 170.
		/// </summary>
		private System.Drawing.Color Darken(System.Drawing.Color color, double factor) {
			return System.Drawing.Color.FromArgb(color.A,
				(int)(color.R * factor), (int)(color.G * factor),
				(int)(color.B * factor));
		}

		internal override bool CanGenerateAppearance() {
			return true;
		}

		/// <summary>
		/// The caption is NormalCaption, then Value if that is null or empty, then "". The font
		/// name is a fixed lookup unless DefaultAppearance gives a non-empty name. The operators
		/// draw the background, then the border by style, then one text block.
		/// </summary>
		internal override List<Operator> BuildAppearanceOperators(DraneZo.Annotations.Annotation.AppearanceContext context, DraneZo.Annotations.Annotation annotation) {
			List<Operator> result;
			string text = NormalCaption;
			if (text == null || text == "") {
				text = Value;
			}
			if (text == null) {
				text = "";
			}
			// The font size is half of Rect.Height, capped at 14. A height of 20 gives 10; a
			// height of 40 gives 20, capped to 14. A positive DefaultAppearance.FontSize replaces
			// both.
			double num = Rect.Height / 2.0;
			if (num > 14.0) {
				num = 14.0;
			}
			string text2 = StringTable5.Lookup(-844769447);
			if (DefaultAppearance != null) {
				if (DefaultAppearance.FontSize > 0.0) {
					num = DefaultAppearance.FontSize;
				}
				if (DefaultAppearance.FontName != "" && DefaultAppearance.FontName != null) {
					text2 = DefaultAppearance.FontName;
				}
			}
			result = new List<Operator>();
			// The background is LightGray unless Characteristics.Background has non-zero alpha.
			// The text is Black unless Color is set.
			System.Drawing.Color white = System.Drawing.Color.LightGray;
			if (Characteristics.Background.A != 0) {
				white = Characteristics.Background;
			}
			System.Drawing.Color color = Characteristics.Border;
			System.Drawing.Color black = System.Drawing.Color.Black;
			if (this.Color != (Color)null) {
				black = this.Color.ToRgb();
			}
			// For one named state, background and text are darkened to 85%. Later the text is also
			// moved 1 right and 1 down.
			if (context.StateName == StringTable5.Lookup(-844728932)) {
				white = Darken(white, 0.85);
				black = Darken(black, 0.85);
			}
			// Uses the annotation's rectangle rather than the field's, and fills the whole box
			// with the background first.
			Rectangle rectangle = annotation.GetRectangle(true);
			result.Add(new DraneZo.Operators.SetRGBColor(white));
			result.Add(new DraneZo.Operators.Re(0.0, 0.0, rectangle.Width, rectangle.Height));
			result.Add(new DraneZo.Operators.Fill());
			// Styles not handled in this switch add no border operators.
			if (Border != null) {
				switch (this.Border.Style) {
				case DraneZo.Annotations.BorderStyle.Solid:
					result.Add(new DraneZo.Operators.SetRGBColorStroke(color));
					result.Add(new DraneZo.Operators.SetLineWidth((double)this.Border.Width));
					// Insetting by half the line width keeps the stroke inside the box.
					result.Add(new DraneZo.Operators.Re((double)(this.Border.Width / 2), (double)(this.Border.Width / 2), rectangle.Width - (double)this.Border.Width, rectangle.Height - (double)this.Border.Width));
					result.Add(new DraneZo.Operators.ClosePathStroke());
					break;
				// Fills a white band along the left and top edges, between one and two border
				// widths in. Then a darkened-background band along the right and bottom, then
				// strokes the outer rectangle.
				case DraneZo.Annotations.BorderStyle.Beveled:
					result.Add(new DraneZo.Operators.SetGray(1.0));
					result.Add(new DraneZo.Operators.MoveTo((double)this.Border.Width, (double)this.Border.Width));
					result.Add(new DraneZo.Operators.LineTo((double)this.Border.Width, rectangle.Height - (double)this.Border.Width));
					result.Add(new DraneZo.Operators.LineTo(rectangle.Width - (double)this.Border.Width, rectangle.Height - (double)this.Border.Width));
					result.Add(new DraneZo.Operators.LineTo(rectangle.Width - (double)(this.Border.Width * 2), rectangle.Height - (double)(this.Border.Width * 2)));
					result.Add(new DraneZo.Operators.LineTo((double)(this.Border.Width * 2), rectangle.Height - (double)(this.Border.Width * 2)));
					result.Add(new DraneZo.Operators.LineTo((double)(this.Border.Width * 2), (double)(this.Border.Width * 2)));
					result.Add(new DraneZo.Operators.Fill());
					result.Add(new DraneZo.Operators.SetRGBColor(Darken(white, 0.85)));
					result.Add(new DraneZo.Operators.MoveTo(rectangle.Width - (double)this.Border.Width, rectangle.Height - (double)this.Border.Width));
					result.Add(new DraneZo.Operators.LineTo(rectangle.Width - (double)this.Border.Width, (double)this.Border.Width));
					result.Add(new DraneZo.Operators.LineTo((double)this.Border.Width, (double)this.Border.Width));
					result.Add(new DraneZo.Operators.LineTo((double)(this.Border.Width * 2), (double)(this.Border.Width * 2)));
					result.Add(new DraneZo.Operators.LineTo(rectangle.Width - (double)(this.Border.Width * 2), (double)(this.Border.Width * 2)));
					result.Add(new DraneZo.Operators.LineTo(rectangle.Width - (double)(this.Border.Width * 2), rectangle.Height - (double)(this.Border.Width * 2)));
					result.Add(new DraneZo.Operators.Fill());
					result.Add(new DraneZo.Operators.SetRGBColorStroke(color));
					result.Add(new DraneZo.Operators.SetLineWidth((double)this.Border.Width));
					result.Add(new DraneZo.Operators.Re((double)(this.Border.Width / 2), (double)(this.Border.Width / 2), rectangle.Width - (double)this.Border.Width, rectangle.Height - (double)this.Border.Width));
					result.Add(new DraneZo.Operators.ClosePathStroke());
					break;
				case DraneZo.Annotations.BorderStyle.Underline:
					result.Add(new DraneZo.Operators.SetRGBColorStroke(color));
					result.Add(new DraneZo.Operators.SetLineWidth((double)this.Border.Width));
					result.Add(new DraneZo.Operators.MoveTo(0.0, (double)(this.Border.Width / 2)));
					result.Add(new DraneZo.Operators.LineTo(rectangle.Width, (double)(this.Border.Width / 2)));
					result.Add(new DraneZo.Operators.ClosePathStroke());
					break;
				case DraneZo.Annotations.BorderStyle.Dashed:
					result.Add(new DraneZo.Operators.SetRGBColorStroke(color));
					result.Add(new DraneZo.Operators.SetLineWidth((double)this.Border.Width));
					// A dash array of {3} with phase 0 gives equal dashes and gaps.
					result.Add(new DraneZo.Operators.SetDash(new int[] { 3 }, 0));
					result.Add(new DraneZo.Operators.Re((double)(this.Border.Width / 2), (double)(this.Border.Width / 2), rectangle.Width - (double)this.Border.Width, rectangle.Height - (double)this.Border.Width));
					result.Add(new DraneZo.Operators.Stroke());
					break;
				// Uses the same two bands as Beveled, but filled with white darkened to 50% and to
				// 85%.
				case DraneZo.Annotations.BorderStyle.Inset:
					result.Add(new DraneZo.Operators.SetRGBColor(Darken(System.Drawing.Color.White, 0.5)));
					result.Add(new DraneZo.Operators.MoveTo((double)this.Border.Width, (double)this.Border.Width));
					result.Add(new DraneZo.Operators.LineTo((double)this.Border.Width, rectangle.Height - (double)this.Border.Width));
					result.Add(new DraneZo.Operators.LineTo(rectangle.Width - (double)this.Border.Width, rectangle.Height - (double)this.Border.Width));
					result.Add(new DraneZo.Operators.LineTo(rectangle.Width - (double)(this.Border.Width * 2), rectangle.Height - (double)(this.Border.Width * 2)));
					result.Add(new DraneZo.Operators.LineTo((double)(this.Border.Width * 2), rectangle.Height - (double)(this.Border.Width * 2)));
					result.Add(new DraneZo.Operators.LineTo((double)(this.Border.Width * 2), (double)(this.Border.Width * 2)));
					result.Add(new DraneZo.Operators.Fill());
					result.Add(new DraneZo.Operators.SetRGBColor(Darken(System.Drawing.Color.White, 0.85)));
					result.Add(new DraneZo.Operators.MoveTo(rectangle.Width - (double)this.Border.Width, rectangle.Height - (double)this.Border.Width));
					result.Add(new DraneZo.Operators.LineTo(rectangle.Width - (double)this.Border.Width, (double)this.Border.Width));
					result.Add(new DraneZo.Operators.LineTo((double)this.Border.Width, (double)this.Border.Width));
					result.Add(new DraneZo.Operators.LineTo((double)(this.Border.Width * 2), (double)(this.Border.Width * 2)));
					result.Add(new DraneZo.Operators.LineTo(rectangle.Width - (double)(this.Border.Width * 2), (double)(this.Border.Width * 2)));
					result.Add(new DraneZo.Operators.LineTo(rectangle.Width - (double)(this.Border.Width * 2), rectangle.Height - (double)(this.Border.Width * 2)));
					result.Add(new DraneZo.Operators.Fill());
					result.Add(new DraneZo.Operators.SetRGBColorStroke(color));
					result.Add(new DraneZo.Operators.SetLineWidth((double)this.Border.Width));
					result.Add(new DraneZo.Operators.Re((double)(this.Border.Width / 2), (double)(this.Border.Width / 2), rectangle.Width - (double)this.Border.Width, rectangle.Height - (double)this.Border.Width));
					result.Add(new DraneZo.Operators.Stroke());
					break;
				}
			}

			DraneZo.Text.Font font = null;
			// Centres the text height vertically. With a rectangle height of 20 and a font size of
			// 10: 1 + (20 − 10 − 2) / 2 = 5.
			double num4 = 1.0 + (rectangle.Height - num - 2.0) / 2.0;
			double num5 = 2.0;
			// The width minus the height stays as the text width unless a font is found and
			// MeasureString succeeds. The catch discards exceptions and keeps this value.
			double num6 = rectangle.Width - rectangle.Height;
			if (States != null) {
				// Fonts come from the state form's resources first, then from the form's
				// DefaultResources.
				DraneZo.Text.FontCollection fonts = this.States[context.StateName].GetResources().Fonts;
				if (fonts != null && fonts.Contains(text2)) {
					font = fonts[text2];
				} else if (this.OwnerDocument.Form.DefaultResources != null && this.OwnerDocument.Form.DefaultResources.Fonts.Contains(text2)) {
					font = this.OwnerDocument.Form.DefaultResources.Fonts[text2];
				}
			}
			if (font != null) {
				try {
					num6 = font.GetActiveProgram().MeasureString(text, num);
				} catch {
				}
			}
			double num7 = 0.0;
			if (Border != null) {
				num7 = (double)Border.Width;
			}
			// Centre is used unless the field dictionary has the tested key, in which case
			// TextHorizontalAlignment decides.
			DraneZo.HorizontalAlignment horizontalAlignment = DraneZo.HorizontalAlignment.Center;
			if (GetDictionary().Contains(StringTable5.Lookup(-844883883))) {
				horizontalAlignment = TextHorizontalAlignment;
			}
			switch (horizontalAlignment) {
			case DraneZo.HorizontalAlignment.Left:
				// Left starts after twice the border width plus 1. Centre with a width of 100 and
				// text width 40 gives 1 + (100 − 40 − 2) / 2 = 30. Right ends one unit inside the
				// border.
				num5 = num7 * 2.0 + 1.0;
				break;
			case DraneZo.HorizontalAlignment.Center:
				num5 = 1.0 + (rectangle.Width - num6 - 2.0) / 2.0;
				break;
			case DraneZo.HorizontalAlignment.Right:
				num5 = rectangle.Width - num7 - num6 - 1.0;
				break;
			}
			if (context.StateName == StringTable5.Lookup(-844728932)) {
				num5 += 1.0;
				num4 -= 1.0;
			}

			// Colour, font and position are set inside BT/ET, before ShowText draws the caption.
			result.Add(new DraneZo.Operators.BT());
			result.Add(new DraneZo.Operators.SetRGBColor(black));
			result.Add(new DraneZo.Operators.SelectFont(text2, num));
			result.Add(new DraneZo.Operators.MoveTextPosition(num5, num4));
			result.Add(new DraneZo.Operators.ShowText(text));
			result.Add(new DraneZo.Operators.ET());
			return result;
		}

		private int FromIconCaptionPosition(IconCaptionPosition position) {
			switch (position) {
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
		/// A null form is skipped. The name is read at index Count + 1, taken before the add. The
		/// matrix scales by the box width and height and moves to box x and y, inside
		/// GSave/GRestore.
		/// </summary>
		private void DrawImage(XForm xForm, ImageSource3 image, double[] box) {
			if (xForm != null) {
				int num = xForm.GetResources().Images.Count + 1;
				xForm.GetResources().Images.AddImageSource(image);
				string name = xForm.GetResources().Images[num].Name;
				xForm.Contents.Add(
					new DraneZo.Operators.GSave(),
					new DraneZo.Operators.ConcatenateMatrix(box[2], 0.0, 0.0, box[3], box[0], box[1]),
					new DraneZo.Operators.Do(name),
					new DraneZo.Operators.GRestore());
			}
		}
	}
}
