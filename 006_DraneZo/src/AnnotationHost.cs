/*
 * Builds the appearance of a text form field as a form XObject whose operators draw an optional
 * border and then the field value on one line. ApplyDefaults writes entries into the field's
 * dictionary. RefreshAppearance gets or creates the appearance form, resets it and fills it from
 * BuildAppearanceOperators. That method looks up a font and shrinks its size until the value fits
 * the field width.
 */
using DraneZo.Operators;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using DraneZo.Text;
internal class AnnotationHost : PdfAnnotationBase
{
    internal sealed class TextField : DraneZo.Forms.Field
    {
        public TextField(DraneZo.Page page, DraneZo.Rectangle rectangle) : base(page, rectangle)
        {
        }
        internal override bool IsVisibleAlways()
        {
            return true;
        }
        internal override void RefreshAppearance(DraneZo.Annotations.Annotation annotation)
        {
            // emmj runs before the work and emmu runs in the finally block, so the pair stays
            // matched even when a step in between throws.
            DraneZo.Document.emmj();
            try
            {
                base.RefreshAppearance(annotation);
                DraneZo.Annotations.AppearanceDictionary appearance = annotation.Appearance;
                DraneZo.XForm form = appearance[ResourceStrings.coij(1978997156)];
                // An existing form under this key is reused, and a new one is created and stored
                // only when the key is absent.
                if (form == null)
                {
                    form = DraneZo.XForm.dupy((PdfDictionaryBase)this.drbl());
                    appearance[ResourceStrings.coij(1978997156)] = form;
                }
                form.Resources.Fonts.dtyp(ResourceStrings.coij(1979097927), ResourceStrings.coij(1979035929));
                // The box sits at the origin with the field's own size and an identity matrix, so
                // operators draw in field-local coordinates; clearing Contents makes each refresh
                // replace the operators instead of appending to them.
                form.BBox = new DraneZo.Rectangle(0, 0, Rect.Width, Rect.Height);
                form.Matrix = new DraneZo.Matrix();
                form.Contents.Clear();
                form.Contents.Add(BuildAppearanceOperators(new DraneZo.Annotations.Annotation.xah(ResourceStrings.coij(1978997156)), annotation));
            }
            finally
            {
                DraneZo.Document.emmu();
            }
        }
        internal override void ApplyDefaults(PdfDictionaryBase dictionary)
        {
            base.ApplyDefaults(dictionary);
            // These entries go to the dictionary returned by emkd, not to the dictionary
            // parameter.
            emkd().aezc(ResourceStrings.coij(1978850519), new PdfName(ResourceStrings.coij(1978837874)));
            emkd().aezc(ResourceStrings.coij(1978837359), new PdfNumber(65536));
            emkd().aezc(ResourceStrings.coij(1979043573), new PdfNumber(4));
            emkd().aezc(ResourceStrings.coij(1979043525), new PdfName(ResourceStrings.coij(1979003805)));
        }
        internal override System.Collections.Generic.List<DraneZo.Operator> BuildAppearanceOperators(DraneZo.Annotations.Annotation.xah state, DraneZo.Annotations.Annotation annotation)
        {
            System.Collections.Generic.List<DraneZo.Operator> operators = new System.Collections.Generic.List<DraneZo.Operator>();
            // GSave here and GRestore at the end keep the colour and text settings from reaching
            // anything drawn after this stream.
            operators.Add(new GSave());
            DraneZo.Text.Font font;
            float fontSize;
            System.Drawing.Color borderColor = System.Drawing.Color.Empty;
            // Only a Border that holds a Color produces a stroke; otherwise borderColor stays
            // Empty and the border step is skipped.
            if (Characteristics.Border is System.Drawing.Color)
            {
                System.Drawing.Color border = (System.Drawing.Color)Characteristics.Border;
                borderColor = cjhw((border), (0.5));
            }
            if (borderColor != Color.Empty)
            {
                operators.Add(new SetRGBColorStroke(borderColor));
                operators.Add(new Re(0, 0, Rect.Width, Rect.Height));
                operators.Add(new ClosePathStroke());
            }
            if (Value != null)
            {
                font = null;
                fontSize = 14;
                // Text is drawn only when States is non-null and a font is found. The form's
                // default fonts are used only when the state's font dictionary is null, not when
                // it exists but lacks the key.
                if (States != null)
                {
                    if (States[state.drbp].Resources.Fonts != null)
                    {
                        if (States[state.drbp].Resources.Fonts.Contains(ResourceStrings.coij(1979097927)))
                        {
                            font = States[state.drbp].Resources.Fonts[ResourceStrings.coij(1979097927)];
                        }
                    }
                    else if (FormContext.Form.DefaultResources.Fonts != null && FormContext.Form.DefaultResources.Fonts.Contains(ResourceStrings.coij(1979097927)))
                    {
                        font = FormContext.Form.DefaultResources.Fonts[ResourceStrings.coij(1979097927)];
                    }
                }
                if (font != null)
                {
                    // Starting at 14, the size drops by 0.5 until the measured width is under
                    // Rect.Width; if even 5 does not fit, the loop exits with 4.5.
                    for (; fontSize >= 5.0; fontSize -= 0.5f)
                    {
                        if ((font.dtyd() != null ? font.dtyd().ackv(Value, fontSize) : font.emvn().acnu(Value, fontSize)) < Rect.Width)
                            break;
                    }
                    // This centres the text vertically with a 1-unit margin; for a height of 20
                    // and size 14, baseline = 1 + (20 - 14 - 2) / 2 = 3.
                    double baseline = 1 + (Rect.Height - fontSize - 2) / 2;
                    operators.Add(new BT());
                    operators.Add(new SetRGBColor(Color.Black));
                    operators.Add(new SelectFont(font.FontName, fontSize));
                    operators.Add(new DraneZo.Operators.MoveTextPosition(1, baseline));
                    operators.Add(new DraneZo.Operators.ShowText(Value));
                    operators.Add(new ET());
                }
            }
            operators.Add(new GRestore());
            return operators;
        }
    }
}
