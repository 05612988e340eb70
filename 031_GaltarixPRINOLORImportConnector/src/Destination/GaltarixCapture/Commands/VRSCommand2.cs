/*
 * Runs eligible image and PDF attachments of one message through an external VRS processor, then
 * replaces each processed attachment in the message's list with one attachment per resulting page.
 * Execute calls ConvertAttachmentsWithVRS first, which copies each attachment into its own temp
 * folder, runs VRSProcessor, parses the XML result into SinglePageInfo entries and stores them on
 * att.vrsPages. ReplaceAttchments then reads those vrsPages lists, moves each page file into the
 * message's temp area, builds a cloned attachment for it and splices the clones in where the
 * original stood. Both steps rely on the same folder layout: the system temp path plus the
 * attachment Id, with VRS output in a subfolder named by PROCESSEDPREFIX. A VRS error can reject
 * the message, which stops conversion of the remaining attachments.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using System.IO;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config;
using System.Xml;
using System.Threading;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
    /// <summary>
    /// Each instance is bound to one message and one destination config, and Execute changes the
    /// message's BodyAttachments list in place.
    /// </summary>
    public class VRSCommand2 : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
    {
        protected static Logger _logger = Logger.GetLoggerInstance(typeof(VRSCommand2));
        private string _sourceFile = String.Empty;
        private string _targetFile = String.Empty;
        /// <summary>
        /// Name of the subfolder under each attachment's temp folder where VRS writes its output;
        /// ReplaceAttchments rebuilds the same path to delete it.
        /// </summary>
        const string PROCESSEDPREFIX = "o";
        /// <summary>
        /// Holds the Id that the Find predicate in ReplaceAttchments compares against; being
        /// thread-static, each thread has its own copy, so commands running on different threads do
        /// not overwrite each other's value.
        /// </summary>
        [ThreadStatic]
        static string IDtoFind;
        private Galtarix.PRINOLOR.ImportConnector.Messages.Message _message;
        private DestinationConfig _destinationConfig;
        /// <summary>
        /// Set when a conversion error rejects the message; the conversion loop breaks after the
        /// current attachment once it is true, and nothing in this class resets it.
        /// </summary>
        private bool doRejectMessage;

        /// <summary>
        /// Win32 call that writes the short (8.3) form of an existing path into shortPath; a return
        /// of 0 means failure, and callers keep the long path in that case.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetShortPathName(
        [MarshalAs(UnmanagedType.LPTStr)]
        string path,
        [MarshalAs(UnmanagedType.LPTStr)]
        StringBuilder shortPath,
        int shortPathLength);
        #region Constructor

        public VRSCommand2(Galtarix.PRINOLOR.ImportConnector.Messages.Message message, DestinationConfig destinationConfig)
        {
            _message = message;
            _destinationConfig = destinationConfig;
        }
        #endregion

        /// <summary>
        /// The order matters: ReplaceAttchments only acts on the vrsPages that conversion filled
        /// in, and it needs the page files to still be in the VRS output folder. The result is true
        /// whatever happened, because failures are reported through the message status and the
        /// attachment error fields.
        /// </summary>
        public bool Execute()
        {
            ConvertAttachmentsWithVRS(ref _message.BodyAttachments);
            ReplaceAttchments(ref _message.BodyAttachments);
            return true;
        }
        /// <summary>
        /// Returns null for a zero-length file; if reading throws, the message is logged and
        /// content is returned as it stood at that point.
        /// </summary>
        private byte[] GetContentFromFile(string filePath)
        {
            byte[] content = null;

            try
            {
                //Read content from file
                FileInfo fileInfo = new FileInfo(filePath);
                Int64 fileLen = fileInfo.Length;
                if (fileLen < 1)
                {
                    return null;
                }

                content = new byte[fileLen];
                using (FileStream fs = new FileStream(filePath, System.IO.FileMode.Open))
                {
                    using (BinaryReader reader = new BinaryReader(fs))
                    {
                        content = reader.ReadBytes((int)fs.Length);
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error(exc.Message);
            }

            return content;
        }
        /// <summary>
        /// Failures are logged instead of thrown, so cleanup never interrupts the caller's flow.
        /// </summary>
        private void RemoveFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                try
                {
                    File.Delete(filePath);
                }
                catch ( Exception exc )
                {
                    _logger.Error(exc.Message);
                }
            }
        }
        /// <summary>
        /// Works in two passes. The first builds the replacement page attachments without changing
        /// the list. The second finds each original by Id, removes it and inserts its pages at the
        /// same index, which shifts the positions of later items.
        /// </summary>
        void ReplaceAttchments(ref List<Attachment> attachments)
        {
            int i = 0;
            List<ImagesFromVRS2> list = new List<ImagesFromVRS2>();
            for (; i < attachments.Count; i++)
            {
                Attachment att = attachments[i];
                // Only attachments that ConvertAttachmentsWithVRS gave a non-null vrsPages are
                // expanded; all others are left untouched.
                if (att.vrsPages != null)
                {
                    // Must match the folder built in ConvertAttachmentsWithVRS, so the cleanup
                    // below removes the right directories.
                    string tempFolder = Path.GetTempPath() + att.Id;
                    string outDir = Path.Combine(tempFolder, PROCESSEDPREFIX);
                    ImagesFromVRS2 images = new ImagesFromVRS2();
                    images.Id = att.Id;
                    int j = 0;
                    foreach (SinglePageInfo info in att.vrsPages)
                    {
                        // Page 0 keeps the original position, and later pages get an "_index"
                        // suffix on HierarchicalPosition; the file name Clone sets is replaced a
                        // few lines below.
                        Attachment newAtt = Clone(att, j);
                        newAtt.IsOriginal = false;
                        newAtt.pageInfo = info;
                        newAtt.CreationDate = att.CreationDate;
                        newAtt.ModificationDate = att.ModificationDate;
                        // Cleared so the page attachment is never expanded again on a later pass.
                        newAtt.vrsPages = null;
                        // The extension comes from the page file because VRS may have changed the
                        // format; the leading dot is stripped to match how Extension is stored
                        // here.
                        newAtt.Extension = Path.GetExtension(info.FilePath);
                        if (newAtt.Extension.StartsWith("."))
                        {
                            newAtt.Extension = newAtt.Extension.Substring(1);
                        }

                        string id = string.Empty;
                        // Naming example: with original "Doc63.tif" and three .tif pages, page 0
                        // is "Doc63.tif", page 1 is "Doc630001.tif" and page 2 is "Doc630002.tif".
                        // A single-page result keeps the plain name.
                        if (att.vrsPages.Count > 1)
                        {
                            string outputFileName = Path.GetFileNameWithoutExtension(info.FilePath);
                            if (j != 0)
                            {
                               id = j.ToString("D4");
                            }
                        }
                        string name = Path.GetFileNameWithoutExtension(att.LongOrBinaryFileName) + id;
                            newAtt.LongOrBinaryFileName = string.Format("{0}.{1}", name, newAtt.Extension);
                        string dest = Helper.GetTempFile(newAtt.LongOrBinaryFileName, _message.QueueId);
                        // A destination of 259 characters or more would reach the classic
                        // 260-character Windows path limit, so the name is replaced by "Renamed"
                        // plus the extension. If the path is still too long, an error is only
                        // logged and the move is still attempted.
                        if (dest.Length >= 259)
                        {
                            string ext = Path.GetExtension(newAtt.LongOrBinaryFileName);
                            dest = Helper.GetTempFile("Renamed" + ext, _message.QueueId);
                            if (dest.Length >= 259)
                            {
                                _logger.Error("File path is too long,even after renaming file.Reduce the size of temp folder path to avoid this error");
                            }
                            else
                            {
                                _logger.Info("File length is too long,renaming it to Renamed" + ext);
                            }
                        }
                        // Moving the page out of the VRS output folder keeps it from being deleted
                        // by the directory cleanup that follows.
                        File.Move(info.FilePath, dest);
                        newAtt.FilePath = dest;
                        // The MIME type is taken from the new name, so a format change made by VRS
                        // is reflected.
                        newAtt.ContentType = Util.GetMimeType(newAtt.LongOrBinaryFileName);
                        newAtt.ExtractFrom = att.ExtractFrom;
                        images.attachments.Add(newAtt);
                        j++;
                    }
                    // Errors here are logged but do not stop the swap below, so leftover temp
                    // folders never block the replacement.
                    try
                    {
                        CleanUpDirectory(outDir, "*.*");
                        CleanUpDirectory(tempFolder, "*.*");
                        Directory.Delete(outDir, true);
                        Directory.Delete(tempFolder, true);
                    }
                    catch (Exception exc)
                    {
                        _logger.Error("ReplaceAttchments:" + exc.Message);
                    }
                    list.Add(images);
                }
            }
            foreach (ImagesFromVRS2 images in list)
            {
                //Step 1. Remove original attachment 
                IDtoFind = images.Id;
                Attachment at = attachments.Find(a => a.Id == IDtoFind);
                if ( at != null )
                {
                    // The index is taken before Remove so the pages land where the original was.
                    int index = attachments.IndexOf(at);
                    try
                    {
                        if (File.Exists(attachments[index].FilePath))
                        {
                            File.Delete(attachments[index].FilePath);
                        }
                    }
                    catch (Exception exc)
                    {
                        _logger.Error("Unable to delete file: " + attachments[index].FilePath + " " + exc.Message);
                    }
                    finally
                    {
                        // Runs in finally so the original is replaced by its pages even when
                        // deleting its file failed.
                        attachments.Remove(at);
                        //Step 2. Insert the new ones in its place.
                        attachments.InsertRange(index, images.attachments);
                    }
                }
            }
        }

        /// <summary>
        /// Case-insensitive mapping: ".TIFF" becomes ".tif" and ".jpeg" becomes ".jpg"; any other
        /// extension, such as ".png", is returned unchanged.
        /// </summary>
        private void FixVRSExtensionRestriction(ref string extension)
        {
            string strFixedExt = extension;
            if (strFixedExt.Equals(".tiff", StringComparison.OrdinalIgnoreCase))
            {
                strFixedExt = ".tif";
            }
            if (strFixedExt.Equals(".jpeg", StringComparison.OrdinalIgnoreCase))
            {
                strFixedExt = ".jpg";
            }
            extension = strFixedExt;
        }
        /// <summary>
        /// True if any page was flagged for later QC, meaning its result XML contained a
        /// QCLaterContextString; an empty list gives false.
        /// </summary>
        private bool BOORTrapped( List<SinglePageInfo> infos )
        {
            foreach (SinglePageInfo i in infos)
            {
                if (i.IsVRSQCLater)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Deletes only files directly inside the directory, not subfolders, and logs each failed
        /// delete without stopping. Directory.GetFiles throws if the directory does not exist.
        /// </summary>
        private void CleanUpDirectory(string directory, string filemask)
        {
            string[] files = Directory.GetFiles(directory, filemask);
            foreach (string file in files)
            {
                try
                {
                    File.Delete(file);
                }
                catch (Exception exc)
                {
                    _logger.Error("CleanUpDirectory:" + exc.Message);
                }
            }
        }
        /// <summary>
        /// For each attachment that is not already a page, this decides whether VRS applies. If so,
        /// it runs VRS and maps the result pages to output files. It may split or merge TIFFs with
        /// ImgConv and then stores the pages on att.vrsPages for ReplaceAttchments. On a VRS error
        /// it records the error on the attachment and the message, and may reject the message.
        /// </summary>
        private void ConvertAttachmentsWithVRS(ref List<Attachment> attachments)
        {
            bool didImgConvCalled = false;
            // When enabled together with blank-page deletion, the pages that remain after blank
            // pages are removed are joined into one TIFF.
            bool cleanupBlankPagesForSingleTiff = ConfigInfo.MergeSingelTiffPagesAfterVRS;

            if (attachments != null && attachments.Count > 0)
            {
                foreach (Attachment att in attachments)
                {
                    bool doVRS = false;
                    // A set pageInfo marks an attachment that is already a VRS page, so pages are
                    // never processed again.
                    if (att.pageInfo == null && !BatchCommandFactory.IsProcessedAsOriginal(_destinationConfig, att))
                    {
                        // With AllImageAttachments every image qualifies. With AllOriginalImages,
                        // only attachments whose original content type is BINARY_IMAGE qualify.
                        // Either way, a PDF qualifies only when DoVRSPdfFiles is set and its
                        // lowercased extension equals "pdf".
                        if (_destinationConfig.VrsProcessing == eVRSProcessing.AllImageAttachments ||
                            (_destinationConfig.VrsProcessing == eVRSProcessing.AllOriginalImages &&
                             att.OriginalContentType == Messages.Attachment.eContentType.BINARY_IMAGE))
                        {
                            doVRS = att.IsImage || (_destinationConfig.DoVRSPdfFiles && att.Extension.ToLower() == "pdf");
                        }
                    }
                    _logger.Debug(String.Format("VRS Check: Att Name={0}, PageInfo={1}, IsOriginal={2}, OriContentType={3}, IsImage={4}, RepId={5} => {6}",
                        att.LongOrBinaryFileName, att.pageInfo != null, att.IsOriginal, att.OriginalContentType, att.IsImage, att.RepresentationId, doVRS));

                    if (doVRS)
                    {
                        // The output base name is HHmmss plus the managed thread id; for example,
                        // 14:05:09 on thread 12 gives "14050912".
                        DateTime endTime = DateTime.Now;
                        String timeStamp = endTime.Hour.ToString("D2") +
                                            endTime.Minute.ToString("D2") +
                                            endTime.Second.ToString("D2") + Thread.CurrentThread.ManagedThreadId.ToString();
                        string fileExt = Path.GetExtension(att.LongOrBinaryFileName);
                        FixVRSExtensionRestriction(ref fileExt);

                        string tempFolder = Path.GetTempPath() + att.Id;
                        string outDir = Path.Combine(tempFolder, PROCESSEDPREFIX);
                        string outFileExt = fileExt;
                        // When the format is not kept, the output extension is "." plus the name
                        // of the NewFileFormat value.
                        if (!_destinationConfig.VRSParams.RetainFileFormat)
                        {
                            //OutputFile must have the specified file extension(Doc 4.3.4 Batch File Processor (VRSWrapper.exe) Utility Operation)
                            outFileExt = String.Format(".{0}", _destinationConfig.VRSParams.NewFileFormat.ToString());
                        }
                        string inputFile = Path.Combine(tempFolder, "in" + fileExt);
                        string outputFile = Path.Combine(outDir, timeStamp + outFileExt);
                        
                        if (!Directory.Exists(tempFolder))
                        {
                           Directory.CreateDirectory(tempFolder);
                        }
                        if (!Directory.Exists(outDir))
                        {
                           Directory.CreateDirectory(outDir);
                        }
                        // Both folders are emptied first so stale files from an earlier run with
                        // the same Id are not picked up by the directory listings later on.
                        CleanUpDirectory(tempFolder, "*.*");
                        CleanUpDirectory(outDir, "*.*");

                        att.CopyFile(inputFile);

                        // One 260-character buffer is reused for both calls, and the second call
                        // overwrites the first.
                        StringBuilder sb = new StringBuilder(260);
                        if (GetShortPathName(inputFile, sb, sb.Capacity) > 0)
                        {
                            inputFile = sb.ToString();
                        }
                        // The short form is taken for the folder rather than the output file,
                        // because GetShortPathName needs an existing path and the output file does
                        // not exist yet.
                        if (GetShortPathName(outDir, sb, sb.Capacity) > 0)
                        {
                            outputFile = sb.ToString() + "\\" + timeStamp + outFileExt;
                        }

                        // Init is called before Settings is assigned, and the processor is
                        // disposed in the finally block below whatever the outcome.
                        VRSProcessor vrs = new VRSProcessor();
                        vrs.Init();
                        try
                        {
                        string vrsXml = _destinationConfig.VRSParameterString;
                        // For a message body, SkipAutoCropOfEmailBody set to "1" forces AutoCrop
                        // to "0" in a local copy of the settings XML; the stored
                        // VRSParameterString is not changed.
                        if (att.IsBody)
                        {
                            XmlDocument xdocVrsSetting = new XmlDocument();
                            xdocVrsSetting.LoadXml(vrsXml);
                            XmlNode xnSkipAutoCrop = xdocVrsSetting.SelectSingleNode("/propertySet/propertySetValues/shortProperty[@name='SkipAutoCropOfEmailBody']");
                            if (xnSkipAutoCrop != null && xnSkipAutoCrop.ChildNodes != null && xnSkipAutoCrop.ChildNodes.Count > 0 && xnSkipAutoCrop.ChildNodes[0].InnerText == "1")
                            {
                                XmlNode xnAutoCrop = xdocVrsSetting.SelectSingleNode("/propertySet/propertySetValues/shortProperty[@name='AutoCrop']");
                                if (xnAutoCrop !=null && xnAutoCrop.ChildNodes != null && xnAutoCrop.ChildNodes.Count > 0)
                                {
                                    xnAutoCrop.ChildNodes[0].InnerText = "0";
                                    vrsXml = xdocVrsSetting.InnerXml;
                                }
                            }

                        }
                        vrs.Settings = vrsXml;

                        string strError = "";
                        int rc = vrs.Process(inputFile, outputFile, ref strError);

                        // The result is parsed whatever rc is, so the error branch can use the
                        // per-page error text.
                        List<SinglePageInfo> ps = ExtractVRSResult(vrs.Result, att);
          
                        if (rc == 0)
                        {
                            // Sorted so file order follows the numbered page names.
                            string[] files = Directory.GetFiles(outDir, "*.*");
                            Array.Sort(files);
                            bool triggerImgConv = false;
                            // When a page is trapped for later QC, the VRS output is discarded. A
                            // single page is replaced by a copy of the unchanged input, and a
                            // multipage input is split into single-page TIFFs with ImgConv
                            // instead.
                            if (_destinationConfig.VRSParams.BOORTrapEnable && BOORTrapped(ps))
                            {
                                CleanUpDirectory(outDir, "*.*");
                                if (ps.Count == 1)
                                {
                                    //VRS does not generate any page, then getResults() is slow to 
                                    //return path of srcFile. We need to copy from srcFile.
                                    outputFile = Path.Combine(outDir, Path.GetFileName(inputFile));
                                    System.IO.File.Copy(inputFile, outputFile, true);
                                    files = new string[1];
                                    files[0] = outputFile;
                                }
                                else
                                {
                                    triggerImgConv = true;
                                    didImgConvCalled = true;
                                    int icReturn = ImageProcessingUtility.ImgConvSameName(inputFile, outDir, 
                                                        ImageProcessingUtility.eImgConvOutType.IC_OUT_SINGLEPAGE_TIFF,
                                                        ImageProcessingUtility.eImgConvCompression.IC_COMP_AUTO_SELECT,
                                                        ImageProcessingUtility.eImgConvNameType.IC_USE_INPUTFILE_NAME);
                                    // On an ImgConv failure, files and ps are set to null, so no
                                    // vrsPages are assigned and the attachment stays as it is.
                                    if (icReturn == (int)ImageProcessingUtility.eImgConvReturnStatus.IC_STATUS_OK)
                                    {
                                        files = Directory.GetFiles(outDir, "*.*");
                                        Array.Sort(files);
                                    }
                                    else
                                    {
                                        files = null;
                                        ps = null;
                                        att.VRSErrorContext = String.Format("ImgConv failed to split multipage tiff {0}", inputFile);
                                    }
                                }
                            }
                            else if (_destinationConfig.VRSParams.BlnkPgDeletion)
                            {
                                if (ps.Count == 1)
                                {
                                    //VRS considered the only page as blank, then getResults() is slow to return path of 
                                    //the (blank) page. We need to take from outputFile which VRS SHOULD generate.
                                    files[0] = outputFile;
                                }
                                else
                                {
                                    triggerImgConv = true;
                                    didImgConvCalled = true;
                                    int icReturn = ImageProcessingUtility.ImgConvSameName(outputFile, outDir, 
                                                        ImageProcessingUtility.eImgConvOutType.IC_OUT_SINGLEPAGE_TIFF,
                                                        ImageProcessingUtility.eImgConvCompression.IC_COMP_AUTO_SELECT,
                                                        ImageProcessingUtility.eImgConvNameType.IC_USE_INPUTFILE_NAME);
                                    if (icReturn == (int)ImageProcessingUtility.eImgConvReturnStatus.IC_STATUS_OK)
                                    {
                                        RemoveFile(outputFile);
                                        files = Directory.GetFiles(outDir, "*.*");
                                        Array.Sort(files);
                                    }
                                    else
                                    {
                                        files = null;
                                        ps = null;
                                        att.VRSErrorContext = String.Format("ImgConv failed to split multipage tiff {0}", inputFile);
                                    }
                                }
                            }
                            // A single file absorbs all page entries, leaving just the first. With
                            // several files, each page finds its file by a four-digit number in
                            // the file name.
                            if (ps != null && ps.Count > 0 && files != null && files.Length > 0)
                            {
                                //set file path
                                if (files.Length == 1)
                                {
                                    ps[0].FilePath = files[0];
                                    if (ps.Count > 1)
                                    {
                                        ps.RemoveRange(1, ps.Count - 1);
                                    }
                                }
                                else
                                {
                                    foreach (SinglePageInfo info in ps)
                                    {
                                        int index = 0;
                                        try
                                        {
                                            // VRS page ids start at 1, so VRS output uses id-1,
                                            // while files split by ImgConv use the id itself. For
                                            // example, id "3" looks for "*0002.*" or "*0003.*". A
                                            // non-numeric id leaves index at 0.
                                            index = Int32.Parse(info.Id) - (triggerImgConv ? 0 : 1);
                                        }
                                        catch
                                        {
                                        }
                                        string[] files2 = Directory.GetFiles(outDir, "*" + string.Format("{0:0000}", index) + ".*");
                                        // If any page file is missing, every listed file is
                                        // deleted and ps is set to null, so the attachment is not
                                        // replaced.
                                        if (files2.Length == 0)
                                        {
                                            //miss something
                                            att.VRSErrorContext = String.Format("VRS did not create all files for {0}", inputFile);
                                            CleanUp(files);
                                            ps = null;
                                        }
                                        else
                                        {
                                            //collect file path
                                            info.FilePath = files2[0];
                                            _logger.Debug( info.FilePath + " VRS File Extracted");

                                        }
                                    }
                                }
                            }
                            //remove blank pages
                            if (_destinationConfig.VRSParams.BlnkPgDeletion && ps != null)
                            {
                                // Blank pages are only flagged IsDeleted and stay in ps. When
                                // merging is on, their slot in files is blanked so the merge skips
                                // them, which assumes files and ps share the same page order.
                                for (int k = ps.Count - 1; k >= 0; k--)
                                {
                                    SinglePageInfo info = ps[k];
                                    if (info.IsBlankPage)
                                    {
                                        _logger.Debug(ps[k].Id + " blank page marked as deleted");
                                        info.IsDeleted = true;
                                        if (cleanupBlankPagesForSingleTiff)
                                        {
                                            //Remove blank image file path from processed file path and leave an empty path(string.Empty)
                                            files[k] = string.Empty;
                                        }
                                    }
                                }

                                //Merge tiff pages if  only one tiff page is present after blank page removal
                                if (cleanupBlankPagesForSingleTiff && files.Length > 1)
                                {
                                    string tempPath = System.IO.Path.Combine(tempFolder, System.IO.Path.GetRandomFileName());
                                    if (!System.IO.Directory.Exists(tempPath))
                                    {
                                        System.IO.Directory.CreateDirectory(tempPath);
                                    }
                                    string joinedTiffFiles = string.Empty;
                                    
                                    //Build delimited tiff file path string
                                    string tiffFiles = string.Join(";", files.Where(s => !string.IsNullOrEmpty(s)));
                                    int pagecount = 0;
                                    int icReturn = ImageProcessingUtility.ImgConvSameNameEx(tiffFiles, tempPath,
                                                        ImageProcessingUtility.eImgConvOutType.IC_OUT_TIFF,
                                                        ImageProcessingUtility.eImgConvCompression.IC_COMP_AUTO_SELECT,
                                                        ImageProcessingUtility.eRotType.IC_ROT0, ref pagecount, joinedTiffFiles, 0,
                                                        ImageProcessingUtility.eImgConvNameType.IC_USE_INPUTFILE_NAME);

                                    if (icReturn == (int)ImageProcessingUtility.eImgConvReturnStatus.IC_STATUS_OK)
                                    {
                                        string[] tempFiles = System.IO.Directory.GetFiles(tempPath);
                                        // If ImgConv succeeds but writes nothing, ps is left as it
                                        // was.
                                        if (tempFiles.Length > 0)
                                        {
                                            ps.Clear();
                                            //build VRS single page info
                                            SinglePageInfo pageInfo = new SinglePageInfo(att);
                                            pageInfo.FilePath = tempFiles[0];
                                            ps.Add(pageInfo);
                                            CleanUpDirectory(outDir, "*.*");
                                        }
                                    }
                                    else
                                    {
                                        files = null;
                                        ps = null;
                                        att.VRSErrorContext = String.Format("ImgConv failed to merge single multipage tiff {0}", inputFile);
                                    }
                                }
                            }
                            // An empty or null page list leaves vrsPages null, so
                            // ReplaceAttchments keeps the original attachment.
                            att.vrsPages = (ps != null && ps.Count > 0) ? ps : null;
                              
                        }
                        else // VRS conversion error
                        {
                            // Only the first page error context found is copied to the attachment;
                            // the VRS error string is appended to any earlier DocConversionError
                            // text.
                            foreach (SinglePageInfo info in ps)
                            {
                                if (!string.IsNullOrEmpty(info.VrsErrorContext))
                                {
                                    att.VRSErrorContext = info.VrsErrorContext;
                                    break;
                                }
                            }

                            string strMsg = string.Format("VRS Error:{0}", strError);
                            att.DocConversionError = att.DocConversionError + "\n" + strMsg;

                            //record it for Analytics.
                            _message.doVRSFailed = true;
                            _message.VRSErrorMsg = strMsg;
                           
                            // RejectOnDocConvError decides between rejecting the whole message and
                            // only logging a warning while leaving the attachment unconverted.
                            if (_destinationConfig.RejectOnDocConvError == true)
                            {

                                // if there is an error in doing a document conversion, reject the message.
                                _logger.Error(strMsg + " Rejecting message.");
                                _message.SetMessageStatus(eMessageStatus.Rejected, strMsg);
                                doRejectMessage = true;
                            }
                            else
                            {
                                strMsg = string.Format("The attachemnt {0} of message {1} could not be converted. The error is: {2}.", att.LongOrBinaryFileName, _message.ViewUrl, att.DocConversionError);
                                _logger.Warn(strMsg);
                            }
                        }

                        // The input copy is deleted on both the success and error paths once
                        // processing has returned.
                        RemoveFile(inputFile);
                        }
                        finally
                        {
                        vrs.Dispose();
                        vrs = null;
                        }

                        // Once the message is rejected, the remaining attachments are not
                        // converted.
                        if (doRejectMessage)
                        {
                            break;
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Null or empty entries, such as the blank-page slots cleared during blank-page removal,
        /// are skipped.
        /// </summary>
        private void CleanUp(string[] fileList)
        {
            if (fileList != null)
            {
                foreach (string file in fileList)
                {
                    if (!String.IsNullOrEmpty(file))
                    {
                        RemoveFile(file);
                    }
                }
            }
        }
        /// <summary>
        /// Expects a VRS_results root whose children are pages with an optional id attribute. A
        /// pageisblank element marks a blank page; otherwise a QCLaterContextString element marks
        /// later QC, and either element's text goes to VrsContext. An errinfo element yields text
        /// like "Error on page 2:5 bad" from id 2, errno 5 and errtext "bad". Null or empty input
        /// gives an empty list, and a parse error is logged and returns the pages read so far.
        /// </summary>
        private List<SinglePageInfo> ExtractVRSResult(string context, Attachment att)
        {
            List<SinglePageInfo> pv = new List<SinglePageInfo>();
            try
            {
                if (!String.IsNullOrEmpty(context))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(context);
                    System.Xml.XmlElement nodeResults = doc.SelectSingleNode("VRS_results") as System.Xml.XmlElement;
                    if (nodeResults != null)
                    {
                        if (nodeResults.HasChildNodes)
                        {
                            System.Xml.XmlNodeList children = nodeResults.ChildNodes;
                            for (int i = 0; i < children.Count; i++)
                            {
                                SinglePageInfo info = new SinglePageInfo(att);
                                System.Xml.XmlElement child = children[i] as System.Xml.XmlElement;
                                if (child.HasAttribute("id"))
                                {
                                    info.Id = child.GetAttribute("id");
                                }
                                System.Xml.XmlNodeList nodeList = child.GetElementsByTagName("pageisblank");
                                if (nodeList.Count == 0)
                                {
                                    info.IsBlankPage = false;
                                    System.Xml.XmlNodeList qcNodeList = child.GetElementsByTagName("QCLaterContextString");
                                    if (qcNodeList.Count == 0)
                                    {
                                        info.IsVRSQCLater = false;
                                    }
                                    else
                                    {
                                        info.IsVRSQCLater = true;
                                        info.VrsContext = qcNodeList[0].InnerText;
                                    }
                                }
                                else
                                {
                                    info.IsBlankPage = true;
                                    info.VrsContext = nodeList[0].InnerText;
                                }
                                System.Xml.XmlElement errinfoNode = child.SelectSingleNode("errinfo") as System.Xml.XmlElement;
                                if (errinfoNode != null)
                                {
                                    StringBuilder sb = new StringBuilder();
                                    sb.Append(String.Format("Error on page {0}:", info.Id));
                                    if (errinfoNode.HasChildNodes)
                                    {
                                        System.Xml.XmlElement errnoNode = errinfoNode.SelectSingleNode("errno") as System.Xml.XmlElement;
                                        System.Xml.XmlElement errTextNode = errinfoNode.SelectSingleNode("errtext") as System.Xml.XmlElement;
                                        if (errnoNode != null)
                                        {
                                            sb.Append(errnoNode.InnerText);
                                            sb.Append(" ");
                                        }
                                        if (errTextNode != null)
                                        {
                                            sb.Append(errTextNode.InnerText);
                                        }

                                    }
                                    info.VrsErrorContext = sb.ToString();
                                }
                                pv.Add(info);

                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error(e.Message);
            }
            return pv;
        }
        /// <summary>
        /// Copies the attachment through its copy constructor and, for index above 0, adds "_" plus
        /// the index to HierarchicalPosition and the file name; for example, index 3 adds "_3".
        /// </summary>
        Attachment Clone(Attachment att, int index)
        {
            Attachment att2 = new Attachment(att);
            att2.Extension = att.Extension;
            string fixAttId = string.Empty;
            string do4LongOrBinaryFileNameIndexing = string.Empty;
            if (index > 0)
            {
                //eg. att.HierarchicalPosition = D71C7CC2009C4216AF47E94E69818E3E.001 att2.HierarchicalPosition = D71C7CC2009C4216AF47E94E69818E3E.001_01
                fixAttId = "_" + index;
                //eg. att.LongOrBinaryFileName = Doc63.tif att2.LongOrBinaryFileName = Doc63_01.tif
                do4LongOrBinaryFileNameIndexing = "_" + index;
            }
            att2.HierarchicalPosition = att.HierarchicalPosition + fixAttId;
            att2.LongOrBinaryFileName = att.LongOrBinaryFileName + do4LongOrBinaryFileNameIndexing;
            return att2;
        }
    }
    /// <summary>
    /// Pairs an original attachment's Id with the page attachments that replace it.
    /// </summary>
    class ImagesFromVRS2
    {
        public string Id;
        public  List<Attachment> attachments = new List<Attachment>();
    }
}
