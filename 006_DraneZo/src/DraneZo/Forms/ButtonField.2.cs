/*
 * Implements a push-button form field: it stores up to three captions and icons in a shared
 * characteristics map on the field's form dictionary and draws the button's visible appearance as
 * content-stream operators. Caption and icon setters write that map and also patch the state forms
 * in States, so the stored values and the drawn look stay in step. BuildAppearanceOperators draws
 * the background, the border for the chosen style and the centred or aligned caption, and
 * UpdateAppearance uses it to rebuild one of the state forms under the document lock. Image
 * helpers scale a picture into the widget rectangle and add it to two state forms, either for each
 * child widget or for the field itself. ExportToData and ImportFromData move captions, icons,
 * icon-fit settings and the caption position to and from a FieldDefinition.
 */
using System;
using System.Collections.Generic;
using DraneZo.Operators;
using DraneZo.Text;
using DraneZo.Annotations;
using SImage = System.Drawing.Image;

namespace DraneZo.Forms
{
    /// <summary>
    /// The Button field class.
    /// </summary>
    public class ButtonField : Field
    {
        /// <summary>
        /// Reads one caption from the characteristics map; it returns null when the form has no
        /// such entry or the entry is not a symbol map, so callers can treat null as "not set".
        /// </summary>
        private string GetCaption(string key)
        {
            if (Form().Contains(StringTable.Get(-1036141798)))
            {
                ISymbolMap mk = Form()[StringTable.Get(-1036141798)] as ISymbolMap;
                if (mk == null)
                    return null;

                return Diagnostics2.GetString(mk, key);
            }

            return null;
        }

        /// <summary>
        /// Create_MK_Entry runs before the map lookup here, as it does before every other write to
        /// that entry in this class (ICPosition, _SetIcon, _loadCharacteristics). If the lookup
        /// still yields no map, the caption is dropped without an error.
        /// </summary>
        private void SetCaptionEntry(string key, string value)
        {
            DraneZo.Annotations.Characteristics.Create_MK_Entry(GetEngineObject());

            ISymbolMap mk = Form()[StringTable.Get(-1036141798)] as ISymbolMap;
            if (mk == null)
                return;

            mk.Add(key, new PdfString((INodeInfo)GetEngineObject(), value));
        }

        /// <summary>
        /// Normal caption
        /// </summary>
        public string NormalCaption
        {
            get
            {
                return GetCaption(StringTable.Get(-1036876052));
            }
            set
            {
                // Three steps in order: store the caption in the characteristics map, rewrite the
                // text operator in the matching state form, then refresh the appearance so the
                // change is drawn.
                SetCaptionEntry(StringTable.Get(-1036876052), value);
                _SetCaption(StringTable.Get(-1036571146), value);
                RefreshAppearance();
            }
        }

        /// <summary>
        /// Rollover caption
        /// </summary>
        public string RolloverCaption
        {
            get
            {
                return GetCaption(StringTable.Get(-1036138944));
            }
            set
            {
                // The same key pair pattern as NormalCaption: the first key names the caption in
                // the characteristics map, the second names the state form whose text is
                // rewritten.
                SetCaptionEntry(StringTable.Get(-1036138944), value);
                _SetCaption(StringTable.Get(-1036671026), value);
            }
        }

        /// <summary>
        /// Alternative caption
        /// </summary>
        public string AlternateCaption
        {
            get
            {
                return GetCaption(StringTable.Get(-1036162795));
            }
            set
            {
                SetCaptionEntry(StringTable.Get(-1036162795), value);
                _SetCaption(StringTable.Get(-1036681387), value);
            }
        }

        /// <summary>
        /// Normal icon.
        /// </summary>
        public XForm NormalIcon
        {
            get
            {
                return AnnotParam(StringTable.Get(-1036692105));
            }
            set
            {
                // The current icon is read before the write and handed to _SetIcon, which removes
                // its dictionary before the new one is stored.
                _SetIcon(NormalIcon, StringTable.Get(-1036692105), value);
            }
        }

        /// <summary>
        /// Rollover icon.
        /// </summary>
        public XForm RolloverIcon
        {
            get
            {
                return AnnotParam(StringTable.Get(-1036247660));
            }
            set
            {
                _SetIcon(RolloverIcon, StringTable.Get(-1036247660), value);
            }
        }

        /// <summary>
        /// Alternative icon.
        /// </summary>
        public XForm AlternateIcon
        {
            get
            {
                return AnnotParam(StringTable.Get(-1036033826));
            }
            set
            {
                _SetIcon(AlternateIcon, StringTable.Get(-1036033826), value);
            }
        }

