/*
 * Defines a text form field that draws its own appearance. UpdateAppearance runs under the
 * document lock. It fetches or creates the appearance form under one key and registers a standard
 * font under the key that BuildContentOperators later looks up. It resets the bounding box and
 * matrix, then replaces the form's contents with freshly built operators. BuildContentOperators
 * strokes a darkened border when a border colour is set. It then shrinks the font until the value
 * fits the width and draws the value in black, with the whole stream wrapped in a graphics save
 * and restore. Initialize seeds the field dictionary with four fixed entries.
 */
using System.Collections.Generic;

internal class TextFieldContainer : FieldContainerBase
{
    internal sealed class TextField : global::DraneZo.Forms.Field
    {

        internal override bool HasOwnAppearance()
        {
            return true;
        }


        internal override void UpdateAppearance(global::DraneZo.Annotations.Annotation a)
        {
            global::DraneZo.Annotations.AppearanceDictionary appearance;
            global::DraneZo.XForm xform;
            // The lock is taken before the try block, so ExitLock in finally runs only once the
            // lock is held.
            global::DraneZo.Document.EnterLock();
            try {
                base.UpdateAppearance(a);
                appearance = a.Appearance;
                xform = appearance[StringTable.GetString(-319913073)];
                if (xform == null) {
                    xform = global::DraneZo.XForm.CreateNewForm((FormContext)GetDocument());
                    appearance[StringTable.GetString(-319913073)] = xform;
                }
                xform.Resources.Fonts.AddStandardFont(StringTable.GetString(-320008726), StringTable.GetString(-319944087));
                xform.BBox = new global::DraneZo.Rectangle(0.0, 0.0, Rect.Width, Rect.Height);
                xform.Matrix = new global::DraneZo.Matrix();
                // Clearing first stops repeated updates from stacking operator lists in the same
                // form.
                xform.Contents.Clear();
                // The key passed here is built from the same string as the appearance entry above,
                // and BuildContentOperators uses its Name to look up font resources in States.
                xform.Contents.Add(BuildContentOperators(new global::DraneZo.Annotations.Annotation.AppearanceKey(StringTable.GetString(-319913073)), a));
            } finally {
                global::DraneZo.Document.ExitLock();
            }
        }


        internal override void Initialize(FormContext a)
        {
            base.Initialize(a);
            GetFieldDictionary().Add(StringTable.GetString(-320233618), (IPdfValue)new NameObject(StringTable.GetString(-320257343)));
            GetFieldDictionary().Add(StringTable.GetString(-320257220), (IPdfValue)new PdfNumberValue(65536.0));
            GetFieldDictionary().Add(StringTable.GetString(-319926097), (IPdfValue)new PdfNumberValue(4.0));
            GetFieldDictionary().Add(StringTable.GetString(-319926081), (IPdfValue)new NameObject(StringTable.GetString(-319899239)));
        }


        private global::System.Drawing.Color ScaleColor(global::System.Drawing.Color a, System.Double b)
        {
            // Alpha is kept and each channel is multiplied, then truncated. For example, with b =
            // 0.5 a red of 255 becomes 127.
            return global::System.Drawing.Color.FromArgb((System.Int32)a.A, (System.Int32)(((double)(int)a.R) * b), (System.Int32)(((double)(int)a.G) * b), (System.Int32)(((double)(int)a.B) * b));
        }


        internal override global::System.Collections.Generic.List<global::DraneZo.Operator> BuildContentOperators(global::DraneZo.Annotations.Annotation.AppearanceKey a, global::DraneZo.Annotations.Annotation b)
        {
            global::System.Collections.Generic.List<global::DraneZo.Operator> result;
            global::DraneZo.Text.Font font;
            System.Single fontSize;
            global::System.Drawing.Color color;
            System.Double textOffset;
            result = new global::System.Collections.Generic.List<global::DraneZo.Operator>();
            result.Add(new global::DraneZo.Operators.GSave());
            color = global::System.Drawing.Color.Empty;
            // A fully transparent or empty border leaves color empty, so no border is drawn.
            if (Characteristics.Border.A != 0) {
                color = ScaleColor(Characteristics.Border, 0.5);
            }
            if (color.A != 0) {
                result.Add(new global::DraneZo.Operators.SetRGBColorStroke(color));
                result.Add(new global::DraneZo.Operators.Re(0.0, 0.0, Rect.Width, Rect.Height));
                result.Add(new global::DraneZo.Operators.ClosePathStroke());
            }
            if (Value != null) {
                font = null;
                fontSize = 14f;
                // A font is found only when States is non-null. If the state's font resources are
                // null, the form's default resources are tried. If they exist but lack the key,
                // font stays null and no text is drawn.
                if (States != null) {
                    if (States[a.Name].Resources.Fonts != null) {
                        if (States[a.Name].Resources.Fonts.ContainsKey(StringTable.GetString(-320008726))) {
                            font = States[a.Name].Resources.Fonts[StringTable.GetString(-320008726)];
                        }
                    } else if (DocumentContext.Form.DefaultResources.Fonts != null && DocumentContext.Form.DefaultResources.Fonts.ContainsKey(StringTable.GetString(-320008726))) {
                        font = DocumentContext.Form.DefaultResources.Fonts[StringTable.GetString(-320008726)];
                    }
                }
                if (font != null) {
                    // The size drops from 14 in steps of 0.5 until the measured width is under
                    // Rect.Width. If it never fits, the loop ends with fontSize at 4.5, and text
                    // is drawn at that size.
                    while (fontSize >= 5f) {
                        // The font's own program is used to measure when it has one. Otherwise its
                        // fallback program is used.
                        if ((font.GetFontProgram() != null ? font.GetFontProgram().MeasureString(Value, (System.Double)fontSize) : font.GetFallbackFontProgram().MeasureString(Value, fontSize)) < Rect.Width) {
                            break;
                        }
                        fontSize -= 0.5f;
                    }
                    // This centres the text vertically within a 1-unit margin. For example, a
                    // height of 20 and size 14 give 1 + (20 - 14 - 2) / 2 = 3.
                    textOffset = 1.0 + (Rect.Height - (System.Double)fontSize - 2.0) / 2.0;
                    result.Add(new global::DraneZo.Operators.BT());
                    result.Add(new global::DraneZo.Operators.SetRGBColor(global::System.Drawing.Color.Black));
                    result.Add(new global::DraneZo.Operators.SelectFont(font.FontName, (System.Double)fontSize));
                    result.Add(new global::DraneZo.Operators.MoveTextPosition(1.0, textOffset));
                    result.Add(new global::DraneZo.Operators.ShowText(Value));
                    result.Add(new global::DraneZo.Operators.ET());
                }
            }
            // This pairs with the GSave at the start, so the colour and other state set here do
            // not leak out of the stream.
            result.Add(new global::DraneZo.Operators.GRestore());
            return result;
        }
    }
}
