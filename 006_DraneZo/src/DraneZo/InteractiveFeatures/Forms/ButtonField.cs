/*
 * Builds and edits push-button form fields in a PDF: it writes the button's MK entries (captions,
 * icons and caption position) and generates appearance streams as operator lists.
 * createAppearanceProgram draws a filled, bevelled box with one caption line, and OnChanged
 * rebuilds the "D" appearance from it each time the annotation changes. Images are encoded once as
 * JPEG and drawn into the "N" and "D" forms of the field or of each widget kid, placed by
 * CalculateIconFit or stretched. Caption setters keep the MK string and the text operators of the
 * matching appearance state in step.
 */
namespace DraneZo.InteractiveFeatures.Forms
{
    using DraneZo;
    using DraneZo.DOM;
    using DraneZo.Text;
    using SectionStreams;
    using PdfErrors;
    using PdfConversion;
    using PdfModel;
    using System;
    using System.Collections;
    using System.Drawing.Imaging;
    using System.IO;

    /// <summary>
    /// All state lives in the engine dictionary reached through base, so the class holds no fields
    /// of its own.
    /// </summary>
    public sealed class ButtonField : Field
    {
        /// <summary>
        /// Wraps an existing annotation dictionary that belongs to document.
        /// </summary>
        internal ButtonField(IAnnotationDictionary engineObject, Document document) : base(engineObject, document)
        {
        }
        /// <summary>
        /// Fits an image of iWidth × iHeight into the field rectangle, keeping its aspect ratio and
        /// centring it, and returns [x offset, y offset, width, height]. Example: a 200×100 image
        /// in a 100×100 rect has ratio 2 &gt; 1, so it takes the full width 100 and height 50, with
        /// offsets 0 and 25.
        /// </summary>
        private double[] CalculateIconFit(double iWidth, double iHeight)
        {
            double[] numArray = new double[4];
            double[] numArray2 = numArray;
            double num = 0.0;
            double num2 = 0.0;
            double num3 = 0.0;
            double num4 = 0.0;
            // If any of the four sizes is zero or negative, the array stays all zeros and the
            // image is drawn scaled to nothing.
            if ((((iHeight > 0.0) && (base.Rect.Height > 0.0)) && (iWidth > 0.0)) && (base.Rect.Width > 0.0))
            {
                double num5 = iWidth / iHeight;
                // An image wider in proportion than the rect is bounded by the width, otherwise by
                // the height; the other side follows from the ratio.
                if (num5 > (base.Rect.Width / base.Rect.Height))
                {
                    num3 = base.Rect.Width;
                    num4 = num3 / num5;
                }
                else
                {
                    num4 = base.Rect.Height;
                    num3 = num4 * num5;
                }
                // Leftover space is split equally on both sides, which centres the image.
                num = (base.Rect.Width - num3) / 2.0;
                num2 = (base.Rect.Height - num4) / 2.0;
                numArray2[0] = num;
                numArray2[1] = num2;
                numArray2[2] = num3;
                numArray2[3] = num4;
            }
            return numArray2;
        }

        /// <summary>
        /// Draws the image aspect-fitted rather than stretched.
        /// </summary>
        public void AddImage(System.Drawing.Image image)
        {
            this.SetImageAppearance(image, false);
        }

        /// <summary>
        /// Encodes the image once as JPEG into a memory stream that every DrawImage call shares.
        /// stretch true fills the whole rect, while false uses CalculateIconFit. Each target gets
        /// the image in both its "N" and "D" appearance forms.
        /// </summary>
        internal void SetImageAppearance(System.Drawing.Image image, bool stretch)
        {
            DraneZo.InteractiveFeatures.Annotations.AppearanceDictionary appearance = base.Appearance;
            MemoryStream stream = new MemoryStream();
            image.Save(stream, ImageFormat.Jpeg);
            double[] args = null;
            if (stretch)
            {
                args = new double[] { 0.0, 0.0, base.Rect.Width, base.Rect.Height };
            }
            else
            {
                args = this.CalculateIconFit((double) image.Width, (double) image.Height);
            }
            // When the engine dictionary's imethod_47 reports "Kids", the field is enumerated as
            // widget annotations and each widget gets its own appearance forms; otherwise the
            // field itself is the target.
            if (base.GetEngineDictionary().imethod_47("Kids"))
            {
                foreach (DraneZo.InteractiveFeatures.Annotations.WidgetAnnotation annotation2 in this)
                {
                    this.DrawImage(this.CreateAppearanceForm("N", annotation2), stream, args);
                    this.DrawImage(this.CreateAppearanceForm("D", annotation2), stream, args);
                }
            }
            else
            {
                this.DrawImage(this.CreateAppearanceForm("N", this), stream, args);
                this.DrawImage(this.CreateAppearanceForm("D", this), stream, args);
            }
        }

