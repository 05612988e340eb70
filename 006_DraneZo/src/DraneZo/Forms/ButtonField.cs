/*
 * Models a clickable form button whose captions, icons and caption placement live in its MK
 * dictionary, and which draws its own appearance streams. Setting a caption stores it in MK and
 * rewrites the text of an appearance form, while setting an icon registers the icon form and, for
 * the primary icon, splices a draw into the form under the same state key the normal caption uses.
 * BuildAppearanceOperators produces the background, border and caption operators, and
 * UpdateAppearance appends them for a second, darkened state. The Export and Import methods carry
 * captions, icons, icon fit and caption position to and from FieldExportData.
 */
using DraneZo.Annotations;
using DraneZo.Forms;
using DraneZo.Text;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DraneZo.Operators;
using Image = System.Drawing.Image;
using op = DraneZo.Operators;
using TextShowOperator = DraneZo.Operators.TextShowOperator;

namespace DraneZo.Forms
{
    /// <summary>
    /// Implements button field.
    /// </summary>
    public class ButtonField : Field
    {

        #region Properties/Normal

        private string GetPropertyString(string propName)
        {
            // Returns null when the MK entry is absent or is not a dictionary, so the getters of a
            // fresh button read null rather than throwing.
            if (GetFieldDictionary().ContainsKey("MK"))
            {
                INamedValueMap dict = GetFieldDictionary()["MK"] as INamedValueMap;
                if (dict != null)
                {
                    return CommonHelpers.GetStringEntry(dict, propName);
                }
            }
            return null;
        }

        /// <summary>
        /// EnsureAppearanceDictionary runs first so that the MK lookup on the next line finds a
        /// dictionary. The value is stored as EncodedText2 built on the engine object cast to
        /// DocumentContext, so that object must be a DocumentContext or the cast throws.
        /// </summary>
        private void SetPropertyString(string propName, string propValue)
        {
            DraneZo.Annotations.Characteristics.EnsureAppearanceDictionary(GetEngineObject());
            INamedValueMap dict = GetFieldDictionary()["MK"] as INamedValueMap;
            if (dict != null)
            {
                dict.AddChild(propName, new EncodedText2((DocumentContext)GetEngineObject(), propValue));
            }
        }

        /// <summary>
        /// Gets or sets NormalCaption property.
        /// </summary>
        public string NormalCaption
        {
            get { return GetPropertyString("CA"); }
            set
            {
                // The value goes to MK and into an appearance form. Only this caption setter also
                // calls UpdateAppearence; the rollover and alternate setters leave the other
                // states as they are.
                SetPropertyString("CA", value);
                SetCaptionToAppearence(MessageLookup.DecodeString(1580565994), value);
                UpdateAppearence();
            }
        }

        /// <summary>
        /// Gets or sets RolloverCaption property.
        /// </summary>
        public string RolloverCaption
        {
            get { return GetPropertyString("RC"); }
            set
            {
                // Stores RC and rewrites the caption text in the form under the rollover state
                // key, with no full appearance update afterwards.
                SetPropertyString("RC", value);
                SetCaptionToAppearence(MessageLookup.DecodeString(1580666656), value);
            }
        }

        /// <summary>
        /// Gets or sets AlternateCaption property.
        /// </summary>
        public string AlternateCaption
        {
            get { return GetPropertyString("AC"); }
            set
            {
                // Stores AC and rewrites the caption text in the form under the alternate state
                // key. That key is the same one AddImage and UpdateAppearance use for their second
                // state.
                SetPropertyString("AC", value);
                SetCaptionToAppearence(MessageLookup.DecodeString(1580717241), value);
            }
        }

        /// <summary>
        /// Builds a new XForm wrapper on each call. It returns null when MK is missing, the entry
        /// is missing, or the entry is not an IChannelState.
        /// </summary>
        private XForm GetPropertyXForm(string propName)
        {
            if (GetFieldDictionary().ContainsKey("MK"))
            {
                INamedValueMap dict = GetFieldDictionary()["MK"] as INamedValueMap;
                if (dict != null && dict.ContainsKey(propName) && dict[propName] is IChannelState)
                {
                    return new XForm(dict[propName] as IChannelState);
                }
            }
            return null;
        }

