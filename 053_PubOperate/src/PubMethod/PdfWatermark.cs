using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DraneZo;

namespace PubMethod
{
    /// <summary>
    /// PDF 页面水印。位置为 Common.Define.EnumWatermarkPos：0 拉伸铺满页面，1-9 为从左上到右下的九宫格。
    /// 透明度为百分比（0 不透明），旋转为 Common.Define.EnumImgRotate 的值。
    /// </summary>
    public class PdfWatermark
    {
        /// <summary>九宫格中水印与页边的距离（点）。</summary>
        const double Margin = 20;

        static double RotateDegrees(int nImgRotate)
        {
            switch ((Common.Define.EnumImgRotate)nImgRotate)
            {
                case Common.Define.EnumImgRotate.ROTATE_90: return 90;
                case Common.Define.EnumImgRotate.ROTATE_180: return 180;
                case Common.Define.EnumImgRotate.ROTATE_270: return 270;
                default: return 0;
            }
        }

        /// <summary>按位置放置图章；位置 0 时铺满页面。</summary>
        static void Place(Stamp stamp, Page page, Common.Define.EnumWatermarkPos pos)
        {
            int n = (int)pos;
            if (n <= 0 || n > 9)
            {
                stamp.XIndent = 0;
                stamp.YIndent = 0;
                stamp.Width = page.PageInfo.Width;
                stamp.Height = page.PageInfo.Height;
                return;
            }
            int col = (n - 1) % 3, row = (n - 1) / 3;
            stamp.HorizontalAlignment = col == 0 ? HorizontalAlignment.Left : col == 1 ? HorizontalAlignment.Center : HorizontalAlignment.Right;
            stamp.VerticalAlignment = row == 0 ? VerticalAlignment.Top : row == 1 ? VerticalAlignment.Center : VerticalAlignment.Bottom;
            stamp.LeftMargin = stamp.RightMargin = stamp.TopMargin = stamp.BottomMargin = Margin;
        }

        /// <summary>
        /// 给一页加文字水印（waterType "1"，文字为 waterCon）或图片水印（"2"，图片为 waterMarkBitmap）。
        /// strImgScale 为图片缩放百分比（空为 100）。0 成功 -1 失败
        /// </summary>
        public static int PdfPageAddWatermark(Page page, string waterType, string waterCon, Bitmap waterMarkBitmap, string strImgPos, string strImgTrans,
            string strImgRotate, string strImgScale, string strFontName, string strFontSize)
        {
            try
            {
                int nTrans = string.IsNullOrEmpty(strImgTrans) ? 0 : int.Parse(strImgTrans);
                int nRotate = string.IsNullOrEmpty(strImgRotate) ? 0 : int.Parse(strImgRotate);
                int nPos = string.IsNullOrEmpty(strImgPos) ? 5 : int.Parse(strImgPos);
                Stamp stamp;
                if ((Common.Define.EnumWatermarkType)int.Parse(waterType) == Common.Define.EnumWatermarkType.WATERMAEK_TYPE_TEXT)
                {
                    TextStamp textStamp = new TextStamp(waterCon);
                    if (!string.IsNullOrEmpty(strFontName))
                    {
                        textStamp.TextState.Font = DraneZo.Text.FontRepository.FindFont(strFontName);
                    }
                    textStamp.TextState.FontSize = string.IsNullOrEmpty(strFontSize) ? 26 : float.Parse(strFontSize);
                    textStamp.TextState.ForegroundColor = DraneZo.Color.FromRgb(ColorTranslator.FromHtml(TextHandle.m_nFontColor));
                    stamp = textStamp;
                    Place(stamp, page, (Common.Define.EnumWatermarkPos)Math.Max(1, nPos));
                }
                else
                {
                    if (waterMarkBitmap == null)
                    {
                        return -1;
                    }
                    MemoryStream ms = new MemoryStream();
                    waterMarkBitmap.Save(ms, ImageFormat.Png);
                    stamp = new ImageStamp(ms);
                    double scale = (string.IsNullOrEmpty(strImgScale) ? 100 : double.Parse(strImgScale)) / 100.0;
                    stamp.Width = waterMarkBitmap.Width * scale;
                    stamp.Height = waterMarkBitmap.Height * scale;
                    Place(stamp, page, (Common.Define.EnumWatermarkPos)nPos);
                }
                stamp.Opacity = 1 - Math.Max(0, Math.Min(100, nTrans)) / 100.0;
                stamp.RotateAngle = RotateDegrees(nRotate);
                page.AddStamp(stamp);
                return 0;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>把已处理好的水印图片（PNG 流，nWidth x nHeight 像素按点放置）加到一页。0 成功 -1 失败</summary>
        public static int PdfPageAddWatermarkEx(Page page, Stream streamWmk, int nWidth, int nHeight, string strImgPos)
        {
            try
            {
                ImageStamp stamp = new ImageStamp(streamWmk);
                stamp.Width = nWidth;
                stamp.Height = nHeight;
                Place(stamp, page, (Common.Define.EnumWatermarkPos)(string.IsNullOrEmpty(strImgPos) ? 5 : int.Parse(strImgPos)));
                page.AddStamp(stamp);
                return 0;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>页码图片加到一页的指定位置。0 成功 -1 失败</summary>
        public static int PdfPageAddPageNumber(Page page, Stream streamWmk, int nWidth, int nHeight, Common.Define.EnumWatermarkPos nWatermarkPos)
        {
            return PdfPageAddWatermarkEx(page, streamWmk, nWidth, nHeight, ((int)nWatermarkPos).ToString());
        }

        /// <summary>
        /// 给文档每页加水印并保存到 outPath：waterType 1 文字（waterCon 为文字），2 图片（waterCon 为图片路径）。
        /// 水印居中，文字斜 45 度半透明。0 成功 -1 失败
        /// </summary>
        public static int WaterMark(Document pdfFile, int waterType, string waterCon, string outPath, string tempFolder, float pageWidth = 0, float pageHeight = 0)
        {
            try
            {
                Stamp stamp;
                if (waterType == (int)Common.Define.EnumWatermarkType.WATERMAEK_TYPE_TEXT)
                {
                    TextStamp textStamp = new TextStamp(waterCon);
                    textStamp.TextState.FontSize = 50;
                    textStamp.TextState.ForegroundColor = DraneZo.Color.Gray;
                    textStamp.RotateAngle = 45;
                    textStamp.Opacity = 0.5;
                    stamp = textStamp;
                }
                else
                {
                    if (!File.Exists(waterCon))
                    {
                        return -1;
                    }
                    stamp = new ImageStamp(waterCon);
                }
                stamp.HorizontalAlignment = HorizontalAlignment.Center;
                stamp.VerticalAlignment = VerticalAlignment.Center;
                for (int i = 1; i <= pdfFile.Pages.Count; i++)
                {
                    pdfFile.Pages[i].AddStamp(stamp);
                }
                pdfFile.Save(outPath);
                return 0;
            }
            catch
            {
                return -1;
            }
        }
    }
}
