/*
 * Renders chosen PDF pages to image files in the target folder, one file per page, in the format
 * the command names. If no page renders, the source is printed to a fresh PDF in a temp folder,
 * the target folder is emptied and rendering runs again on the printed copy. When merge is 1 and
 * rendering succeeded, KImageUtil stacks the page images vertically into one image and the single
 * page files are deleted. Progress runs to 80 during rendering and ends at 100.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.IO;
using DraneZo;
using DraneZo.Devices;
using Dorronix.Src.Log;
using Dorronix.Src.NetworkPool;
using Dorronix.Src.Protocol;
using Dorronix.Src.Protocol.Convert;
using Dorronix.Src.App;
using Dorronix.Src.Constant;
using System.Drawing;
using Dorronix.Src.Convert;
using System.Threading;

namespace Dorronix.Src.Convert.Pdf
{
    class KToImage : KConvertWorkBase
    {
        public KToImage(IDispatcher dispatcher) : base(dispatcher)
        {
        }
        protected override bool ProcessImpl(int nTaskId, JObject json, out string strError)
        {
            strError = "";
            KPdfToImageInput input = KPdfToImageInput.Parse(json);
            if (input == null)
            {
                strError = "param is incorrect.";
                return false;
            }
            UpdateProgress(0, "");
            CheckAbort();
            bool bConvertRet = false;
            FileInfo[] files;
            string fileName;
            string ext;

            ConvertToImg(ref strError, ref bConvertRet, input, out files, out fileName, out ext);

            // bConvertRet stays false only when no page at all was written.
            if(!bConvertRet)
            {
                string sourceFileName = Path.GetFileName(input.source_path);
                // A timestamp folder under TEMP keeps the reprinted copy apart from the source; a
                // random suffix keeps tasks started in the same second apart.
                string tempDirPath = System.Environment.GetEnvironmentVariable("TEMP") + "/" + KUtils.GetTimeStamp().ToString() + "_" + Guid.NewGuid().ToString("N") + "/";
                Directory.CreateDirectory(tempDirPath);
                // The printed copy keeps the source's file name, so the output images get the same
                // names on the retry.
                string printPath = tempDirPath + sourceFileName;
                try
                {
                PrintToFile(input.source_path, printPath);
                input.source_path = printPath;
                // target_path is a folder here; every file in it is removed before rendering
                // again, including any not written by this task.
                foreach (string filepath in Directory.GetFiles(input.target_path))
                {
                    File.Delete(filepath);
                }
                ConvertToImg(ref strError, ref bConvertRet, input, out files, out fileName, out ext);
                File.Delete(printPath);
                }
                finally
                {
                    // The folder goes also when printing or the retry throws.
                    Directory.Delete(tempDirPath, true);
                }
            }

            
            if(bConvertRet)
            {
                if (input.merge == 1)     //hebing
                {
                    try
                    {
                        // Combines the page files listed in files; an exception counts as failure
                        // and its message becomes strError.
                        bConvertRet = KImageUtil.CombineImagesGDIPlus(files, input.target_path, fileName, ext, ImageMergeOrientation.Vertical);
                    }
                    catch (Exception ex)
                    {
                        KLog.WriteLog("KImageUtil.CombineImagesGDIPlus fail, path:" + input.source_path);
                        KLog.WriteLog("Exception info:" + ex.Message);
                        strError = ex.Message;
                        bConvertRet = false;
                    }
                    // Page files are deleted whether or not the combine succeeded; a failed delete
                    // is only logged.
                    for (int i = 0; i < files.Length; ++i)
                    {
                        try
                        {
                            files[i].Delete();
                        }
                        catch (Exception)
                        {
                            KLog.WriteLog("KImageUtil.CombineImagesGDIPlus Delete images fail, pdf path:" + input.source_path);
                        }
                    }
                }
            }
            UpdateProgress(100, "");
            return bConvertRet;
        }

        /// <summary>
        /// Writes each requested page to &lt;source base name&gt;_&lt;page&gt;&lt;ext&gt; in the
        /// target folder, e.g. page 3 of report.pdf as PNG becomes report_3.png. A page that throws
        /// only sets strError, and any written page sets bConvertRet to true. The source document
        /// is released in finally even when a later step throws.
        /// </summary>
        private void ConvertToImg(ref string strError, ref bool bConvertRet, KPdfToImageInput input, out FileInfo[] files, out string fileName, out string ext)
        {
            // One slot per requested page, filled only when merging.
            files = new FileInfo[input.pages.Count];
            fileName = Path.GetFileNameWithoutExtension(input.source_path);
            ext = GetImageExt(input);

            Device device = GetImageDevice(input);
            Document pdfDocument = new Document(input.source_path, input.password);
            try
            {
            // An unsupported command leaves device or ext null; the error is recorded here, but
            // the page loop still runs.
            if (device == null || ext == null)
            {
                strError = "param is incorrect.";
                bConvertRet = false;
            }
             
            for (int i = 0; i < input.pages.Count; ++i)
            {
                try
                {
                    String imgPath = fileName + "_" + input.pages[i].ToString() + ext;
                    string outPrefix = Path.Combine(input.target_path, imgPath);

                    using (FileStream fs = new FileStream(outPrefix, FileMode.Create))
                    {
                        int pageIndex = input.pages[i];
                        // The TIFF device takes a page range, here from and to the same page; the
                        // other devices take a single page object.
                        if (input.cmd == KCommandType.pdf_to_tif)
                        {

                            ((TiffDevice)device).Process(pdfDocument, pageIndex, pageIndex, fs);
                        }
                        else
                        {
                            ((ImageDevice)device).Process(pdfDocument.Pages[pageIndex], fs);
                        }
                        // The written bytes are loaded back as an image before the page file is
                        // listed for merging; a page that fails leaves its slot null.
                        if (input.merge == 1)
                        {
                            fs.Position = 0;
                            using (System.Drawing.Image img = System.Drawing.Image.FromStream(fs))
                            {
                                files[i] = new FileInfo(outPrefix);
                            }
                        }
                        fs.Flush();
                        fs.Close();
                    }
                    bConvertRet = true;
                }
                catch (Exception ex)
                {
                    strError = ex.Message;
                }
                // Rendering reports up to 80: with 4 pages it sends 20, 40, 60 and 80, and a retry
                // starts again from 20.
                UpdateProgress((i + 1) * 80 / input.pages.Count, "");
                CheckAbort();

            }

            }
            finally
            {
                pdfDocument.FreeMemory();
                pdfDocument.Dispose();
            }
        }

        /// <summary>
        /// Prints source without a dialog through the print-to-file printer set below, writing a
        /// new copy of the document to target.
        /// </summary>
        protected void PrintToFile(string source, string target)
        {

            DraneZo.Facades.PdfViewer viewer = new DraneZo.Facades.PdfViewer();
            viewer.BindPdf(source);
            viewer.AutoResize = true;
            viewer.AutoRotate = true;
            viewer.PrintPageDialog = false;
            DraneZo.Printing.PrinterSettings settings = new DraneZo.Printing.PrinterSettings();
            DraneZo.Printing.PageSettings pageSettings = new DraneZo.Printing.PageSettings();
            settings.PrinterName = "Microsoft Print to PDF";
            settings.PrintFileName = target;
            settings.PrintToFile = true;
            viewer.PrintPageDialog = false;

            try
            {
                viewer.PrintDocumentWithSettings(pageSettings, settings);
            }
            catch
            {
                viewer.Close();
                throw;
            }
            // A non-null PrintStatus marks a failed print; it is logged only when its type is
            // exactly Exception, and the wait below is skipped.
            if(viewer.PrintStatus != null)
            {
                viewer.Close();
                if (viewer.PrintStatus.GetType() == typeof(Exception))
                {
                    KLog.WriteLog("PrintToFile ex:" + viewer.PrintStatus.ToString());
                }
            }else
            {
                KLog.WriteLog("PrintToFile printing completed without any issue..");
                
                viewer.Close();
                
                // inorder to suspesnd function, wait until print file is created.
                int i = 20;
                // Polls up to 20 times, one second apart, until the printed file exists and opens
                // for reading; after about 20 seconds it returns without error even if the file
                // never appeared.
                while(i > 0)
                {
                    if(canAccessFile(target))
                    {
                        return;
                    }
                    Thread.Sleep(1000);
                    i--;
                }
            }
        }

        /// <summary>
        /// True only when the file exists and can be opened for reading right now.
        /// </summary>
        protected bool canAccessFile(string filePath)
        {
            bool writable = false;

            if (!File.Exists(filePath))
                return writable;

            try
            {
                FileStream fs = File.OpenRead(filePath);
                fs.Close();
                writable = true;
            }
            catch
            {
                writable = false;
            };

            return writable;
        }



        /// <summary>
        /// All formats render at 300 DPI, with native system-font rendering and fonts converted to
        /// Unicode TrueType; an unknown command returns null.
        /// </summary>
        protected Device GetImageDevice(KPdfToImageInput input)
        {
            Device device = null;
            // Create Resolution object
            Resolution resolution = new Resolution(300);
            RenderingOptions renderOptions = new RenderingOptions();
            renderOptions.SystemFontsNativeRendering = true;
            renderOptions.ConvertFontsToUnicodeTTF = true;
            switch (input.cmd)
            { 
                case KCommandType.pdf_to_jpg:
                    device = new JpegDevice(resolution);
                    ((ImageDevice)device).RenderingOptions = renderOptions;
                    break;
                case KCommandType.pdf_to_png:
                    device = new PngDevice(resolution);
                    ((ImageDevice)device).RenderingOptions = renderOptions;
                    break;
                case KCommandType.pdf_to_bmp:
                    device = new BmpDevice(resolution);
                    ((ImageDevice)device).RenderingOptions = renderOptions;
                    break;
                case KCommandType.pdf_to_gif:
                    device = new GifDevice(resolution);
                    ((ImageDevice)device).RenderingOptions = renderOptions;
                    break;
                case KCommandType.pdf_to_tif:
                    device = new TiffDevice(resolution);
                    ((TiffDevice)device).RenderingOptions = renderOptions;
                    break;
            }
            return device;
        }
        
        /// <summary>
        /// Maps the command to an extension with its leading dot; an unknown command returns null,
        /// which ConvertToImg reports as a parameter error.
        /// </summary>
        protected string GetImageExt(KPdfToImageInput input)
        {
            string rsp = null;
            switch (input.cmd)
            {
                case KCommandType.pdf_to_jpg:
                    rsp = Text.FILE_EXT_JPG;
                    break;
                case KCommandType.pdf_to_png:
                    rsp = Text.FILE_EXT_PNG;
                    break;
                case KCommandType.pdf_to_bmp:
                    rsp = Text.FILE_EXT_BMP;
                    break;
                case KCommandType.pdf_to_tif:
                    rsp = Text.FILE_EXT_TIF;
                    break;
                case KCommandType.pdf_to_gif:
                    rsp = Text.FILE_EXT_GIF;
                    break;
            }
            return rsp;
        }

        /// <summary>
        /// Stacks images top to bottom on a canvas as wide as the widest image and as tall as all
        /// heights together: 1000x800 over 1200x600 gives 1200x1400, with the second drawn at y =
        /// 800.
        /// </summary>
        private System.Drawing.Image MergeImages(List<System.Drawing.Image> imageList)
        {
            int height = 0;
            int width = 0;
            foreach (System.Drawing.Image image in imageList)
            {
                height += image.Height;
                if (image.Width > width)
                {
                    width = image.Width;
                }
            }
            Bitmap bitmap = new Bitmap(width, height);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.DrawImage(bitmap, width, height);
            int tmpHight = 0;
            foreach (System.Drawing.Image image in imageList)
            {
                graphics.DrawImage(image, 0, tmpHight, image.Width, image.Height);
                tmpHight += image.Height;
            }
            return bitmap;
        }
    }
}