        /// <summary>
        /// Takes the previous form (old), the MK key it lives under, and the new form. A null new
        /// form is rejected before anything is changed, and the exception names the property
        /// setter's parameter.
        /// </summary>
        private void SetPropertyXForm(XForm old, string propName, XForm settedXFortm)
        {
            if (settedXFortm == null)
            {
                throw new ArgumentNullException("value");
            }

            // Removes the previous icon object from the registry before the MK key is pointed at
            // the replacement, so the old form is not left registered.
            if (old != null)
            {
                GetEngineObject().GetRegistry().Remove(old.PdfXForm);
            }
            DraneZo.Annotations.Characteristics.EnsureAppearanceDictionary(GetEngineObject());
            INamedValueMap dict = GetFieldDictionary()["MK"] as INamedValueMap;
            if (dict != null)
            {
                dict.AddChild(propName, settedXFortm.PdfXForm);
            }
            
            // Only the primary icon (I) is also drawn into the form under the normal caption's
            // state key; the rollover (RI) and alternate (IX) icons are stored in MK only.
            if (propName == "I")
            {
                int index = 0;
                XFormCollection col = States[MessageLookup.DecodeString(1580565994)].GetResources().Forms;
                string content;
                // Probes Fm0, Fm1, … until a name is free in that form's XObject resources. For
                // example, if Fm0 and Fm1 are taken, the icon is named Fm2.
                do
                {
                    content = string.Format("Fm{0}", index++);
                }
                while (col[content] != null);

                // The name must be set before Add so that the resource is registered under the
                // same name the Do operator below refers to.
                settedXFortm.Name = content;
                States[MessageLookup.DecodeString(1580565994)].GetResources().Forms.Add(settedXFortm);

                // Finds the BT operators so the icon draw can go before the first text block and
                // be painted under the caption. If there is no BT, the draw is inserted at index
                // 1.
                OperatorSelector selector = new OperatorSelector(new BT());
                States[MessageLookup.DecodeString(1580565994)].Contents.Accept(selector);
                int idxIns = 1;
                if (selector.Selected.Count > 0)
                {
                    idxIns = selector.Selected[0].Index;
                }

                // The draw is wrapped in GSave and GRestore so that its fixed translation of
                // (31.9, 15.2), at scale 1, does not leak into the operators that follow.
                States[MessageLookup.DecodeString(1580565994)].Contents.Insert(idxIns,
                    new GSave(), new ConcatenateMatrix(1, 0, 0, 1, 31.9, 15.2),
                    new Do(content), new GRestore());
            }
            // Any icon assignment forces the caption position to caption-below-icon and overwrites
            // a value set earlier.
            ICPosition = IconCaptionPosition.CaptionBelowIcon;
        }

        /// <summary>
        /// Puts the caption into the form under appName, creating that form if it does not exist.
        /// It then copies the normal form into it or edits its text, depending on whether the form
        /// already has content.
        /// </summary>
        private void SetCaptionToAppearence(string appName, string caption)
        {
            if (States[appName] == null)
            {
                this.CheckNormalApperance();
                States[appName] = XForm.CreateNewForm((DocumentContext)GetEngineObject());
            }
            XForm xForm = States[MessageLookup.DecodeString(1580565994)];
            if (xForm != null)
            {
                // For an empty target, the dictionary entries missing from it are copied from the
                // source form. Its operators are then cloned in order, with every ShowText
                // replaced by one carrying the new caption at the same Index.
                if (States[appName].Contents.IsEmpty())
                {
                    foreach (string key in xForm.PdfXForm.ToDictionary().Keys())
                    {
                        if (States[appName].PdfXForm.ToDictionary().ContainsKey(key))
                        {
                            continue;
                        }
                        States[appName].PdfXForm.ToDictionary().SetChild(key, xForm.PdfXForm.ToDictionary()[key]);
                    }
                    DraneZo.Operators.Operator[] ops = new DraneZo.Operators.Operator[xForm.Contents.Count];
                    int idx = 0;
                    foreach (var op in xForm.Contents)
                    {
                        if (op is DraneZo.Operators.ShowText)
                        {
                            DraneZo.Operators.ShowText st = new DraneZo.Operators.ShowText(caption);
                            st.Index = op.Index;
                            ops[idx++] = st;
                        }
                        else
                        {
                            ops[idx++] = op;
                        }
                    }
                    States[appName].Contents.Add(ops);
                }
                else
                {
                    // For a target that already has content, only the first ShowText is replaced,
                    // because of the break. Any later text operators keep their old strings.
                    OperatorSelector os = new OperatorSelector(new DraneZo.Operators.ShowText());
                    States[appName].Contents.Accept(os);
                    foreach (DraneZo.Operators.ShowText st in os.Selected)
                    {
                        DraneZo.Operators.ShowText replace = new DraneZo.Operators.ShowText(caption);
                        replace.Index = st.Index;
                        States[appName].Contents.Replace(replace);
                        break;
                    }
                }
            }
        }

        #endregion

        #region Properties/Rollover

        /// <summary>
        /// Gets or sets NormalIcon property.
        /// </summary>
        public XForm NormalIcon
        {
            // The getter returns a new wrapper, and it is also what the setter passes as the old
            // form to be removed from the registry.
            get { return GetPropertyXForm("I"); }
            set { SetPropertyXForm(NormalIcon, "I", value); }
        }

