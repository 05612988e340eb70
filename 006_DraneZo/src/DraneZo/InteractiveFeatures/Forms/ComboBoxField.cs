/*
 * Manages a combo box choice field: flag-backed Editable and SpellCheck properties, a Selected
 * setter that patches the drawn text in place, default dictionary entries for new fields, and an
 * appearance program that draws the selected option's name. Both flag properties read bits of the
 * widget flags, and the spell check bit is stored inverted. The Selected setter only edits an
 * existing N appearance, while createAppearanceProgram builds the whole stream, resolving font,
 * size and color from DefaultAppearance.
 */
using System;
using System.Drawing;
using System.Collections;

namespace DraneZo.InteractiveFeatures.Forms
{
    /// <summary>
    /// Provides function for managing combo box field.
    /// </summary>
    public sealed class ComboBoxField : ChoiceField
    {
        /// <summary>
        /// Gets or sets value indicating whether combo box is editable (used in forms) or just choice value must
        /// be selected (used for fields in questionaries, list of items need to be edited).
        /// </summary>
        public bool Editable
        {
            // 262144 is 1 << 18; Editable is true when that bit is set.
            get { return ((Annotations.WidgetAnnotation.GetFlags(GetEngineObject()) & 262144) != 0); }
            set { SetFlag(262144, value); }
        }
        /// <summary>
        /// Gets or sets value indicating whether the spell check will be conducted for editable combo box field.
        /// Usefull for combo-boxes with editable content.
        /// </summary>
        public bool SpellCheck
        {
            // 4194304 is 1 << 22; a set bit means spell check is off, so the getter reports true
            // when the bit is clear and the setter stores !value.
            get { return (Annotations.WidgetAnnotation.GetFlags(GetEngineObject()) & 4194304) == 0; }
            set 
            { 
                // Setting SpellCheck to either value on a non-editable combo box throws.
                if (!Editable)
                    throw new ArgumentException("Combo box must be editable to provide spell check.");
                SetFlag(4194304, !value);
            }
        }
        /// <summary>
        /// Gets or sets combo box field selected item.
        /// </summary>
        /// <value>Item position within list of items. Starts from one.</value>
        public override int Selected
        {
            set
            {
                // The old Value is captured before base.Selected changes it, because the matching
                // ShowText operator still shows that text.
                string  oldSelect = Value;
                base.Selected = value;
                OperatorSelector osel = new OperatorSelector( new Operator.ShowText());
                
                if (States != null)
                {
                    XForm osnXObjectForm = States["N"];
                    osnXObjectForm.Contents.Accept(osel);
                    // Options is indexed from one, so only 1..Count is redrawn; other values still
                    // change the base selection but leave the drawing untouched.
                    if (value > 0 && value <= Options.Count)
                    {
                        Operator.ShowText sh = new Operator.ShowText(Options[value].Name);
                        bool isfind = false;
                        if (osel.Selected.Count > 0)
                        {
                            // Only the first ShowText whose text equals the old value is used; its
                            // Index is copied so Replace swaps that operator for one showing the
                            // new name. If none matches, the appearance is left unchanged.
                            foreach (Operator.ShowText s in osel.Selected)
                                if (s.Text == oldSelect)
                                {
                                    sh.Index = s.Index;
                                    isfind = true;
                                    break;
                                }
                        }
                        if (isfind)
                            osnXObjectForm.Contents.Replace(new Operator[] { sh });
                    }
                }
            }
        }
        /// <summary>
        /// Internal API.
        /// </summary>
        internal ComboBoxField(PdfModel.IAnnotationDictionary ifieldDict, Document pdfDoc)
            : base(ifieldDict, pdfDoc)
        { }
        /// <summary>
        /// Internal API.
        /// </summary>
        internal ComboBoxField(Page ppage, Rectangle rect)
            : base(ppage, rect)
        { }
        /// <summary>
        /// Initializes newly created drop list object, setting default values for parameters.
        /// </summary>
        /// <param name="page">Page to which to add drop list.</param>
        protected override void Initialize(Page page)
        {
            base.Initialize(page);

            GetEngineDictionary().imethod_50("FT", new DorroNix.PdfName("Ch"));
            GetEngineDictionary().imethod_50("F", new DorroNix.PdfNumber(4));
            // 131072 is 1 << 17 and is the only field flag set here; Editable's bit 18 stays
            // clear, so a new combo box starts non-editable.
            GetEngineDictionary().imethod_50("Ff", new DorroNix.PdfNumber(131072));
            GetEngineDictionary().imethod_50("Opt", new PdfModel.PdfArray(page.interface31_0));

            // Border style S with width 0, plus a background color array holding the single
            // component 1.
            PdfModel.IPdfDictionary bsobj = new PdfModel.PdfDictionary(page.interface31_0);
            bsobj.imethod_46("S", new DorroNix.PdfName("S"));
            bsobj.imethod_46("W", new DorroNix.PdfNumber(0));

            GetEngineDictionary().imethod_46("BS", bsobj);

            PdfModel.IPdfDictionary mkobj = new PdfModel.PdfDictionary(page.interface31_0);
            PdfModel.IPdfArray bgcol = new PdfModel.PdfArray(page.interface31_0);
            mkobj.imethod_46("BG", bgcol);
            bgcol.imethod_40(new DorroNix.PdfNumber(1));

            GetEngineDictionary().imethod_50("MK", mkobj);
            NotifyChanged();
        }
        /// <summary>
        /// Internal API.
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="annotation"></param>
        /// <returns></returns>
        protected internal override IList createAppearanceProgram(Annotations.Annotation.AppearanceParameters parameters, Annotations.Annotation annotation)
        {
            DefaultAppearance des = DefaultAppearance;
            ArrayList operators = new ArrayList();
            // This GSave pairs with the GRestore at the end, enclosing the base program and the
            // text block.
            operators.Add(new Operator.GSave());
            operators.AddRange(base.createAppearanceProgram(parameters, annotation));

            double border = 0;
            if (Border != null)
                border = Border.Width;
            operators.Add(new Operator.BT());
            System.Drawing.Color color = System.Drawing.Color.Black;
            // Without a nonzero font size in DefaultAppearance, text is two thirds of the field
            // height, e.g. Rect.Height 30 gives 20.
            double fontSize = Rect.Height / 1.5;
            string fontName = "Helv";
            double width = 0;//selected width
            string selected = "";

            // An out-of-range Selected leaves selected empty, so an empty ShowText is emitted.
            if (Selected >= 1 && Selected <= Options.Count)
                selected = Options[Selected].Name;

            if (des != null)
            {
                if (des.FontSize != 0)
                    fontSize = des.FontSize;
                fontName = des.FontName;
                color = des.TextColor;

                if (fontName == "" || fontName == null)
                    fontName = "Helv";
            }
            DraneZo.Text.Font f = null;
            // The font comes from the N state's resources when they list fontName; otherwise
            // Form.method_1() is called before reading the form's default resources.
            if (annotation.States["N"] != null && annotation.States["N"].Resources.Fonts != null && annotation.States["N"].Resources.Fonts.Contains(fontName))
                f = annotation.States["N"].Resources.Fonts[fontName];
            else
            {
                ownerDocument.Form.method_1();
                f = ownerDocument.Form.DefaultResources.Fonts[fontName];
            }
            double x = 0, y = 0;

            if (Color != null)
                color = Color.ToRgb();
            // Any failure while measuring is swallowed and width stays 0, so centered text starts
            // at Rect.Width / 2.
            try
            {
                width = f.method_2().imethod_61(selected, fontSize);
            }
            catch
            {
            }
            // Example: Rect.Width 100, width 40, border 1 gives Left x = 3, Center x = 30, Right x
            // = 59; any other alignment leaves x at 0.
            switch (HorizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    x = border * 2 + 1;
                    break;
                case HorizontalAlignment.Center:
                    x = (Rect.Width - width) / 2;
                    break;
                case HorizontalAlignment.Right:
                    x = Rect.Width - border - width;
                    break;
            }
            // Centers a box of fontSize height vertically, e.g. height 30 and size 20 gives y = 5.
            y = (Rect.Height - fontSize) / 2;

            operators.Add(new Operator.SetRGBColor(color));
            operators.Add(new Operator.SelectFont(fontName, fontSize));
            operators.Add(new Operator.MoveTextPosition(x, y));
            operators.Add(new Operator.ShowText(selected));
            operators.Add(new Operator.ET());
            operators.Add(new Operator.GRestore());
            return operators;
        }
    }
}
