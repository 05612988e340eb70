/*
 * Builds the appearance streams for one widget of a radio group. BuildAppearanceStates makes an
 * off and an on XForm under each of three appearance keys through CreateStateAppearance, which
 * sizes the form to the widget, registers a standard font and fills the form with
 * CreateAppearanceOperators. That method picks a circle or square frame from the stored check
 * state, or from Style when no state is stored. For the on state it then draws a cross, one
 * caption character or a filled dot. The on-state name comes from the widget's appearance
 * dictionary when present, otherwise from the value given to SetOptionName; Style and the caption
 * symbol share one stored field-data value.
 */
using System.Collections.Generic;
using DraneZo.Text;
using DraneZo.Operators;

namespace DraneZo.Forms
{
    public sealed partial class RadioButtonOptionField : Field
    {
        internal RadioButtonOptionField(FieldDictionary container, Document doc) : base(container, doc)
        {
        }

        public RadioButtonOptionField()
        {
        }

        public RadioButtonOptionField(Page page, Rectangle rect) : base(page, rect)
        {

        }
        /// <summary>
        /// fontName is static, so every instance draws captions with the same font name.
        /// </summary>
        static RadioButtonOptionField()
        {
            fontName = (Literals.Get(2022983956));
        }

        /// <summary>
        /// Creates the page's annotation array if it is absent, appends this widget, then has the
        /// page reload its annotations.
        /// </summary>
        internal override void AddToPage(Page a)
        {
            if (a.EnginePage.GetPageDictionary().GetAnnotations() == null)
            {
                a.EnginePage.GetPageDictionary().SetAnnotations(new PdfArray(
                                       (PdfContext)a.EnginePage));
            }
            a.EnginePage.GetPageDictionary().GetAnnotations().Add(
                GetConvertedItem());
            a.RefreshAnnotations();
        }

        /// <summary>
        /// After the base entries, ensures an appearance dictionary exists, then writes the number
        /// 4 and the no-selection name from Literals.Get(2023265214) into the converted item.
        /// </summary>
        internal override void WriteAnnotationValues(PdfContext builder)
        {
            base.WriteAnnotationValues(builder);
            if (!GetDictionary().ContainsKey(Literals.Get(2023264960)))
            {
                ((IPdfValue)GetConvertedItem()).ToDictionary().Add(Literals.Get(2023264960), new PdfDictionary(builder));
            }
            ((IPdfValue)GetConvertedItem()).ToDictionary().Add(Literals.Get(2023749317), new NumberValue(4.0));
            ((IPdfValue)GetConvertedItem()).ToDictionary().Add(Literals.Get(2023265154), new NameValue(Literals.Get(2023265214)));
        }

        /// <summary>
        /// Appends two cubic Bézier curves approximating a circle of radius r centred at (x, y):
        /// the upper half runs from (x - r, y) to (x + r, y) with control points 4/3 r above, and
        /// the lower half runs back with control points 4/3 r below. With that factor each curve's
        /// midpoint lies exactly r from the centre, so r = 6 peaks at y + 6. The path is left open,
        /// and callers fill it or close and stroke it.
        /// </summary>
        private void CreateZapfIconPath(List<Operator> cs, double x, double y, double r)
        {
            double bSix = 4.0 / 3.0;
            cs.Add(new MoveTo(x - r, y));
            cs.Add(new CurveTo(x - r, y + bSix * r, x + r,
                y + bSix * r, x + r, y));
            cs.Add(new CurveTo(x + r, y - bSix * r, x - r,
                y - bSix * r, x - r, y));
        }

        internal override bool ShouldIncludeInOutput()
        {
            // Whether this widget is output depends on formDisplayBackground.
            return formDisplayBackground();
        }

        internal RadioStateKind GetCheckState()
        {
            // Reads the stored state name and caches it in mStyle; an absent or unrecognised entry
            // leaves the previous mStyle in place.
            string key = Literals.Get(2022989374);
            if (GetDictionary() != null &&
                GetDictionary().ContainsKey(key) &&
                GetDictionary()[key].ToDictionary() != null)
            {
                string styleName = GetDictionary()[key].ToDictionary().ToString();
                if (styleName == Literals.Get(2023749570))
                {
                    mStyle = RadioStateKind.Square;
                }
                else if (styleName == Literals.Get(2023749237))
                {
                    mStyle = RadioStateKind.Circle;
                }
            }
            return mStyle;
        }

