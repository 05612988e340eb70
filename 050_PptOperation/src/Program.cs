/*
 * Converts a PowerPoint file into a new presentation made only of picture slides, writing a
 * numeric status to the console and returning it as the exit code. Main checks the two arguments
 * (input path, output path), then calls PptToImg to export each slide as a JPG into a temporary
 * folder, and then ImgToPpt to rebuild a presentation from those images. Both methods must build
 * image names with the same "{folder}{name}_{index}.{ext}" pattern, because ImgToPpt finds images
 * only by regenerating those names.
 */
using System;
using System.IO;
using Microsoft.Office.Interop.PowerPoint;

namespace PptOperation
{
    class Program
    {
        static int Main(string[] args)
        {
            // Status codes: -2 means wrong argument count, -3 means the input file is missing, -4
            // means the source had zero slides, and -1 means a conversion failure or an exception.
            // Otherwise the value is the slide count returned by ImgToPpt.
            int ret = -1;
            try
            {
                if (2 != args.Length)
                {
                    ret = -2;
                    Console.Write(ret);
                    return ret;
                }

                if (!File.Exists(args[0]))
                {
                    ret = -3;
                    Console.Write(ret);
                    return ret;
                }

                //得到临时转换目录
                string tempCovertImgPath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TEMP"), "temp" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString());

                // The temp folder is named after the current process id under BaseDirectory\TEMP,
                // so concurrent runs write to separate folders.
                if (!Directory.Exists(tempCovertImgPath))
                {
                    Directory.CreateDirectory(tempCovertImgPath);
                }

                string strFileName = Path.GetFileNameWithoutExtension(args[0]);
                string strFilterName = "jpg";
                // The trailing backslash is required because both methods concatenate the folder
                // directly with the file name.
                string strImgOutPath = tempCovertImgPath + @"\";
                int nPageCount = 0;
                // If PptToImg returns -1, ret keeps its initial -1.
                if (PptToImg(args[0], strImgOutPath, strFileName, strFilterName, ref nPageCount) != -1)
                {
                    if (0 == nPageCount)
                    {
                        ret = -4;
                    }
                    else
                    {
                        // For example, input "deck.pptx" with 3 slides produces deck_1.jpg to
                        // deck_3.jpg, which ImgToPpt reads back.
                        ret = ImgToPpt(strImgOutPath, args[1], strFileName, strFilterName, nPageCount);
                    }
                }

                //退出前，删除临时文件夹
                if (Directory.Exists(tempCovertImgPath))
                {
                    // Removes the exported images recursively; an exception earlier in the try
                    // block skips this cleanup.
                    Directory.Delete(tempCovertImgPath, true);
                }
            }
            catch
            {

            }

            // Exceptions are swallowed above, so ret holds whatever value was last assigned before
            // the failure.
            Console.Write(ret);
            return ret;
        }