        /// <summary>
        /// Gets an object, that represents parameters of icon fitting
        /// </summary>
        public IconFit IconFit
        {
            get
            {
                // Each read builds a new IconFit wrapper over the same engine object, so settings
                // made through one instance are seen by the next.
                return new IconFit(GetEngineObject());
            }
        }

        /// <summary>
        /// Gets or sets the position of caption and icon
        /// </summary>
        public IconCaptionPosition ICPosition
        {
            get
            {
                if (Form().Contains(StringTable.Get(-1036141798)))
                {
                    // The stored integer is mapped back to the enum. A code of 0, or any code
                    // outside 0 to 6, comes back as NoIcon.
                    return _getIconCaptionPosition(Diagnostics2.GetInt(Form()[StringTable.Get(-1036141798)].GetNumber(), StringTable.Get(-1036000084), 0));
                }

                return IconCaptionPosition.NoIcon;
            }
            set
            {
                DraneZo.Annotations.Characteristics.Create_MK_Entry(GetEngineObject());
                // Stores the numeric code from _getIconCaptionPositionValue, the inverse of the
                // mapping used by the getter.
                Form()[StringTable.Get(-1036141798)].GetNumber().Add(StringTable.Get(-1036000084), new NumberObject(_getIconCaptionPositionValue(value)));
            }
        }

        /// <summary>
        /// Fits an image into the widget rectangle while keeping its aspect ratio and centres it;
        /// returns {left, bottom, width, height}. Example: a 200x100 image in a 100x100 rectangle
        /// has ratio 2 against 1, so it is too wide: width 100, height 50, left 0, bottom 25. If
        /// any dimension is zero or negative, all four values stay 0.
        /// </summary>
        private double[] _calcScalingWeigths(double image_width, double image_height)
        {
            double left = 0; // position from left
            double bottom = 0; // position from bottom
            double target_width = 0;
            double target_height = 0;

            double[] res = new double[4];

            Rectangle rect = GetRectangle(true);

            if(image_height > 0 && rect.Height > 0 && image_width > 0 && rect.Width > 0)
            {
                double rWidgetImage = (double)image_width / (double)image_height;
                double rWidgetRectangle = (double)rect.Width / (double)rect.Height;

                // When the image ratio is larger, width is the limiting side; otherwise height
                // limits and the width follows from the ratio.
                if(rWidgetImage > rWidgetRectangle) // Icon is too wide
                {
                    target_width = rect.Width;
                    target_height = target_width / rWidgetImage;
                }
                else // Icon is higher than widget rectangle
                {
                    target_height = rect.Height;
                    target_width = target_height * rWidgetImage;
                }

                // Half the unused space on each axis goes on each side, which centres the image.
                left = (rect.Width - target_width) / 2;
                bottom = (rect.Height - target_height) / 2;

                res[0] = left;
                res[1] = bottom;
                res[2] = target_width;
                res[3] = target_height;
            }

            return res;
        }

        /// <summary>
        /// Adds an image to the PDF document.
        /// </summary>
        /// <param name="image">The <see cref="PdfImage"></see> .</param>
        public void AddImage(Drawing.PdfImage image)
        {
            DrawImage(image.ToImage(), false);
        }

        internal void DrawImage(SImage image, bool enlarge_on_border)
        {
            var form = Appearance;

            var pdfNswImage = new ImageResource();
            pdfNswImage.SetImage(image);
            AddImage(pdfNswImage, image.Width, image.Height, enlarge_on_border);
        }

        /// <summary>
        /// Both the decoded image and the original stream are passed to the resource; the image
        /// supplies the pixel size used for scaling.
        /// </summary>
        internal void DrawImageFromStream(System.IO.Stream imageStream, bool enlarge_on_border)
        {
            var form = Appearance;

            SImage image = SImage.FromStream(imageStream);
            var pdfImage = new ImageResource();
            pdfImage.SetImage(image);
            pdfImage.SetStringData(imageStream);
            AddImage(pdfImage, image.Width, image.Height, enlarge_on_border);
        }

        /// <summary>
        /// With enlarge_on_border the image is stretched over the whole rectangle and its aspect
        /// ratio is ignored. Otherwise _calcScalingWeigths fits and centres it.
        /// </summary>
        private void AddImage(ImageResource pdfImage, int imageWidth, int imageHeight, bool enlarge_on_border)
        {
            double[] img_params = null;

            var rect = GetRectangle(true);

            if (enlarge_on_border)
                img_params = new[] { (double)0, (double)0, rect.Width, rect.Height };
            else
                img_params = _calcScalingWeigths(imageWidth, imageHeight);

            // When the form holds this entry, the field has child widgets and each one gets the
            // image in both of its state forms. Otherwise the field itself is drawn. The two keys
            // are the ones also used by NormalCaption and AlternateCaption for their state forms.
            if (Form().Contains(StringTable.Get(-1036862314)))
            {
                foreach (WidgetAnnotation wa in this)
                {
                    _addImage(_getForm(StringTable.Get(-1036571146), wa), pdfImage, img_params);
                    _addImage(_getForm(StringTable.Get(-1036681387), wa), pdfImage, img_params);
                }
            }
            else
            {
                _addImage(_getForm(StringTable.Get(-1036571146), this), pdfImage, img_params);
                _addImage(_getForm(StringTable.Get(-1036681387), this), pdfImage, img_params);
            }
        }

