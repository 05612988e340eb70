/*
 * Draws a soft glow around a rectangle as an image. The rectangle is grown by borderWidth and then
 * by blurPadding, and the border-grown area is filled with the border colour's alpha as a mask.
 * Three box-blur passes soften the mask to approximate a Gaussian. The result becomes BGRA bytes
 * for imgCreator, with pixels inside the original rectangle left transparent. BoxBlur, BoxBlurH
 * and BoxBlurV all work on flat row-major int arrays of width*height.
 */
using System;

using System.Collections.Generic;

internal static class GlowRenderer
{
      public static IRasterCanvas RenderGlow(
         System.Drawing.Rectangle forRect,
         int blurPadding,
         int borderWidth,
         System.Drawing.Color borderColor,
         int x,
         int y,
         bool isInsetBorder,
         IRenderContext imgCreator
      )
      {
         const int c_lineWidth = 6;
         int i, j, px, r;
         byte[] imgData;
         int width, height, img_len;
         int[] data, convData;
         int cx, cy, cx2, cy2;
         // Example: a 100x50 forRect with borderWidth 2 and blurPadding 10 gives a 104x54 border
         // rectangle and a 124x74 image.
         var borderRect = System.Drawing.Rectangle.Inflate(forRect, borderWidth, borderWidth);
         var srcRect = System.Drawing.Rectangle.Inflate(borderRect, blurPadding, blurPadding);

         int xLoc = srcRect.X;
         int yLoc = srcRect.Y;

         width = srcRect.Width;
         height = srcRect.Height;

         if (width <= 0 || height <= 0)
         {
            return null;
         }

         data = new int[width * height];

         // Fill the border area with the alpha of the border colour
         cx = blurPadding;
         cy = blurPadding;

         // The border rectangle sits blurPadding pixels in from each image edge. The fill covers
         // its whole area, forRect included, and the inner part is cut out only when the output is
         // written.
         cx2 = cx + borderRect.Width;
         cy2 = cy + borderRect.Height;

         for (j = 0; j < height; j++)
         {
            px = j * width;

            for (i = 0; i < width; i++)
            {
               r = px + i;
               if (i >= cx && i < cx2 && j >= cy && j < cy2)
               {
                  data[r] = borderColor.A;
               }
            }
         }

         // Blur it 
         convData = new int[width * height];
         // Each pass uses radius (box-1)/2 from the first three box widths. The arrays ping-pong,
         // so the third pass lands in outData while d is overwritten as scratch.
         Action<int[], int[], int> conv = (d, outData, radius) =>
         {
            var boxes = GaussBoxesArray(radius, c_lineWidth);
            BoxBlur(d, outData, width, height, (boxes[0] - 1) / 2);
            BoxBlur(outData, d, width, height, (boxes[1] - 1) / 2);
            BoxBlur(d, outData, width, height, (boxes[2] - 1) / 2);
         };
         // The halved padding is only the blur radius; the image keeps the full padding. With
         // padding 10 the radius is 5, GaussBoxesArray(5, 6) yields boxes of 7, and each pass has
         // radius 3.
         blurPadding /= 2;
         conv(data, convData, blurPadding);

         // Write the result
         imgData = new byte[width * height * 4];
         img_len = convData.Length;
         for (i = 0; i < img_len; i++)
         {
            int md = convData[i];
            if (md > 255)
            {
               md = 255;
            }
            else if (md < 0)
            {
               md = 0;
            }

            if (md != 0)
            {
               // Row and column are recovered from the flat index, and adding the image origin
               // gives the absolute point tested against forRect.
               j = i / width;
               var offsetX = i - (j * width);

               if (!forRect.Contains(new System.Drawing.Point(offsetX + xLoc, j + yLoc)))
               {
                  // Bytes go in B, G, R, A order, with alpha taken from the blurred mask.
                  // Untouched pixels stay zero, so their alpha is 0.
                  r = i * 4;
                  imgData[r] = borderColor.B;
                  imgData[r + 1] = borderColor.G;
                  imgData[r + 2] = borderColor.R;
                  imgData[r + 3] = (byte)md;
               }
            }
         }


         return imgCreator.NewArgbImageEx(imgData, width, height);
      }

