/*
 * Holds the image settings read for a header or footer picture and applies them to a Picture
 * through SetDataToPicture, the one method that uses the other members. Size comes from a style
 * string parsed by ParseShapeStyleSize, and crops, gain and black level are converted into the
 * picture's format settings.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using Aspose.Cells.Tables;
using System;

namespace Aspose.Cells.OpenXML
{
    internal class DataHFImage
    {

        public DataHFImage()
        {
        }

        

        internal string SectionID;
        internal string RId;
        internal bool Preferrelative = true;
        internal bool Aspectratio = true;
        internal string SizeStr;
        internal bool GrayScale = false;
        internal bool Bilevel = false;
        internal string Title;
        internal double CropTop = 0.0;
        internal double CropBottom = 0.0;
        internal double CropLeft = 0.0;
        internal double CropRight = 0.0;
        /// <summary>
        /// Gain -1 and BlackLevel -2 mean "not set": SetDataToPicture applies Gain only when it is
        /// above zero, and BlackLevel only when it differs from -2.
        /// </summary>
        internal double Gain = -1;
        internal double BlackLevel = -2;

        internal void SetDataToPicture(Picture pic, int dpix)
        {
            if (SizeStr != null)
                ParseShapeStyleSize(SizeStr, pic, dpix);

            // A crop of zero leaves the picture's existing crop as it is rather than writing zero.
            if (CropBottom != 0)
            {
                pic.FormatPicture.BottomCrop = CropBottom;
            }
            if (CropLeft != 0)
            {
                pic.FormatPicture.LeftCrop = CropLeft;
            }
            if (CropRight != 0)
            {
                pic.FormatPicture.RightCrop = CropRight;
            }
            if (CropTop != 0)
            {
                pic.FormatPicture.TopCrop = CropTop;
            }

            if (Gain > 0)
            {
                // Gains up to 1 become Contrast as gain times 50, so 0.5 gives 25. Larger gains
                // are doubled and stored as a 16.16 fixed value, so 1.5 becomes 3.0 and then
                // 196608.
                if (Gain <= 1)
                {
                    pic.FormatPicture.Contrast = (int)(Gain * 50);
                }
                else
                    pic.FormatPicture.InnerContrast = SetFixed1616Value((float)Gain * 2);
            }

            if (BlackLevel != -2)
            {
                // ToBrightness scales by 200, so a BlackLevel of 0.25 gives 50.
                pic.FormatPicture.InnertBrightness = ToBrightness(BlackLevel);
            }

            // Gray and bi-level are only switched on here; a false value never clears a setting
            // already on the picture.
            if (GrayScale)
                pic.FormatPicture.IsGray = GrayScale;

            if (Bilevel)
                pic.FormatPicture.IsBiLevel = Bilevel;

            // Unlike the flags above, the relative-size flag and the aspect-ratio lock are written
            // on every call; both default to true.
            pic.RelativeToOriginalPictureSize = Preferrelative;

            pic.SetLockedProperty(ShapeLockType.AspectRatio, Aspectratio);
        }

        internal int SetFixed1616Value(float value)
        {
            // The integer part goes into the upper 16 bits and the fraction times 65536 into the
            // lower bits: 2.5 gives 131072 + 32768 = 163840.
            int intPart = (int)value;
            int fixedValue = (intPart << 16) + (int)((value - intPart) * 65536);
            return fixedValue;
        }

        internal static double ToContrast(double gain)
        {
            // Maps a gain to a contrast value: 0.5 gives 100 and 0 gives 50.
            return (gain + 0.5) * 100;
        }

        internal static double ToBrightness(double blackLevel)
        {
            return blackLevel * 200;
        }

        internal static double ToBlackLevel(double brightness)
        {
            // Inverse of ToBrightness: 50 gives 0.25.
            return (double)brightness / 200;
        }


        internal static void ParseShapeStyleSize(string shapeStyle, Shape shape, int dpix)
        {
            // Entries are split on ';' and then on ':'. A segment without exactly one ':' is
            // skipped. Only the exact keys width and height, after trimming, are used, each
            // converted by UnitHelper.ParseValue with the "in" unit and the given DPI.
            string[] array = shapeStyle.Split(';');
            for (int i = 0; i < array.Length; i++)
            {
                string[] array2 = array[i].Split(':');
                if (array2.Length != 2)
                {
                    continue;
                }

                switch (array2[0].Trim())
                {
                    case "width":
                        shape.WidthInch = UnitHelper.ParseValue(array2[1], "in", dpix);
                        break;
                    case "height":
                        shape.HeightInch = UnitHelper.ParseValue(array2[1], "in", dpix);
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
