/*
 * Builds one PDF from a list of images, one image per page. Each image goes on its own single-page
 * document saved to a temp file, which may be compressed to a second temp file. That file is then
 * appended to a running merged document, which is reopened from disk, extended and saved under a
 * new name, and the previous merge file is deleted. Page size, margins and the image's fixed size
 * come from the request and the image's orientation-corrected dimensions, and a final optimizing
 * pass writes the merged file to the target path while the finally block removes the tracked temp
 * files.
 */
using Dorronix.Src.App;
using Dorronix.Src.Log;
using Dorronix.Src.NetworkPool;
using Dorronix.Src.Protocol.Convert;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using Newtonsoft.Json.Linq;
using System.Drawing;
using DraneZo;
using DraneZo.Text;
using DraneZo.Optimization;

namespace Dorronix.Src.Convert.Image
{
    class KToPdf : KConvertWorkBase
    {
        public KToPdf(IDispatcher dispatcher) : base(dispatcher)
        {

        }

        protected override bool ProcessImpl(int nTaskId, JObject json, out string strError)
        {
            bool bConvertRet = false;
            strError = "";

            KProgress progress = new KProgress();
            KImageToPdfInput input = KImageToPdfInput.Parse(json);
            if (input == null)
            {
                strError = "param is incorrect.";
                return false;
            }

            UpdateProgress(0, "");
            CheckAbort();
            // The temp folder name is the target's base name plus the KUtils.GetTimeStamp seconds
            // count, placed under TEMP.
            string tempFolder = GetTempFolder(input.target_path);
            Directory.CreateDirectory(tempFolder);
            string tempPdfPath = "";
            List<string> tempPathList = new List<string>();

            try
            {
                int offset = 0;
                Document document = null;
                string pdfFileName = Path.GetFileName(input.target_path);
                for (int i = 0; i < input.images.Count; i++)
                {
                    Document tmpDoc = new Document();
                    KLog.WriteLog("start converting image:" + input.images[i]);
                    Page page = tmpDoc.Pages.Add();
                    DraneZo.Image image = new DraneZo.Image();
                    page.Paragraphs.Add(image);
                    image.File = input.images[i];
                    PageSize pageSize = null;
                    // Measured before the page size is chosen, because a page_size of 0 uses these
                    // image dimensions as the page.
                    PageSize imgSize = GetImageSize(input.images[i]);
                    double pageMigration = 0.0;
                    if (input.page_size == 0)
                    {
                        pageSize = imgSize;
                    }
                    else
                    {
                        pageSize = GetPageSize(input.page_size);
                        // page_direction 1 swaps width and height, turning the paper size
                        // sideways.
                        if (input.page_direction == 1)
                        {
                            pageSize = new PageSize(pageSize.Height, pageSize.Width);
                        }
                        image.VerticalAlignment = VerticalAlignment.Center;
                        image.HorizontalAlignment = HorizontalAlignment.Center;
                    }
                    // Margin code 1 gives 30, 2 gives 60 and any other code 0, applied to all four
                    // sides.
                    pageMigration = GetPageMmargin(input.page_margin);
                    page.SetPageSize((double)pageSize.Width, (double)pageSize.Height);
                    page.PageInfo.Margin.Bottom = pageMigration;
                    page.PageInfo.Margin.Top = pageMigration;
                    page.PageInfo.Margin.Left = pageMigration;
                    page.PageInfo.Margin.Right = pageMigration;
                    // Fits the image into the page minus margins while keeping its aspect ratio;
                    // see CalImgFixedSize.
                    PageSize fixdeSize = CalImgFixedSize((double)pageSize.Height, (double)pageSize.Width, (double)imgSize.Height, (double)imgSize.Width, pageMigration);
                    image.FixHeight = (double)fixdeSize.Height;
                    image.FixWidth = (double)fixdeSize.Width;
                    VerticalCenter(image, (double)pageSize.Height, pageMigration);
                    // Per-image progress rises to 90, leaving the rest for the final pass; with 3
                    // images it reports 30, 60 and 90.
                    UpdateProgress((i + 1) * 90 / input.images.Count, "");
                    CheckAbort();    
                    KLog.WriteLog("Convert image to pdf  succeed " + i.ToString() + "/" + input.images.Count.ToString() + " path:" + input.images[i]);
                    // Named from the target's base name and the image index, e.g. target out.pdf
                    // and index 2 give out2.temp.
                    string newPath = tempFolder + "/" + Path.GetFileNameWithoutExtension(input.target_path) + i.ToString() + ".temp";
                    tempPathList.Add(newPath);
                    tmpDoc.Save(newPath);
                    tmpDoc.FreeMemory();
                    tmpDoc.Dispose();
                    // When compress is 1, the single-page file is re-encoded at image_quality into
                    // a second temp file, and that file is merged instead.
                    if (input.compress == 1)
                    {
                        System.GC.Collect();
                        System.GC.WaitForPendingFinalizers();
                        string nexCompressedPath = tempFolder + "/" + Path.GetFileNameWithoutExtension(newPath) + "compress.temp";
                        Compress(newPath, nexCompressedPath, true, input.image_quality);
                        tempPathList.Add(nexCompressedPath);
                        newPath = nexCompressedPath;
                    }
                    // Forcing collection and pending finalizers here reclaims the memory of the
                    // documents just disposed before the next document is loaded.
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                    string deleteTempDocPath = "";
                    // The first image starts an empty merge document; later ones reopen the
                    // previous merge file, which is deleted once the new one is saved.
                    if (tempPdfPath == "")
                    {
                        document = new Document();
                    }
                    else
                    {
                        document = new Document(tempPdfPath);
                        deleteTempDocPath = tempPdfPath;
                    }
                    // Each merge saves under a new index-suffixed name rather than over the file
                    // the document was opened from.
                    tempPdfPath = tempFolder + "/" + Path.GetFileNameWithoutExtension(input.target_path) + ".temp_" + i.ToString();
                    Merge(document, newPath, tempPdfPath);
                    document.FreeMemory();
                    document.Dispose();

                    if (deleteTempDocPath != "")
                    {
                        File.Delete(deleteTempDocPath);
                    }
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }
                // The final pass only removes unused or duplicate objects and streams; images are
                // not re-encoded here. With no images the loop leaves tempPdfPath empty at this
                // point.
                Compress(tempPdfPath, input.target_path, false, input.image_quality);
                UpdateProgress(100, "");
                KLog.WriteLog("Convert all images to pdf succeed, dst_path:" + input.target_path);
                bConvertRet = true;
            }
            catch (System.Exception ex)
            {
                // Failure still reports 100 so progress completes; the message goes to strError
                // and the stack trace to the log.
                UpdateProgress(100, "");
                strError = ex.Message;
                KLog.WriteLog("Convert all images to pdf failed, dst_path:" + input.target_path + "  err:" + ex.StackTrace);
            }
            finally
            {
                // Removes the per-image and compressed temp files and the last merge file whether
                // or not the conversion succeeded.
                foreach (string path in tempPathList)
                {                    
                    File.Delete(path);
                }
                if(File.Exists(tempPdfPath))
                {
                    File.Delete(tempPdfPath);
                }
            }
            
            
            
            return bConvertRet;
        }