        /// <summary>
        /// Maps the MK TP number to IconCaptionPosition. Values 0 through 6 map in order, and any
        /// other value falls back to NoIcon.
        /// </summary>
        private IconCaptionPosition ConvertIntToIcPos(int value)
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

        /// <summary>
        /// Returns null when there is no MK entry or MK is not a dictionary; otherwise returns the
        /// key's value as read by PdfDictionaryHelper.smethod_0.
        /// </summary>
        private string GetMkString(string key)
        {
            if (!base.GetEngineDictionary().imethod_47("MK"))
            {
                return null;
            }
            IPdfDictionary interface5 = base.GetEngineDictionary()["MK"] as IPdfDictionary;
            if (interface5 == null)
            {
                return null;
            }
            return PdfDictionaryHelper.smethod_0(interface5, key);
        }

        /// <summary>
        /// EnsureMkDictionary runs first, so a field without MK gains one. If MK is still not a
        /// dictionary, the write is skipped without error.
        /// </summary>
        private void SetMkString(string key, string value)
        {
            DraneZo.InteractiveFeatures.Annotations.Characteristics.EnsureMkDictionary(base.GetEngineObject());
            IPdfDictionary interface5 = base.GetEngineDictionary()["MK"] as IPdfDictionary;
            if (interface5 != null)
            {
                interface5.imethod_46(key, new PdfString(base.GetEngineObject(), value));
            }
        }

        /// <summary>
        /// An icon is returned only when the MK entry under key is an IAnnotationDictionary; any
        /// other object type yields null.
        /// </summary>
        private XForm GetMkIcon(string key)
        {
            if (!base.GetEngineDictionary().imethod_47("MK"))
            {
                return null;
            }
            IPdfDictionary interface5 = base.GetEngineDictionary()["MK"] as IPdfDictionary;
            if (((interface5 != null) && interface5.imethod_47(key)) && ((interface5[key] as IAnnotationDictionary) != null))
            {
                return new XForm(interface5[key] as IAnnotationDictionary);
            }
            return null;
        }

        /// <summary>
        /// Replaces an MK icon entry. oldIcon is the current icon, read by the property setter, and
        /// it is handed to imethod_28().imethod_3 before the new icon is stored.
        /// </summary>
        private void SetMkIcon(XForm oldIcon, string key, XForm newIcon)
        {
            // The parameter name "value" matches the property setters that call this method.
            if (newIcon == null)
            {
                throw new System.ArgumentNullException("value");
            }

            if (oldIcon != null)
            {
                base.GetEngineObject().imethod_28().imethod_3(oldIcon.interface14_0);
            }
            DraneZo.InteractiveFeatures.Annotations.Characteristics.EnsureMkDictionary(base.GetEngineObject());
            IPdfDictionary interface5 = base.GetEngineDictionary()["MK"] as IPdfDictionary;
            if (interface5 != null)
            {
                interface5.imethod_46(key, newIcon.interface14_0);
            }
            // For the normal icon "I", the form is also registered in the "N" state resources and
            // painted there. This requires States["N"] to exist, because it is dereferenced
            // without a check.
            if (key == "I")
            {
                int num;
                string str;
                XFormCollection forms;
                int index = 0;
                // Picks the first free name among FRM0, FRM1 and so on; for example, with FRM0 and
                // FRM1 already present it settles on FRM2.
                do
                {
                    forms = this.States["N"].Resources.Forms;
                    str = string.Format("FRM{0}", index++);
                }
                while (forms[str] != null);
                newIcon.Name = str;
                this.States["N"].Resources.Forms.Add(newIcon);
                OperatorSelector visitor = new OperatorSelector(new Operator.BT());
                this.States["N"].Contents.Accept(visitor);
                // The icon drawing goes in at the Index of the first BT operator, or at 1 when
                // there is no BT.
                if (visitor.Selected.Count > 0)
                {
                    num = (visitor.Selected[0] as Operator).Index;
                }
                else
                {
                    num = 1;
                }
                // GSave and GRestore wrap the icon so that its translation matrix does not carry
                // over to the operators that follow.
                this.States["N"].Contents.Insert(num, new Operator.GSave(), new Operator.ConcatenateMatrix(1.0, 0.0, 0.0, 1.0, 31.9, 15.2), new Operator.Do(str), new Operator.GRestore());
            }
            // Every icon setter, whatever the key, resets the caption position to
            // CaptionBelowIcon.
            this.ICPosition = IconCaptionPosition.CaptionBelowIcon;
        }