        /// <summary>
        /// Gets or sets RolloverIcon property.
        /// </summary>
        public XForm RolloverIcon
        {
            // Like NormalIcon but stored under RI, so it is never drawn into the normal form and
            // never given an Fm name.
            get { return GetPropertyXForm("RI"); }
            set { SetPropertyXForm(RolloverIcon, "RI", value); }
        }

        /// <summary>
        /// Gets or sets AlternateIcon property.
        /// </summary>
        public XForm AlternateIcon
        {
            // Stored under IX. As with every icon setter, this one also forces ICPosition to
            // caption-below-icon.
            get { return GetPropertyXForm("IX"); }
            set { SetPropertyXForm(AlternateIcon, "IX", value); }
        }

        /// <summary>
        /// Gets IconFit property.
        /// </summary>
        public IconFit IconFit
        {
            // A new IconFit wrapper over the engine object is built on each access, so successive
            // reads and writes go through separate instances.
            get { return new IconFit(GetEngineObject()); }
        }

        #endregion

        #region Methods/Rollover

        /// <summary>
        /// Gets or sets IconCaptionPosition property.
        /// </summary>
        public IconCaptionPosition ICPosition
        {
            get
            {
                // A missing MK dictionary, a missing TP, or an unknown number all read as NoIcon.
                // TP defaults to 0 here, and 0 maps to NoIcon.
                if (GetFieldDictionary().ContainsKey("MK"))
                {
                    return GetIconCaptionPositionFromInt(CommonHelpers.GetIntEntry(GetFieldDictionary()["MK"].ToDictionary(), "TP", 0));
                }
                return IconCaptionPosition.NoIcon;
            }
            set
            {
                // Creates MK if needed and then overwrites TP with the number from
                // GetNumFromIconCaptionPosition.
                DraneZo.Annotations.Characteristics.EnsureAppearanceDictionary(GetEngineObject());
                GetFieldDictionary()["MK"].ToDictionary().AddChild("TP", new NumericValue4(GetNumFromIconCaptionPosition(value)));
            }
        }

        /// <summary>
        /// Fits an image of xDim by yDim into the field rectangle, keeping its aspect ratio and
        /// centering it. It returns {x, y, width, height}.
        /// </summary>
        private double[] CalulateCoords(double xDim, double yDim)
        {
            Rectangle r;
            double[] coords = new double[4];
            double retW, retH, k;
            double retX = 0, retY = 0;
            retH = 0;
            retW = 0;

            r = this.GetRectangle(true);

            // If any dimension is zero or negative, the result stays all zeros, and the image
            // would then be drawn with a zero-size matrix.
            if ((yDim > 0) && (r.Height > 0) && (xDim > 0) && (r.Width > 0))
            {
                k = (xDim / yDim);
                double rk = (r.Width / r.Height);
                // Example: a 200×100 image in a 100×100 field gives k = 2 and rk = 1. Width limits
                // the fit, so retW = 100 and retH = 50, and centering gives retX = 0 and retY =
                // 25.
                if (k > rk)
                {
                    retW = r.Width;
                    retH = retW / k;
                }
                else
                {
                    retH = r.Height;
                    retW = retH * k;
                }
                retX = (r.Width - retW) / 2;
                retY = (r.Height - retH) / 2;

                coords[0] = retX;
                coords[1] = retY;
                coords[2] = retW;
                coords[3] = retH;
            }
            return coords;
        }

        /// <summary>
        /// Adds image to the appearance of the field.
        /// </summary>
        public void AddImage(System.Drawing.Image image)
        {
            // Adds the image fitted and centered, not stretched, to the appearance forms.
            SetIconImage(image, false);
        }

        internal void SetIconImage(System.Drawing.Image image, bool stretch)
        {
            // The discard evaluates the Appearance getter for its effect on access before the
            // image forms are built.
            _ = Appearance;
            ImageExportSettings xf = new ImageExportSettings();
            xf.SetSourceImage(image);

            AddImage(xf, image.Width, image.Height, stretch);
        }

        internal void SetIconStream(Stream imageStream, bool stretch)
        {
            _ = Appearance;

            // The same stream is used twice: first to decode the image for its pixel size, then as
            // the export settings' output stream.
            System.Drawing.Image img = System.Drawing.Image.FromStream(imageStream);
            ImageExportSettings xf = new ImageExportSettings();
            xf.SetSourceImage(img);
            xf.SetOutputStream(imageStream);

            AddImage(xf, img.Width, img.Height, stretch);
        }