        protected string GetTempFolder(string sourcePath)
        {
            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(sourcePath);
            string tempBasePath = System.Environment.GetEnvironmentVariable("TEMP");
            return tempBasePath + "/" + fileNameWithoutExtension + KUtils.GetTimeStamp().ToString();
        }

        /// <summary>
        /// Returns width and height after applying the orientation tag, so a 4000x3000 photo tagged
        /// to rotate 90 degrees yields 3000x4000.
        /// </summary>
        private PageSize GetImageSize(string imgPath)
        {
            FileStream fs = File.OpenRead(imgPath);
            Bitmap tepBmp = new System.Drawing.Bitmap(fs);
            ImageRotateFlip(tepBmp);
            PageSize pageSize = new PageSize((float)tepBmp.Width, (float)tepBmp.Height);

            fs.Close();
            tepBmp.Dispose();
            return pageSize;
        }
        /// <summary>
        /// Sets the top margin that puts the image's centre at the page's centre within the page
        /// margin: page height 800, margin 30 and image height 270 give 400 - 30 - 135 = 235, and
        /// negative results clamp to 0.
        /// </summary>
        private void VerticalCenter(DraneZo.Image image, double pageHeight, double pageMigration)
        {
            image.Margin.Top = pageHeight / 2.0 - pageMigration - image.FixHeight / 2.0;
            if (image.Margin.Top < 0.0)
            {
                image.Margin.Top = 0.0;
            }
        }

