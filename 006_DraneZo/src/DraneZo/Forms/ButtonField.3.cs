/*
 * Models a push-button field: its captions, icons and icon/caption layout are kept in the field's
 * MK dictionary, and the caption and icon setters also edit the button's appearance forms so that
 * what is drawn matches what is stored. Appearance content comes from BuildAppearanceOperators,
 * which draws a beveled, filled rectangle with a centered or aligned caption. UpdateAppearance
 * runs it under the document lock for the "Off" state. EmbedImage saves an image once as JPEG and
 * draws it into the "Normal" and "Off" forms of the field or of each widget, scaled by the
 * rectangle from GetOverlayRect. Private helpers read and write MK entries, and the two Bas
 * helpers convert between the stored integer and IconCaptionPosition.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using DraneZo.Annotations;
using DraneZo.Operators;
using DraneZo.Text;
using System.IO;
using Stream = System.IO.Stream;
using Color = DraneZo.Color;
using System.Linq;

namespace DraneZo.Forms
{
    /// <summary>
    /// Представляет кнопку на форме.
    /// </summary>	
    public sealed class ButtonField : Field
    {

        #region Captions
        /// <summary>
        /// Gets or sets the normal caption.
        /// </summary>
        /// <value>The normal caption.</value>
        public string NormalCaption
        {
            get
            {

                // Returns null when there is no MK dictionary, so a button without a caption reads
                // as null rather than empty.
                return GetParentTextValue("CA");
            }
            set
            {
                // The value is stored in MK first, then copied into the "Normal" appearance's
                // text. Only this setter refreshes the widget values afterwards.
                SetParentValue("CA", value);
                SetAppearenceText("Normal", value);
                RefreshWidgetValues();
            }
        }

        /// <summary>
        /// Gets or sets the rollover caption.
        /// </summary>
        /// <value>The rollover caption.</value>
        public string RolloverCaption
        {
            get
            {
                return GetParentTextValue("RC");
            }
            set
            {
                // The rollover caption goes to MK under "RC" and into the "Rollover" appearance
                // state, which is created if it is missing.
                SetParentValue("RC", value);
                SetAppearenceText("Rollover", value);
            }
        }

        /// <summary>
        /// Gets or sets the alternate caption.
        /// </summary>
        /// <value>The alternate caption.</value>
        public string AlternateCaption
        {
            get
            {

                return GetParentTextValue("AC");
            }
            set
            {
                // The alternate caption is written to the "Off" appearance state, not to a state
                // named after it.
                SetParentValue("AC", value);
                SetAppearenceText("Off", value);
            }
        }
        #endregion

        #region Icons

        /// <summary>
        /// Gets or sets the normal icon.
        /// </summary>
        /// <value>The normal icon.</value>
        public XForm NormalIcon
        {
            get
            {
                // Yields null when MK is absent or its "N" entry is not a Host object.
                return GetParentIcon("N");
            }
            set
            {
                // The current icon is read first and passed in, so SetParentIcon can remove the
                // old icon from the object registry before the new one is stored.
                SetParentIcon(NormalIcon, "N", value);
            }
        }

        /// <summary>
        /// Gets or sets the rollover icon.
        /// </summary>
        /// <value>The rollover icon.</value>
        public XForm RolloverIcon
        {
            get
            {

                // Reads the MK entry under "D"; the key is used as it stands.
                return GetParentIcon("D");
            }
            set
            {

                // Only "N" also draws the icon into the Normal state. This setter just stores the
                // form under "D" and changes ICPosition.
                SetParentIcon(RolloverIcon, "D", value);
            }
        }

        /// <summary>
        /// Gets or sets the alternate icon.
        /// </summary>
        /// <value>The alternate icon.</value>
        public XForm AlternateIcon
        {
            get
            {

                return GetParentIcon("R");
            }
            set
            {

                // Stores the icon under MK "R" with the same null check and old-icon removal as
                // the other icon setters.
                SetParentIcon(AlternateIcon, "R", value);
            }
        }
        #endregion

        /// <summary>
        /// Gets the icon fit.
        /// </summary>
        /// <value>The icon fit.</value>
        public IconFit IconFit
        {
            get
            {

                // A new IconFit is built over the current context on every read, so callers get a
                // fresh view rather than a cached one.
                return new IconFit(GetContext());
            }
        }



        /// <summary>
        /// Gets or sets the ICP osition.
        /// </summary>
        /// <value>The ICP osition.</value>
        public IconCaptionPosition ICPosition
        {
            get
            {

                // Without MK the position reads as NoIcon. Inside MK a missing "BAS" entry falls
                // back to 0, which also maps to NoIcon.
                if (GetFieldDictionary().ContainsKey("MK"))
                {
                    // Normalize it to a valid IconCaptionPosition:
                    return BasIntToPosition(DataEntryReader.ReadInt(GetFieldDictionary()["MK"].ToDictionary(), "BAS", 0));
                }
                return IconCaptionPosition.NoIcon;
            }
            set
            {

                // Make sure there's a MK dictionary:
                Annotations.Characteristics.AssertMKExists(GetContext());
                // Set it to whatever it needs:
                GetFieldDictionary()["MK"].ToDictionary().UpdateValue("BAS", new PdfNumberValue(BasPositionToInt(value)));
            }
        }


        // Gets an "overlay rectangle" for the icon fit.
        // This rectangle is relative to the form and starts at (0, 0).
        // The icon keeps its aspect ratio and is centered in the form area.
        private double[] GetOverlayRect(
            double iconOriginalWidth, double iconOriginalHeight)
        {

            // Initialize:
            double[] overlayRect = new double[4];  // x, y, w, h

            // Scaling will fill the form area:
            Rectangle br = GetRectangle(true); // The bounds rectangle of the form.

            // Compute the overlay rect.
            double imageAreaX = 0;
            // All four values stay 0 unless both sizes are positive, so a zero-sized icon or field
            // yields an all-zero rectangle and the icon is drawn with no area.
            double imageAreaY = 0;
            double imageAreaWidth = 0;
            double imageAreaHeight = 0;
            if (iconOriginalHeight > 0
                && br.Height > 0
                && iconOriginalWidth > 0
                && br.Width > 0)
            {
                // Since we're going to preserve the aspect ratio none of the
                // icon is going to be outside of the bounds rectangle so
                // we only have to worry about "shrinking" the icon rectangle
                // either horizontally or vertically.
                double scale = iconOriginalWidth / iconOriginalHeight;
                // Both ratios are width over height. A larger icon ratio means the icon is
                // relatively wider than the field, so width is the limiting side.
                double bScale = br.Width / br.Height;
                if (scale > bScale)
                {
                    // Example: an icon of 200x100 (ratio 2) in a 100x100 field (ratio 1) gets
                    // width 100 and height 50.
                    imageAreaWidth = br.Width; // Full width.
                    imageAreaHeight = imageAreaWidth / scale;
                }
                else
                {
                    // Example: an icon of 100x200 (ratio 0.5) in a 100x100 field gets height 100
                    // and width 50.
                    imageAreaHeight = br.Height; // Full height.
                    imageAreaWidth = imageAreaHeight * scale;
                }

                // Center it both ways:
                imageAreaX = (br.Width - imageAreaWidth) / 2;
                // Continuing the 200x100 example, x is (100-100)/2 = 0 and y is (100-50)/2 = 25,
                // leaving equal bands above and below.
                imageAreaY = (br.Height - imageAreaHeight) / 2;

                // Set the return values:
                overlayRect[0] = imageAreaX; // X
                overlayRect[1] = imageAreaY; // Y
                overlayRect[2] = imageAreaWidth; // Width
                overlayRect[3] = imageAreaHeight; // Height
            }

            // Return the overlay rectangle:
            return overlayRect;
        }


        /// <summary>
        /// Adds the image.
        /// </summary>
        /// <param name="image">The image.</param>
        public  void AddImage(System.Drawing.Image image)
        {
            // Public entry point: it always keeps the aspect ratio, never stretching to the full
            // bounds.
            EmbedImage(image, false);
        }

        /// <summary>
        /// Установить изображение
        /// </summary>
        /// <param name="image"></param>
        /// <param name="scaleToImage"></param>
        internal  void EmbedImage(System.Drawing.Image image, bool scaleToImage)
        {
            // The appearance is read before the state forms are used. GetAppearanceState later
            // fetches the per-state forms.
            var ap = Appearance; // Initialize.

            // Save the original image into the requested appearance states:
            var ms = new MemoryStream();
            // The image is encoded once as JPEG into a single stream. AppendIcon rewinds this
            // stream before each use, so the same bytes are added to every state form.
            image.Save(ms, ImageFormat.Jpeg);

            // Prepare the image so that it fills the form
            // while maintaining the aspect ratio:
            double[] iappearance = null;

            // Calculate the overlay rectangle based on the above settings:
            Rectangle brect = GetRectangle(true);
            if (scaleToImage)
            {
                // With scaleToImage the image is stretched over the whole bounds, ignoring its
                // aspect ratio.
                iappearance = new[] { 0, 0, brect.Width, brect.Height };
            }
            else
            {
                // Otherwise the image keeps its aspect ratio and is centered inside the bounds.
                iappearance = GetOverlayRect(image.Width, image.Height);
            }

            // Save to "Normal" and "Off" appearance states:
            if (GetFieldDictionary().ContainsKey("Kids"))
            {
                // Apply to each widget annotation.
                foreach (WidgetAnnotation ann in this)
                {
                    // Apply to both states.
                    AppendIcon(
                        GetAppearanceState("Normal", ann),
                        ms, iappearance);
                    // Each widget gets the image in both "Normal" and "Off", so the picture stays
                    // visible whichever of those states is shown.
                    AppendIcon(
                        GetAppearanceState("Off", ann),
                        ms, iappearance);
                }
            }
            else
            {
                // Apply to the whole field.
                AppendIcon(
                    GetAppearanceState("Normal", this),
                    ms, iappearance);
                // Without a "Kids" entry the field itself serves as the widget, and the image goes
                // into its own two states.
                AppendIcon(
                    GetAppearanceState("Off", this),
                    ms, iappearance);
            }
        }

        /// <summary>
        /// Inverse of BasPositionToInt for the values 0 to 6. Anything else, such as a negative or
        /// out-of-range stored number, reads as NoIcon.
        /// </summary>
        private IconCaptionPosition BasIntToPosition(int index)
        {

            switch (index)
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
                    // Unknown value: normalize to no icon.
                    return IconCaptionPosition.NoIcon;
            }
        }

        #region Private Methods and Functions

        /// <summary>
        /// Text lookup inside MK. A missing MK, or an MK entry that is not a dictionary, both give
        /// null.
        /// </summary>
        private string GetParentTextValue(string key)
        {
            if (GetFieldDictionary().ContainsKey("MK"))
            {
                PdfDictionary mk = GetFieldDictionary()["MK"] as PdfDictionary;
                if (mk == null)
                    return null;
                return DataEntryReader.ReadText(mk, key);
            }
            return null;
        }

        /// <summary>
        /// AssertMKExists runs first so the indexer below finds MK. If the entry is still not a
        /// dictionary, the write is dropped without an error.
        /// </summary>
        private void SetParentValue(string key, string value)
        {
            Annotations.Characteristics.AssertMKExists(GetContext());
            PdfDictionary mk = GetFieldDictionary()["MK"] as PdfDictionary;
            if (mk == null)
                return;
            mk.UpdateValue(key, new PdfStringValue((FormContext)GetContext(), value));
        }

        /// <summary>
        /// Returns an XForm wrapper only when the entry is a Host object. Any other value under the
        /// key counts as no icon.
        /// </summary>
        private XForm GetParentIcon(string key)
        {
            if (GetFieldDictionary().ContainsKey("MK"))
            {
                PdfDictionary mk = GetFieldDictionary()["MK"] as PdfDictionary;
                if (mk == null)
                    return null;
                if (mk.ContainsKey(key) && mk[key] is Host)
                {
                    return new XForm(mk[key] as Host);
                }
                return null;
            }
            return null;
        }

        private void SetParentIcon(XForm oldIcon, string key, XForm icon)
        {
            if (icon == null)
            {
                // The parameter name reported is "value" because the public property setters are
                // the callers.
                throw new ArgumentNullException("value");
            }

            // The previous icon's host object is taken out of the object registry before the new
            // one replaces it in MK.
            if (oldIcon != null)
            {
                ((FormContext)GetContext()).GetObjectRegistry().Remove(oldIcon.HostObject);
            }
            Annotations.Characteristics.AssertMKExists(GetContext());
            PdfDictionary mk = GetFieldDictionary()["MK"] as PdfDictionary;
            if (mk != null)
            {
                // The new icon was checked for null above, so its HostObject can be read here.
                mk.UpdateValue(key, icon.HostObject);
            }
            if (key == "N")
            {
                // Searches Icon0, Icon1, … until no resource form with that name exists in the
                // Normal state, so an earlier icon is never overwritten.
                int counter = 0;
                string name;
                XFormCollection forms;
                string candidate;
                do
                {
                    forms = States["Normal"].Resources.Forms;
                    candidate = string.Format("Icon{0}", counter++);
                    name = candidate;
                } while (forms[candidate] != null);
                icon.Name = name;
                States["Normal"].Resources.Forms.Add(icon);
                // The icon drawing is inserted where the first BT operator sits, so it comes
                // before the caption text. With no BT it is placed at index 1.
                OperatorSelector selector = new OperatorSelector(new BT());
                States["Normal"].Contents.Accept(selector);
                int index = 1;
                if (selector.Selected.Count > 0)
                {
                    index = selector.Selected.ElementAt(0).Index;
                }
                // The operators wrap a fixed translation and the Do call in save and restore, so
                // the transform does not affect the content that follows.
                States["Normal"].Contents.Insert(index, new Operator[] { new GSave(), new ConcatenateMatrix(1, 0, 0, 1, 31.9, 15.2), new Operators.Do(name), new GRestore() });
            }
            // Any icon assignment switches the layout to caption-below-icon, which writes 2 into
            // MK "BAS".
            ICPosition = IconCaptionPosition.CaptionBelowIcon;
        }

        private void SetAppearenceText(string state, string text)
        {
            // A missing state is created as an empty form after PrepareStates, so it enters the
            // empty branch below and is cloned from Normal.
            if (States[state] == null)
            {
                PrepareStates();
                States[state] = XForm.Create((FormContext)GetContext());
            }
            XForm normal = States["Normal"];
            // The text is copied from Normal, so nothing happens when there is no Normal form.
            if (normal == null)
                return;

            // An empty state becomes a copy of Normal. Dictionary keys it already has are kept,
            // and every ShowText is replaced with the new text at the same Index.
            if (States[state].Contents.Count == 0)
            {
                // Copy the normal state's entries and replace its text.
                foreach (string key in normal.HostObject.ToDictionary().GetKeys())
                {
                    if (States[state].HostObject.ToDictionary().ContainsKey(key))
                        continue;
                    States[state].HostObject.ToDictionary().Add(key, normal.HostObject.ToDictionary()[key]);
                }
                Operator[] operators = new Operator[normal.Contents.Count];
                int index = 0;
                foreach (Operator op in normal.Contents)
                {
                    if (op is ShowText)
                    {
                        ShowText showText = new ShowText(text);
                        showText.Index = op.Index;
                        operators[index++] = showText;
                    }
                    else
                    {
                        operators[index++] = op;
                    }
                }
                States[state].Contents.Add(operators);
                return;
            }

            // A state that already has content gets only its first ShowText replaced. The return
            // inside the loop stops after one replacement.
            OperatorSelector selector = new OperatorSelector(new ShowText());
            States[state].Contents.Accept(selector);
            foreach (ShowText shown in selector.Selected)
            {
                ShowText replacement = new ShowText(text);
                replacement.Index = shown.Index;
                States[state].Contents.Replace(new Operator[] { replacement });
                return;
            }
        }

        internal override void UpdateAppearance(Annotation annotation)
        {
            // Generate the appearance stream for the "Off" state
            AppearanceDictionary appearance;
            // Unlock sits in finally, so the document is released even when building the
            // appearance throws.
            Document.Lock();
            try
            {
                // The base class first produces the general appearance, and the "Off" form is then
                // rebuilt on top of what it left.
                base.UpdateAppearance(annotation);

                appearance = annotation.Appearance;
                var offXForm = appearance["Off"];
                if (offXForm == null)
                {
                    // The "Off" form is created on demand and attached to the annotation's
                    // appearance.
                    offXForm = XForm.Create((FormContext)GetContext());
                    appearance["Off"] = offXForm;
                }
                // Helv is registered because the operator builder falls back to that font name
                // when no default appearance gives one.
                offXForm.Resources.Fonts.Add("Helv", "Helvetica");
                // The bounding box spans the field rectangle from the origin, matching the
                // coordinates the builder uses.
                offXForm.BBox = new Rectangle(0, 0, Rect.Width, Rect.Height);
                offXForm.Matrix = new Matrix(); // Identity matrix
                // Clearing first means repeated calls replace the "Off" drawing instead of
                // stacking copies.
                offXForm.Contents.Clear();
                offXForm.Contents.Add(BuildAppearanceOperators(new Annotation.AppearanceOptions("Off"), annotation));
            }
            finally
            {
                Document.Unlock();
            }
        }

        /// <summary>
        /// Инициализация поля
        /// </summary>
        internal override void WriteAnnotationData(FormContext context)
        {
            // The base entries are written first, and these four keys are then added to the field
            // dictionary.
            base.WriteAnnotationData(context);

            GetFieldDictionary().Add("AC", new NameObject("Square"));
            GetFieldDictionary().Add("R", new PdfNumberValue(65536d));
            GetFieldDictionary().Add("CA", new PdfNumberValue(4d));
            GetFieldDictionary().Add("RC", new NameObject("Default"));
        }

        private System.Drawing.Color ScaleColor(System.Drawing.Color color, double factor)
        {
            // Alpha is kept and each channel is multiplied and truncated. The factors used here
            // are 0.5 and 0.85, so 200 becomes 100 or 170.
            return System.Drawing.Color.FromArgb(
                color.A,
                (int)(color.R * factor),
                (int)(color.G * factor),
                (int)(color.B * factor));
        }

        internal override bool IsPushButton()
        {
            return true;
        }

        // Builds the operators that draw the button in the given appearance state.
        internal override List<Operator> BuildAppearanceOperators(Annotation.AppearanceOptions apptype, Annotation annotation)
        {
            List<Operator> list;
            // Caption falls back from the normal caption to the field value and then to an empty
            // string, so the text operators never get null.
            var caption = NormalCaption;
            if (caption == null || caption == String.Empty)
            {
                caption = this.Value;
            }
            if (caption == null)
            {
                caption = String.Empty;
            }

            // Font size is half the height, capped at 14: height 20 gives 10, height 40 gives 14.
            // A positive default-appearance size replaces this even above 14.
            Double fontSize = Rect.Height / 2;
            const double maxfs = 14;

            if (fontSize > maxfs)
                fontSize = maxfs;

            string fontname = "Helv";
            if (DefaultAppearance != null)
            {
                if (DefaultAppearance.FontSize > 0)
                    fontSize = DefaultAppearance.FontSize;
                if (DefaultAppearance.FontName != String.Empty && DefaultAppearance.FontName != null)
                    fontname = DefaultAppearance.FontName;
            }

            list = new List<Operator>();

            //Get Colors
            System.Drawing.Color background = System.Drawing.Color.LightGray;
            // A zero-alpha MK background counts as unset, leaving light gray.
            if (Characteristics.Background.A != 0)
                background = Characteristics.Background;

            System.Drawing.Color text = System.Drawing.Color.Black;
            System.Drawing.Color border = System.Drawing.Color.White;
            System.Drawing.Color fontColor = System.Drawing.Color.Black;
            // When a border color is set, the outline color becomes that color at half brightness.
            // Otherwise the outline is black and the bevel highlight white.
            if (Characteristics.Border.A != 0)
            {
                border = Characteristics.Border;
                text = ScaleColor(border, 0.5);
            }

            if (Color != null)
                fontColor = Color.ToRgb();

            // The "Off" state darkens every color to 85 percent, and further below the caption is
            // shifted one unit right and one down.
            if (apptype.value == "Off")
            {
                background = ScaleColor(background, 0.85);
                text = ScaleColor(text, 0.85);
                border = ScaleColor(border, 0.85);
                fontColor = ScaleColor(fontColor, 0.85);
            }
            // Pushes the state on the stack.
            list.Add(new GSave());

            // Draw the rectangle with the background color.
            list.Add(new Re(0, 0, Rect.Width, Rect.Height));
            list.Add(new SetRGBColor(background));
            list.Add(new Fill());

            list.Add(new SetRGBColorStroke(text));
            list.Add(new Re(0, 0, Rect.Width, Rect.Height));
            list.Add(new ClosePathStroke());

            var borderWidth = 1.0;
            //Set Top-Left Border
            list.Add(new SetRGBColorStroke(apptype.value == "Normal" ? border : text));
            list.Add(new MoveTo(borderWidth, borderWidth));
            list.Add(new LineTo(borderWidth, Rect.Height - borderWidth));
            list.Add(new LineTo(Rect.Width - borderWidth, Rect.Height - borderWidth));
            list.Add(new Stroke());

            //Set Bottom Right Border
            list.Add(new SetRGBColorStroke(apptype.value == "Normal" ? text : border));
            list.Add(new MoveTo(Rect.Width - borderWidth, Rect.Height - borderWidth));
            list.Add(new LineTo(Rect.Width - borderWidth, borderWidth));
            list.Add(new LineTo(borderWidth, borderWidth));
            list.Add(new Stroke());

            DraneZo.Text.Font font = null;
            // Vertical centering: with height 20 and font size 10, y = 1 + (20-10-2)/2 = 5.
            var y = (1) + ((Rect.Height - fontSize - 2) / 2);

            var x = 2.0;
            // Width guess used when no font metrics are found: the field width minus its height.
            var stringlen = Rect.Width - Rect.Height;
            font = null;
            if (States != null)
            {
                // The font is looked up in the state's own resources, or in the form's default
                // resources when the state has none. Lookup failures are swallowed and leave font
                // null.
                if (States[apptype.value].Resources.Fonts != null)
                {
                    try
                    {
                        font = States[apptype.value].Resources.Fonts[fontname];
                    }
                    catch
                    {
                    }
                }
                else
                {
                    try
                    {
                        font = DocumentContext.Form.DefaultResources.Fonts[fontname];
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
                    // Measured caption width replaces the guess. A failure keeps the guess rather
                    // than aborting the drawing.
                    stringlen = font.GetMetrics().GetStringWidth(caption, fontSize);
                }
                catch
                {
                }
            }

            var bw = 0.0;
            if (Border != null)
                bw = Border.Width;

            var alignment = HorizontalAlignment.Center;

            // Alignment defaults to Center unless the field dictionary has a "TH" entry.
            if (GetFieldDictionary().ContainsKey("TH"))
                alignment = this.HorizontalAlignment;

            switch (alignment)
            {
                case HorizontalAlignment.Left:
                    x = (bw * 2) + 1;
                    break;
                case HorizontalAlignment.Center:
                    // Center example: width 100 and caption width 40 give x = 1 + (100-40-2)/2 =
                    // 30.
                    x = (1 + ((Rect.Width - stringlen - 2) / 2));
                    break;
                case HorizontalAlignment.Right:
                    // Right alignment keeps one unit plus the border width clear of the right
                    // edge. Left alignment uses twice the border width plus one.
                    x = Rect.Width - bw - stringlen - 1;
                    break;
            }

            if (apptype.value == "Off")
            {
                x = x + 1;
                y = y - 1;
            }

            // Operators for text
            list.Add(new BT());
            list.Add(new SetRGBColor(fontColor));
            list.Add(new SelectFont(fontname, fontSize));
            list.Add(new MoveTextPosition(x, y));
            list.Add(new ShowText(caption));
            list.Add(new ET());
            list.Add(new GRestore());

            return list;
        }

        /// <summary>
        /// Stores the position as 0 to 6 in the same order BasIntToPosition reads, so the two
        /// round-trip. Unknown values are stored as 0.
        /// </summary>
        private int BasPositionToInt(IconCaptionPosition pos)
        {

            switch (pos)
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
                    return 0; // Default to "no icon"
            }
        }

        private void AppendIcon(XForm off2,
                                Stream ms,
                                double[] iappearance)
        {
            // A state that does not exist is skipped, so images are added only to forms that are
            // present.
            if (off2 == null) return;
            // Rewinding is needed because the same stream is read once per state form.
            ms.Seek(0, SeekOrigin.Begin); // Move to the beginning of the Stream

            // The count is taken before the add, plus one, and the name stored at that index is
            // used for the Do operator.
            int num = off2.Resources.Images.Count + 1;
            off2.Resources.Images.Add(ms);
            string id = off2.Resources.Images[num].Name;
            off2.Contents.Add(new GSave());
            // Image XObjects are drawn into the unit square, so scaling by width and height and
            // translating by x and y places the image exactly over the overlay rectangle.
            off2.Contents.Add(new ConcatenateMatrix(iappearance[2], 0, 0, iappearance[3], iappearance[0], iappearance[1]));
            off2.Contents.Add(new Operators.Do(id));
            off2.Contents.Add(new GRestore());
        }


        #endregion
    }
}
