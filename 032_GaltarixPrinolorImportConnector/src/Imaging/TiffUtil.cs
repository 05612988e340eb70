using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Galtarix.PRINOLOR.ImportConnector.Imaging
{
    /// <summary>
    /// Utilities for splitting and merging TIFF image files
    /// </summary>
    public class TiffUtil
    {
        /// <summary>
        /// Retrieve the number of pages in tiff file
        /// </summary>
        /// <param name="image">input tiff</param>
        /// <returns>number of pages in image</returns>
        private Int32 GetPageNumber(Image image)
        {
            // Uses the image's first frame dimension. For TIFF that dimension holds the pages.
            FrameDimension objDimesion = new FrameDimension(image.FrameDimensionsList[0]);
            return image.GetFrameCount(objDimesion);
        }
        

        /// <summary>
        /// Split all pages in a tiff file to individual page level groups.
        /// </summary>
        /// <param name="image">input tiff</param>
        /// <param name="fileNamePrefix">file name prefix of output tiffs</param>
        /// <param name="outPutDirectory">output directory</param>
        public List<String> SplitTiff(Image image, string fileNamePrefix, string outPutDirectory)
        {
            return SplitTiff(image, fileNamePrefix, outPutDirectory, EncoderValue.CompressionCCITT4);
        }


        /// <summary>
        /// Split all pages in a tiff file to individual page level groups.
        /// </summary>
        /// <param name="image">input tiff</param>
        /// <param name="fileNamePrefix">file name prefix of output tiffs</param>
        /// <param name="outPutDirectory">output directory</param>
        /// <param name="format"> Compression format </param>
        private List<String> SplitTiff(Image image, string fileNamePrefix, string outPutDirectory, EncoderValue format)
        {
            // Each page is written as "<dir>\<prefix>_<i>.TIF" using the given compression. For
            // example, 3 pages with prefix "convert" produce convert_0.TIF, convert_1.TIF and
            // convert_2.TIF.
            if (!Directory.Exists(outPutDirectory))
            {
                Directory.CreateDirectory(outPutDirectory);
            }
            String fileName = outPutDirectory + "\\" + fileNamePrefix;
            List<String> sArrays = new List<String>();

            try
            {
                FrameDimension frmDimension = new FrameDimension(image.FrameDimensionsList[0]);
                System.Drawing.Imaging.Encoder encoder = System.Drawing.Imaging.Encoder.Compression;
                int frameNum = 0;
                Int32 page = GetPageNumber(image);

                for (Int32 i = 0; i < page; i++)
                {
                    // The active frame must be selected before Save, because Save writes only the
                    // active frame.
                    image.SelectActiveFrame(frmDimension, frameNum);

                    EncoderParameters ep = new EncoderParameters(1);
                    // CCITT4 is a bilevel compression, so color or grayscale pages may fail to
                    // encode with it.
                    ep.Param[0] = new EncoderParameter(encoder, (long)format);

                    ImageCodecInfo cinfo = GetEncoderInfo("image/tiff");
                    String fName = String.Format("{0}_{1}.TIF", fileName, i.ToString());
                    image.Save(fName, cinfo, ep);

                    sArrays.Add(fName);
                    frameNum++;
                }
                // The caller's image is disposed on success, so the caller must not use it
                // afterwards. On failure it stays open.
                image.Dispose();
            }
            catch (Exception)
            {
                throw;
            }

            return sArrays;

        }


        /// <summary>
        /// Merge image files to a single file
        /// </summary>
        /// <param name="imageFiles">input files list</param>
        /// <param name="outFile">output file name </param>
        public void MergeTiffs(List<String> imageFiles, string outFile)
        {
            MergeTiffs(imageFiles, outFile, EncoderValue.CompressionCCITT4);
        }
        
        /// <summary>
        /// Merge image files to a single file
        /// </summary>
        /// <param name="imageFiles">input files list</param>
        /// <param name="outFile">output file name </param>
        /// <param name="compressEncoder"> Compression format </param>
        private void MergeTiffs(List<String> imageFiles, string outFile, EncoderValue compressEncoder)
        {
            Bitmap pages = null;
            try
            {
                String outPutDirectory = Path.GetDirectoryName(outFile);
                if(!Directory.Exists(outPutDirectory))
                {
                    Directory.CreateDirectory(outPutDirectory);
                }
                // A single input is copied byte for byte. No recompression is applied, so
                // compressEncoder has no effect in this case.
                if (imageFiles.Count == 1)
                {
                    File.Copy(imageFiles[0], outFile, true);
                    return;
                }

                System.Drawing.Imaging.Encoder enc = System.Drawing.Imaging.Encoder.SaveFlag;
                EncoderParameters ep = new EncoderParameters(2);
                ep.Param[0] = new EncoderParameter(enc, (long)EncoderValue.MultiFrame);
                ep.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)compressEncoder);
                int frame = 0;
                ImageCodecInfo info = GetEncoderInfo("image/tiff");

                // Standard GDI+ multi-frame sequence: save the first page with MultiFrame, append
                // the others with FrameDimensionPage, then Flush to finish the file. Skipping
                // Flush leaves the output incomplete and locked.
                foreach (String ifn in imageFiles)
                {
                    if (frame == 0)
                    {
                        // The first bitmap is kept open until the end, because SaveAdd appends
                        // through it. Its source file stays locked until then.
                        pages = (Bitmap)Image.FromFile(ifn);
                        pages.Save(outFile, info, ep);
                    }
                    else
                    {
                        ep.Param[0] = new EncoderParameter(enc, (long)EncoderValue.FrameDimensionPage);
                        Bitmap bm = (Bitmap)Image.FromFile(ifn);
                        try
                        {
                            pages.SaveAdd(bm, ep);
                        }
                        finally
                        {
                            bm.Dispose();
                        }
                    }

                    // The flush runs after the last page has been appended in the same pass. With
                    // an empty list pages stays null and Dispose throws.
                    if (frame == imageFiles.Count - 1)
                    {
                        ep.Param[0] = new EncoderParameter(enc, (long)EncoderValue.Flush);
                        pages.SaveAdd(ep);
                    }
                    frame++;
                }
                pages.Dispose();

               
            }
            catch (Exception)
            {
                if (pages != null) pages.Dispose();
                throw;
            }
            return ;
        }


        /// <summary>
        /// Remove a page from original image tiff
        /// </summary>
        /// <param name="image">original tiff</param>
        /// <param name="pageNumber">page number to be removed</param>
        /// <param name="compressEncoder">compression format</param>
        /// <param name="outFileName">output tiff</param>
        private void RemoveAPage(Image image, int pageNumber, EncoderValue compressEncoder, string outFileName)
        {

            try
            {
                String tmepDir = GetTempDirectory();
                String prefix = "remove";
                List<String> files = SplitTiff(image, prefix, tmepDir, compressEncoder);
                // The path is rebuilt to match SplitTiff's naming exactly, so list removal works.
                // pageNumber is zero-based, and an out-of-range number removes nothing.
                String fileToRemove = String.Format("{0}\\{1}_{2}.TIF", tmepDir, prefix, pageNumber);
                files.Remove(fileToRemove);
                MergeTiffs(files, outFileName, compressEncoder);

                //Clear all temporary resources.
                Array.ForEach(Directory.GetFiles(tmepDir), delegate (string path) { File.Delete(path); });
                Directory.Delete(tmepDir);
            }
            catch (Exception)
            {
                throw;
            }

        }



        /// <summary>
        /// Return tiff image folder in the temporary path
        /// </summary>
        /// <returns>temporary directory</returns>
        private static string GetTempDirectory()
        {
            // Each call gets its own folder under a shared parent. Every file in it is deleted after use.
            String tData = Path.Combine(Path.Combine(Path.GetTempPath(), "TiffManager"), Guid.NewGuid().ToString("N"));
            if (!Directory.Exists(tData))
            {
                Directory.CreateDirectory(tData);
            }
            return tData;
        }


        /// <summary>
        /// Find the encoder info containing the given mime type.
        /// </summary>
        /// <param name="mimeType">target MIME type</param>
        /// <returns>encoder info related to MIME type</returns>
        private ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
            for (int i = 0; i < encoders.Length; i++)
            {
                if (encoders[i].MimeType == mimeType)
                {
                    return encoders[i];
                }
            }
            // GDI+ ships a TIFF encoder, so this is reached only for MIME types that no installed
            // encoder lists.
            throw (new Exception(mimeType + " mime type not found in ImageCodecInfo"));
        }


        /// <summary>
        /// Funtion to convert tiff format to output
        /// </summary>
        /// <param name="image">input tiff</param>
        /// <param name="outFileName">output tiff</param>
        /// <param name="compressEncoder">compression format</param>
        public void ConvertTiffFormat(Image image, string outFileName, EncoderValue compressEncoder)
        {
            String tmepDir = GetTempDirectory();
            String prefix = "convert";
            // Converting re-encodes every page by splitting with the target compression and then
            // merging again.
            List<String> files = SplitTiff(image, prefix, tmepDir, compressEncoder);
            MergeTiffs(files, outFileName, compressEncoder);
            
            //Clear all temporary resources.
            Array.ForEach(Directory.GetFiles(tmepDir), delegate (string path) { File.Delete(path); });
            Directory.Delete(tmepDir);
        }



        /// <summary>
        /// Retrieve certain page from original tiff
        /// </summary>
        /// <param name="image">original tiff</param>
        /// <param name="pageNumber">target page number</param>
        /// <returns>Image object containing target page content </returns>
        private Image GetSpecificPage(Image image, Int32 pageNumber)
        {
            MemoryStream imageStream = null;
            Image temp = null;
            try
            {
                imageStream = new MemoryStream();
                FrameDimension dimension = new FrameDimension(image.FrameDimensionsList[0]);
                image.SelectActiveFrame(dimension, pageNumber);
                // Saving to BMP flattens the selected page into a single-frame image.
                image.Save(imageStream, System.Drawing.Imaging.ImageFormat.Bmp);
                // The returned image depends on imageStream, which must stay open for the image's
                // whole lifetime. The stream is closed only when an error occurs.
                temp = Image.FromStream(imageStream);
                return temp;
            }
            catch (Exception)
            {
                if (imageStream != null) imageStream.Close();
                if (temp != null) temp.Dispose();
                throw;
            }

        }
    }
}
