/*
 * Shrinks a PDF by splitting it into one-page files in a temporary folder, optimizing each page
 * with image recompression, and merging them back into the target with further resource passes.
 * ProcessImpl builds the folder name from TEMP, the source file name and a timestamp. It then runs
 * CompressOnePage for each page, followed by MergeToOne. The finally block deletes the folder
 * whether or not a step threw. compress_type chooses the image quality and maximum resolution. Any
 * exception returns false, with the full exception text in strError and the stack trace logged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json.Linq;
using System.IO;
using DraneZo.Optimization;
using DraneZo;
using Dorronix.Src.Log;
using Dorronix.Src.Protocol.Operate;
using Dorronix.Src.App;

namespace Dorronix.Src.Operate.Pdf
{
    class KCompress : KOperateWorkBase
    {
        public KCompress(IDispatcher dispatcher)
            :base(dispatcher)
        {
        }

        protected override bool ProcessImpl(int nTaskId, JObject json, out string strError)
        {
            strError = "";
            KCompressInput compress_input = KCompressInput.Parse(json);
            if(null == compress_input)
            {
                strError = "param is incorrect.";
                return false;
            }

            // Progress starts at 20 and jumps to 100 only after merging. There is no progress
            // update or abort check per page.
            UpdateProgress(20);
            CheckAbort();

            List<string> files = new List<string>();
            string tempfolder = GetTempFolder(compress_input.source_path);
            Directory.CreateDirectory(tempfolder);

            try
            {
                //(1) compress every page
                Document doc = new Document(compress_input.source_path, compress_input.password);
                // Pages are numbered from 1, so the loop runs from 1 through Count inclusive.
                for (int page = 1; page <= doc.Pages.Count; ++page)
                {
                    string new_pdfpath = tempfolder + "/" + page.ToString() + ".pdf";
                    CompressOnePage(doc.Pages[page], compress_input.compress_type, new_pdfpath);
                    files.Add(new_pdfpath);

                    // Collecting after each page frees the one-page document objects before the
                    // next page is built.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }

                //(2) merge to one
                MergeToOne(tempfolder, files, compress_input.target_path);
                UpdateProgress(100);
            }
            catch (System.Exception ex)
            {
                strError = ex.ToString();
                KLog.WriteLog("Compress pdf failed, source path:" + compress_input.source_path + "  err:" + ex.StackTrace);
                return false;
            }
            finally
            {
                // Runs on both success and failure. The recursive delete also removes the scratch
                // files written by MergeToOne.
                Directory.Delete(tempfolder, true);

            }
            return true;
        }

        /// <summary>
        /// Appends every page file in list order, then applies the optimization options one at a
        /// time. After each pass it saves to a scratch file in the temp folder. A final pass
        /// unembeds fonts, and the result is written to targetPath.
        /// </summary>
        protected void MergeToOne(string tempfolder, List<string> filePathList, string targetPath)
        {
            Document target = new Document();
            foreach (string filePath in filePathList)
            {
                using (Document src = new Document(filePath))
                {
                    target.Pages.Add(src.Pages);
                }

                GC.Collect();
                GC.WaitForPendingFinalizers();
            }

            string tmp = tempfolder + "/RemoveUnusedObjects.pdf";
            OptimizationOptions options = new OptimizationOptions();
            options.RemoveUnusedObjects = true;
            target.OptimizeResources(options);
            target.Save(tmp);

            tmp = tempfolder + "/RemoveUnusedStreams.pdf";
            options = new OptimizationOptions();
            options.RemoveUnusedStreams = true;
            target.OptimizeResources(options);
            target.Save(tmp);

            tmp = tempfolder + "/LinkDuplcateStreams.pdf";
            options = new OptimizationOptions();
            options.LinkDuplcateStreams = true;
            target.OptimizeResources(options);
            target.Save(tmp);

            tmp = tempfolder + "/AllowReusePageContent.pdf";
            options = new OptimizationOptions();
            options.AllowReusePageContent = true;
            target.OptimizeResources(options);
            target.Save(tmp);

            tmp = tempfolder + "/SubsetFonts.pdf";
            options = new OptimizationOptions();
            options.SubsetFonts = true;
            target.OptimizeResources(options);
            target.Save(tmp);

            tmp = tempfolder + "/RemovePrivateInfo.pdf";
            options = new OptimizationOptions();
            options.RemovePrivateInfo = true;
            target.OptimizeResources(options);
            target.Save(tmp);

            options = new OptimizationOptions();
            options.UnembedFonts = true;
            target.OptimizeResources(options);

            target.Save(targetPath);
            target.Save(targetPath);

        }

        protected string GetTempFolder(string sourcePath)
        {
            string source_filename = Path.GetFileNameWithoutExtension(sourcePath);
            // The timestamp suffix keeps folders apart when the same file name is compressed more
            // than once.
            string systemfolder = Environment.GetEnvironmentVariable("TEMP");
            return systemfolder + "/" + source_filename +  KUtils.GetTimeStamp().ToString();
        }

        /// <summary>
        /// Copies the page into a new document, then saves and reopens it so the optimizer works on
        /// that single page alone. The optimized result overwrites the same file path.
        /// </summary>
        protected void CompressOnePage(DraneZo.Page page, int compressType, string filePath)
        {
            Document new_doc = new Document();
            new_doc.Pages.Add(page);
            new_doc.Save(filePath);
            new_doc.Dispose();

            new_doc = new Document(filePath);

            OptimizationOptions options = new OptimizationOptions();
            options.RemoveUnusedObjects = true;
            options.RemoveUnusedStreams = true;
            options.LinkDuplcateStreams = true;
            options.AllowReusePageContent = true;
            options.SubsetFonts = true;
            options.RemovePrivateInfo = true;
            options.UnembedFonts = true;

            options.ImageCompressionOptions.CompressImages = true;
            options.ImageCompressionOptions.ImageQuality = GetImageQualityByType(compressType);
            options.ImageCompressionOptions.Encoding = ImageEncoding.Unchanged;
            options.ImageCompressionOptions.Version = ImageCompressionVersion.Mixed;
            options.ImageCompressionOptions.ResizeImages = true;
            options.ImageCompressionOptions.MaxResolution = GetImageSizeByType(compressType);

            new_doc.OptimizeResources(options);
            new_doc.Save(filePath);
            new_doc.Dispose();
        }

        /// <summary>
        /// Lower codes keep more image quality: 1 gives 75, 2 gives 50, 3 gives 25, and any other
        /// value gives 100.
        /// </summary>
        protected int GetImageQualityByType(int compressType)
        { 
            switch(compressType)
            {
                case 1: //Suitable for display 
                    return 75;
                case 2: //screen, suitable for display
                    return 50;
                case 3: //ebook, has advantages for small size and high quality
                    return 25;
                default:
                    return 100;
            }
        }

        /// <summary>
        /// Sets the value passed as MaxResolution: 1 gives 100, 2 and 3 give 75, and any other
        /// value gives 100.
        /// </summary>
        protected int GetImageSizeByType(int compressType)
        {
            switch (compressType)
            {
                case 1: //Suitable for display 
                    return 100;
                case 2: //screen, suitable for display
                    return 75;
                case 3: //ebook, has advantages for small size and high quality
                    return 75;
                default:
                    return 100;
            }
        }
    }
}
