/*
 * Approximates a Gaussian blur of a bitmap with three successive box blurs, each done as a
 * horizontal and then a vertical running-sum pass. The constructor copies the pixels once and
 * splits them into four channel arrays. Process blurs each channel on its own, clamps it to
 * 0..255, repacks ARGB and writes the result into a new bitmap of the same size. The passes swap
 * buffers between source and destination, so the stored channel arrays serve as scratch space and
 * no longer hold the original pixels after Process returns.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

namespace Aspose.Cells.Rendering
{
    internal class GaussianBlur
    {
        private readonly int[] _alpha;
        private readonly int[] _red;
        private readonly int[] _green;
        private readonly int[] _blue;

        private readonly int _width;
        private readonly int _height;

        public GaussianBlur(Bitmap image)
        {
            _width = image.Width;
            _height = image.Height;

            int[] rgb = new int[_width * _height];
            Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
            BitmapData imageData = image.LockBits(
                rect,
                ImageLockMode.ReadWrite,
                PixelFormat.Format32bppArgb);

            // At 32 bits per pixel each row is exactly width ints, so one copy of width*height
            // ints reads the whole image.
            Marshal.Copy(imageData.Scan0, rgb, 0, rgb.Length);

            image.UnlockBits(imageData);

            _alpha = new int[_width * _height];
            _red = new int[_width * _height];
            _green = new int[_width * _height];
            _blue = new int[_width * _height];

            for (int i = 0; i < rgb.Length; i++)
            {
                // The long mask stops the top byte from being sign-extended when a negative int is
                // shifted, so alpha lands in 0..255 like the other channels.
                _alpha[i] = (int)((rgb[i] & 0xFF000000L) >> 24);
                _red[i] = (rgb[i] & 0x00FF0000) >> 16;
                _green[i] = (rgb[i] & 0x0000FF00) >> 8;
                _blue[i] = rgb[i] & 0x000000FF;
            }
        }

        public Bitmap Process(int radial)
        {
            int[] dstA = new int[_width * _height];
            int[] dstR = new int[_width * _height];
            int[] dstG = new int[_width * _height];
            int[] dstB = new int[_width * _height];
            int[] rgb = new int[_width * _height];

            gaussBlur_4(_alpha, dstA, radial);
            gaussBlur_4(_red, dstR, radial);
            gaussBlur_4(_green, dstG, radial);
            gaussBlur_4(_blue, dstB, radial);

            for (int i = 0; i < rgb.Length; i++)
            {
                // Clamping keeps each value within one byte, so the shifts below cannot spill into
                // a neighbouring channel.
                if (dstA[i] > 255) dstA[i] = 255;
                if (dstR[i] > 255) dstR[i] = 255;
                if (dstG[i] > 255) dstG[i] = 255;
                if (dstB[i] > 255) dstB[i] = 255;

                if (dstA[i] < 0) dstA[i] = 0;
                if (dstR[i] < 0) dstR[i] = 0;
                if (dstG[i] < 0) dstG[i] = 0;
                if (dstB[i] < 0) dstB[i] = 0;

                rgb[i] = (dstA[i] << 24) | (dstR[i] << 16) | (dstG[i] << 8) | dstB[i];
            }

            Bitmap image = new Bitmap(_width, _height);

            Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
            BitmapData imageData = image.LockBits(
                rect,
                ImageLockMode.ReadWrite,
                PixelFormat.Format32bppArgb);
            Marshal.Copy(rgb, 0, imageData.Scan0, rgb.Length);
            image.UnlockBits(imageData);

            return image;
        }

        private void gaussBlur_4(int[] source, int[] dest, int r)
        {
            // With three boxes the passes end with the result in dest: pass one writes dest, pass
            // two writes source, and pass three writes dest again.
            int[] bxs = boxesForGauss(r, 3);
            boxBlur_4(source, dest, _width, _height, ((bxs[0] - 1) / 2));
            boxBlur_4(dest, source, _width, _height, ((bxs[1] - 1) / 2));
            boxBlur_4(source, dest, _width, _height, ((bxs[2] - 1) / 2));
        }

        /// <summary>
        /// Picks n odd box widths whose combined spread approximates sigma. For sigma 5 and n 3,
        /// 12*25/3 in integer division is 100, so wIdeal is sqrt(101), about 10.05, and wl drops to
        /// the odd value 9 with wu 11. mIdeal is (300-243-108-9)/(-40) = 1.5, which rounds to 2.
        /// That gives widths {9, 9, 11}, or radii {4, 4, 5}. Sigma 0 gives {1, 1, 3}, so the last
        /// pass still averages three pixels.
        /// </summary>
        private int[] boxesForGauss(int sigma, int n)  // standard deviation, number of boxes
        {
            double wIdeal = Math.Sqrt((12 * sigma * sigma / n) + 1);  // Ideal averaging filter width 
            int wl = (int)(Math.Floor(wIdeal));
            if (wl % 2 == 0) wl--;
            int wu = wl + 2;

            double mIdeal = (double)(12 * sigma * sigma - n * wl * wl - 4 * n * wl - 3 * n) / (double)(-4 * wl - 4);
            double m = Math.Round(mIdeal);

            int[] sizes = new int[n];
            for (int i = 0; i < n; i++)
            {
                sizes[i] = i < m ? wl : wu;
            }

            return sizes;
        }

        private void boxBlur_4(int[] source, int[] dest, int w, int h, int r)
        {
            // Copying first lets the horizontal pass read dest and write source, and the vertical
            // pass read source and write dest. The blurred result therefore ends in dest, while
            // source keeps the horizontal-only data.
            for (int i = 0; i < source.Length; i++) dest[i] = source[i];
            boxBlurH_4(dest, source, w, h, r);
            boxBlurT_4(source, dest, w, h, r);
        }

        private void boxBlurH_4(int[] source, int[] dest, int w, int h, int r)
        {
            // Each output is the running window sum of 2r+1 samples times this reciprocal; with r
            // = 0 the pass copies its input unchanged.
            double iarr = (double)1 / (r + r + 1);
            for (int i = 0; i < h; i++)
            {
                int ti = i * w, li = ti, ri = ti + r;
                // Seeds the sum with r+1 copies of the first pixel, which stand in for pixels
                // beyond the left edge. The loop then adds the first r real pixels, and the next
                // loop's first step completes the window around pixel 0.
                int fv = source[ti], lv = source[ti + w - 1], val = (r + 1) * fv;
                for (int j = 0; j < r; j++)
                {
                    if (ti + j > source.Length - 1)
                    {
                        break;
                    }

                    val += source[ti + j];
                }

                // For the first r+1 outputs the value leaving the window is a padded edge copy, so
                // fv is subtracted instead of a real pixel.
                for (int j = 0; j <= r; j++)
                {
                    if (ri > source.Length - 1 || ti > dest.Length - 1)
                    {
                        break;
                    }

                    val += source[ri++] - fv;
                    dest[ti++] = (int)Math.Round(val * iarr);
                }
                for (int j = r + 1; j < w - r; j++)
                {
                    if (!(ri <= source.Length - 1 && li <= dest.Length - 1) || ti > dest.Length - 1)
                    {
                        break;
                    }

                    val += source[ri++] - source[li++];
                    dest[ti++] = (int)Math.Round(val * iarr);
                }
                // For the last r outputs the entering value lies past the right edge, so the last
                // pixel lv is added in its place.
                for (int j = w - r; j < w; j++)
                {
                    if (li > source.Length - 1 || ti > dest.Length - 1)
                    {
                        break;
                    }

                    val += lv - source[li++];
                    dest[ti++] = (int)Math.Round(val * iarr);
                }
            }
        }

        private void boxBlurT_4(int[] source, int[] dest, int w, int h, int r)
        {
            double iarr = (double)1 / (r + r + 1);
            for (int i = 0; i < w; i++)
            {
                // Uses the same running-sum scheme as the horizontal pass, but down one column,
                // stepping indices by w; fv and lv are the column's top and bottom pixels.
                int ti = i, li = ti, ri = ti + r * w;
                int fv = source[ti], lv = source[ti + w * (h - 1)], val = (r + 1) * fv;
                for (int j = 0; j < r; j++)
                {
                    int k = ti + j * w;
                    if (k > source.Length - 1)
                    {
                        break;
                    }

                    val += source[k];
                }
                for (int j = 0; j <= r; j++)
                {
                    if (ri > source.Length - 1)
                    {
                        break;
                    }

                    val += source[ri] - fv;
                    dest[ti] = (int)Math.Round(val * iarr);
                    ri += w; ti += w;
                }
                for (int j = r + 1; j < h - r; j++)
                {
                    if (ri > source.Length - 1 || li > source.Length - 1)
                    {
                        break;
                    }

                    val += source[ri] - source[li];
                    dest[ti] = (int)Math.Round(val * iarr);
                    li += w; ri += w; ti += w;
                }
                for (int j = h - r; j < h; j++)
                {
                    if (li > source.Length - 1)
                    {
                        break;
                    }

                    val += lv - source[li];
                    dest[ti] = (int)Math.Round(val * iarr);
                    li += w; ti += w;
                }
            }
        }
    }
}
