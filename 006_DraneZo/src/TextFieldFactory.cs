/*
 * Defines a form field type that builds its own appearance stream. UpdateAppearance finds or
 * creates the XForm stored under a fixed appearance key, sizes its box to the field rectangle and
 * refills its contents with the operators from BuildContent. BuildContent draws an optional border
 * rectangle and, when a value and a font are found, the value as one line of black text shrunk to
 * fit the width. WriteAnnotationValues adds fixed entries to the annotation dictionary after the
 * base entries.
 */
using System.Collections.Generic;
using System.Drawing;
using DraneZo;
using Color = System.Drawing.Color;
using Rectangle = DraneZo.Rectangle;

internal class TextFieldFactory : FieldFactoryBase
{
    internal sealed class TextField : DraneZo.Forms.Field
    {
        public TextField(Page page, Rectangle rect)
            : base(page, rect)
        {
        }

        internal override bool ShouldIncludeInOutput()
        {
            return true;
        }

        internal override void UpdateAppearance(DraneZo.Annotations.Annotation annot)
        {
            // eixo and eixy bracket the whole update, and the finally block makes eixy run even if
            // building the appearance throws.
            DraneZo.Document.eixo();
            try
            {
                base.UpdateAppearance(annot);
                DraneZo.Annotations.AppearanceDictionary aP = annot.Appearance;
                string valueString = Literals.baxo(2023694740);
                XForm xForm = aP[valueString];
                // An existing form under this key is reused, so repeated updates replace its
                // contents instead of adding new forms.
                if (xForm == null)
                {
                    xForm = XForm.drzt((PdfContext)doiy());
                    aP[valueString] = xForm;
                }
                xForm.Resources.Fonts.drik(Literals.baxo(2023529407), Literals.baxo(2023721257));
                xForm.BBox = new Rectangle(0, 0, Rect.Width, Rect.Height);
                xForm.Matrix = new DraneZo.Matrix();
                // Clearing first keeps operators from earlier updates from piling up in the
                // stream.
                xForm.Contents.Clear();
                xForm.Contents.Add(BuildContent(new DraneZo.Annotations.Annotation.AppearanceMode(valueString), annot));
            }
            finally
            {
                DraneZo.Document.eixy();
            }
        }

        internal override void WriteAnnotationValues(PdfContext context)
        {
            base.WriteAnnotationValues(context);

            eivi().xig(Literals.baxo(2023286154), new NameValue(Literals.baxo(2023264277)));
            eivi().xig(Literals.baxo(2023264738), new NumberValue(65536d));
            eivi().xig(Literals.baxo(2023749317), new NumberValue(4d));
            eivi().xig(Literals.baxo(2023749365), new NameValue(Literals.baxo(2023689133)));
        }

        internal override List<DraneZo.Operator> BuildContent(DraneZo.Annotations.Annotation.AppearanceMode defaultICNameEntry, DraneZo.Annotations.Annotation annot)
        {
            // GSave here and GRestore at the end keep the colour and font changes below from
            // leaking outside this stream.
            List<DraneZo.Operator> operators = new List<Operator>();
            operators.Add(new DraneZo.Operators.GSave());
            const double borderWidth = 0.5;
            Color borderColor = Color.Empty;
            if (Characteristics.Border is Color)
            {
                Color col = (Color) Characteristics.Border;
                borderColor = ddkn(col, borderWidth);
            }
            // No border is stroked when Border is not a Color or when ddkn returns Color.Empty.
            if (borderColor != Color.Empty)
            {
                operators.Add(new DraneZo.Operators.SetRGBColorStroke(borderColor));
                operators.Add(new DraneZo.Operators.Re(0, 0, Rect.Width, Rect.Height));
                operators.Add(new DraneZo.Operators.ClosePathStroke());
            }
 
            if (Value != null)
            {
                DraneZo.Text.Font font = null;
                float fontSize = 14f;
                // The font comes from this mode's state appearance; the form's default resources
                // are used only when that state has no font resources at all, not when they merely
                // lack the key. With States null, no text is drawn.
                if (States != null)
                {
                    if (States[defaultICNameEntry.dojc].Resources.Fonts != null)
                    {
                        if (States[defaultICNameEntry.dojc].Resources.Fonts.Contains(Literals.baxo(2023529407)))
                            font = States[defaultICNameEntry.dojc].Resources.Fonts[Literals.baxo(2023529407)];
                    }
                    else if (FormDefaults.Form.DefaultResources.Fonts != null && FormDefaults.Form.DefaultResources.Fonts.Contains(Literals.baxo(2023529407)))
                        font = FormDefaults.Form.DefaultResources.Fonts[Literals.baxo(2023529407)];
                }
                if (font != null)
                {
                    // Shrinks by 0.5 from 14 until the measured width is below the field width; if
                    // nothing fits, the loop exits after trying 5 and draws at 4.5.
                    while (fontSize >= 5)
                    {
                        double strWidth = font.drhy() != null ? font.drhy().xtj(Value, fontSize) : font.ejhh().adkj(Value, fontSize);
                        if (strWidth < Rect.Width)
                            break;
                        fontSize -= 0.5f;
                    }
                    // Centres the text vertically with a 1-unit margin; height 20 and size 14 give
                    // 1 + (20 - 14 - 2) / 2 = 3.
                    double adjustY = 1 + (Rect.Height - fontSize - 2) / 2;
                    operators.Add(new DraneZo.Operators.BT());
                    operators.Add(new DraneZo.Operators.SetRGBColor(Color.Black));
                    operators.Add(new DraneZo.Operators.SelectFont(font.FontName, fontSize));
                    // The text starts 1 unit in from the left edge, at the computed baseline.
                    operators.Add(new DraneZo.Operators.MoveTextPosition(1, adjustY));
                    operators.Add(new DraneZo.Operators.ShowText(Value));
                    operators.Add(new DraneZo.Operators.ET());
                }
            }
            operators.Add(new DraneZo.Operators.GRestore());
            return operators;
        }
    }
}
