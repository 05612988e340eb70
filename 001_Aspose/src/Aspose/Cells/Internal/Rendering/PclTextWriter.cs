/*
 * Writes one glyph run as PCL text operators. The current graphic-state matrix is split into
 * scale, shear and rotation for the character operators. The font is chosen through PclFontUtil
 * with the options' added fonts, and the color is set. Each character's advance is measured from
 * the TrueType font, mapped to device space and sent as integer X and Y spacing beside the
 * character codes. With mIsSplitText false, as the constructor leaves it, the whole run goes out
 * as one Text operator.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Internal.Rendering
{
    /// <summary>
    /// Writer text node. 
    /// </summary>
    internal class PclTextWriter
    {
        private PclContext mContext;
        [CXXRawPointerMember]
        private PclWriter mWriter;
        [CXXRawPointerMember]
        private PclGraphicStateWriter mGraphicStateWriter;
        /// <summary>
        /// Chooses between one Text operator for the whole run and a cursor move plus a Text
        /// operator per character.
        /// </summary>
        private bool mIsSplitText;

        internal PclTextWriter(PclContext context, PclWriter writer, PclGraphicStateWriter graphicStateWriter)
        {
            this.mContext = context;
            this.mWriter = writer;
            this.mGraphicStateWriter = graphicStateWriter;
            this.mIsSplitText = false;
        }

        internal void WriteGlyphs(GarmenixGlyphs glyphs)
        {
            Matrix glyphsMatrix = this.mGraphicStateWriter.GraphicState.TransformationMatrix;
            // Scale, shear and rotation come from the matrix already pushed for the glyphs, so the
            // characters take the same orientation as the surrounding drawing.
            DecomposedMatrix decomposedMatrix = new DecomposedMatrix(glyphsMatrix);

            PclOperatorList pclOperators = new PclOperatorList();

            PclOperator pclOperator1 = new PclOperator(PclOperatorType.SetCharScale, new System.Collections.Generic.List<PclAttribute>());
            pclOperator1.AddAttribute(new PclAttribute(PclAttributeType.CharScale, new PointF(decomposedMatrix.ScaleX, decomposedMatrix.ScaleY)));
            pclOperators.Add(pclOperator1);

            PclOperator pclOperator2 = new PclOperator(PclOperatorType.SetCharShear, new System.Collections.Generic.List<PclAttribute>());
            pclOperator2.AddAttribute(new PclAttribute(PclAttributeType.CharShear, new PointF(decomposedMatrix.ShearX, decomposedMatrix.ShearY)));
            pclOperators.Add(pclOperator2);

            PclOperator pclOperator3 = new PclOperator(PclOperatorType.SetCharAngle, new System.Collections.Generic.List<PclAttribute>());
            pclOperator3.AddAttribute(new PclAttribute(PclAttributeType.CharAngle, decomposedMatrix.RotationDegrees));
            pclOperators.Add(pclOperator3);

            // set font
            GlyphsFont glyphsFont = glyphs.GlyphsFont;
            PclFontInfo fontInfo = PclFontUtil.GetPclFontInfo(this.mContext.Options.AddedFonts, glyphsFont);
            PclOperator pclOperator = new PclOperator(PclOperatorType.SetFont, new System.Collections.Generic.List<PclAttribute>());
            pclOperator.AddAttribute(new PclAttribute(PclAttributeType.FontName, PclUtil.StringToBytes(fontInfo.Name)));
            // Simulated bold adds SetCharBoldValue 0.03; it enters the list ahead of SetFont,
            // because SetFont is added only once its attributes are complete.
            if (fontInfo.IsSimulateBold)
            {
                PclOperator pclOperator4 = new PclOperator(PclOperatorType.SetCharBoldValue, new System.Collections.Generic.List<PclAttribute>());
                pclOperator4.AddAttribute(new PclAttribute(PclAttributeType.CharBoldValue, 0.03f));
                pclOperators.Add(pclOperator4);
            }
            pclOperator.AddAttribute(new PclAttribute(PclAttributeType.SymbolSet, 590));
            pclOperator.AddAttribute(new PclAttribute(PclAttributeType.CharSize, glyphsFont.Size));
            pclOperators.Add(pclOperator);

            pclOperators.Write(this.mWriter);

            this.mGraphicStateWriter.WriteColor(glyphs.Color, false);

            // points holds the pen position before each character and after the last, in page
            // units. Example: origin x 10 and widths 5 and 6 give x 10, 15 and 21 on the origin's
            // Y.
            PointF[] points = new PointF[glyphs.Text.Length + 1];
            points[0] = glyphs.Origin;
            float left = glyphs.Origin.X;
            for (int i = 0; i < glyphs.Text.Length; i++)
            {
                float charWidthPoint = glyphsFont.TTFont.GetCharWidthPoint(glyphs.Text[i], glyphsFont.Size);
                left = left + charWidthPoint;
                points[i + 1] = new PointF(left, glyphs.Origin.Y);
            }

            PointF[] transformedPoints = this.mGraphicStateWriter.Transform(points);

            // Each delta is the device-space step from one position to the next, truncated toward
            // zero; mapped x values of 10.0, 15.6 and 21.2 give steps of 5 and 5.
            int[] deltaX = new int[glyphs.Text.Length];
            int[] deltaY = new int[glyphs.Text.Length];
            for (int i = 0; i < deltaX.Length; i++)
            {
                deltaX[i] = (int)(transformedPoints[i + 1].X - transformedPoints[i].X);
                deltaY[i] = (int)(transformedPoints[i + 1].Y - transformedPoints[i].Y);
            }

            string text = glyphs.Text;

            if (!mIsSplitText)
            {
                PclOperator pclSetCursorOperator = new PclSetCursorOperator(transformedPoints[0]);
                pclSetCursorOperator.Write(this.mWriter);

                PclOperator pclText = new PclOperator(PclOperatorType.Text, new System.Collections.Generic.List<PclAttribute>());
                pclText.AddAttribute(new PclAttribute(PclAttributeType.TextData, TextToUTF16Ints(text, glyphsFont.TTFont.IsSymbolic)));
                pclText.AddAttribute(new PclAttribute(PclAttributeType.XSpacingData, deltaX));
                pclText.AddAttribute(new PclAttribute(PclAttributeType.YSpacingData, deltaY));
                pclText.Write(mWriter);
            }
            else
            {
                // This branch places each character with its own SetCursor and sends its raw char
                // code, with no spacing arrays and no symbol mapping.
                for (int i = 0; i < text.Length; i++)
                {
                    PclOperator pclSetCursorOperator = new PclSetCursorOperator(transformedPoints[i]);
                    pclSetCursorOperator.Write(this.mWriter);

                    PclOperator pclText = new PclOperator(PclOperatorType.Text, new System.Collections.Generic.List<PclAttribute>());
                    pclText.AddAttribute(new PclAttribute(PclAttributeType.TextData, new int[] { text[i] }));
                    pclText.Write(mWriter);
                }

            }

        }

        /// <summary>
        /// For symbol fonts each char goes through FontUtil.SymbolToUnicode; otherwise the UTF-16
        /// code unit is used as is, so a surrogate pair stays two values.
        /// </summary>
        private static int[] TextToUTF16Ints(string text, bool isSymbolFont)
        {
            int[] ints = new int[text.Length];

            for (int i = 0; i < text.Length; i++)
            {
                if (isSymbolFont)
                {
                    ints[i] = FontUtil.SymbolToUnicode(text[i]);
                }
                else
                {
                    ints[i] = (int)text[i];
                }
            }

            return ints;
        }

        /// <summary>
        /// Builds a fixed 16-byte name. The first EnglisName.Length bytes come from Name, spaces
        /// follow, and the style suffix ("Bd", "It" or "BdIt") is right-aligned; a bold italic font
        /// ends in BdIt at bytes 12 to 15.
        /// </summary>
        private static byte[] GetFontNameBytes(GlyphsFont glyphsFont)
        {
            byte[] name = new byte[16];
            string englishFontName = glyphsFont.EnglisName;
            for (int i = 0; i < englishFontName.Length; i++)
            {
                name[i] = (byte)glyphsFont.Name[i];
            }
            string suffix = "";
            if (glyphsFont.IsBold)
            {
                suffix += "Bd";
            }
            if (glyphsFont.IsItalic)
            {
                suffix += "It";
            }
            for (int i = englishFontName.Length; i < name.Length - suffix.Length; i++)
            {
                name[i] = (byte)' ';
            }
            for (int i = name.Length - suffix.Length; i < name.Length; i++)
            {
                name[i] = (byte)suffix[i - (name.Length - suffix.Length)];
            }
            return name;
        }
    }
}