        /// <summary>
        /// Maps the stored integer code to the enum; out-of-range codes fall back to NoIcon, the
        /// same result as code 0.
        /// </summary>
        IconCaptionPosition _getIconCaptionPosition(int tp)
        {
            switch (tp)
            {
                case (0):
                    return IconCaptionPosition.NoIcon;
                case (1):
                    return IconCaptionPosition.NoCaption;
                case (2):
                    return IconCaptionPosition.CaptionBelowIcon;
                case (3):
                    return IconCaptionPosition.CaptionAboveIcon;
                case (4):
                    return IconCaptionPosition.CaptionToTheRight;
                case (5):
                    return IconCaptionPosition.CaptionToTheLeft;
                case (6):
                    return IconCaptionPosition.CaptionOverlaid;
            }

            return IconCaptionPosition.NoIcon;
        }

        internal override void UpdateAppearance(Annotation widget)
        {
            // The lock is released in finally, so an exception while rebuilding still unlocks the
            // document.
            Document.Lock();
            try
            {
                base.UpdateAppearance(widget);

                AppearanceDictionary appearance = widget.Appearance;
                // Creates the state form when it is missing, then resets its font resource,
                // bounding box (the widget size at origin), identity matrix and contents before
                // rebuilding, so no earlier drawing survives.
                XForm downForm = appearance[StringTable.Get(-1036681387)];
                if (downForm == null)
                {
                    downForm = XForm.CreateForm((INodeInfo)GetEngineObject());
                    appearance[StringTable.Get(-1036681387)] = downForm;
                }

                downForm.GetResources().Fonts.AddStandard(StringTable.Get(-1036592059), StringTable.Get(-1036958861));
                downForm.BBox = new Rectangle(0, 0, Rect.Width, Rect.Height, true);
                downForm.Matrix = new Matrix();
                downForm.Contents.Clear();
                downForm.Contents.Add(BuildAppearanceOperators(new Annotation.AppearanceType(StringTable.Get(-1036681387)), widget));
            }
            finally
            {
                Document.Unlock();
            }
        }

        internal override void SetDefaults(INodeInfo node)
        {
            // Applied after the base defaults, so for any key they share, these four values are
            // the last ones written.
            base.SetDefaults(node);

            Form().Set(StringTable.Get(-1036162659), new NameObject(StringTable.Get(-1036142318)));
            Form().Set(StringTable.Get(-1036141738), new NumberObject(65536));
            Form().Set(StringTable.Get(-1036571330), new NumberObject(4));
            Form().Set(StringTable.Get(-1036571186), new NameObject(StringTable.Get(-1036692192)));
        }

        /// <summary>
        /// Scales each RGB channel by the factor and keeps alpha; the int cast truncates. Example:
        /// (200, 100, 50) at 0.85 gives (170, 85, 42). A factor between 0 and 1 keeps every channel
        /// within 0 to 255.
        /// </summary>
        System.Drawing.Color _getDarkerColor(System.Drawing.Color color, double darker)
        {
            System.Drawing.Color c = System.Drawing.Color.FromArgb(color.A, (int)(color.R * darker), (int)(color.G * darker), (int)(color.B * darker));

            return c;
        }

        internal override bool RequiresAppearance()
        {
            // Buttons always report that they need a generated appearance.
            return true;
        }

