/*
 * Compresses PDF documents and estimates how large a PDF would become after compression.
 * PdfCompressByAspose is the shared pipeline: optional form and annotation flattening for the
 * condense type, JPEG re-encoding of images, then two resource-optimization passes.
 * GetCompressSizeForThread splits a PDF, or a page range of it, into at most five chunks and
 * compresses each chunk on the thread pool through GetCompressPdfStreamSizeEx. That method falls
 * back through three attempts and finally a ratio guess. The measured savings are then applied to
 * the whole file's length. Documents are freed and disposed in finally blocks.
 */
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Facades;
using DraneZo.Optimization;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;


namespace PubOperate
{
    internal class pdfCompress
    {
        /// <summary>
        /// Flattens each form field into page content; a field that fails to flatten stays
        /// interactive and the rest are still processed. A document with no form or no field
        /// collection is left as is.
        /// </summary>
        private static void FlatForm(Document pdfDoc)
        {
            DraneZo.Forms.Form form = pdfDoc.Form;
            if (form != null && form.Fields != null)
            {
                foreach (DraneZo.Forms.Field field in form.Fields)
                {
                    try
                    {
                        field.Flatten();
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// With delcontent true, all annotations on each page are removed; otherwise each one is
        /// flattened and per-annotation failures are ignored. Null pages are skipped.
        /// </summary>
        private static void FlatAnnotation(Document pdfDoc, bool delcontent)
        {
            foreach (Page page in pdfDoc.Pages)
            {
                if (page == null)
                {
                    continue;
                }
                if (delcontent)
                {
                    page.Annotations.Clear();
                }
                else
                {
                    foreach (Annotation annotation in page.Annotations)
                    {
                        if (annotation != null)
                        {
                            try
                            {
                                annotation.Flatten();
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Modifies pdfDoc in place. For the condense type, forms are flattened, and annotations
        /// too when bImgCompressByAspose is false. Images are then re-encoded by CompressPdfImage,
        /// and resources are optimized once with default settings and once with the options from
        /// GetOptimizeOptions. The document is saved only when strFileOutPath is not empty.
        /// Exceptions from the optimization passes propagate, and that is how OperPdf and
        /// GetCompressPdfStreamSizeEx detect a failed attempt.
        /// </summary>
        public static void PdfCompressByAspose(Document pdfDoc, CompressType enumCompressType, int nQuality, int nResolution, bool bImgCompressByAspose = true, string strFileOutPath = "")
        {
            if (enumCompressType == CompressType.COMPRESS_TYPE_CONDENSE)
            {
                FlatForm(pdfDoc);
                if (!bImgCompressByAspose)
                {
                    FlatAnnotation(pdfDoc, false);
                }
            }
            CompressPdfImage(pdfDoc, nQuality, nResolution, bImgCompressByAspose);
            pdfDoc.OptimizeResources();
            OptimizationOptions optimizeOptions = GetOptimizeOptions(enumCompressType, nQuality, nResolution, bImgCompressByAspose);
            Util.memoryDispose();
            pdfDoc.OptimizeResources(optimizeOptions);
            if (!string.IsNullOrEmpty(strFileOutPath))
            {
                pdfDoc.Save(strFileOutPath);
            }
        }

        /// <summary>
        /// With handleimage true, the settings are written into the options' own
        /// ImageCompressionOptions. With false, they go into a separate object that is never
        /// attached, so the returned options keep their default image settings and images are left
        /// to CompressXImage. Clarity and normal set identical values; condense differs only in
        /// unembedding fonts. nQuality and nResolution pass through unchanged, for example 60 and
        /// 72.
        /// </summary>
        private static OptimizationOptions GetOptimizeOptions(CompressType enumCompressType, int nQuality, int nResolution, bool handleimage = true)
        {
            OptimizationOptions optimizationOptions = new OptimizationOptions();
            ImageCompressionOptions imageCompressionOptions = handleimage ? optimizationOptions.ImageCompressionOptions : new ImageCompressionOptions();
            imageCompressionOptions.Version = ImageCompressionVersion.None;
            switch (enumCompressType)
            {
                case CompressType.COMPRESS_TYPE_CLARITY:
                    optimizationOptions.LinkDuplcateStreams = true;
                    optimizationOptions.RemoveUnusedObjects = true;
                    optimizationOptions.RemoveUnusedStreams = true;
                    optimizationOptions.AllowReusePageContent = true;
                    optimizationOptions.UnembedFonts = false;
                    imageCompressionOptions.CompressImages = true;
                    imageCompressionOptions.ImageQuality = nQuality;
                    imageCompressionOptions.ResizeImages = true;
                    imageCompressionOptions.MaxResolution = nResolution;
                    break;
                case CompressType.COMPRESS_TYPE_CONDENSE:
                    optimizationOptions.LinkDuplcateStreams = true;
                    optimizationOptions.RemoveUnusedObjects = true;
                    optimizationOptions.RemoveUnusedStreams = true;
                    optimizationOptions.AllowReusePageContent = true;
                    optimizationOptions.UnembedFonts = true;
                    imageCompressionOptions.CompressImages = true;
                    imageCompressionOptions.ImageQuality = nQuality;
                    imageCompressionOptions.ResizeImages = true;
                    imageCompressionOptions.MaxResolution = nResolution;
                    break;
                case CompressType.COMPRESS_TYPE_NORMAL:
                default:
                    optimizationOptions.LinkDuplcateStreams = true;
                    optimizationOptions.RemoveUnusedObjects = true;
                    optimizationOptions.RemoveUnusedStreams = true;
                    optimizationOptions.AllowReusePageContent = true;
                    optimizationOptions.UnembedFonts = false;
                    imageCompressionOptions.CompressImages = true;
                    imageCompressionOptions.ImageQuality = nQuality;
                    imageCompressionOptions.ResizeImages = true;
                    imageCompressionOptions.MaxResolution = nResolution;
                    break;
            }
            return optimizationOptions;
        }

        /// <summary>
        /// When bImgCompressByAspose is false, images in each page's resources and in the resources
        /// of each form XObject on the page go through CompressXImage. In both modes, each stamp
        /// annotation with an image has that image decoded, given nResolution as its DPI and
        /// re-encoded as JPEG at nQuality. Failures are swallowed per annotation and per page, so
        /// one bad image does not stop the rest of the document.
        /// </summary>
        private static void CompressPdfImage(Document pdfDoc, int nQuality, int nResolution, bool bImgCompressByAspose)
        {
            if (pdfDoc != null)
            {
                foreach (Page page in pdfDoc.Pages)
                {
                    if (page == null)
                    {
                        continue;
                    }
                    try
                    {
                        if (!bImgCompressByAspose)
                        {
                            CompressXImage(page.Resources.Images, nQuality, nResolution);
                            foreach (XForm xform in page.Resources.Forms)
                            {
                                if (xform.Resources != null)
                                {
                                    CompressXImage(xform.Resources.Images, nQuality, nResolution);
                                }
                            }
                        }
                        foreach (Annotation item in page.Annotations)
                        {
                            try
                            {
                                StampAnnotation annotation = item as StampAnnotation;
                                if (annotation != null && annotation.Image != null)
                                {
                                    Bitmap bitmap = new Bitmap(annotation.Image);
                                    // SetResolution changes only the recorded DPI; the pixel
                                    // dimensions stay the same.
                                    bitmap.SetResolution(nResolution, nResolution);
                                    MemoryStream img = CompressImg(bitmap, nQuality);
                                    bitmap.Dispose();
                                    annotation.Image = img;
                                    img.Close();
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Linear search of the installed GDI+ encoders by exact MIME type; returns null when none
        /// matches.
        /// </summary>
        private static ImageCodecInfo GetEncoderInfo(string strPicType)
        {
            ImageCodecInfo[] imageEncoders = ImageCodecInfo.GetImageEncoders();
            for (int i = 0; i < imageEncoders.Length; i++)
            {
                if (imageEncoders[i].MimeType == strPicType)
                {
                    return imageEncoders[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Encodes the bitmap as JPEG with the given quality, which the GDI+ JPEG encoder reads on
        /// a 0 to 100 scale. If no JPEG encoder is installed, the returned stream is empty. The
        /// caller owns and closes the stream.
        /// </summary>
        private static MemoryStream CompressImg(Bitmap bitmap, int nQuality)
        {
            MemoryStream memoryStream = new MemoryStream();
            ImageCodecInfo encoderInfo = GetEncoderInfo("image/jpeg");
            if (encoderInfo!= null)
            {
                EncoderParameters encoderParameters = new EncoderParameters(1);
                encoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)nQuality);
                bitmap.Save(memoryStream, encoderInfo, encoderParameters);
            }
            return memoryStream;
        }

        /// <summary>
        /// Replace takes a 1-based index, so imageIndex starts at 1 and also advances after a failed
        /// image to stay in step with the collection.
        /// </summary>
        private static void CompressXImage(XImageCollection images, int nQuality, int nResolution)
        {
            int imageIndex = 1;
            foreach (XImage ximage in images)
            {
                try
                {
                    MemoryStream memoryStream = new MemoryStream();
                    // The image is first exported as JPEG at nResolution, then decoded and
                    // re-encoded at nQuality before replacing the original. A failure at any step
                    // leaves the original image in place.
                    ximage.Save(memoryStream, ImageFormat.Jpeg, nResolution);
                    memoryStream.Position = 0;
                    Bitmap bitmap = new Bitmap(memoryStream);
                    memoryStream = CompressImg(bitmap, nQuality);
                    bitmap.Dispose();
                    images.Replace(imageIndex, memoryStream, nQuality);
                    memoryStream.Close();
                }
                catch
                {
                }
                imageIndex++;
            }
        }

        /// <summary>
        /// Loads a new document from pdfFileStream, runs the full pipeline and saves the result
        /// into the returned memory stream. The Document argument is overwritten on entry, so the
        /// caller's variable is not changed. The loaded document is freed and disposed even when
        /// compression throws, and the exception then reaches the caller.
        /// </summary>
        protected static MemoryStream GetCompressPdfStream(Document pdfFileTmp, Stream pdfFileStream, int nImageQuality, int nCompressType, int nResolution, bool bImgCompressByAspose, string strFileOutPath)
        {
            MemoryStream memoryStream = new MemoryStream();
            pdfFileTmp = new Document(pdfFileStream);
            try
            {
                PdfCompressByAspose(pdfFileTmp, (CompressType)nCompressType, nImageQuality, nResolution, bImgCompressByAspose, strFileOutPath);
                pdfFileTmp.Save(memoryStream);
            }
            finally
            {
                pdfFileTmp.FreeMemory();
                pdfFileTmp.Dispose();
            }
            return memoryStream;
        }

        /// <summary>
        /// Returns the compressed size in bytes of one chunk and tries three attempts in turn. The
        /// first uses library image compression at 72 dpi. The second uses 96 dpi with quality
        /// lowered by 15 and floored at 1, so 60 becomes 45 and 10 becomes 1. The third uses manual
        /// per-image recompression at 72 dpi with the original quality. If all three throw, it
        /// guesses length times quality / 100, so 2,000,000 bytes at quality 60 gives 1,200,000.
        /// pdfFileStream is closed and disposed here in every case.
        /// </summary>
        protected static long GetCompressPdfStreamSizeEx(Stream pdfFileStream, int nImageQuality, int nCompressType, string strFileOutPath)
        {
            long result = 0L;
            Document pdfFileTmp = null;
            MemoryStream memoryStream = new MemoryStream();
            try
            {
                memoryStream = GetCompressPdfStream(pdfFileTmp, pdfFileStream, nImageQuality, nCompressType, 72, true, strFileOutPath);
                result = memoryStream.Length;
            }
            catch
            {
                try
                {
                    if (pdfFileTmp != null)
                    {
                        pdfFileTmp.FreeMemory();
                        pdfFileTmp.Dispose();
                        pdfFileTmp = null;
                    }
                    int nImageQuality2 = nImageQuality - 15;
                    if (nImageQuality2 <= 0)
                    {
                        nImageQuality2 = 1;
                    }
                    memoryStream = GetCompressPdfStream(pdfFileTmp, pdfFileStream, nImageQuality2, nCompressType, 96, true, strFileOutPath);
                    result = memoryStream.Length;
                }
                catch
                {
                    try
                    {
                        if (pdfFileTmp != null)
                        {
                            pdfFileTmp.FreeMemory();
                            pdfFileTmp.Dispose();
                            pdfFileTmp = null;
                        }
                        memoryStream = GetCompressPdfStream(pdfFileTmp, pdfFileStream, nImageQuality, nCompressType, 72, false, strFileOutPath);
                        return memoryStream.Length;
                    }
                    catch
                    {
                        return pdfFileStream.Length * nImageQuality / 100;
                    }
                }
            }
            finally
            {
                try
                {
                    memoryStream.Close();
                    memoryStream.Dispose();
                    pdfFileStream.Close();
                    pdfFileStream.Dispose();
                    if (pdfFileTmp != null)
                    {
                        pdfFileTmp.FreeMemory();
                        pdfFileTmp.Dispose();
                    }
                }
                catch
                {
                }
            }
            return result;
        }
        
        /// <summary>
        /// Estimates in bytes the compressed size of a PDF, or of the pages chosen by pageRange.
        /// Returns -1 for an empty file, when no page or chunk could be copied, or when anything
        /// outside the per-page and per-chunk handlers throws. Quality defaults to 60 and Kind to 1
        /// (normal), and both must parse as integers. Otherwise the result never exceeds the
        /// original file length.
        /// </summary>
        public static long GetCompressSizeForThread(string filesPath, string Quality, string filePwd, string pageRange, string Kind)
        {
            long result;
            Document document = null;
            Document tmpDocument = null;

            try
            {
                FileInfo fileInfo = new FileInfo(filesPath);
                long length = fileInfo.Length;
                if (length == 0L)
                {
                    result = -1L;
                }
                else
                {
                    tmpDocument = new Document(filesPath, string.IsNullOrEmpty(filePwd) ? "" : filePwd);
                    // document starts as an empty container for range pages. When the whole file
                    // is used, it is replaced by tmpDocument itself, so the finally block skips
                    // tmpDocument when both refer to the same object.
                    document = new Document();
                    int i;
                    if (string.IsNullOrEmpty(pageRange))
                    {
                        document = tmpDocument;
                    }
                    else
                    {
                        // Only the pages of the range are copied; a range that selects no page
                        // estimates the whole document.
                        List<int> pageList = PubMethod.Fpagenum.GetPage(pageRange, tmpDocument.Pages.Count);
                        if (pageList == null || pageList.Count < 1)
                        {
                            document = tmpDocument;
                        }
                        else
                        {
                            for (i = 0; i < pageList.Count; i++)
                            {
                                try
                                {
                                    // Numbers from the range are used directly as 1-based page
                                    // indexes; a page that cannot be copied is skipped.
                                    document.Pages.Add(tmpDocument.Pages[pageList[i]]);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    if (document.Pages.Count == 0)
                    {
                        result = -1L;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(Quality))
                        {
                            Quality = Convert.ToString(60);
                        }
                        if (string.IsNullOrEmpty(Kind))
                        {
                            Kind = Convert.ToString(1);
                        }
                        int nQuality = int.Parse(Quality);
                        int nCompressType = int.Parse(Kind);
                        // Splits the pages into at most five chunks for parallel compression.
                        // Example: 12 pages gives pagesPerFile = ceil(2.4) = 3, four full chunks
                        // and no remainder; 7 pages gives pagesPerFile 2, three full chunks and
                        // one remaining page.
                        double maxChunks = 5;
                        int pagesPerFile = (int)Math.Ceiling(document.Pages.Count / maxChunks);
                        int fullChunks = document.Pages.Count / pagesPerFile;
                        int remainingPages = document.Pages.Count % pagesPerFile;
                        List<Stream> list = new List<Stream>();
                        long streamsTotalSize = 0L;
                        long intCompressSize = 0L;
                        int j;
                        for (j = 0; j < fullChunks; j++)
                        {
                            Document chunkDocument = new Document();
                            // k is 0-based, so k + 1 gives the document's 1-based page index.
                            for (int k = j * pagesPerFile; k < (j + 1) * pagesPerFile; k++)
                            {
                                try
                                {
                                    chunkDocument.Pages.Add(document.Pages[k + 1]);
                                }
                                catch
                                {
                                }
                            }
                            try
                            {
                                if (chunkDocument.Pages.Count != 0)
                                {
                                    // Each chunk is serialized to its own stream. Its uncompressed
                                    // size is added to streamsTotalSize, and the stream is later
                                    // handed to a worker, which closes it.
                                    MemoryStream memoryStream = new MemoryStream();
                                    chunkDocument.Save(memoryStream, SaveFormat.Pdf);
                                    streamsTotalSize += memoryStream.Length;
                                    list.Add(memoryStream);
                                    chunkDocument.FreeMemory();
                                    chunkDocument.Dispose();
                                }
                            }
                            catch
                            {
                            }
                        }
                        if (remainingPages > 0)
                        {
                            Document remainderDocument = new Document();
                            int firstRemainingPage = fullChunks * pagesPerFile;
                            for (int l = firstRemainingPage; l < firstRemainingPage + remainingPages; l++)
                            {
                                try
                                {
                                    remainderDocument.Pages.Add(document.Pages[l + 1]);
                                }
                                catch
                                {
                                }
                            }
                            try
                            {
                                if (0 < remainderDocument.Pages.Count)
                                {
                                    MemoryStream remainderStream = new MemoryStream();
                                    remainderDocument.Save(remainderStream, SaveFormat.Pdf);
                                    streamsTotalSize += remainderStream.Length;
                                    list.Add(remainderStream);
                                    remainderDocument.FreeMemory();
                                    remainderDocument.Dispose();
                                }
                            }
                            catch
                            {
                            }
                        }
                        if (list.Count == 0)
                        {
                            result = -1L;
                        }
                        else
                        {
                            // One event per chunk; each worker sets its own event, and a failed
                            // queueing sets it directly so WaitAll does not wait on a chunk that
                            // never runs.
                            ManualResetEvent[] events = new ManualResetEvent[list.Count];
                            for (int m = 0; m < list.Count; m++)
                            {
                                ManualResetEvent tmpEvent = null;
                                try
                                {
                                    // These locals are declared inside the loop, so each queued
                                    // delegate captures its own stream and event rather than the
                                    // shared counter m.
                                    Stream FileStream = list[m];
                                    string FilePath = string.Empty;
                                    tmpEvent = (events[m] = new ManualResetEvent(false));
                                    ThreadPool.QueueUserWorkItem(delegate (object obj)
                                    {
                                        long GetCompressSize = GetCompressPdfStreamSizeEx(FileStream, nQuality, nCompressType, FilePath);
                                        // Workers run concurrently, so chunk sizes are summed
                                        // atomically.
                                        Interlocked.Add(ref intCompressSize, GetCompressSize);
                                        tmpEvent.Set();
                                    });
                                }
                                catch
                                {
                                    if (tmpEvent != null)
                                    {
                                        tmpEvent.Set();
                                    }
                                }
                            }
                            WaitHandle.WaitAll(events);
                            // The saving measured on the chunks is subtracted from the original
                            // file length. Example: a 10,000,000-byte file whose chunks total
                            // 9,000,000 bytes and compress to 6,000,000 gives 10,000,000 -
                            // 3,000,000 = 7,000,000. If the chunks grew, the original length is
                            // returned.
                            long estimatedSize = length - (streamsTotalSize - intCompressSize);
                            if (intCompressSize > streamsTotalSize || estimatedSize > length)
                            {
                                result = length;
                            }
                            else
                            {
                                result = estimatedSize;
                            }
                        }
                    }
                }
            }
            catch
            {
                result = -1L;
            }
            finally
            {
                if (document != null)
                {
                    document.FreeMemory();
                    document.Dispose();
                }
                if (tmpDocument != null && tmpDocument != document)
                {
                    tmpDocument.FreeMemory();
                    tmpDocument.Dispose();
                }
            }
            return result;
        }
    }
}
