/*
 * Shared helpers for PPTX export: a default style object, a page rasterizer that reports the
 * bitmap size in pixels, and switch tables. The tables turn alignment, underline, strike and
 * border enums into the attribute values and element names of DrawingML table markup. Each mapping
 * has a fallback for values it does not list, so every input yields a string.
 */
using System;
using System.IO;
using System.Drawing;
using Aspose.Cells.Rendering;
using Aspose.Cells.PdfFD;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Slides.Pptx
{
    /// <summary>
    /// PPTX导出时需要的一些工具
    /// </summary>
    internal class PPTXUtil
    {
        /// <summary>
        /// One static Style shared by every cell that is given it, such as copied cells and
        /// absorbed span cells. It must be copied before any change, as PPTXRow does when shrinking
        /// fonts.
        /// </summary>
        internal static readonly Style DEFAULT_STYLE = new CellsFactory().CreateStyle();

        /// <summary>
        /// 保存APS到PPTX中的页
        /// </summary>
        /// <param name="page"></param>
        /// <param name="_stream"></param>
        /// <param name="doc"></param>
        /// <param name="imageOptions"></param>
        internal static void SaveGarmenixToPPTXPage(GarmenixExcelPage page, Stream _stream, VisitorWrapper doc, ImageOrPrintOptions imageOptions, int[] size)
        {
            // One pixel is added to each rounded-up dimension: a base width of 8.5 at 96 gives 816
            // + 1 = 817.
            int pageWidth = (int)Math.Ceiling(page.pageWidthBase * imageOptions.HorizontalResolution) + 1;
            int pageHeight = (int)Math.Ceiling(page.pageHeightBase * imageOptions.VerticalResolution) + 1;

            Bitmap bitmap = ImageUtil.CreateGraphics2dBitmap(pageWidth, pageHeight, imageOptions.PixelFormat);
            // size must hold at least two elements. It receives the bitmap's actual width and
            // height, which is what the caller gets back, since the bitmap is disposed after
            // rendering.
            size[0] = bitmap.Size.Width;
            size[1] = bitmap.Size.Height;
            
            Graphics g = Graphics.FromImage(bitmap); //创建画布

            // Pixel units and a white clear mean the visitor draws in device pixels on an opaque
            // background.
            g.PageUnit = GraphicsUnit.Pixel;

            g.Clear(Color.White);

            doc.Render(page, g);
            doc.EndDocument();

            bitmap.Dispose();
            bitmap = null;
            g.Save();
            g.Dispose();
        }


        internal static string GetVAlignString(TextAlignmentType vAlign)
        {
            // Center gives ctr and Bottom gives b; Top and any unlisted value give an empty
            // string.
            switch (vAlign)
            {
                case TextAlignmentType.Top:
                    return "";
                case TextAlignmentType.Center:
                    return "ctr";
                case TextAlignmentType.Bottom:
                    return "b";
                default:
                    return "";
            }
        }

        internal static string GetHAlignString(TextAlignmentType hAlign)
        {
            // Left and any unlisted value map to l.
            switch (hAlign)
            {
                case TextAlignmentType.Left:
                    return "l";
                case TextAlignmentType.Right:
                    return "r";
                case TextAlignmentType.Center:
                    return "ctr";
                default:
                    return "l";
            }
        }

        internal static string GetUnderlineString(FontUnderlineType type)
        {
            // Single and Accounting share sng, the two double kinds share dbl, and anything else
            // falls back to sng.
            switch (type)
            {
                case FontUnderlineType.Single:
                case FontUnderlineType.Accounting:
                    return "sng";
                case FontUnderlineType.Double:
                case FontUnderlineType.DoubleAccounting:
                    return "dbl";
                default:
                    return "sng";
            }
        }

        internal static string GetStrikeString(TextStrikeType type)
        {
            // Only Single maps to sngStrike; Double and every other value map to dblStrike.
            switch (type)
            {
                case TextStrikeType.Single:
                    return "sngStrike";
                case TextStrikeType.Double:
                    return "dblStrike";
                default:
                    return "dblStrike";
            }
        }

        internal static string GetBorderWidthString(CellBorderType type)
        {
            // Widths are returned as strings. Thin, SlantedDashDot and unlisted types share the
            // thin value, Double and the medium kinds share one value, Thick gets the largest
            // value and None gives 0.
            switch (type)
            {
                case CellBorderType.Thin:
                    return "6350";
                case CellBorderType.Medium:
                case CellBorderType.Double:
                case CellBorderType.MediumDashed:
                case CellBorderType.MediumDashDot:
                case CellBorderType.MediumDashDotDot:
                    return "12700";
                case CellBorderType.Thick:
                    return "19050";
                case CellBorderType.None:
                    return "0";
                case CellBorderType.SlantedDashDot:
                default:
                    return "6350";
            }
        }

        internal static string GetBorderStartStr(BorderType type)
        {
            // Element name for each cell side or diagonal line; any other value gives an empty
            // string.
            switch (type)
            {
                case BorderType.LeftBorder:
                    return "a:lnL";
                case BorderType.TopBorder:
                    return "a:lnT";
                case BorderType.RightBorder:
                    return "a:lnR";
                case BorderType.BottomBorder:
                    return "a:lnB";
                case BorderType.DiagonalDown:
                    return "a:lnTlToBr";
                case BorderType.DiagonalUp:
                    return "a:lnBlToTr";
                default:
                    return "";
            }
        }

        internal static string GetBorderTypeString(CellBorderType type)
        {
            // Hair shares sysDot with Dotted, and the medium dash kinds share the names of their
            // thin forms. None and unlisted types give an empty string.
            switch (type)
            {
                case CellBorderType.Thin:
                case CellBorderType.Medium:
                case CellBorderType.Thick:
                case CellBorderType.Double:
                    return "solid";
                case CellBorderType.Dashed:
                case CellBorderType.MediumDashed:
                    return "sysDash";
                case CellBorderType.Dotted:
                    return "sysDot";
                case CellBorderType.Hair:
                    return "sysDot";
                case CellBorderType.DashDot:
                case CellBorderType.MediumDashDot:
                    return "sysDashDot";
                case CellBorderType.DashDotDot:
                case CellBorderType.MediumDashDotDot:
                    return "sysDashDotDot";
                case CellBorderType.SlantedDashDot:
                    return "lgDash";
                case CellBorderType.None:
                default:
                    return "";
            }
        }
    }
}