        /// <summary>
        /// Builds the full operator list for one appearance state: background fill, border by
        /// style, then one line of caption text. The list is returned to the caller and is not
        /// written to any form here.
        /// </summary>
        internal override List<Operator> BuildAppearanceOperators(Annotation.AppearanceType mode, Annotation widget)
        {
            // Caption fallback order: NormalCaption, then the field Value, then an empty string,
            // so ShowText never receives null.
            string caption = NormalCaption;
            if (caption == null || caption == string.Empty)
                caption = Value;
            if (caption == null)
                caption = string.Empty;

            System.Drawing.Color border_color;
            double fontsize;
            var fontname = StringTable.Get(-1036592059);
            var gs = new List<Operator>();

            // Default font size is half the widget height, capped at 14. A positive size or a
            // non-empty font name in the default appearance replaces these defaults.
            fontsize = Rect.Height / 2;

            if (fontsize > 14)
                fontsize = 14;

            var dAppearance = DefaultAppearance;
            if (dAppearance != null)
            {
                if (dAppearance.FontSize > 0)
                    fontsize = dAppearance.FontSize;

                if (dAppearance.FontName != string.Empty && dAppearance.FontName != null)
                    fontname = dAppearance.FontName;
            }

            double y, x, width;

            var border = Characteristics.Background;
            // A fully transparent background colour is replaced by light gray, so the button is
            // always filled.
            if (border.A == 0)
                border = System.Drawing.Color.LightGray;

            var gray = System.Drawing.Color.White;
            border_color = Characteristics.Border;
            var font_color = System.Drawing.Color.Black;
            if (Characteristics.Border.A != 0)
            {
                _getDarkerColor(border_color, 0.85);
                _getDarkerColor(border_color, 0.5);
            }            
            if(this.Color != null)  font_color = this.Color.ToRgb();


            // For the state under this key, fill and text are darkened to 85% and the text is
            // later shifted 1 unit right and 1 unit down.
            if (mode.Name == StringTable.Get(-1036681387))
            {
                border = _getDarkerColor(border, 0.85);
                font_color = _getDarkerColor(font_color, 0.85);
            }

            gs.Add(new SetRGBColor(border));
            gs.Add(new Re(0, 0, Rect.Width, Rect.Height));
            gs.Add(new Fill());
            if (Border != null)
            {
                switch (Border.Style)
                {
                    case BorderStyle.Solid:
                        gs.Add(new SetRGBColorStroke(border_color));
                        gs.Add(new SetLineWidth(Border.Width));
                        gs.Add(new Re(Border.Width / 2, Border.Width / 2, Rect.Width - Border.Width, Rect.Height - Border.Width));
                        gs.Add(new ClosePathStroke());
                        break;
                    // Beveled: a white polygon along the left and top inner edges, then a polygon
                    // in the darker fill colour along the bottom and right, then the outer border
                    // stroked at half the line width so it sits inside the rectangle.
                    case BorderStyle.Beveled:
                        gs.Add(new SetGray(1));
                        gs.Add(new DraneZo.Operators.MoveTo(Border.Width, Border.Width));
                        gs.Add(new DraneZo.Operators.LineTo(Border.Width, Rect.Height - Border.Width));
                        gs.Add(new DraneZo.Operators.LineTo(Rect.Width - Border.Width, Rect.Height - Border.Width));
                        gs.Add(new DraneZo.Operators.LineTo(Rect.Width - Border.Width * 2, Rect.Height - Border.Width * 2));
                        gs.Add(new DraneZo.Operators.LineTo(Border.Width * 2, Rect.Height - Border.Width * 2));
                        gs.Add(new DraneZo.Operators.LineTo(Border.Width * 2, Border.Width * 2));
                        gs.Add(new Fill());
                        gs.Add(new SetRGBColor(_getDarkerColor(border, 0.85)));
                        gs.Add(new DraneZo.Operators.MoveTo(Rect.Width - Border.Width, Rect.Height - Border.Width));
                        gs.Add(new DraneZo.Operators.LineTo(Rect.Width - Border.Width, Border.Width));
                        gs.Add(new DraneZo.Operators.LineTo(Border.Width, Border.Width));
                        gs.Add(new DraneZo.Operators.LineTo(Border.Width * 2, Border.Width * 2));
                        gs.Add(new DraneZo.Operators.LineTo(Rect.Width - Border.Width * 2, Border.Width * 2));
                        gs.Add(new DraneZo.Operators.LineTo(Rect.Width - Border.Width * 2, Rect.Height - Border.Width * 2));
                        gs.Add(new Fill());
                        gs.Add(new SetRGBColorStroke(border_color));
                        gs.Add(new SetLineWidth(Border.Width));
                        gs.Add(new Re(Border.Width / 2, Border.Width / 2, Rect.Width - Border.Width, Rect.Height - Border.Width));
                        gs.Add(new ClosePathStroke());
                        break;
                    case BorderStyle.Underline:
                        gs.Add(new SetRGBColorStroke(border_color));
                        gs.Add(new SetLineWidth(Border.Width));
                        gs.Add(new DraneZo.Operators.MoveTo(0, Border.Width / 2));
                        gs.Add(new DraneZo.Operators.LineTo(Rect.Width, Border.Width / 2));
                        gs.Add(new ClosePathStroke());
                        break;
                    case BorderStyle.Dashed:
                        gs.Add(new SetRGBColorStroke(border_color));
                        gs.Add(new SetLineWidth(Border.Width));
                        gs.Add(new SetDash(new[] { 3 }, 0));
                        gs.Add(new Re(Border.Width / 2, Border.Width / 2, Rect.Width - Border.Width, Rect.Height - Border.Width));
                        gs.Add(new Stroke());
                        break;
                    // Inset follows the same two-polygon shape as Beveled, but with fixed grays
                    // from white: 0.5 gives (127,127,127) for the left and top, 0.85 gives
                    // (216,216,216) for the bottom and right.
                    case BorderStyle.Inset:
                        gs.Add(new SetRGBColor(_getDarkerColor(gray, 0.5)));
                        gs.Add(new DraneZo.Operators.MoveTo(Border.Width, Border.Width));
                        gs.Add(new DraneZo.Operators.LineTo(Border.Width, Rect.Height - Border.Width));
                        gs.Add(new DraneZo.Operators.LineTo(Rect.Width - Border.Width, Rect.Height - Border.Width));
                        gs.Add(new DraneZo.Operators.LineTo(Rect.Width - Border.Width * 2, Rect.Height - Border.Width * 2));
                        gs.Add(new DraneZo.Operators.LineTo(Border.Width * 2, Rect.Height - Border.Width * 2));
                        gs.Add(new DraneZo.Operators.LineTo(Border.Width * 2, Border.Width * 2));
                        gs.Add(new Fill());
                        gs.Add(new SetRGBColor(_getDarkerColor(gray, 0.85)));
                        gs.Add(new DraneZo.Operators.MoveTo(Rect.Width - Border.Width, Rect.Height - Border.Width));
                        gs.Add(new DraneZo.Operators.LineTo(Rect.Width - Border.Width, Border.Width));
                        gs.Add(new DraneZo.Operators.LineTo(Border.Width, Border.Width));
                        gs.Add(new DraneZo.Operators.LineTo(Border.Width * 2, Border.Width * 2));
                        gs.Add(new DraneZo.Operators.LineTo(Rect.Width - Border.Width * 2, Border.Width * 2));
                        gs.Add(new DraneZo.Operators.LineTo(Rect.Width - Border.Width * 2, Rect.Height - Border.Width * 2));
                        gs.Add(new Fill());
                        gs.Add(new SetRGBColorStroke(border_color));
                        gs.Add(new SetLineWidth(Border.Width));
                        gs.Add(new Re(Border.Width / 2, Border.Width / 2, Rect.Width - Border.Width, Rect.Height - Border.Width));
                        gs.Add(new Stroke());
                        break;
                }
            }

            // Vertical text position: with height 20 and font size 10, contentHeight is 8 and y is
            // 5.
            var contentHeight = Rect.Height - fontsize - 2;
            y = 1 + contentHeight / 2;
            x = 2;
            // Fallback text width used for alignment when no font is found or measuring fails.
            // Measuring errors are swallowed and this fallback is kept.
            width = Rect.Width - Rect.Height;

            DraneZo.Text.Font font = null;
            // Font lookup tries the resources of this state's form first, then the form defaults.
            // Without States no font is found and the fallback width stays.
            if (States != null)
            {
                var fonts = States[mode.Name].GetResources().Fonts;
                if (fonts != null && fonts.Contains(fontname))
                    font = fonts[fontname];
                else if (FormDefaults.Form.DefaultResources != null && FormDefaults.Form.DefaultResources.Fonts.Contains(fontname))
                    font = FormDefaults.Form.DefaultResources.Fonts[fontname];
            }
            if (font != null)
            {
                try
                {
                    width = font.GetFontMetrics().GetStringWidth(caption, fontsize);
                }
                catch
                {

                }
            }

            double border_width = 0;
            if (Border != null)
            {
                border_width = Border.Width;
            }
            var hTextAlignment = HorizontalAlignment.Center;

            // Alignment is centre unless the form holds this entry, in which case
            // TextHorizontalAlignment decides.
            if (Form().Contains(StringTable.Get(-1036571258)))
            {
                hTextAlignment = TextHorizontalAlignment;
            }
            switch (hTextAlignment)
            {
                case (HorizontalAlignment.Left):
                    x = border_width * 2 + 1;
                    break;

                // Example: width 100 and text width 40 give x = 1 + (100 - 40 - 2) / 2 = 30. With
                // a right alignment and a border of 1, the same values give x = 100 - 1 - 40 - 1 =
                // 58.
                case (HorizontalAlignment.Center):
                    x = 1 + (Rect.Width - width - 2) / 2;
                    break;

                case (HorizontalAlignment.Right):
                    x = Rect.Width - border_width - width - 1;
                    break;
            }
            if (mode.Name == StringTable.Get(-1036681387))
            {
                x = x + 1;
                y = y - 1;
            }

            gs.Add(new BT());
            gs.Add(new SetRGBColor(font_color));
            gs.Add(new SelectFont(fontname, fontsize));
            gs.Add(new MoveTextPosition(x, y));
            gs.Add(new ShowText(caption));
            gs.Add(new ET());

            return gs;
        }