        /// <summary>
        /// With stretch the image fills the whole rectangle from its origin; without it,
        /// CalulateCoords preserves the aspect ratio. The coordinates are computed once from the
        /// field's own rectangle and reused for every widget.
        /// </summary>
        private void AddImage(ImageExportSettings xf, int xDim, int yDim, bool stretch)
        {
            double[] coords = null;
            Rectangle r = GetRectangle(true);

            if (stretch == true)
            {
                coords = new double[4] { 0, 0, (double)r.Width, (double)r.Height };
            }
            else
            {
                coords = CalulateCoords(xDim, yDim);
            }
                
            // A field with Kids gets the image in each widget's forms, while a field without them
            // draws into its own. In both cases the image goes into two states: the key used by
            // NormalCaption and the key used by AlternateCaption.
            if (GetFieldDictionary().ContainsKey("Kids"))
            {
                foreach (WidgetAnnotation annot in this)
                {
                    AddImage(BuildAppearanceForm(MessageLookup.DecodeString(1580565994), annot), xf, coords);
                    AddImage(BuildAppearanceForm(MessageLookup.DecodeString(1580717241), annot), xf, coords);
                }
            }
            else
            {
                AddImage(BuildAppearanceForm(MessageLookup.DecodeString(1580565994), this), xf, coords);
                AddImage(BuildAppearanceForm(MessageLookup.DecodeString(1580717241), this), xf, coords);
            }
        }

