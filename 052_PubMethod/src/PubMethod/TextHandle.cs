/*
 * Renders a text string into a Bitmap on a transparent background and then rotates it, taking
 * bold, italic and underline from shared static settings. TextDeal and TextDealEx both check the
 * text, build a font with CreateTextFont, and draw with TextToBitmap, which measures, fills, draws
 * and passes the result to ImageHandle.ImageCompress. They then rotate the result through
 * ImageHandle. TextDeal trims the text, always draws in black and returns the rotation code.
 * TextDealEx draws in the colour parsed from m_nFontColor and replaces the bitmap with the rotated
 * copy. The static fields are read at call time and are shared by all callers, so set them before
 * calling.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace PubMethod
{
    public class TextHandle
    {
        public static string m_strFontName = "宋体";

        /// <summary>
        /// 文本生成图片时使用的字体大小
        /// </summary>
        public static int m_nFontSize = 26;

        /// <summary>
        /// 文本生成图片时使用的字体颜色
        /// </summary>
        public static string m_nFontColor = "#000000";

        /// <summary>
        /// 文本生成图片时是否加粗 1 是 0 否
        /// </summary>
        public static int m_nBold = 0;

        /// <summary>
        /// 文本生成图片时是否添加倾斜效果 1 是 0 否
        /// </summary>
        public static int m_nItalic = 0;

        /// <summary>
        /// 文本生成图片时是否添加下划线 1 是 0 否
        /// </summary>
        public static int m_nUnderline = 0;

        /// <summary>
        /// 处理本文字符串
        /// </summary>
        /// <param name="strText">文本字符串</param>
        /// <param name="OutBmp">输出图片信息</param>
        /// <param name="nOutImgWidth">输出图片宽度</param>
        /// <param name="nOutImgHeight">输出图片高度</param>
        /// <param name="strFontName">字体名称</param>
        /// <param name="nFontSize">字体大小</param>
        /// <param name="nImgTransparent">图片透明度</param>
        /// <param name="nImgRotate">图片旋转方向</param>
        /// <returns>0 成功 -1 失败</returns>
        public static int TextDeal(string strText, out Bitmap OutBmp, int nOutImgWidth, int nOutImgHeight, string strFontName, int nFontSize, int nImgTransparent, int nImgRotate)
        {
            // Stays -1 for empty text or a failed render; otherwise the rotation call decides the
            // return code.
            int nRes = -1;
            OutBmp = null;

            //清除文本前后的空白字符
            if (strText != null)
                strText = strText.Trim();

            // Whitespace-only text becomes empty after Trim and is rejected here, the same as
            // null.
            if (string.IsNullOrEmpty(strText))
                return nRes;

            Rectangle rect = new Rectangle(0, 0, nOutImgWidth, nOutImgHeight);
            Font font = CreateTextFont(strFontName, nFontSize);
            TextToBitmap(strText, out OutBmp, font, rect, Color.Black, Color.Transparent, nImgTransparent);
            // The font is only needed while drawing and is disposed as soon as TextToBitmap
            // returns.
            font.Dispose();

            if (OutBmp == null)
                return nRes;

            // The return code comes from ImageRotate, and OutBmp stays assigned even when that
            // code reports failure.
            nRes = ImageHandle.ImageRotate(OutBmp, nImgRotate);
            return nRes;
        }

        /// <summary>
        /// 文本生成图片
        /// </summary>
        /// <param name="strText">文本字符串</param>
        /// <param name="OutBmp">输出图片信息</param>
        /// <param name="nOutImgWidth">输出图片宽度</param>
        /// <param name="nOutImgHeight">输出图片高度</param>
        /// <param name="strFontName">字体名称</param>
        /// <param name="nFontSize">字体大小</param>
        /// <param name="nImgTransparent">图片透明度</param>
        /// <param name="nImgRotate">图片旋转方向</param>
        /// <returns>0 成功 -1 失败</returns>
        public static int TextDealEx(string strText, out Bitmap OutBmp, int nOutImgWidth, int nOutImgHeight, string strFontName, int nFontSize, int nImgTransparent, int nImgRotate)
        {
            int nRes = -1;
            OutBmp = null;

            // Unlike TextDeal, the text is not trimmed, so leading and trailing spaces are
            // measured and drawn, and a string of only spaces is accepted.
            if (string.IsNullOrEmpty(strText))
                return nRes;

            Rectangle rect = new Rectangle(0, 0, nOutImgWidth, nOutImgHeight);
            Font font = CreateTextFont(strFontName, nFontSize);
            TextToBitmap(strText, out OutBmp, font, rect, colorHexToRgb(), Color.Transparent, nImgTransparent);
            font.Dispose();

            if (OutBmp == null)
                return nRes;

            // ImageRotateEx hands back a bitmap that replaces OutBmp, and success is judged only
            // by that result being non-null.
            OutBmp = ImageHandle.ImageRotateEx(OutBmp, nImgRotate);

            if (OutBmp != null)
            {
                nRes = 0;
            }
            return nRes;
        }


        /// <summary>
        /// 文本转化为Bitmap
        /// </summary>
        /// <param name="strText">文本字符串</param>
        /// <param name="OutBmp">图片输出信息</param>
        /// <param name="font">字体对象</param>
        /// <param name="rect">输出区域</param>
        /// <param name="fontcolor">文本字体颜色</param>
        /// <param name="backColor">文本背景颜色</param>
        /// <param name="nImgTransparent">输出图片透明度</param>
        /// <returns>0 成功 -1 失败</returns>
        private static int TextToBitmap(string strText, out Bitmap OutBmp, Font font, Rectangle rect, Color fontcolor, Color backColor, int nImgTransparent)
        {
            int nRes = -1;
            OutBmp = null;

            Bitmap tmpBitmap = null;
            try
            {
                // The same typographic format, without extra padding, is used for both measuring
                // and drawing, so the measured size fits the drawn text.
                StringFormat stringFormat = StringFormat.GenericTypographic;
                SizeF sizef = MeasureText(strText, font, PointF.Empty, stringFormat);
                //创建一个Bitmap对象，用于写文字，不要超出边界，使用文本大小  
                int nWidth = (int)Math.Ceiling(m_nItalic == 0 ? sizef.Width : sizef.Width + 5f);
                int nHeight = (int)Math.Ceiling(sizef.Height);
                // The measured size is used only when the caller asks for a 0x0 rectangle. Italic
                // text gets 5 extra pixels of width so the slanted end is not cut off. For
                // example, a measured 120.3 x 28.6 in italic gives 126 x 29.
                if (rect == Rectangle.Empty)
                {
                    rect = new Rectangle(0, 0, nWidth, nHeight);
                }
                // The drawing area always starts at the origin and takes only the width and height
                // of rect.
                Rectangle rectBitmap = new Rectangle(0, 0, rect.Width, rect.Height);

                tmpBitmap = new Bitmap(rectBitmap.Width, rectBitmap.Height);
                using (Graphics g = Graphics.FromImage(tmpBitmap))
                {
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    g.TextRenderingHint = TextRenderingHint.AntiAlias;
                    using (Brush brFontColor = new SolidBrush(fontcolor))
                    using (Brush brBackColor = new SolidBrush(backColor))
                    {
                        // The background is filled first; with Color.Transparent, the new bitmap
                        // stays clear everywhere except under the text.
                        g.FillRectangle(brBackColor, rectBitmap);
                        // Text is laid out inside the given rectangle, so a caller size smaller
                        // than the measured text does not enlarge the bitmap.
                        g.DrawString(strText, font, brFontColor, rectBitmap, stringFormat);
                    }
                }

                // The final bitmap comes from ImageCompress at the rect size, 96 DPI and the
                // requested transparency, and its code becomes this method's result. Any exception
                // before it returns leaves nRes at -1.
                nRes = ImageHandle.ImageCompress(tmpBitmap, out OutBmp, rect.Width, rect.Height, 96.0f, 96.0f, nImgTransparent);
            }
            catch
            {

            }
            finally
            {
                // tmpBitmap is only an intermediate and is disposed whether compression succeeded
                // or failed.
                if (tmpBitmap != null)
                {
                    tmpBitmap.Dispose();
                    tmpBitmap = null;
                }
            }

            return nRes;
        }

        /// <summary>
        /// 计算文本在图片中的尺寸
        /// </summary>
        /// <param name="StrText">文本</param>
        /// <param name="font">文件字体</param>
        /// <param name="origin">最近点</param>
        /// <param name="stringFormat">文本格式</param>
        /// <returns>文本尺寸</returns>
        public static SizeF MeasureText(string StrText, Font font, PointF origin, StringFormat stringFormat)
        {
            Bitmap emptyBitmap = null;
            SizeF sizef = new SizeF(0, 0);
            try
            {
                // The 1x1 bitmap exists only to supply a Graphics context for measuring. If
                // anything throws, the method returns a size of 0 x 0.
                emptyBitmap = new Bitmap(1, 1);
                using (Graphics g = Graphics.FromImage(emptyBitmap))
                {
                    sizef = g.MeasureString(StrText, font, origin, stringFormat);
                }
            }
            catch
            {

            }
            finally
            {
                if (emptyBitmap != null)
                {
                    emptyBitmap.Dispose();
                    emptyBitmap = null;
                }
            }

            return sizef;
        }

        /// <summary>
        /// 创建字体
        /// </summary>
        /// <param name="strFontName">字体名称 为空时默认 Arial</param>
        /// <param name="nFontSize">字体大小</param>
        /// <returns>生成的字体对象</returns>
        public static Font CreateTextFont(string strFontName, int nFontSize)
        {
            Font font;
            FontStyle fontstyle = FontStyle.Regular;

            //文本要处理的字体
            strFontName = string.IsNullOrEmpty(strFontName) ? "Arial" : strFontName;

            //如果字体不存在时给它赋默认字体
            try
            {
                //加粗字体标识
                if (m_nBold == 1)
                    fontstyle |= FontStyle.Bold;

                //倾斜字体标识
                if (m_nItalic == 1)
                    fontstyle |= FontStyle.Italic;

                // Each style flag takes effect only when its field is exactly 1; any other value
                // leaves that style off.
                if (m_nUnderline == 1)
                    fontstyle |= FontStyle.Underline;

                font = new Font(strFontName, nFontSize, fontstyle);
            }
            catch
            {
                //加粗字体标识
                if (m_nBold == 1)
                    fontstyle |= FontStyle.Bold;

                //倾斜字体标识
                if (m_nItalic == 1)
                    fontstyle |= FontStyle.Italic;

                if (m_nUnderline == 1)
                    fontstyle |= FontStyle.Underline;

                // Reached only if building the requested font throws. It applies the same style
                // flags again and retries with Arial at the same size.
                font = new Font("Arial", nFontSize, fontstyle);
            }

            return font;
        }

        /// <summary>
        /// 字符色码转换为RGB颜色
        /// </summary>
        /// <returns>RGB颜色</returns>
        public static Color colorHexToRgb()
        {
            try
            {
                // An empty string gives black. Otherwise the value is read as "#RRGGBB": the first
                // character is skipped and characters 1–2, 3–4 and 5–6 are parsed as hex, so
                // "#1E90FF" gives 30, 144, 255.
                if (m_nFontColor.Length == 0)
                {
                    return Color.FromArgb(0, 0, 0);
                }
                return Color.FromArgb(int.Parse(m_nFontColor.Substring(1, 2), System.Globalization.NumberStyles.AllowHexSpecifier)
                    , int.Parse(m_nFontColor.Substring(3, 2), System.Globalization.NumberStyles.AllowHexSpecifier)
                    , int.Parse(m_nFontColor.Substring(5, 2), System.Globalization.NumberStyles.AllowHexSpecifier));

            }
            catch
            {
                // A null, too short or non-hex colour string throws during parsing and falls back
                // to black here.
                return Color.FromArgb(0, 0, 0);
            }
        }
    }
}