        /// <summary>
        /// Images at least as tall as wide take the full usable height, and wider ones take the
        /// full usable width, with the other side scaled to keep the ratio. Example: a page 800
        /// high and 600 wide with margin 30, and an image 2000 high and 1000 wide, gives height 740
        /// and width 1000/2000*740 = 370.
        /// </summary>
        private PageSize CalImgFixedSize(double pageHeight, double pageWidth, double imgHeight, double imgWdith, double margin)
        {
            PageSize fittedSize = null;
            if (imgHeight >= imgWdith)
            {
                double curH = pageHeight - 2.0 * margin;
                double curW = imgWdith / imgHeight * curH;
                fittedSize = new PageSize((float)curW, (float)curH);
            }
            else
            {
                double curW = pageWidth - 2.0 * margin;
                double curH = imgHeight / imgWdith * curW;
                fittedSize = new PageSize((float)curW, (float)curH);
            }
            return fittedSize;
        }

        /// <summary>
        /// Code 1 is A3 and 2 is A4; any other code returns null.
        /// </summary>
        private PageSize GetPageSize(int pageSize)
        {
            PageSize paperSize = null;
            switch (pageSize)
            {
                case 1:
                paperSize = new PageSize(PageSize.A3.Width, PageSize.A3.Height);
                break;
                case 2:
                paperSize = new PageSize(PageSize.A4.Width, PageSize.A4.Height);
                break;
            }
            return paperSize;
        }

        private double GetPageMmargin(int marginType)
        {
            double migration = 0.0;
            switch (marginType)
            {
                case 1:
                migration = 30.0;
                break;
                case 2:
                migration = 60.0;
                break;
            }
            return migration;
        }

        /// <summary>
        /// Tag 0x112 is the EXIF Orientation tag: 6 rotates the bitmap 90 degrees clockwise, 8
        /// rotates it 270, 3 rotates it 180, and any other value leaves it as is.
        /// </summary>
        private void ImageRotateFlip(Bitmap tepBmp)
        {
            int angle = 0;

            foreach (PropertyItem pItem in tepBmp.PropertyItems)
            {
                if (pItem.Id == 0x112)
                {
                    if (pItem.Value[0] == 6) angle = 90;
                    if (pItem.Value[0] == 8) angle = -90;
                    if (pItem.Value[0] == 3) angle = 180;
                    pItem.Value[0] = 1;
                }
            }
            if (angle == 90)
            {
                tepBmp.RotateFlip(RotateFlipType.Rotate90FlipNone);
            }
            else if (angle == -90)
            {
                tepBmp.RotateFlip(RotateFlipType.Rotate270FlipNone);
            }
            else if (angle == 180)
            {
                tepBmp.RotateFlip(RotateFlipType.Rotate180FlipNone);
            }
        }
        /// <summary>
        /// Appends every page of the document at secondPath to targetDoc and saves the result to
        /// targetPath; the page collection is indexed from 1, hence k = n + 1.
        /// </summary>
        private void Merge(Document targetDoc, string secondPath, string targetPath)
        {
            DraneZo.Document secondDoc = new DraneZo.Document(secondPath);
            for (int i = secondDoc.Pages.Count, n = 0; n < i; n++)
            {
                int k = n + 1;
                Page page = secondDoc.Pages[k];
                targetDoc.Pages.Add(page);
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
            }
            targetDoc.Save(targetPath);
        }

        /// <summary>
        /// compressImage decides whether images are re-encoded at imageQuality; removing unused
        /// objects and streams, linking duplicate streams and reusing page content apply on every
        /// call.
        /// </summary>
        private void Compress(string srcPath, string dstPath, bool compressImage, int imageQuality)
        {
            DraneZo.Optimization.OptimizationOptions optimizationOptions = new DraneZo.Optimization.OptimizationOptions();
            optimizationOptions.ImageCompressionOptions.CompressImages = compressImage;
            optimizationOptions.ImageCompressionOptions.ImageQuality = imageQuality;
            optimizationOptions.RemoveUnusedObjects = true;
            optimizationOptions.RemoveUnusedStreams = true;
            optimizationOptions.LinkDuplcateStreams = true;
            optimizationOptions.AllowReusePageContent = true;
            optimizationOptions.ImageCompressionOptions.Version = ImageCompressionVersion.WPF;
            Document document = new DraneZo.Document(srcPath);
            document.OptimizeResources(optimizationOptions);
            document.Save(dstPath);
        }
    }
}
