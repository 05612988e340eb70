using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace PubMethod
{
    /// <summary>
    /// 图片处理：旋转/翻转（Common.Define.EnumImgRotate 的值，或页面的转角 90/180/270：图片逆向转回，在转过的页面上正立）、按尺寸和分辨率重采样、透明度。
    /// 透明度 nImgTransparent 为百分比：0 不透明，100 全透明。
    /// </summary>
    public class ImageHandle
    {
        static RotateFlipType ToRotateFlip(int nImgRotate)
        {
            switch ((Common.Define.EnumImgRotate)nImgRotate)
            {
                case Common.Define.EnumImgRotate.ROTATE_90: return RotateFlipType.Rotate90FlipNone;
                case Common.Define.EnumImgRotate.ROTATE_180: return RotateFlipType.Rotate180FlipNone;
                case Common.Define.EnumImgRotate.ROTATE_270: return RotateFlipType.Rotate270FlipNone;
                case Common.Define.EnumImgRotate.ROTATE_HORI: return RotateFlipType.RotateNoneFlipX;
                case Common.Define.EnumImgRotate.ROTATE_VERT: return RotateFlipType.RotateNoneFlipY;
                default: return RotateFlipType.RotateNoneFlipNone;
            }
        }

        /// <summary>旋转/翻转图片本身。0 成功 -1 失败</summary>
        public static int ImageRotate(Bitmap bmp, int nImgRotate)
        {
            if (nImgRotate == 90 || nImgRotate == 180 || nImgRotate == 270)
                nImgRotate = 4 - nImgRotate / 90;
            if (bmp == null || nImgRotate < 0 || nImgRotate > (int)Common.Define.EnumImgRotate.ROTATE_VERT)
                return -1;
            try
            {
                bmp.RotateFlip(ToRotateFlip(nImgRotate));
                return 0;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>返回旋转/翻转后的新图片（原图释放）；失败返回 null。</summary>
        public static Bitmap ImageRotateEx(Bitmap bmp, int nImgRotate)
        {
            if (bmp == null)
                return null;
            try
            {
                Bitmap result = new Bitmap(bmp);
                if (ImageRotate(result, nImgRotate) != 0)
                {
                    result.Dispose();
                    return null;
                }
                bmp.Dispose();
                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>把图片缩放到 nWidth x nHeight（分辨率 fDpiX/fDpiY），并按透明度输出 32 位图片。0 成功 -1 失败</summary>
        public static int ImageCompress(Bitmap srcBmp, out Bitmap OutBmp, int nWidth, int nHeight, float fDpiX, float fDpiY, int nImgTransparent)
        {
            OutBmp = null;
            if (srcBmp == null || nWidth <= 0 || nHeight <= 0)
                return -1;
            try
            {
                Bitmap bmp = new Bitmap(nWidth, nHeight, PixelFormat.Format32bppArgb);
                bmp.SetResolution(fDpiX, fDpiY);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Transparent);
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    float alpha = 1f - Math.Max(0, Math.Min(100, nImgTransparent)) / 100f;
                    ColorMatrix cm = new ColorMatrix { Matrix33 = alpha };
                    using (ImageAttributes ia = new ImageAttributes())
                    {
                        ia.SetColorMatrix(cm);
                        g.DrawImage(srcBmp, new Rectangle(0, 0, nWidth, nHeight), 0, 0, srcBmp.Width, srcBmp.Height, GraphicsUnit.Pixel, ia);
                    }
                }
                OutBmp = bmp;
                return 0;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>缩放、透明度，然后旋转/翻转。0 成功 -1 失败（OutBmp 为 null）</summary>
        public static int ImageDealEx(Bitmap srcBmp, out Bitmap OutBmp, int nWidth, int nHeight, float fDpiX, float fDpiY, int nImgTransparent, int nImgRotate)
        {
            int nRes = ImageCompress(srcBmp, out OutBmp, nWidth, nHeight, fDpiX, fDpiY, nImgTransparent);
            if (nRes != 0)
                return nRes;
            OutBmp = ImageRotateEx(OutBmp, nImgRotate);
            return OutBmp == null ? -1 : 0;
        }
    }
}