        /// <summary>
        /// Circle and Square are written under the key from Literals.Get(2022989374). None writes
        /// nothing and leaves any existing entry. The appearance is redrawn in every case, even
        /// without a dictionary.
        /// </summary>
        internal void SetCheckState(RadioStateKind mStyle)
        {
            this.mStyle = mStyle;
            if (GetDictionary() != null)
            {
                string strValue = null;
                if (this.mStyle == RadioStateKind.Circle)
                {
                    strValue = Literals.Get(2023749237);
                }
                else if (this.mStyle == RadioStateKind.Square)
                {
                    strValue = Literals.Get(2023749570);
                }
                if (strValue != null)
                {
                    GetDictionary().Add(Literals.Get(2022989374), new NameValue(strValue));
                }
            }
            RefreshAppearance();
        }

        /// <summary>
        /// Colours default to a black outline and no fill, and are replaced by the widget
        /// characteristics only when those hold Color values. The border comes from the annotation
        /// or else from its Parent; with neither, the list stays empty and no circle is drawn.
        /// </summary>
        private List<Operator> CreateCircleAppearance(DraneZo.Annotations.Annotation defAnnot, Rectangle arrbox, double radiusOut)
        {
            List<Operator> list = new List<Operator>();

            DraneZo.Annotations.Border border;
            System.Drawing.Color fillColor;
            double w;

            System.Drawing.Color lineColor = System.Drawing.Color.Black;
            fillColor = System.Drawing.Color.Transparent;
            if (defAnnot.Characteristics != null)
            {
                if (defAnnot.Characteristics.Border != null && defAnnot.Characteristics.Border is System.Drawing.Color)
                {
                    lineColor = (System.Drawing.Color)defAnnot.Characteristics.Border;
                }

                if (defAnnot.Characteristics.Background != null && defAnnot.Characteristics.Background is System.Drawing.Color)
                {
                    fillColor = (System.Drawing.Color)defAnnot.Characteristics.Background;
                }
            }

            border = defAnnot.Border;
            if (border == null && Parent != null)
            {
                border = Parent.Border;
            }
            if (border != null)
            {
                w = border.Width;
                // A zero border width is drawn as 1.
                if (w == 0)
                    w = 1;

                if (fillColor != System.Drawing.Color.Transparent)
                {
                    list.Add(new SetRGBColorStroke(fillColor));
                    list.Add(new SetRGBColor(fillColor));
                    // Circles are centred at (height/2, height/2), so in a box wider than it is
                    // tall they sit against the left edge. The fill uses the full half-height
                    // radius and the outline uses radiusOut.
                    CreateZapfIconPath(list, (double)arrbox.Height / 2, (double)arrbox.Height / 2, (double)arrbox.Height / 2);
                    list.Add(new Fill());
                }

                list.Add(new SetLineWidth(w));
                list.Add(new SetRGBColorStroke(lineColor));
                list.Add(new SetRGBColor(lineColor));
                CreateZapfIconPath(list, (double)arrbox.Height / 2, (double)arrbox.Height / 2, radiusOut);
                list.Add(new ClosePathStroke());

                // An inset border adds a gray inner ring one border width inside the outline:
                // height 20 gives radiusOut 9.5, and with width 1 the ring has radius 8.5.
                if (border.Style == DraneZo.Annotations.BorderStyle.Inset)
                {
                    list.Add(new SetRGBColorStroke(System.Drawing.Color.Gray));
                    list.Add(new SetRGBColor(System.Drawing.Color.Gray));
                    CreateZapfIconPath(list, (double)arrbox.Height / 2, (double)arrbox.Height / 2, radiusOut - w);
                    list.Add(new ClosePathStroke());
                }
            }
            return list;
        }