        /// <summary>
        /// Inverse of _getIconCaptionPosition; any unlisted value is stored as 0.
        /// </summary>
        int _getIconCaptionPositionValue(IconCaptionPosition icp)
        {
            switch (icp)
            {
                case (IconCaptionPosition.NoIcon):
                    return 0;
                case (IconCaptionPosition.NoCaption):
                    return 1;
                case (IconCaptionPosition.CaptionBelowIcon):
                    return 2;
                case (IconCaptionPosition.CaptionAboveIcon):
                    return 3;
                case (IconCaptionPosition.CaptionToTheRight):
                    return 4;
                case (IconCaptionPosition.CaptionToTheLeft):
                    return 5;
                case (IconCaptionPosition.CaptionOverlaid):
                    return 6;
            }

            return 0;
        }

        /// <summary>
        /// Writes the caption into the state form named by mode, creating that form (and starting
        /// an appearance update) when it is missing. The template is the state form under the key
        /// NormalCaption uses; when it is absent, nothing further is done.
        /// </summary>
        private void _SetCaption(string mode, string caption)
        {
            if (States[mode] == null)
            {
                StartUpdateAppearance();
                States[mode] = XForm.CreateForm((INodeInfo)GetEngineObject());
            }

            var image = States[StringTable.Get(-1036571146)];
            if (image != null)
            {
                // An empty target form is seeded from the template: dictionary keys it lacks are
                // copied over, and the template's operators are copied with each ShowText replaced
                // by one carrying the new caption at the same Index.
                if (States[mode].Contents.Count == 0)
                {
                    foreach (string key in image.EngineDict.GetNumber().GetKeys())
                    {
                        if (States[mode].EngineDict.GetNumber().Contains(key))
                            continue;

                        States[mode].EngineDict.GetNumber().Set(key, image.EngineDict.GetNumber()[key]);
                    }

                    var contents = new Operator[image.Contents.Count];
                    var index = 0;
                    foreach (var operatorAp in image.Contents)
                    {
                        if (operatorAp is ShowText)
                        {
                            var op = new ShowText(caption);
                            op.Index = operatorAp.Index;
                            contents[index++] = op;
                        }
                        else
                        {
                            contents[index++] = operatorAp;
                        }
                    }


                    States[mode].Contents.Add(contents);
                }
                else
                {
                    // When the target already has content, only the first ShowText found is
                    // replaced because of the break; any further ShowText operators keep their old
                    // text.
                    var selector = new OperatorSelector(new ShowText());
                    States[mode].Contents.Accept(selector);
                    foreach (ShowText op in selector.Selected)
                    {
                        var showText = new ShowText(caption);
                        showText.Index = op.Index;
                        States[mode].Contents.Replace(new Operator[] { showText });
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers the image in the form's resources and appends a save/transform/draw/restore
        /// sequence. Following the PDF rule that an image fills the unit square, the matrix scales
        /// it to width by height and moves it to (left, bottom). A null form is skipped.
        /// </summary>
        void _addImage(XForm form, ImageResource image, double[] image_params)
        {
            if (form != null)
            {
                var images = form.GetResources().Images;
                // The code reads the new image back at the old count plus one, so this collection
                // is indexed from 1 and the entry just added has that index.
                var imagesCount = images.Count + 1;
                form.GetResources().Images.Add(image);
                var imageName = form.GetResources().Images[imagesCount].Name;

                form.Contents.Add(new Operator[] { new GSave(), new ConcatenateMatrix(image_params[2], 0, 0, image_params[3], image_params[0], image_params[1]), new Do(imageName), new GRestore() });
            }
        }

        internal override FieldDefinition ExportToData(out FieldSerializationResult result, ExportFieldsOptions options)
        {
            // A missing rectangle marks the result as an error, but export continues and still
            // returns the definition.
            var fieldInfo = base.ExportToData(out result, options);
            fieldInfo.FieldType = FieldKind.Button;
            if (fieldInfo.Rectangle == null)
                result.SetStatus(FieldSerializationStatus.Error, StringTable.Get(-1036000075));

            if (Form().Contains(StringTable.Get(-1036571226)))
                fieldInfo.Value = Value;

            if (NormalCaption != null)
            {
                fieldInfo.Characteristics.NormalCaption = NormalCaption;
            }
            if (RolloverCaption != null)
            {
                fieldInfo.Characteristics.RolloverCaption = RolloverCaption;
            }
            if (AlternateCaption != null)
            {
                fieldInfo.Characteristics.AlternateCaption = AlternateCaption;
            }
            if (NormalIcon != null)
            {
                fieldInfo.Characteristics.NormalIcon = NormalIcon.Save(options, result);
            }
            if (RolloverIcon != null)
            {
                fieldInfo.Characteristics.RolloverIcon = RolloverIcon.Save(options, result);
            }
            if (AlternateIcon != null)
            {
                fieldInfo.Characteristics.AlternateIcon = AlternateIcon.Save(options, result);
            }
            // This is the same characteristics map that holds the captions and icons; icon-fit
            // data and the caption position are exported only when their keys are present in it.
            ISymbolMap mediaBox = null;
            if (Form().Contains(StringTable.Get(-1036141798)))
            {
                mediaBox = Form()[StringTable.Get(-1036141798)].GetNumber();
            }
            if (mediaBox != null && mediaBox.Contains(StringTable.Get(-1035999404)))
            {
                var IFParams = mediaBox[StringTable.Get(-1035999404)].GetNumber();
                if (IFParams != null)
                {
                    fieldInfo.Characteristics.IconFit = new IconFitSettings();

                    if (IFParams.Contains(StringTable.Get(-1035999395)))
                    {
                        fieldInfo.Characteristics.IconFit.Reason = IconFit.ScalingReason;
                    }

                    if (IFParams.Contains(StringTable.Get(-1036571250)))
                        fieldInfo.Characteristics.IconFit.Mode = IconFit.ScalingMode;


                    // The leftover pair is exported only when the stored array has exactly two
                    // items.
                    if (IFParams.Contains(StringTable.Get(-1036692383)) && IFParams[StringTable.Get(-1036692383)].GetReference().GetCount() == 2)
                    {
                        fieldInfo.Characteristics.IconFit.A = new double[2];
                        fieldInfo.Characteristics.IconFit.A[0] = IconFit.LeftoverLeft;
                        fieldInfo.Characteristics.IconFit.A[1] = IconFit.LeftoverBottom;
                    }

                    if (IFParams.Contains(StringTable.Get(-1035999386)))
                        fieldInfo.Characteristics.IconFit.SpreadOnBorder = IconFit.SpreadOnBorder;
                }
            }

            if (mediaBox != null && mediaBox.Contains(StringTable.Get(-1036000084)))
            {
                fieldInfo.Characteristics.ICPosition = ICPosition;
            }
            return fieldInfo;
        }


        /// <summary>
        /// Order matters: the base import runs first, then this button's rectangle check and value,
        /// then characteristics, then the additional data.
        /// </summary>
        internal override FieldSerializationResult ImportFromData(FieldDefinition info, ImportFieldsOptions options)
        {
            FieldSerializationResult result = base.ImportFromData(info, options);

            if (info.Rectangle == null)
                result.SetStatus(FieldSerializationStatus.Error, StringTable.Get(-1035999377));

            if (info.Value != null)
                Value = info.Value;

            _loadCharacteristics(info, options, result);
            LoadAdditionalData(info, options, result);

            return result;
        }


        /// <summary>
        /// Captions go through the property setters, so they also rewrite the state forms. Icons,
        /// in contrast, are stored straight into the map, so no icon is drawn into a state form
        /// here and ICPosition is not forced as _SetIcon does.
        /// </summary>
        void _loadCharacteristics(FieldDefinition info, ImportFieldsOptions options, FieldSerializationResult result)
        {
            if (info == null || info.Characteristics == null)
                return;

            if (info.Characteristics.NormalCaption != null)
                NormalCaption = info.Characteristics.NormalCaption;

            if (info.Characteristics.RolloverCaption != null)
                RolloverCaption = info.Characteristics.RolloverCaption;

            if (info.Characteristics.AlternateCaption != null)
                AlternateCaption = info.Characteristics.AlternateCaption;

            // The entry is prepared only when at least one icon will be written; mk is looked up
            // regardless but is used only inside the icon branches.
            if (info.Characteristics.NormalIcon != null || info.Characteristics.RolloverIcon != null || info.Characteristics.AlternateIcon != null)
                DraneZo.Annotations.Characteristics.Create_MK_Entry(GetEngineObject());

            var mk = Form()[StringTable.Get(-1036141798)] as ISymbolMap;

            if (info.Characteristics.NormalIcon != null)
            {
                var form = XForm.ReadIconFormFromStream(mk, info.Characteristics.NormalIcon, options, null);
                if (form != null)
                    mk.Add(StringTable.Get(-1036692105), form.EngineDict);
            }

            if (info.Characteristics.RolloverIcon != null)
            {
                var form = XForm.ReadIconFormFromStream(mk, info.Characteristics.RolloverIcon, options, null);
                if (form != null)
                    mk.Add(StringTable.Get(-1036247660), form.EngineDict);
            }

            if (info.Characteristics.AlternateIcon != null)
            {
                var form = XForm.ReadIconFormFromStream(mk, info.Characteristics.AlternateIcon, options, null);
                if (form != null)
                    mk.Add(StringTable.Get(-1036033826), form.EngineDict);
            }

            if (info.Characteristics.IconFit != null)
            {
                if (info.Characteristics.IconFit.Reason.HasValue)
                    IconFit.ScalingReason = info.Characteristics.IconFit.Reason.Value;

                if (info.Characteristics.IconFit.Mode.HasValue)
                    IconFit.ScalingMode = info.Characteristics.IconFit.Mode.Value;

                // Each leftover value is applied on its own and only within 0 to 1; an
                // out-of-range value leaves the current setting unchanged.
                if (info.Characteristics.IconFit.A != null && info.Characteristics.IconFit.A.Length == 2)
                {
                    if (info.Characteristics.IconFit.A[0] >= 0 && info.Characteristics.IconFit.A[0] <= 1)
                        IconFit.LeftoverLeft = info.Characteristics.IconFit.A[0];

                    if (info.Characteristics.IconFit.A[1] >= 0 && info.Characteristics.IconFit.A[1] <= 1)
                        IconFit.LeftoverBottom = info.Characteristics.IconFit.A[1];
                }

                if (info.Characteristics.IconFit.SpreadOnBorder.HasValue)
                    IconFit.SpreadOnBorder = info.Characteristics.IconFit.SpreadOnBorder.Value;
            }

            // The caption position is applied last, after icons and icon-fit settings.
            if (info.Characteristics.ICPosition.HasValue)
                ICPosition = info.Characteristics.ICPosition.Value;
        }

        /// <summary>
        /// Returns the icon stored under mode as a new XForm wrapper, or null when the map, the key
        /// or a content element is missing.
        /// </summary>
        private XForm AnnotParam(string mode)
        {
            if (Form().Contains(StringTable.Get(-1036141798)))
            {
                var form = Form()[StringTable.Get(-1036141798)] as ISymbolMap;
                if (form != null && form.Contains(mode))
                {
                    if (form[mode] is IContentElement)
                        return new XForm(form[mode] as IContentElement);
                }
            }

            return null;
        }

        /// <summary>
        /// Replaces the icon stored under mode. Null is rejected, the previous icon's dictionary is
        /// removed from the namespace, and the new one is stored in the characteristics map.
        /// </summary>
        private void _SetIcon(XForm presentIcon, string mode, XForm icon)
        {
            if (icon == null)
            {
                throw new ArgumentNullException("value");
            }

            if (presentIcon != null)
            {
                GetEngineObject().GetNamespace().Remove(presentIcon.EngineDict);
            }

            DraneZo.Annotations.Characteristics.Create_MK_Entry(GetEngineObject());

            var mk_entry = Form()[StringTable.Get(-1036141798)] as ISymbolMap;
            if (mk_entry != null)
                mk_entry.Add(mode, icon.EngineDict);

            // Only the icon under this key is also drawn into the state form that NormalCaption
            // uses: it receives the first free name produced by the format string with a counter
            // from 0, is added to that form's resources, and a save/transform/draw/restore
            // sequence is inserted.
            if (mode == StringTable.Get(-1036692105))
            {
                int i = 0;
                string name;
                XFormCollection NObj;
                do
                {
                    NObj = States[StringTable.Get(-1036571146)].GetResources().Forms;
                    name = string.Format(StringTable.Get(-1036142433), i++);
                } while (NObj[name] != null);
                icon.Name = name;
                States[StringTable.Get(-1036571146)].GetResources().Forms.Add(icon);
                // The draw sequence goes before the first BT operator, so the icon is painted
                // before the caption text; without a BT it goes at index 1. The matrix only shifts
                // the icon and does not scale it.
                OperatorSelector selector = new OperatorSelector(new BT());
                States[StringTable.Get(-1036571146)].Contents.Accept(selector);
                int index = 1;
                if (selector.Selected.Count > 0)
                    index = selector.Selected[0].Index;
                States[StringTable.Get(-1036571146)].Contents.Insert(index, new Operator[]
                { new GSave(), new ConcatenateMatrix(1, 0, 0, 1, 31.9, 15.2), new Do(name), new GRestore()});
            }

            // Every icon assignment sets the caption position to CaptionBelowIcon, replacing any
            // value set earlier.
            ICPosition = IconCaptionPosition.CaptionBelowIcon;
        }
    }
}
