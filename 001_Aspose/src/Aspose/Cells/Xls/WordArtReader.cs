/*
 * Converts a WordArt shape's text-effect settings into ordinary shape text formatting. LoadWordArt
 * clears the shape's own fill and outline and lets LoadWordArtBodyPr set the body's alignment,
 * warp and 3D settings. It then copies the text, alignment and font properties from TextEffect
 * into the text body, finishing with the fill and shadow.
 */
using System;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Xls
{
    class WordArtReader
    {
        internal static void LoadWordArt(Aspose.Cells.Drawing.Shape shape)
        {
            shape.InnerFormat.m_FillFormat = new Aspose.Cells.Drawing.FillFormat(shape.InnerFormat);
            shape.InnerFormat.m_FillFormat.FillType = Drawing.FillType.None;
            shape.InnerFormat.m_OutlineStyle = new Aspose.Cells.Drawing.LineFormat(shape.InnerFormat);
            shape.InnerFormat.m_OutlineStyle.FillType = Aspose.Cells.Drawing.FillType.None;

            LoadWordArtBodyPr(shape);

            Drawing.TextEffectFormat textEffectFormat = shape.TextEffect;
            // Carriage returns are removed from the effect text before it becomes the shape text.
            shape.Text = textEffectFormat.Text.Replace("\r", "");

            Drawing.Texts.FontSettingCollection tb = shape.TextBody;

            // Horizontal alignment goes on entry 0 of the text body, while the font settings below
            // all go on entry 1.
            tb[0].TextHorizontalAlignment = Aspose.Cells.Drawing.TextEffectFormat.ToTextAlign(textEffectFormat.Aligment);

            Drawing.Texts.FontSetting fs = tb[1];
            fs.TextOptions.Size = textEffectFormat.FontSize;
            if (textEffectFormat.FontItalic)
            {
                fs.TextOptions.IsItalic = true;
            }
            if (textEffectFormat.FontBold)
            {
                fs.TextOptions.IsBold = true;
            }
            if (textEffectFormat.HasKern)
                fs.TextOptions.Kerning = 0.1;
            // Space 1 means normal spacing; below 1 the offset is half of FontSize * (space - 1),
            // above 1 it is the full amount. With FontSize 20, space 0.8 gives -2 and space 1.5
            // gives 10.
            double space = textEffectFormat.Space;
            if (space < 1)
            {
                fs.TextOptions.Spacing = textEffectFormat.FontSize * ((space - 1) / 2);
            }
            else if (space == 1)
            {
                fs.TextOptions.Spacing = 0;
            }
            else
            {
                fs.TextOptions.Spacing = textEffectFormat.FontSize * (space - 1);
            }

            fs.TextOptions.Typefaces.InnerAdd(Drawing.Texts.TextTypefaceType.Latin, textEffectFormat.FontName);
            fs.TextOptions.Typefaces.InnerAdd(Drawing.Texts.TextTypefaceType.ComplexScript, textEffectFormat.FontName);

            Drawing.ShapeHelper.InitFill(shape, fs.TextOptions.Fill);
            Drawing.ShapeHelper.InitShadow(shape, fs.TextOptions.Shadow);
        }

        /// <summary>
        /// Marks the alignment as coming from WordArt with wrapping off, applies the text frame
        /// conversion, and uses the shape's AutoShapeType as the warp type.
        /// </summary>
        static void LoadWordArtBodyPr(Aspose.Cells.Drawing.Shape shape)
        {
            Drawing.Texts.FontSettingCollection tb = shape.TextBody;

            Drawing.Texts.ShapeTextAlignment Alignment = tb.TextAlignment;

            Alignment.FromWordArt = true;
            Alignment.IsTextWrapped = false;

            Drawing.MsoTextFrameHelper txbxHelper = new Aspose.Cells.Drawing.MsoTextFrameHelper(shape);
            txbxHelper.ToShapeTextAlignment();



            Alignment.TextWarp.Type = shape.AutoShapeType;

            Drawing.GeometryProperties03 gp03 = shape.GetGeometryProperties03();
            int count = gp03 == null ? 0 : gp03.CountOfAdjust();
            if (count > 0)
            {
                int index = 1;
                // Adjust properties present between 327 and 336 are added in the order found; when
                // CountOfAdjust is 1 the key is "adj", otherwise the keys run "adj1", "adj2" and
                // so on.
                for (int adjustIndex = 327; adjustIndex <= 336; adjustIndex++)
                {
                    if (!gp03.HasProperty(adjustIndex))
                        continue;

                    int value = gp03.GetAdjustValueByIndex(adjustIndex);//0-21600

                    string key = count == 1 ? "adj" : ("adj" + PalFormatter.IntToStr(index));
                    // Rescales from the 0 to 21600 range to 0 to 100000, so 10800 becomes 50000.
                    Alignment.TextWarp.ShapeAdjustValues.Add(new Drawing.ShapeGuide(key, PalFormatter.IntToStr((int)(((double)value) / 21600 * 100000))));

                    index++;
                }
            }


            //3D
            Drawing.Mso3DHelper Helper3D = new Aspose.Cells.Drawing.Mso3DHelper(shape);
            // 3D formatting is copied only when the shape carries 3D settings.
            if (Helper3D.Has3D)
            {
                Drawing.ShapeHelper.InitThreeDFormat(shape, Helper3D, Alignment.ThreeDFormat);
            }

        }
    }
}