        /// <summary>
        /// ppt转换图片
        /// </summary>
        /// <param name="strPptInPath">输入路径加文件名</param>
        /// <param name="strImgOutPath">输出路径</param>
        /// <param name="strFileName">文件名</param>
        /// <param name="strFilterName">生成图片的格式</param>
        /// <param name="nPageCount">返回图片的张数</param>
        /// <returns></returns>
        public static int PptToImg(string strPptInPath, string strImgOutPath, string strFileName, string strFilterName, ref int nPageCount)
        {
            Microsoft.Office.Interop.PowerPoint.Application appPPT = null;
            Presentation presPPT = null;
            try
            {
                appPPT = new Microsoft.Office.Interop.PowerPoint.Application();
                // Opens the file read-only, not untitled, and without a window.
                presPPT = appPPT.Presentations.Open(strPptInPath, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse);

                nPageCount = presPPT.Slides.Count;

                // Slide indexes are 1-based, so image suffixes run from 1 to nPageCount; a slide
                // that fails to export is skipped silently and leaves a gap in the numbering.
                for (int i = 1; i <= nPageCount; i++)
                {
                    try
                    {
                        string strOut = string.Format("{0}{1}_{2}.{3}", strImgOutPath, strFileName, i, strFilterName);
                        ///Slides和sheet一样也是从1开始  
                        presPPT.Slides[i].Export(strOut, strFilterName);
                    }
                    catch
                    {

                    }          
                }
                presPPT.Close();
                appPPT.Quit();
            }
            catch
            {
                if (presPPT != null) { try { presPPT.Close(); } catch { } }
                if (appPPT != null) { try { appPPT.Quit(); } catch { } }
                // Any failure in opening or counting closes whatever was created and reports -1;
                // nPageCount may already have been set.
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// 图片制作成Powerpoint
        /// </summary>
        /// <param name="strImgOutPath">图片路径(包括文件名)</param>
        /// <param name="strPptOutPath">PPT存放路径(包括文件名)</param>
        /// <param name="strFileName">文件名</param>
        /// <param name="strFilterName">生成图片的格式</param>
        /// <param name="nPageCount">生成图片的张数</param>
        /// <returns></returns>
        public static int ImgToPpt(string strImgOutPath, string strPptOutPath, string strFileName, string strFilterName, int nPageCount)
        {
            // Stays -1 unless at least one slide ends up in the saved presentation.
            int nSlideCount = -1;
            Microsoft.Office.Interop.PowerPoint.Application appPPT = null;
            Presentation presPPT = null;
            try
            {
                appPPT = new Microsoft.Office.Interop.PowerPoint.Application();
                presPPT = appPPT.Presentations.Add(Microsoft.Office.Core.MsoTriState.msoFalse);

                // Iterates backwards because every slide is inserted at position 1; for 3 images,
                // slide 3 goes in first, then 2 before it, then 1, which gives the order 1, 2, 3.
                for (int i = nPageCount; i >= 1; i--)
                {
                    try
                    {
                        string strJpgFileName = string.Format("{0}{1}_{2}.{3}", strImgOutPath, strFileName, i, strFilterName);

                        // Missing images, such as slides that failed to export, are skipped, so
                        // the result can have fewer slides than nPageCount.
                        if (!File.Exists(strJpgFileName))
                        {
                            continue;
                        }

                        Microsoft.Office.Interop.PowerPoint.Slide slide = presPPT.Slides.Add(1, Microsoft.Office.Interop.PowerPoint.PpSlideLayout.ppLayoutBlank);
                        Microsoft.Office.Interop.PowerPoint.Shape shapeTableIamge = slide.Shapes.AddPicture(strJpgFileName,
                            Microsoft.Office.Core.MsoTriState.msoFalse,     /// 设置图片是否与文件链接(我们不让其链接所以该参数是false)  
                            Microsoft.Office.Core.MsoTriState.msoTrue,      /// 设置是否随文件保存图片(True 代表是)  
                            (Single)0, (Single)0/*图片的位置*/,
                            (Single)(-1), (Single)(-1) /*图片的高度和宽度,-1代表原始大小*/);

                        // Factor 1 relative to the original size resets the picture to its native
                        // dimensions, anchored at the top-left corner.
                        shapeTableIamge.ScaleHeight(1/*因子*/, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoScaleFrom.msoScaleFromTopLeft);
                        shapeTableIamge.ScaleWidth(1/*因子*/, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoScaleFrom.msoScaleFromTopLeft);
                    }
                    catch
                    {

                    }
                }
                presPPT.SaveAs(strPptOutPath, Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsDefault, Microsoft.Office.Core.MsoTriState.msoTriStateMixed);

                // The presentation is saved even when it has no slides; in that case the method
                // still returns -1.
                if (presPPT.Slides.Count > 0)
                {
                    nSlideCount = presPPT.Slides.Count;
                }

                presPPT.Close();
                appPPT.Quit();
            }
            catch
            {
                nSlideCount = -1;
                if (presPPT != null) { try { presPPT.Close(); } catch { } }
                if (appPPT != null) { try { appPPT.Quit(); } catch { } }
            }

            return nSlideCount;
        }

    }
}
