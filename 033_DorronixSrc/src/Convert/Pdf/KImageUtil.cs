using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Dorronix.Src.Log;

namespace Dorronix.Src.Convert.Pdf
{
    class KImageUtil
    {
        /// <summary>
        /// Stacks page images into sheets sized from the first image. Each sheet holds up to 20000
        /// px vertically or 5000 px horizontally. For example, at a height of 1000 that gives 20
        /// images per sheet.
        /// </summary>
        public static bool CombineImagesGDIPlus(System.IO.FileInfo[] files, string toPath, string fileName,string ext, ImageMergeOrientation mergeType = ImageMergeOrientation.Vertical)
        {
            if (files.Length == 0 || toPath.Length == 0 || fileName.Length == 0)
            {
                return false;
            }

            var firstImage = System.Drawing.Image.FromFile(files[0].FullName);
            if (firstImage == null)
            {
                return false;
            }
            // Clamping to 100 keeps the side from going to zero; a side above 20000 (or 5000)
            // still gets a step of 1, one image per sheet.
            int width = Math.Max(100, firstImage.Width);
            int height = Math.Max(100, firstImage.Height);
            int orderStep = 1;
            int finalWidth = width;
            int finalHeight = height;
            firstImage.Dispose();

            if (mergeType == ImageMergeOrientation.Vertical)
            {
                orderStep = Math.Max(1, 20000 / height);
                finalHeight = orderStep * height;
            }
            else
            {
                orderStep = Math.Max(1, 5000 / width);
                finalWidth = orderStep * width;
            }


            // This is a ceiling division. For example, 45 files at 20 per sheet make 3 sheets.
            int orderCount = (files.Length + orderStep - 1) / orderStep;
            for (int i = 0; i < orderCount; ++i)
            {
                Log.KLog.WriteLog("in for (int i = 0; i < orderCount; ++i) i:"+i);
                int startPos = i * orderStep;
                int endPos = Math.Min(startPos + orderStep, files.Length);

                if (mergeType == ImageMergeOrientation.Vertical)
                {
                    // The last sheet is sized to the images it actually holds.
                    finalHeight = (endPos - startPos) * height;
                }
                else
                {
                    finalWidth = (endPos - startPos) * width;
                }

                Log.KLog.WriteLog("before var finalImg = new Bitmap(finalWidth, finalHeight);");
                Log.KLog.WriteLog("width:"+finalWidth+ " height:"+ finalHeight);

                var finalImg = new Bitmap(finalWidth, finalHeight);
                Log.KLog.WriteLog("after var finalImg = new Bitmap(finalWidth, finalHeight);");
                Graphics g = Graphics.FromImage(finalImg);
                Log.KLog.WriteLog("after Graphics.FromImage(finalImg);");
                g.Clear(System.Drawing.Color.White);   //清除画布,背景设置为白色
                int x = 0;
                int y = 0;
                try
                {
                for (int j = startPos; j < endPos; ++j)
                {
                    Log.KLog.WriteLog("in for (int j = startPos; j < endPos; ++j) j:" + j);
                    System.Drawing.Image img = System.Drawing.Image.FromFile(files[j].FullName);
                    float flScaleX = (float)img.Width / (float)width;
                    float flScaleY = (float)img.Height / (float)height;
                    int newW = 0, newH = 0;
                    // Images are fitted inside the cell without upscaling, keeping the aspect
                    // ratio, and centred.
                    if (flScaleX > flScaleY)
                    {
                        newW = Math.Min(width, img.Width);
                        newH = (int)((float)newW / (float)img.Width * img.Height);
                    }
                    else
                    {
                        newH = Math.Min(height, img.Height);
                        newW = (int)((float)newH / (float)img.Height * img.Width);
                    }


                    g.DrawImage(img, x + (width - newW) / 2, y + (height - newH) / 2, newW, newH);
                    if (mergeType == ImageMergeOrientation.Vertical)
                    {
                        y += height;
                    }
                    else
                    {
                        x += width;
                    }
                    img.Dispose();
                    Log.KLog.WriteLog("out for (int j = startPos; j < endPos; ++j) j:" + j);
                }
                }
                catch
                {
                    g.Dispose();
                    finalImg.Dispose();
                    throw;
                }
                g.Dispose();

                int finalIndex = i + 1;
                string file = fileName + "_merge_" + finalIndex.ToString() + ext;
                string toSavedFile = Path.Combine(toPath, file);

                // Any other extension saves nothing, yet the method still returns true.
                switch (ext)
                {
                    case ".jpg":
                    case ".jpeg":
                        finalImg.Save(toSavedFile, ImageFormat.Jpeg);
                        break;
                    case ".png":
                        finalImg.Save(toSavedFile, ImageFormat.Png);
                        break;
                    case ".bmp":
                        finalImg.Save(toSavedFile, ImageFormat.Bmp);
                        break;
                    case ".tif":
                    case ".tiff":
                        finalImg.Save(toSavedFile, ImageFormat.Tiff);
                        break;
                    case ".gif":
                        finalImg.Save(toSavedFile, ImageFormat.Gif);
                        break;
                }


                finalImg.Dispose();
                Log.KLog.WriteLog("out for (int i = 0; i < orderCount; ++i) i:" + i);
            }
            return true;
        }
    }
}
