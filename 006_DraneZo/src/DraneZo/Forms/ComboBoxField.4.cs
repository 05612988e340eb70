namespace DraneZo.Forms
{
    using System;
    using System.Collections.Generic;
    using DraneZo.Annotations;
    using DraneZo.Operators;

    ///<summary>
    /// This class represents a combo box form field (also called drop-down list). Combo box displays the selected 
    /// item and a drop-down list from which a user can select a different value.
    ///</summary>
    /// <remarks>Chapter 8.6.4 "Choice Fields" of 1.7 PDF specification (32000-1:2008)</remarks>
    public class ComboBoxField : ChoiceField
    {
        /// <summary>
        /// Initializes a new instance of the ComboBoxField class.
        /// </summary>
        public ComboBoxField()
        { }

        /// <summary>
        /// Initializes a new instance of the ComboBoxField class, specifying the location on a page that the
        /// field should be shown.
        /// </summary>
        /// <param name="doc">Specifies the document for adding button.</param>
        public ComboBoxField(Document doc) : base(doc)
        { }

        internal ComboBoxField(FieldDictionary val, Document doc) : base(val, doc)
        { }

        /// <summary>
        /// Initializes a new instance of the ComboBoxField class, specifying the location on a page that the
        /// field should be shown.
        /// </summary>
        /// <param name="page">Specifies the page the widget should appear on. This must not be null.</param>
        /// <param name="rect">Specifies the location of the widget on the page. This must not be null.</param>
        public ComboBoxField(Page page, Rectangle rect) : base(page, rect)
        { }

        /// <summary>
        /// Initializes a new instance of the ComboBoxField class, specifying the location on a page that the
        /// field should be shown.
        /// </summary>
        /// <param name="doc">Specifies the document for adding button.</param>
        /// <param name="rect">Specifies the area to draw the widget in default user space units.
        /// Specify ‘Rect’ function to avoid checking.</param>
        public ComboBoxField(Document doc, Rectangle rect) : base(doc, rect)
        { }

        /// <summary>
        /// Gets or sets a value indicating whether editable.
        /// </summary>
        /// <value>The editable.</value>
        /// <example>
        /// <para>Get or set a combobox edit box status.</para>
        /// <code class="text-cs">
        /// class ManageForm
        /// {
        ///     static void ManageFormsInPdf()
        ///     {
        ///         // Open input PDF file
        ///         Document doc = new Document(_dataDir + "UseAdobeSign-Form.pdf");
        ///         // Set the anti-aliasing property
        ///         doc.TextAntialias = true;
        ///         // Set the image-antialiasing property
        ///         doc.ImageAntialias = true;
        ///         // Get the combo box field
        ///         DraneZo.Forms.ComboBoxField comboBoxField = (DraneZo.Forms.ComboBoxField)doc.Form["Country"];
        ///         // Set an edit box for combobox
        ///         comboBoxField.Editable = true;
        ///         // Save updated PDF file
        ///         doc.Save(_dataDir + "ComboBoxWithEditBox_out.pdf");
        ///     }
        /// }
        /// </code>
        /// </example>
        public bool Editable
        {
            get
            {
                // Bit 1 << 18 of the field flags.
                return (WidgetAnnotation.GetWidgetFlags((IPdfValue)this.GetEngineObject()) & 262144) != 0;
            }

            set
            {
                this.SetFlag(262144, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether spell checking is needed.
        /// </summary>
        /// <value><c>true</c> if [spell check]; otherwise, <c>false</c>.</value>
        /// <capability>Obtain, set information about the spell checking.</capability>
        /// <example>
        /// <para>Get or set a combobox edit box status.</para>
        /// <code class="text-cs">
        /// class ManageForm
        /// {
        ///     static void ManageFormsInPdf()
        ///     {
        ///         // Open input PDF file
        ///         Document doc = new Document(_dataDir + "UseAdobeSign-Form.pdf");
        ///         // Set the anti-aliasing property
        ///         doc.TextAntialias = true;
        ///         // Set the image-antialiasing property
        ///         doc.ImageAntialias = true;
        ///         // Get the combo box field
        ///         DraneZo.Forms.ComboBoxField comboBoxField = (DraneZo.Forms.ComboBoxField)doc.Form["Country"];
        ///         // Set an edit box for combobox
        ///         comboBoxField.Editable = true;
        ///         // Set the SpellCheck property
        ///         comboBoxField.SpellCheck = false;
        ///         // Save updated PDF file
        ///         doc.Save(_dataDir + "ComboBoxWithEditBox_out.pdf");
        ///     }
        /// }
        /// </code>
        /// </example>
        public bool SpellCheck
        {
            get
            {
                // Inverted flag: bit 1 << 22 set means spell checking is off, so the getter
                // returns true when the bit is clear.
                return (WidgetAnnotation.GetWidgetFlags((IPdfValue)this.GetEngineObject()) & 4194304) == 0;
            }

            set
            {
                // Editable must be set to true before SpellCheck, or this throws.
                if (!Editable)
                {
                    throw new ArgumentException("SpellCheck property is not applicable to ComboBoxField unless"
                                                + " Editable set to true");
                }
                else
                {
                    this.SetFlag(4194304, !value);
                }
            }
        }
        /// <summary>
        /// False by default. Q is written only when this is enabled.
        /// </summary>
        private Boolean alignmentFlag;

        internal Boolean IsAlignmentEnabled()
        {
            return alignmentFlag;
        }

        internal void SetAlignmentEnabled(Boolean val)
        {
            alignmentFlag = val;
        }

        internal override void WriteAnnotationValues(PdfContext context)
        {
            base.WriteAnnotationValues(context);

            // A font size of 0 in DA means auto-size.
            AnnotationDictionary.Set(Annotation.ANNOTATION_DA, new NameValue("0 g /HeBo 0 Tf"));
            AnnotationDictionary.Set("F", new NumberValue(4.0));
            // FF gets 1 << 17 OR-ed with the flags already present.
            AnnotationDictionary.Set(Annotation.ANNOTATION_FF,
                new NumberValue((double)(WidgetAnnotation.GetWidgetFlags((IPdfValue)this.GetEngineObject()) | 131072)));
            // Added only when absent, so an existing array is kept.
            if (!AnnotationDictionary.Contains(Literals.baxo(2022983818)))
            {
                AnnotationDictionary.Set(Literals.baxo(2022983818), new PdfArray(context));
            }
            PdfDictionary settings = new PdfDictionary(context);
            settings.Set(Literals.baxo(2023749570), new NameValue(Literals.baxo(2023749570)));
            settings.Set(Literals.baxo(2023748703), new NumberValue(0.0));
            AnnotationDictionary.Set(Literals.baxo(2023265135), settings);
            PdfDictionary mk = new PdfDictionary(context);
            PdfArray yes = new PdfArray(context);
            mk.Set("BC", yes);
            yes.Add(new NumberValue(1.0));
            // Unlike the check box, MK is always replaced here.
            AnnotationDictionary.Set(Annotation.ANNOTATION_MK, mk);
            if (IsAlignmentEnabled())
            {
                switch (this.HorizontalAlignment)
                {
                    // Left writes no Q and relies on the PDF default of 0.
                    case HorizontalAlignment.Left:
                        break;
                    case HorizontalAlignment.Center:
                        AnnotationDictionary.Set(Annotation.ANNOATION_Q, new NumberValue(1.0));
                        break;
                    case HorizontalAlignment.Right:
                        AnnotationDictionary.Set(Annotation.ANNOATION_Q, new NumberValue(2.0));
                        break;
                    default:
                        break;
                }
            }

            // Options are attached before the refresh so that the appearance is built from the
            // final option list.
            Options.AttachOptions(AnnotationDictionary);
            this.RefreshAppearance();
        }

        internal override bool ShouldIncludeInOutput()
        {
            return true;
        }

        /// <summary>
        /// Reverses the characters, so "abc" becomes "cba".
        /// </summary>
        private string InvertTextWithRtlElements(string s)
        {
            string result = string.Empty;
            for (int i = s.Length - 1; i >= 0; i--)
            {
                result += s[i].ToString();
            }
            return result;
        }

        internal override List<Operator> BuildComboOperators(Annotation.AppearanceMode yes, Annotation ann)
        {
            if (!AnnotationDictionary.Contains(Annotation.ANNOTATION_MK))
            {
                // When MK is absent, BC is stored as a single number.
                NumberValue border = new NumberValue(1.0);
                PdfDictionary2 mk = new PdfDictionary((PdfContext)AnnotationDictionary);
                mk.Set("BC", border);
                AnnotationDictionary.Set(Annotation.ANNOTATION_MK, mk);
            }
            DefaultAppearance da = DefaultAppearance;
            List<Operator> content = new List<Operator>();
            content.Add(new DraneZo.Operators.GSave());
            content.AddRange(base.BuildComboOperators(yes, ann));
            double borderWidth = 0;
            if (Border != null)
            {
                borderWidth = Border.Width;
            }

            content.Add(new DraneZo.Operators.BT());
            System.Drawing.Color fldFontColor = System.Drawing.Color.Black;
            // Default size is two-thirds of the height, so an 18-unit box gives 12. A non-zero DA
            // font size overrides it.
            double fldFontSize = Rect.Height / 1.5;
            String fldFontName = "/HeBo";
            double textWidth = 0.0;
            var sd = string.Empty;
            // Shows the option's display name when Selected is in range. Otherwise it shows the
            // raw Value.
            if (Selected >= 1 && Selected <= Options.Count)
            {
                sd = Options[Selected].Name;
            }
            else if (Value != null)
            {
                sd = Value;
            }
            // Text with right-to-left characters is reversed before being drawn left to right.
            if (BidiDetector.ContainsRtl(sd))
            {
                sd = InvertTextWithRtlElements(sd);
            }

            if (da != null)
            {
                if (da.FontSize != 0)
                {
                    fldFontSize = da.FontSize;
                }
                fldFontName = da.FontName;
                fldFontColor = da.TextColor;
                if (fldFontName == string.Empty || fldFontName == null)
                {
                    fldFontName = "/HeBo";
                }
            }
            if (ann.States[STATE_DOWN] != null && ann.States[STATE_DOWN].Resources.Fonts != null &&
            ann.States[STATE_DOWN].Resources.Fonts.Contains(fldFontName))
            {
                var r = ann.States[STATE_DOWN].Resources.Fonts[fldFontName];
            }
            else
            {
                // Ensures the form's default resources exist before its fonts are queried.
                document.Form.CheckAndFillDefaultRes();
                if (document.Form.DefaultResources.Fonts.Contains(fldFontName))
                {
                    var r = document.Form.DefaultResources.Fonts[fldFontName];
                }
            }
            GlyphEncoding ef = null;
            FontMetrics fm = null;
            string psFontName = null;
            // Encodings are tried in this order: named font, standard, identity.
            TextEncoding[] fontDescriptors = new TextEncoding[]
            {
                new NameFontEncoding(fldFontName),
                new StandardEncoding(fldFontName),
                new IdentityEncoding()
            };
            ResourceMap dict = ann.States[STATE_DOWN] == null ? null : ResourceReader.ReadResources(
                 (PdfDictionary2)((PdfDictionary2)((IPdfValue)ann.States[STATE_DOWN].AnnotationDictionary))[Literals.baxo(2023726443)].Value);
            FormTextLayout.TryInitFont(fontDescriptors, DictionaryHelper.Convert(sd), dict, TextLayoutMode.OnlyExisting,
                true, Annotation.UseFontSubset, out ef, out fm, out psFontName);
            double shiftX = 0.0;
            double shiftY = 0.0;
            // The field colour overrides the DA text colour.
            if (this.Color != null)
            {
                fldFontColor = this.Color.ToRgb();
            }
            // If measuring throws, textWidth stays 0, and centred or right-aligned text is placed
            // as if it were empty.
            try
            {
                textWidth = fm.GetStringWidth(sd, fldFontSize);
            }
            catch
            {

            }

            // Example with width 100, textWidth 40 and border 1: Left gives 2, Center gives 30,
            // Right gives 59. Any other alignment leaves shiftX at 0.
            switch (this.HorizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    shiftX = borderWidth * 2;
                    break;
                case HorizontalAlignment.Center:
                    shiftX = (Rect.Width - textWidth) / 2;
                    break;
                case HorizontalAlignment.Right:
                    shiftX = Rect.Width - borderWidth - textWidth;
                    break;
                default:
                    break;
            }

            double fhHeight = TextBoxField.BaselineToTextTop(fm, fldFontSize);

            // Centres the text box vertically, nudged up by 0.5. Example: height 20, top 9 and
            // bottom 2 give (20 − 9)/2 − 2 + 0.5 = 4.
            shiftY = (Rect.Height - fhHeight) / 2 - TextBoxField.BaselineToTextBottom(fm, fldFontSize) + 0.5;
            content.Add(new SetRGBColor(fldFontColor));
            content.Add(new SelectFont(psFontName, fldFontSize));
            content.Add(new MoveTextPosition(shiftX, shiftY));
            // Index -1 appends a new operator. The glyphs come from the encoding chosen by
            // TryInitFont.
            content.Add(new ShowText(-1, new GlyphArgument(ef)));
            content.Add(new DraneZo.Operators.ET());
            content.Add(new DraneZo.Operators.GRestore());
            return content;
        }
    }
}
