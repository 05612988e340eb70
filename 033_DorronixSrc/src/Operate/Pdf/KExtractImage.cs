/*
 * Writes every image resource on the chosen PDF pages to JPEG files named page{page}_{n}.jpg in
 * target_dir, where n counts the images on that page from 1. Each image is saved in its own try,
 * so a failure only records its message and the rest continue. The result is true when any image
 * was written. Progress is interpolated within each page, so it advances per image rather than per
 * page.
 */
using DraneZo;
using Newtonsoft.Json.Linq;
using Dorronix.Src.Log;
using Dorronix.Src.Protocol.Operate;
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Dorronix.Src.Operate.Pdf
{
    //提取图片
    class KExtractImage : KOperateWorkBase
    {
        public KExtractImage(IDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        protected override bool ProcessImpl(int nTaskId, JObject json, out string strError)
        {
            strError = "";
            KPdfExtractImageInput extract_image_input = KPdfExtractImageInput.Parse(json);
            if (null == extract_image_input)
            {
                strError = "param is incorrect.";
                return false;
            }

            UpdateProgress(0);
            CheckAbort();

            bool witch_action = false;
            // The using statement covers the whole loop, and the document is disposed after the
            // last page.
            using (Document doc = new Document(extract_image_input.source_path, extract_image_input.password))
            for (int array_pos = 0; array_pos < extract_image_input.pages.Count; ++array_pos)
            {
                int page = extract_image_input.pages[array_pos];
                // An invalid page number throws here, outside the per-image try, and ends the
                // operation.
                XImageCollection xImageCollection = doc.Pages[page].Resources.Images;
                for (int imgId = 0; imgId < xImageCollection.Count; ++imgId)
                {
                    int imgPageId = imgId + 1;
                    try
                    {
                        string fileName = String.Format("page{0:G}_{1:G}.jpg", page, imgPageId);
                        string strUploadPath = Path.Combine(extract_image_input.target_dir, fileName);

                        // The collection is indexed from 1, which is why imgPageId is used here
                        // rather than imgId.
                        XImage image = xImageCollection[imgPageId];
                        using (FileStream outputStream = new FileStream(strUploadPath, FileMode.Create))
                        {
                            image.Save(outputStream, ImageFormat.Jpeg);
                            outputStream.Close();
                        }

                        witch_action = true;
                    }
                    catch (System.Exception ex)
                    {
                        strError = ex.Message;
                    }

                    float imagePageProgress = (float)imgPageId / (float)xImageCollection.Count;
                    // Image 1 of 2 on the second of 4 pages gives (0.5 + 1) * 100 / 4 = 37.5,
                    // which truncates to 37.
                    int progress = (int)((imagePageProgress + array_pos) * 100.0f / extract_image_input.pages.Count);
                    UpdateProgress(progress);
                    CheckAbort();
                }
            }

            return witch_action;
        }

        //垂直镜像图片
        protected void MirrorImageV(string strImagePath)
        {
            // Reads the file fully into memory before decoding, so the image is not tied to the
            // file when it is overwritten below. Any failure is only logged.
            try
            {
                //垂直方向镜像
                using (MemoryStream imageStream = new MemoryStream(File.ReadAllBytes(strImagePath)))
                using (System.Drawing.Image image = System.Drawing.Image.FromStream(imageStream))
                {
                    // Rotating 180 degrees and then flipping horizontally gives a vertical flip.
                    image.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);
                    image.Save(strImagePath);
                }
            }
            catch (Exception ex)
            {
                KLog.WriteLog("KExtractImage.MirrorImageV " + ex.Message);
            }
        }
    }
}