        /// <summary>
        /// Sets the caption text of one appearance state. A missing state form is created first. An
        /// empty form is seeded from the "N" form, while a form with content has only its first
        /// ShowText replaced.
        /// </summary>
        private void SetStateCaption(string state, string caption)
        {
            if (this.States[state] == null)
            {
                this.EnsureAppearanceEntry();
                this.States[state] = XForm.smethod_0(base.GetEngineObject());
            }
            // Nothing more happens when there is no "N" form to copy from.
            XForm form = this.States["N"];
            if (form != null)
            {
                if (this.States[state].Contents.Count == 0)
                {
                    // Copies each entry of N's imethod_18 dictionary that the target lacks and
                    // leaves the target's own entries untouched.
                    foreach (string str in form.interface14_0.imethod_18().imethod_40())
                    {
                        if (!this.States[state].interface14_0.imethod_18().imethod_47(str))
                        {
                            this.States[state].interface14_0.imethod_18().imethod_50(str, form.interface14_0.imethod_18()[str]);
                        }
                    }
                    // Rebuilds the N program operator by operator, replacing every ShowText with
                    // one that shows caption at the same Index; other operators are passed through
                    // as the same objects.
                    Operator[] args = new Operator[form.Contents.Count];
                    int num = 0;
                    foreach (Operator operator2 in form.Contents)
                    {
                        if (operator2 is Operator.ShowText)
                        {
                            Operator.ShowText text = new Operator.ShowText(caption) {
                                Index = operator2.Index
                            };
                            args[num++] = text;
                        }
                        else
                        {
                            args[num++] = operator2;
                        }
                    }
                    this.States[state].Contents.Add(args);
                }
                else
                {
                    // In a state that already has content, the loop breaks after the first
                    // ShowText, so any later text runs keep their old text.
                    OperatorSelector selector = new OperatorSelector(new Operator.ShowText());
                    this.States[state].Contents.Accept(selector);
                    foreach (Operator.ShowText text2 in selector.Selected)
                    {
                        Operator.ShowText text3 = new Operator.ShowText(caption) {
                            Index = text2.Index
                        };
                        this.States[state].Contents.Replace(new Operator[] { text3 });
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs after base initialization and overwrites FT with Btn, along with the fixed Ff, F
        /// and H entries, for a newly created button.
        /// </summary>
        protected override void Initialize(Page page)
        {
            base.Initialize(page);
            base.GetEngineDictionary().imethod_50("FT", new PdfName("Btn"));
            base.GetEngineDictionary().imethod_50("Ff", new PdfNumber(65536.0));
            base.GetEngineDictionary().imethod_50("F", new PdfNumber(4.0));
            base.GetEngineDictionary().imethod_50("H", new PdfName("P"));
        }

        /// <summary>
        /// Multiplies each RGB channel by factor and truncates, keeping alpha. For example,
        /// (200,100,50) at 0.5 gives (100,50,25), and 255 at 0.85 gives 216. The factors used here
        /// are 0.5 and 0.85, which keep channels within 0–255.
        /// </summary>
        private System.Drawing.Color ScaleColor(System.Drawing.Color color, double factor)
        {
            return System.Drawing.Color.FromArgb(color.A, (int) (color.R * factor), (int) (color.G * factor), (int) (color.B * factor));
        }

        /// <summary>
        /// Returns the operator list for one appearance state: a filled box, an outline, a two-tone
        /// bevel and a single caption line. Only "D" changes the result, by darkening all colours
        /// and shifting the text.
        /// </summary>
        protected internal override IList createAppearanceProgram(DraneZo.InteractiveFeatures.Annotations.Annotation.AppearanceParameters parameters, DraneZo.InteractiveFeatures.Annotations.Annotation annotation)
        {
            // The caption is NormalCaption if set, else the field Value, else "".
            string normalCaption = this.NormalCaption;
            if ((normalCaption == null) || (normalCaption == ""))
            {
                normalCaption = base.Value;
            }
            if (normalCaption == null)
            {
                normalCaption = "";
            }
            // The font size is half the rect height capped at 14 (height 20 gives 10, height 40
            // gives 14), unless DefaultAppearance gives a positive size.
            double fontSize = base.Rect.Height / 2.0;
            if (fontSize > 14.0)
            {
                fontSize = 14.0;
            }
            string fontName = "Helv";
            if (base.DefaultAppearance != null)
            {
                if (base.DefaultAppearance.FontSize > 0.0)
                {
                    fontSize = base.DefaultAppearance.FontSize;
                }
                if ((base.DefaultAppearance.FontName != "") && (base.DefaultAppearance.FontName != null))
                {
                    fontName = base.DefaultAppearance.FontName;
                }
            }
            IList list = new ArrayList();
            // Despite its name, this variable holds the fill colour: LightGray unless the MK
            // background is a Color.
            System.Drawing.Color black = System.Drawing.Color.LightGray;
            if (base.Characteristics.Background is System.Drawing.Color)
            {
                black = (System.Drawing.Color) base.Characteristics.Background;
            }
            System.Drawing.Color color2 = System.Drawing.Color.Black;
            System.Drawing.Color white = System.Drawing.Color.White;
            System.Drawing.Color color4 = System.Drawing.Color.Black;
            // With a border colour, the light bevel edge uses that colour, and the dark edge and
            // outline use half of it; without one they are White and Black.
            if (base.Characteristics.Border is System.Drawing.Color)
            {
                white = (System.Drawing.Color) base.Characteristics.Border;
                color2 = this.ScaleColor(white, 0.5);
            }
            if (this.Color != null)
            {
                color4 = this.Color.ToRgb();
            }
            // The down state scales the fill, both edge colours and the text colour by 0.85.
            if (parameters.appearanceType == "D")
            {
                black = this.ScaleColor(black, 0.85);
                color2 = this.ScaleColor(color2, 0.85);
                white = this.ScaleColor(white, 0.85);
                color4 = this.ScaleColor(color4, 0.85);
            }
            list.Add(new Operator.GSave());
            list.Add(new Operator.Re(0.0, 0.0, base.Rect.Width, base.Rect.Height));
            list.Add(new Operator.SetRGBColor(black));
            list.Add(new Operator.Fill());
            list.Add(new Operator.SetRGBColorStroke(color2));
            list.Add(new Operator.Re(0.0, 0.0, base.Rect.Width, base.Rect.Height));
            list.Add(new Operator.ClosePathStroke());
            double x = 1.0;
            // Inside the rect by 1 unit, the left and top edges use the light colour in "N" and
            // the dark one otherwise; the right and bottom edges take the opposite colour.
            list.Add(new Operator.SetRGBColorStroke((parameters.appearanceType == "N") ? white : color2));
            list.Add(new Operator.MoveTo(x, x));
            list.Add(new Operator.LineTo(x, base.Rect.Height - x));
            list.Add(new Operator.LineTo(base.Rect.Width - x, base.Rect.Height - x));
            list.Add(new Operator.Stroke());
            list.Add(new Operator.SetRGBColorStroke((parameters.appearanceType == "N") ? color2 : white));
            list.Add(new Operator.MoveTo(base.Rect.Width - x, base.Rect.Height - x));
            list.Add(new Operator.LineTo(base.Rect.Width - x, x));
            list.Add(new Operator.LineTo(x, x));
            list.Add(new Operator.Stroke());
            // This baseline centres the font size vertically: height 20 and size 10 give 1 + (20 -
            // 10 - 2) / 2 = 5.
            double num3 = 1.0 + (((base.Rect.Height - fontSize) - 2.0) / 2.0);
            double num4 = 2.0;
            // The width falls back to rect width minus height when the caption cannot be measured.
            double width = base.Rect.Width - base.Rect.Height;
            DraneZo.Text.Font font = null;
            // The font is looked up in the state's resources, or in the form's default resources
            // when the state has none. Lookup failures are swallowed and leave font null.
            if (this.States != null)
            {
                if (this.States[parameters.appearanceType].Resources.Fonts != null)
                {
                    try
                    {
                        font = this.States[parameters.appearanceType].Resources.Fonts[fontName];
                    }
                    catch
                    {
                    }
                }
                else
                {
                    try
                    {
                        font = base.ownerDocument.Form.DefaultResources.Fonts[fontName];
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
                    // Measures the caption at fontSize through font.method_2().imethod_61. If that
                    // throws, the fallback width stays.
                    width = font.method_2().imethod_61(normalCaption, fontSize);
                }
                catch
                {
                }
            }
            double num5 = 0.0;
            if (base.Border != null)
            {
                num5 = base.Border.Width;
            }
            // Alignment from Q is used only when Q is present; otherwise the caption is centred.
            // Any other alignment value leaves the x offset at 2.
            switch ((base.GetEngineDictionary().imethod_47("Q") ? this.HorizontalAlignment : HorizontalAlignment.Center))
            {
                case HorizontalAlignment.Left:
                    // The left inset is twice the border width plus 1, so a border of 1 gives 3.
                    num4 = (num5 * 2.0) + 1.0;
                    break;

                case HorizontalAlignment.Center:
                    // For example, a rect width of 100 and a text width of 40 give 1 + (100 - 40 -
                    // 2) / 2 = 30.
                    num4 = 1.0 + ((base.Rect.Width - width) - 2.0) / 2.0;
                    break;

                case HorizontalAlignment.Right:
                    num4 = (base.Rect.Width - num5) - width - 1.0;
                    break;
            }
            // The down state moves the caption 1 unit right and 1 unit down.
            if (parameters.appearanceType == "D")
            {
                num4++;
                num3--;
            }
            list.Add(new Operator.BT());
            list.Add(new Operator.SetRGBColor(color4));
            list.Add(new Operator.SelectFont(fontName, fontSize));
            list.Add(new Operator.MoveTextPosition(num4, num3));
            list.Add(new Operator.ShowText(normalCaption));
            list.Add(new Operator.ET());
            // This GRestore balances the GSave that opens the list.
            list.Add(new Operator.GRestore());
            return list;
        }

        /// <summary>
        /// Inverse of ConvertIntToIcPos; any unlisted enum value writes 0.
        /// </summary>
        private int ConvertIcPosToInt(IconCaptionPosition position)
        {
            switch (position)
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

        /// <summary>
        /// Adds the image stream to form's image resources and paints it with a matrix that scales
        /// the unit image to placement[2] × placement[3] and moves it to (placement[0],
        /// placement[1]). A null form is skipped.
        /// </summary>
        private void DrawImage(XForm form, Stream stream, double[] placement)
        {
            if (form != null)
            {
                // Rewinds the stream because the same stream is drawn several times.
                stream.Seek(0L, SeekOrigin.Begin);
                // The name is read back at Count + 1 after the Add, so the Images indexer is
                // treated as 1-based.
                int index = form.Resources.Images.Count + 1;
                form.Resources.Images.Add(stream);
                string name = form.Resources.Images[index].Name;
                form.Contents.Add(new Operator.GSave(), new Operator.ConcatenateMatrix(placement[2], 0.0, 0.0, placement[3], placement[0], placement[1]), new Operator.Do(name), new Operator.GRestore());
            }
        }

        /// <summary>
        /// After base handling, rebuilds the "D" appearance of annotation from
        /// createAppearanceProgram, creating the form when it is absent.
        /// </summary>
        internal override void OnChanged(DraneZo.InteractiveFeatures.Annotations.Annotation annotation)
        {
            // Document.smethod_7 and smethod_8 bracket the work, and the finally block makes
            // smethod_8 run even when a step throws.
            Document.smethod_7();
            try
            {
                base.OnChanged(annotation);
                DraneZo.InteractiveFeatures.Annotations.AppearanceDictionary appearance = annotation.Appearance;
                XForm form = appearance["D"];
                if (form == null)
                {
                    form = XForm.smethod_0(base.GetEngineObject());
                    appearance["D"] = form;
                }
                // Registers "Helv" as Helvetica in the form resources, matching the default font
                // name in createAppearanceProgram.
                form.Resources.Fonts.method_3("Helv", "Helvetica");
                // The BBox matches the rect size and the matrix is reset, because the program
                // draws in rect-local coordinates from (0,0).
                form.BBox = new Rectangle(0.0, 0.0, base.Rect.Width, base.Rect.Height);
                form.Matrix = new DraneZo.DOM.Matrix();
                // Old content is cleared so that repeated changes do not stack programs.
                form.Contents.Clear();
                form.Contents.Add(this.createAppearanceProgram(new DraneZo.InteractiveFeatures.Annotations.Annotation.AppearanceParameters("D"), annotation));
            }
            finally
            {
                Document.smethod_8();
            }
        }

        /// <summary>
        /// Creates a new button on page inside rect.
        /// </summary>
        public ButtonField(Page page, Rectangle rect) : base(page, rect)
        {
        }

        /// <summary>
        /// Setting writes MK CA, rewrites the caption of the "N" state and calls NotifyChanged,
        /// which the rollover and alternate setters do not call.
        /// </summary>
        public string NormalCaption
        {
            get
            {
                return this.GetMkString("CA");
            }
            set
            {
                this.SetMkString("CA", value);
                this.SetStateCaption("N", value);
                this.NotifyChanged();
            }
        }

        /// <summary>
        /// Stored as MK RC; setting also rewrites the caption of the "R" appearance state.
        /// </summary>
        public string RolloverCaption
        {
            get
            {
                return this.GetMkString("RC");
            }
            set
            {
                this.SetMkString("RC", value);
                this.SetStateCaption("R", value);
            }
        }

        /// <summary>
        /// Stored as MK AC; setting also rewrites the caption of the "D" appearance state.
        /// </summary>
        public string AlternateCaption
        {
            get
            {
                return this.GetMkString("AC");
            }
            set
            {
                this.SetMkString("AC", value);
                this.SetStateCaption("D", value);
            }
        }

        /// <summary>
        /// Stored under MK I; setting also paints the icon into the "N" appearance. Setting null
        /// throws ArgumentNullException.
        /// </summary>
        public XForm NormalIcon
        {
            get
            {
                return this.GetMkIcon("I");
            }
            set
            {
                this.SetMkIcon(this.NormalIcon, "I", value);
            }
        }

        /// <summary>
        /// Stored under MK RI; setting changes only the MK entry and the caption position.
        /// </summary>
        public XForm RolloverIcon
        {
            get
            {
                return this.GetMkIcon("RI");
            }
            set
            {
                this.SetMkIcon(this.RolloverIcon, "RI", value);
            }
        }

        /// <summary>
        /// Stored under MK IX; setting changes only the MK entry and the caption position.
        /// </summary>
        public XForm AlternateIcon
        {
            get
            {
                return this.GetMkIcon("IX");
            }
            set
            {
                this.SetMkIcon(this.AlternateIcon, "IX", value);
            }
        }

        /// <summary>
        /// Each read returns a new IconFit over the engine object.
        /// </summary>
        public IconFit IconFit
        {
            get
            {
                return new IconFit(base.GetEngineObject());
            }
        }

        /// <summary>
        /// Reads MK TP and defaults to 0 (NoIcon) when TP or MK is absent; setting creates MK when
        /// needed.
        /// </summary>
        public IconCaptionPosition ICPosition
        {
            get
            {
                if (base.GetEngineDictionary().imethod_47("MK"))
                {
                    return this.ConvertIntToIcPos(PdfDictionaryHelper.smethod_6(base.GetEngineDictionary()["MK"].imethod_18(), "TP", 0));
                }
                return IconCaptionPosition.NoIcon;
            }
            set
            {
                DraneZo.InteractiveFeatures.Annotations.Characteristics.EnsureMkDictionary(base.GetEngineObject());
                base.GetEngineDictionary()["MK"].imethod_18().imethod_46("TP", new PdfNumber((double) this.ConvertIcPosToInt(value)));
            }
        }
    }
}