        internal override List<Operator> CreateAppearanceOperators(DraneZo.Annotations.Annotation.AppearanceMode isWrapped, DraneZo.Annotations.Annotation defAnnot)
        {
            // fontColor is black unless a DefaultAppearance supplies TextColor.
            System.Drawing.Color fontColor = System.Drawing.Color.Black;
            if (DefaultAppearance != null)
            {
                fontColor = DefaultAppearance.TextColor;
            }
            List<Operator> result = new List<Operator>();
            Rectangle arrbox = defAnnot.Rect;
            // Half the height minus 0.5, so a 20-unit-high box gives 9.5.
            double radiusIn = ((double)arrbox.Height / 2) - 0.5; //r_circle
            result.Add(new GSave());
            RadioStateKind st = GetCheckState();
            // With no stored check state, Circle style gives a circle frame and every other style
            // gives a square frame drawn by CreateBackgroundAppearance.
            if (st == RadioStateKind.None)
            {
                //not specified
                if (Style == BoxStyle.Circle)
                {
                    st = RadioStateKind.Circle;
                }
                else
                {
                    st = RadioStateKind.Square;
                }
            }
            if (st == RadioStateKind.Circle)
            {
                result.AddRange(CreateCircleAppearance(defAnnot, arrbox, radiusIn));
            }
            else if (st == RadioStateKind.Square)
            {
                result.AddRange(CreateBackgroundAppearance(isWrapped, defAnnot));
            }
            // A caption other than null and other than the value from Literals.Get(2023747711) is
            // drawn as a symbol; otherwise the on state gets a filled dot. The off state draws
            // only the frame in both cases.
            if (GetCaptionValue() != null && GetCaptionValue() != Literals.Get(2023747711))
            {
                //symbols exist
                if (isWrapped.IsOn)
                {
                    result.Add(new GSave()); //'q' operator
                    // This caption draws two diagonals corner to corner inside the rotated
                    // rectangle, inset by 2, or by 4 in a circle frame.
                    if (GetCaptionValue() == Literals.Get(2023682104))
                    {
                        double padding = 2;
                        if (st == RadioStateKind.Circle)
                        {
                            padding = 4;
                        }
                        result.Add(new SetRGBColorStroke(fontColor));
                        result.Add(new MoveTo(padding, padding));
                        result.Add(new LineTo((double)(defAnnot.RotatedRect.Width - padding), (double)(defAnnot.RotatedRect.Height - padding)));
                        result.Add(new Stroke()); //'S' - op for stroke
                        result.Add(new MoveTo((double)(defAnnot.RotatedRect.Width - padding), padding));
                        result.Add(new LineTo(padding, (double)(defAnnot.RotatedRect.Height - padding)));
                        result.Add(new Stroke()); //'S' - op for stroke
                    }
                    else
                    {
                        result.Add(new BT());
                        // Any other caption is drawn as its first character at (4, 4) with font
                        // size height - 4. An empty caption is replaced by the string from
                        // Literals.Get(2023707541) before Substring takes one character.
                        double adj_padding = (double)arrbox.Height - 4;
                        result.Add(new MoveTextPosition(4, 4));
                        result.Add(new SetRGBColor(fontColor));
                        result.Add(new SetRGBColorStroke(fontColor));
                        result.Add(new SelectFont(fontName, adj_padding));
                        string fieldValue = GetCaptionValue();
                        if (fieldValue == null || fieldValue == (string.Empty))
                        {
                            fieldValue = Literals.Get(2023707541);
                        }
                        fieldValue = fieldValue.Substring(0, 1);
                        result.Add(new ShowText(fieldValue));
                        result.Add(new ET());

                    }
                    result.Add(new GRestore()); //'Q' operator
                }
            }
            else
            {
                if (isWrapped.IsOn)
                {
                    result.Add(new SetRGBColor(fontColor));
                    result.Add(new SetRGBColorStroke(fontColor));
                    // The dot radius is radiusIn - 4, one less for an inset border, and never
                    // below 2: height 20 gives 5.5, or 4.5 with an inset border, and height 10
                    // gives 0.5, which is raised to 2.
                    double r = radiusIn - 4; //r
                    if (Border != null && Border.Style == DraneZo.Annotations.BorderStyle.Inset)
                    {
                        r = r - 1;
                    }
                    if (r < 2)
                        r = 2;
                    CreateZapfIconPath(result, (double)arrbox.Height / 2, (double)arrbox.Height / 2, r);
                    result.Add(new Fill());
                }
            }
            result.Add(new GRestore()); //'Q' operator
            return result;
        }

        /// <summary>
        /// Six states: under each of three appearance keys, the no-selection name maps to an
        /// unchecked drawing and the name from GetOptionName maps to a checked one. Each call
        /// builds a separate XForm.
        /// </summary>
        internal override void BuildAppearanceStates(DraneZo.Annotations.Annotation a)
        {
            string offValueName = GetOptionName();
            States.AddValue(new string[] { Literals.Get(2023694740), Literals.Get(2023265214) }, CreateStateAppearance(false, a));
            States.AddValue(new string[] { Literals.Get(2023694740), offValueName }, CreateStateAppearance(true, a));
            States.AddValue(new string[] { Literals.Get(2023749446), Literals.Get(2023265214) }, CreateStateAppearance(false, a));
            States.AddValue(new string[] { Literals.Get(2023749446), offValueName }, CreateStateAppearance(true, a));
            States.AddValue(new string[] { Literals.Get(2023741738), Literals.Get(2023265214) }, CreateStateAppearance(false, a));
            States.AddValue(new string[] { Literals.Get(2023741738), offValueName }, CreateStateAppearance(true, a));
        }