      private static int[] GaussBoxesArray(
         int radius,
         int lineWidth
      )
      {
         // The ideal box width comes from the radius and the box count and is forced odd;
         // 12*radius*radius/lineWidth is integer division. x is how many boxes keep the smaller
         // width, and the rest take the next odd width.
         int idealFilterWidth = Convert.ToInt32(Math.Floor(Math.Sqrt((12 * radius * radius / lineWidth) + 1)));
         if (idealFilterWidth % 2 == 0) idealFilterWidth--;

         int greaterWidth = idealFilterWidth + 2;
         double x = Math.Round(
            (double)(12 * radius * radius - lineWidth * idealFilterWidth * idealFilterWidth - 4 * lineWidth * idealFilterWidth - 3 * lineWidth) / (-4 * idealFilterWidth - 4));

         List<int> list = new List<int>();
         for (int i = 0; i < lineWidth; i++)
         {
            int j = (i < x) ? idealFilterWidth : greaterWidth;
            list.Add(j);
         }
         return list.ToArray();
      }

      /// <summary>
      /// Copies src into trg, blurs rows from trg into src, then blurs columns from src into trg.
      /// The result ends up in trg and src is overwritten.
      /// </summary>
      private static void BoxBlur(int[] src, int[] trg, int width, int height, int radius)
      {
         for (int i = 0; i < src.Length; i++) trg[i] = src[i];
         BoxBlurH(trg, src, width, height, radius);
         BoxBlurV(src, trg, width, height, radius);
      }

      private static void BoxBlurH(int[] source, int[] target, int width, int
          height, int radius)
      {
         // Keeps a running sum over a window of 2*radius+1 pixels per row. Pixels beyond either
         // end count as copies of the first or last pixel, and iarr turns the sum into an average.
         // The three loops handle the left edge, the interior and the right edge.
         double iarr = 1 / (double)(radius + radius + 1);
         for (int i = 0; i < height; i++)
         {
            int ti = i * width;
            int start_i = ti;
            int end_i = ti + radius;
            int fp = source[ti];
            int lp = source[ti + width - 1];
            int val = (radius + 1) * fp;
            for (int j = 0; j < radius; j++)
            {
               val += source[ti + j];
            }
            for (int j = 0; j <= radius; j++)
            {
               val += source[end_i++] - fp;
               target[ti++] = (int)Math.Round(val * iarr);
            }
            for (int j = radius + 1; j < width - radius; j++)
            {
               val += source[end_i++] - source[start_i++];
               target[ti++] = (int)Math.Round(val * iarr);
            }
            for (int j = width - radius; j < width; j++)
            {
               val += lp - source[start_i++];
               target[ti++] = (int)Math.Round(val * iarr);
            }
         }
      }

      private static void BoxBlurV(int[] source, int[] target, int width, int
          height, int radius)
      {
         // Uses the same sliding window as BoxBlurH but walks down each column, stepping width
         // elements at a time.
         double iarr = 1 / (double)(radius + radius + 1);
         for (int i = 0; i < width; i++)
         {
            int ti = i;
            int start_i = ti;
            int end_i = ti + radius * width;
            int fp = source[ti];
            int lp = source[ti + width * (height - 1)];
            int val = (radius + 1) * fp;
            for (int j = 0; j < radius; j++)
            {
               val += source[ti + j * width];
            }
            for (int j = 0; j <= radius; j++)
            {
               val += source[end_i] - fp;
               target[ti] = (int)Math.Round(val * iarr);
               end_i += width;
               ti += width;
            }
            for (int j = radius + 1; j < height - radius; j++)
            {
               val += source[end_i] - source[start_i];
               target[ti] = (int)Math.Round(val * iarr);
               start_i += width;
               end_i += width;
               ti += width;
            }

            for (int j = height - radius; j < height; j++)
            {
               val += lp - source[start_i];
               target[ti] = (int)Math.Round(val * iarr);
               start_i += width;
               ti += width;
            }
         }
      }
}