        IconCaptionPosition GetIconCaptionPositionFromInt(int num)
        {
            // Inverse of GetNumFromIconCaptionPosition. Values outside 0–6 fall back to NoIcon
            // rather than failing.
            switch (num)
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
        #endregion

        /// <summary>
        /// Updates the appearance of the widget.
        /// </summary>
        /// <param name="widget">The widget.</param>
        internal override void UpdateAppearance(Annotation widget)
        {
            // Returns before the lazy-update bracket opens, so a skipped update leaves the
            // document's bracket calls balanced.
            if (NeedsSkipUpdatingAppearance)
                return;

            // The finally block makes sure EndLazyAppearanceUpdateInvocation runs even if building
            // the appearance throws.
            Document.BeginLazyAppearanceUpdateInvocation();
            try
            {
                base.UpdateAppearance(widget);
                // After the base update, operators built for the alternate-caption state key are
                // appended to that state's form. Because the key matches, BuildAppearanceOperators
                // darkens the colors and offsets the text.
                BuildAppearanceForm(MessageLookup.DecodeString(1580717241), widget).Contents.Add(
                    BuildAppearanceOperators(new Annotation.AppearanceStateKey(MessageLookup.DecodeString(1580717241)), widget));
            }
            finally
            {
                Document.EndLazyAppearanceUpdateInvocation();
            }
        }

        internal override void SetDefaultEntries(DocumentContext context)
        {
            // The base defaults are written first. The four SetChild calls then overwrite any
            // same-keyed entries with this button's values.
            base.SetDefaultEntries(context);

            GetFieldDictionary().SetChild(MessageLookup.DecodeString(1581196324), new PathReference(MessageLookup.DecodeString(1581216402)));
            GetFieldDictionary().SetChild(MessageLookup.DecodeString(1581219054), new NumericValue4(65536));
            GetFieldDictionary().SetChild(MessageLookup.DecodeString(1580565794), new NumericValue4(4));
            GetFieldDictionary().SetChild(MessageLookup.DecodeString(1580565810), new PathReference(MessageLookup.DecodeString(1580727666)));
        }

        /// <summary>
        /// Scales the R, G and B channels by coeff and truncates them, keeping alpha unchanged. For
        /// example, (200, 200, 200) at 0.85 becomes (170, 170, 170).
        /// </summary>
        System.Drawing.Color MakeColorMore(System.Drawing.Color color, double coeff)
        {
            return System.Drawing.Color.FromArgb(
                color.A, 
                (int)(color.R * coeff), 
                (int)(color.G * coeff), 
                (int)(color.B * coeff));
        }

        internal override bool SupportsAppearance() { return true; }

        /// <summary>
        /// Builds one state's operators in this order: background fill, border by style, then a
        /// single text block holding the caption. NormalCaption is used first, then Value, then an
        /// empty string.
        /// </summary>
        internal override List<Operator> BuildAppearanceOperators(Annotation.AppearanceStateKey appearanceKey, Annotation annot)
        {
            string caption = this.NormalCaption;
            if ((caption == null) || (caption == string.Empty))
                caption = this.Value;
            if (caption == null)
                caption = string.Empty;

            // Alowed max font size ~14.0
            double fontSize = this.Rect.Height / 2;
            // A 20-unit-high field gets a size of 10, and a 40-unit-high one is capped at 14. A
            // positive DefaultAppearance font size replaces this value without the cap.
            if (fontSize > 14.0) fontSize = 14.0;
            string fontName = "Helv";

            if (DefaultAppearance != null)
            {
                if (DefaultAppearance.FontSize > 0)
                    fontSize = DefaultAppearance.FontSize;

                if (DefaultAppearance.FontName != string.Empty && DefaultAppearance.FontName != null)
                    fontName = DefaultAppearance.FontName;
            }

            List<Operator> result = new List<Operator>();

            System.Drawing.Color colbkg = System.Drawing.Color.LightGray;
            // A background color with zero alpha counts as unset and gives light gray.
            if (Characteristics.Background.A != 0)
                colbkg = Characteristics.Background;

            System.Drawing.Color border = Characteristics.Border;

            System.Drawing.Color textcolor = System.Drawing.Color.Black;
            if (this.Color != null)
                textcolor = this.Color.ToRgb();

            // For the alternate-caption key, background and text are both scaled to 85%, so that
            // state draws darker.
            if (appearanceKey.Name == MessageLookup.DecodeString(1580717241))
            {
                colbkg = MakeColorMore(colbkg, 0.85);
                textcolor = MakeColorMore(textcolor, 0.85);
            }

            Rectangle rect = annot.GetRectangle(true);
            result.Add(new SetRGBColor(colbkg));
            // The fill covers the whole annotation rectangle, from its origin, in form space.
            result.Add(new op.Re(0, 0, rect.Width, rect.Height));
            result.Add(new op.Fill());

            if (Border != null)
            {
                switch (Border.Style)
                {
                    case DraneZo.Annotations.BorderStyle.Solid:
                        result.Add(new SetRGBColorStroke(border));
                        result.Add(new SetLineWidth(Border.Width));
                        // The rectangle is inset by half the line width so the stroke stays inside
                        // the bounds. A width of 2 on a 100×20 field gives re(1, 1, 98, 18).
                        result.Add(new op.Re(Border.Width / 2, Border.Width / 2, rect.Width - Border.Width, rect.Height - Border.Width));
                        result.Add(new ClosePathStroke());
                        break;
                    case DraneZo.Annotations.BorderStyle.Beveled:
                        // The beveled style fills a white band along the left and top edges
                        // between the Border.Width and 2×Border.Width insets. It then fills the
                        // bottom-right band with the background darkened to 85%, and strokes the
                        // outer rectangle last.
                        result.Add(new SetGray(1));
                        result.Add(new op.MoveTo(Border.Width, Border.Width));
                        result.Add(new op.LineTo(Border.Width, rect.Height - Border.Width));
                        result.Add(new op.LineTo(rect.Width - Border.Width, rect.Height - Border.Width));
                        result.Add(new op.LineTo(rect.Width - Border.Width * 2, rect.Height - Border.Width * 2));
                        result.Add(new op.LineTo(Border.Width * 2, rect.Height - Border.Width * 2));
                        result.Add(new op.LineTo(Border.Width * 2, Border.Width * 2));
                        result.Add(new op.Fill());
                        result.Add(new SetRGBColor(MakeColorMore(colbkg, 0.85)));
                        result.Add(new op.MoveTo(rect.Width - Border.Width, rect.Height - Border.Width));
                        result.Add(new op.LineTo(rect.Width - Border.Width, Border.Width));
                        result.Add(new op.LineTo(Border.Width, Border.Width));
                        result.Add(new op.LineTo(Border.Width * 2, Border.Width * 2));
                        result.Add(new op.LineTo(rect.Width - Border.Width * 2, Border.Width * 2));
                        result.Add(new op.LineTo(rect.Width - Border.Width * 2, rect.Height - Border.Width * 2));
                        result.Add(new op.Fill());
                        result.Add(new SetRGBColorStroke(border));
                        result.Add(new SetLineWidth(Border.Width));
                        result.Add(new op.Re(Border.Width / 2, Border.Width / 2, rect.Width - Border.Width, rect.Height - Border.Width));
                        result.Add(new ClosePathStroke());
                        break;
                    case DraneZo.Annotations.BorderStyle.Underline:
                        result.Add(new SetRGBColorStroke(border));
                        result.Add(new SetLineWidth(Border.Width));
                        result.Add(new op.MoveTo(0, Border.Width / 2));
                        result.Add(new op.LineTo(rect.Width, Border.Width / 2));
                        result.Add(new ClosePathStroke());
                        break;
                    case DraneZo.Annotations.BorderStyle.Dashed:
                        result.Add(new SetRGBColorStroke(border));
                        result.Add(new SetLineWidth(Border.Width));
                        // A single dash length of 3 with phase 0 gives 3 units on and 3 units off.
                        // This is the only style that sets a dash.
                        result.Add(new SetDash(new int[1] { 3 }, 0));
                        result.Add(new op.Re(Border.Width / 2, Border.Width / 2, rect.Width - Border.Width, rect.Height - Border.Width));
                        result.Add(new Stroke());
                        break;
                    case DraneZo.Annotations.BorderStyle.Inset:
                        // The inset style uses the same two polygons as the beveled one, but with
                        // fixed grays of 50% white on the left and top and 85% white on the bottom
                        // and right, instead of white and the darkened background.
                        result.Add(new SetRGBColor(MakeColorMore(System.Drawing.Color.White, 0.5)));
                        result.Add(new op.MoveTo(Border.Width, Border.Width));
                        result.Add(new op.LineTo(Border.Width, rect.Height - Border.Width));
                        result.Add(new op.LineTo(rect.Width - Border.Width, rect.Height - Border.Width));
                        result.Add(new op.LineTo(rect.Width - Border.Width * 2, rect.Height - Border.Width * 2));
                        result.Add(new op.LineTo(Border.Width * 2, rect.Height - Border.Width * 2));
                        result.Add(new op.LineTo(Border.Width * 2, Border.Width * 2));
                        result.Add(new op.Fill());
                        result.Add(new SetRGBColor(MakeColorMore(System.Drawing.Color.White, 0.85)));
                        result.Add(new op.MoveTo(rect.Width - Border.Width, rect.Height - Border.Width));
                        result.Add(new op.LineTo(rect.Width - Border.Width, Border.Width));
                        result.Add(new op.LineTo(Border.Width, Border.Width));
                        result.Add(new op.LineTo(Border.Width * 2, Border.Width * 2));
                        result.Add(new op.LineTo(rect.Width - Border.Width * 2, Border.Width * 2));
                        result.Add(new op.LineTo(rect.Width - Border.Width * 2, rect.Height - Border.Width * 2));
                        result.Add(new op.Fill());
                        result.Add(new SetRGBColorStroke(border));
                        result.Add(new SetLineWidth(Border.Width));
                        result.Add(new op.Re(Border.Width / 2, Border.Width / 2, rect.Width - Border.Width, rect.Height - Border.Width));
                        result.Add(new Stroke());
                        break;
                }
            }

            DraneZo.Text.Font font = null;
            // Centers the text baseline vertically with a one-unit margin. For height 20 and font
            // size 10, textY = 1 + (20 − 10 − 2) / 2 = 5.
            double textY = 1 + (rect.Height - fontSize - 2) / 2;
            double textX = 2;
            // The fallback text width is used when no font resource is found or measuring fails.
            // For a 100×20 field it is 80.
            double textW = rect.Width - rect.Height;

            font = null;

            if (States != null)
            {
                // The font is looked up first in the resources of the form under this state key,
                // then in the form's default resources. No lookup happens when States is null.
                DraneZo.Text.FontCollection fonts = this.States[appearanceKey.Name].GetResources().Fonts;
                if ((fonts != null) && (fonts.Contains(fontName)))
                {
                    font = fonts[fontName];
                }
                else
                {
                    if ((DocumentSource2.Form.DefaultResources != null) && DocumentSource2.Form.DefaultResources.Fonts.Contains(fontName))
                    {
                        font = DocumentSource2.Form.DefaultResources.Fonts[fontName];
                    }
                }
            }

            if (font != null)
            {
                try
                {
                    // Any exception from measuring is swallowed, leaving the fallback width.
                    textW = font.GetFontResource().MeasureString(caption, fontSize);
                }
                catch { }
            }

            double thickness = 0;
            if (Border != null)
                thickness = Border.Width;
            HorizontalAlignment alignment = HorizontalAlignment.Center;
            // The alignment is centered unless the field dictionary has its own alignment entry.
            if (GetFieldDictionary().ContainsKey(MessageLookup.DecodeString(1580566010)))
                alignment = TextHorizontalAlignment;
            switch (alignment)
            {
                case HorizontalAlignment.Left:
                    textX = thickness * 2 + 1;
                    break;
                case HorizontalAlignment.Center:
                    // Example: width 100 and fallback text width 80 give textX = 1 + (100 − 80 −
                    // 2) / 2 = 10.
                    textX = 1 + (rect.Width - textW - 2) / 2;
                    break;
                case HorizontalAlignment.Right:
                    // Right alignment subtracts the border thickness once, while left alignment
                    // adds it twice.
                    textX = rect.Width - thickness - textW - 1;
                    break;
            }

            //Raising "pressed" text by 1px
            if (appearanceKey.Name == MessageLookup.DecodeString(1580717241))
            {
                // In code terms the text moves one unit right and one unit down, since y
                // decreases, for the alternate-caption key only. From (10, 5) it goes to (11, 4).
                textX++;
                textY--;
            }

            result.Add(new BT());
            result.Add(new SetRGBColor(textcolor));
            // Only the font name is written into the text operators, so the name must resolve in
            // the form's resources when the appearance is drawn.
            result.Add(new SelectFont(fontName, fontSize));
            result.Add(new MoveTextPosition(textX, textY));
            result.Add(new ShowText(caption));
            result.Add(new ET());

            return result;
        }

        int GetNumFromIconCaptionPosition(IconCaptionPosition val)
        {
            // Inverse of GetIconCaptionPositionFromInt. The number is written to TP by the
            // ICPosition setter.
            switch (val)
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

        private string GetButtonFieldValue()
        {
            // Returns the text of the first text-show operator in the normal appearance, or an
            // empty string when there is none.
            foreach (Operator op in this.NormalAppearance.Contents)
            {
                if (op is TextShowOperator)
                {
                    TextShowOperator textShowOperator = op as TextShowOperator;
                    string txt = textShowOperator.Text;
                    return txt;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// A null form is skipped without error. The image is registered in the form's resources,
        /// and a draw of it is appended inside a saved and restored graphics state.
        /// </summary>
        private void AddImage(XForm xform, ImageExportSettings im, double[] coords)
        {
            if (xform != null)
            {
                // The position computed as the count plus one before the Add is where the newly
                // added image is read back, to get the name its Do operator refers to.
                int l = xform.GetResources().Images.Count + 1;
                xform.GetResources().Images.Add(im);
                string imageId = xform.GetResources().Images[l].Name;
                // The matrix [w 0 0 h x y] scales the unit image square to the computed width and
                // height and places it at (x, y).
                xform.Contents.Add(new Operator[]{
                    new GSave(), 
                    new op.ConcatenateMatrix(coords[2], 0, 0, coords[3], coords[0], coords[1]), 
                    new op.Do(imageId), 
                    new GRestore()
                });
            }
        }

        internal override FieldExportData ExportFieldData(out FieldSerializationResult result, ExportFieldsOptions options)
        {
            // The base data is filled first. A missing rectangle is reported as an error, but
            // export still continues and returns data.
            FieldExportData data = base.ExportFieldData(out result, options);
            data.FieldType = DraneZo.Forms.FieldType.Button;

            if (data.Rectangle == null)
            {
                result.ReportStatus(FieldSerializationStatus.Error, MessageLookup.DecodeString(1581036227));
            }

            if (GetFieldDictionary().ContainsKey(MessageLookup.DecodeString(1580565914)))
            {
                data.Value = Value;
            }

            // Each caption and icon is exported only when it is present. Icons are converted
            // through ToXmlData and report into the same result.
            if (NormalCaption != null)
            {
                data.Characteristics.NormalCaption = NormalCaption;
            }
            if (RolloverCaption != null)
            {
                data.Characteristics.RolloverCaption = RolloverCaption;
            }
            if (AlternateCaption != null)
            {
                data.Characteristics.AlternateCaption = AlternateCaption;
            }

            if (NormalIcon != null)
            {
                data.Characteristics.NormalIcon = NormalIcon.ToXmlData(options, result);
            }
            if (RolloverIcon != null)
            {
                data.Characteristics.RolloverIcon = RolloverIcon.ToXmlData(options, result);
            }
            if (AlternateIcon != null)
            {
                data.Characteristics.AlternateIcon = AlternateIcon.ToXmlData(options, result);
            }

            INamedValueMap mk = null;
            if (GetFieldDictionary().ContainsKey("MK"))
            {
                mk = GetFieldDictionary()["MK"].ToDictionary();
            }

            if (mk != null && mk.ContainsKey(MessageLookup.DecodeString(1581036256)))
            {
                INamedValueMap iconFit = mk[MessageLookup.DecodeString(1581036256)].ToDictionary();
                if (iconFit != null)
                {
                    // Only the IconFit parts whose keys exist in the dictionary are copied; the
                    // values themselves are read through the IconFit wrapper.
                    data.Characteristics.IconFit = new ScalingSettings();
                    if (iconFit.ContainsKey(MessageLookup.DecodeString(1581036283)))
                        data.Characteristics.IconFit.Reason = this.IconFit.ScalingReason;
                    if (iconFit.ContainsKey(MessageLookup.DecodeString(1580566002)))
                        data.Characteristics.IconFit.Mode = this.IconFit.ScalingMode;

                    // The leftover pair is exported only when the stored array holds exactly two
                    // numbers.
                    if (iconFit.ContainsKey(MessageLookup.DecodeString(1580727373)) &&
                        iconFit[MessageLookup.DecodeString(1580727373)].GetSdl().GetCount() == 2)
                    {
                        data.Characteristics.IconFit.Matrix = new double[2];
                        data.Characteristics.IconFit.Matrix[0] = this.IconFit.LeftoverLeft;
                        data.Characteristics.IconFit.Matrix[1] = this.IconFit.LeftoverBottom;
                    }

                    if (iconFit.ContainsKey(MessageLookup.DecodeString(1581036274)))
                        data.Characteristics.IconFit.SpreadOnBorder = this.IconFit.SpreadOnBorder;
                }
            }

            // The caption position is exported only when TP is stored explicitly, so the NoIcon
            // default is not written out.
            if (mk != null && mk.ContainsKey("TP"))
            {
                data.Characteristics.ICPosition = ICPosition;
            }

            return data;
        }

        internal override FieldSerializationResult ImportFieldData(FieldExportData field, ImportFieldsOptions options)
        {
            var result = base.ImportFieldData(field, options);

            // As in export, a missing rectangle is reported but does not stop the import.
            if (field.Rectangle == null)
            {
                result.ReportStatus(FieldSerializationStatus.Error, "Fields only support resolved rectangle values");
            }

            if (field.Value != null)
            {
                Value = field.Value;
            }            

            // The MK characteristics are applied before FromXfdfWidget runs.
            FromXfdfMediaBox(field, options, result);
            FromXfdfWidget(field, options, result);

            return result;
        }

        private void FromXfdfMediaBox(FieldExportData field, ImportFieldsOptions options, FieldSerializationResult result)
        {
            if (field == null)
                return;

            if (field.Characteristics == null)
                return;

            // The captions go through the property setters, so each one also rewrites its
            // appearance form. A normal caption also triggers a full appearance update.
            if (field.Characteristics.NormalCaption != null)
            {
                NormalCaption = field.Characteristics.NormalCaption;
            }
            if (field.Characteristics.RolloverCaption != null)
            {
                RolloverCaption = field.Characteristics.RolloverCaption;
            }
            if (field.Characteristics.AlternateCaption != null)
            {
                AlternateCaption = field.Characteristics.AlternateCaption;
            }

            // MK is created only when an icon is imported. Without icons, mediaBox may be null,
            // but it is used only inside the icon branches.
            if (field.Characteristics.NormalIcon != null || field.Characteristics.RolloverIcon != null || field.Characteristics.AlternateIcon != null)
            {
                DraneZo.Annotations.Characteristics.EnsureAppearanceDictionary(GetEngineObject());
            }

            INamedValueMap mediaBox = GetFieldDictionary()["MK"] as INamedValueMap;

            if (field.Characteristics.NormalIcon != null)
            {
                // Icons are written directly into MK rather than through the icon setters. They
                // get no registry removal, no Fm name, no normal-form draw, and no forced caption
                // position.
                XForm xform = XForm.FromXmlData(mediaBox, field.Characteristics.NormalIcon, options, null);
                if (xform != null)
                {
                    mediaBox.AddChild("I", xform.PdfXForm);
                }
            }
            if (field.Characteristics.RolloverIcon != null)
            {
                XForm xform = XForm.FromXmlData(mediaBox, field.Characteristics.RolloverIcon, options, null);
                if (xform != null)
                {
                    mediaBox.AddChild("RI", xform.PdfXForm);
                }
            }
            if (field.Characteristics.AlternateIcon != null)
            {
                XForm xform = XForm.FromXmlData(mediaBox, field.Characteristics.AlternateIcon, options, null);
                if (xform != null)
                {
                    mediaBox.AddChild("IX", xform.PdfXForm);
                }
            }

            if (field.Characteristics.IconFit != null)
            {
                if (field.Characteristics.IconFit.Reason != null)
                    this.IconFit.ScalingReason = field.Characteristics.IconFit.Reason.Value;
                if (field.Characteristics.IconFit.Mode != null)
                    this.IconFit.ScalingMode = field.Characteristics.IconFit.Mode.Value;

                if ((field.Characteristics.IconFit.Matrix != null) && (field.Characteristics.IconFit.Matrix.Length == 2))
                {
                    // Each leftover value is applied only if it lies within 0 to 1. A value
                    // outside that range is ignored, and the stored one is kept.
                    if ((field.Characteristics.IconFit.Matrix[0] >= 0) && (field.Characteristics.IconFit.Matrix[0] <= 1))
                        this.IconFit.LeftoverLeft = field.Characteristics.IconFit.Matrix[0];
                    if ((field.Characteristics.IconFit.Matrix[1] >= 0) && (field.Characteristics.IconFit.Matrix[1] <= 1))
                        this.IconFit.LeftoverBottom = field.Characteristics.IconFit.Matrix[1];
                }
                
                if (field.Characteristics.IconFit.SpreadOnBorder != null)
                    this.IconFit.SpreadOnBorder = field.Characteristics.IconFit.SpreadOnBorder.Value;
            }

            // Applied last, so an imported caption position is the one that remains in TP.
            if (field.Characteristics.ICPosition != null)
            {
                this.ICPosition = field.Characteristics.ICPosition.Value;
            }
        }
    }
}