        internal XForm CreateStateAppearance(bool stateValue, DraneZo.Annotations.Annotation a)
        {
            // The form is tied to this widget's converted item and spans (0, 0) to the widget's
            // width and height, with an identity matrix.
            XForm toggleState = XForm.Create((PdfContext)GetConvertedItem());
            toggleState.BBox = new Rectangle(0, 0, Rect.Width, Rect.Height);
            toggleState.Matrix = new Matrix();
            // Registers a standard font using the same literal the static constructor assigns to
            // fontName, which the caption branch passes to SelectFont.
            toggleState.Resources.Fonts.AddStandardFont(Literals.Get(2022983956), Literals.Get(2023721161));

            // The finally block keeps BeginWrappedContent and EndWrappedContent paired when
            // drawing throws.
            Document.BeginWrappedContent();
            try
            {
                toggleState.Contents.Add(CreateAppearanceOperators(
                                             new DraneZo.Annotations.Annotation.AppearanceMode(stateValue), a));
            }
            finally
            {
                Document.EndWrappedContent();
            }

            return toggleState;
        }
        public string OptionName
        {
            get
            {
                return GetOptionName();
            }
            set
            {
                SetOptionName(value);
            }
        }

        /// <summary>
        /// Gets and sets the caption.
        /// </summary>
        /// <value>The caption.</value>
        public TextFragment Caption
        {
            get { return caption; }
            set { caption = value; }
        }
        /// <summary>
        /// Sets the name of the option.
        /// </summary>
        /// <param name="optionName">Name of the option.</param>
        internal void SetOptionName(string optionName)
        {
            // Only sets the fallback name; GetOptionName replaces it as soon as the widget's
            // appearance dictionary has a state key other than the no-selection name.
            onValueName = optionName;
        }

        /// <summary>
        /// Updates the name of the option.
        /// </summary>
        /// <returns>The option name.</returns>
        internal string GetOptionName()
        {
            // Takes the first key, other than the no-selection name, in the appearance
            // sub-dictionary under Literals.Get(2023749446). Without such a key, the last stored
            // onValueName is returned.
            if (GetDictionary() != null && GetDictionary()[Literals.Get(2023264960)] != null &&
                GetDictionary()[Literals.Get(2023264960)].ToDictionary()[Literals.Get(2023749446)] != null)
            {
                foreach (string key in GetDictionary()[Literals.Get(2023264960)].
                         ToDictionary()[Literals.Get(2023749446)].
                         ToDictionary().GetKeys())
                {
                    if (key != Literals.Get(2023265214))
                    {
                        onValueName = key;
                        break;
                    }
                }
            }
            return onValueName;
        }

        /// <summary>
        /// Gets the symbol representing option's widget annotation.
        /// </summary>
        /// <returns>The symbol of representing an option.</returns>
        internal string GetCaptionValue()
        {
            // The caption lives in field data under the key from Literals.Get(2023725369), the
            // same slot that Style reads and writes.
            return GetFieldDataValue(Literals.Get(2023725369));
        }

        /// <summary>
        /// Creates the button symbol.
        /// </summary>
        /// <param name="symbol">The symbol.</param>
        internal void SetCaptionValue(string symbol)
        {
            SetFieldData(Literals.Get(2023725369), symbol);
        }

        /// <summary>
        /// Gets or sets the style (shape) of the option representation.
        /// </summary>
        /// <value>The style.</value>
        public BoxStyle Style
        {
            get
            {
                // A missing caption reads as Circle; otherwise the caption is parsed as a box
                // style.
                if (GetCaptionValue() == null)
                    return BoxStyle.Circle;
                else
                    return CheckboxField.ParseBoxStyle(GetCaptionValue());
            }
            set
            {
                // Writing Style replaces the caption with the style's state name, which changes
                // the symbol CreateAppearanceOperators draws.
                SetCaptionValue(CheckboxField.GetStateName(value));
            }
        }
    }
}
