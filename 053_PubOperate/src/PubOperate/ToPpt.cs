/*
 * Converts one input document into one output file per ';'-separated page group, and reports
 * progress and output paths through the ini file at iniPath. The constructor opens the input
 * through AsPoseFile. For each group it builds a unique output name and gives the group a slice of
 * the 5–99 progress range. When a .ppt is requested as dps, or a .dps as ppt, slides outside the
 * group are deleted and the presentation is saved directly. Every other case goes through CToPpt,
 * which first turns Word, Excel or presentation input into a PDF and then hands a 1-based page
 * list to pdfCpptPage.
 */
#region

using System;
using System.IO;
using DraneZo.Text;
using System.Collections.Generic;
using DraneZo;
using Microsoft.Win32;
using System.Security.Cryptography;
using DraneZo.Annotations;
using DraneZo.Forms;
using DraneZo.Facades;
using DraneZo.Operators;
using PubMethod;
using Aspose.Slides;
using System.Diagnostics;
using ZenbeMex;
using Aspose.Cells;

using System.Management;
#endregion

namespace PubOperate
{
    public partial class ToPpt
    {

        /// <summary>
        /// Result of the constructor: it stays 0 on success and becomes -1 when AsPoseFile reports
        /// failure or an exception is caught.
        /// </summary>
        public int intResult = 0;
        /// <summary>
        /// 加载，执行ppt生成
        /// </summary>
        /// <param name="filesPath">输入文件</param>
        /// <param name="outPath">输出文件目录</param>
        /// <param name="pageRange">输出页数</param>
        public ToPpt(string taskType, string filesPath, string outPath, string iniPath,  string pageRange, string tempFolder, string fileExt, string filePwd, int progStart = 0, int progEnd = 100)
        {
            // Any exception below is logged to errlog.txt beside the executable and ends with
            // intResult -1, including an int.Parse failure on a malformed range or a page number
            // beyond the slide count.
            try
            {
                bool blretc = false;
                // blretc tells whether the input could be opened; the document fields of asPose
                // are read only when it is true.
                AsPoseFile asPose = new AsPoseFile(filesPath, iniPath, filePwd, out blretc);
                if (blretc)
                {
                    if (pageRange == null)
                    {
                        // A null range becomes one empty group, so the loop below runs once, for
                        // the whole document.
                        pageRange = string.Empty;
                    }
                    string newFileName = pubMethod.ReplaceFileNameStr(Path.GetFileNameWithoutExtension(filesPath));
                    // Each ';'-separated group gets its own output path with the group text
                    // appended to the name, e.g. name "a", group "1-3" and fileExt "ppt" give
                    // a1-3.ppt.
                    string[] pageFileExtArray = pageRange.Split(';');

                    for (int k = 0; k < pageFileExtArray.Length; k++)
                    {
                        string fileOutPath = Path.Combine(outPath, newFileName + pageFileExtArray[k] + "." + fileExt);
                        //--04判断输出的文件是否已经被使用，如果被使用，重新命名输出目录
                        if (System.IO.File.Exists(fileOutPath))
                        {
                            // An existing file is not overwritten; a suffix from 1000 to 9998 is
                            // added instead, e.g. a1-3.ppt becomes a1-3_4821.ppt.
                            Random ran = new System.Random();
                            int RandKey = ran.Next(1000, 9999);
                            fileOutPath = Path.Combine(Path.GetDirectoryName(fileOutPath), Path.GetFileNameWithoutExtension(fileOutPath) + "_" + RandKey.ToString() + Path.GetExtension(fileOutPath));
                        }
                        // The first 5 percent is left for loading, and 95 is split evenly among
                        // the groups. With 3 groups, 95/3 = 31 gives the slices 5–36, 36–67 and
                        // 67–98. With one group the end of 100 is clamped to 99, so 100 is written
                        // only after cleanup.
                        progStart = (95 / pageFileExtArray.Length) * k + 5;
                        progEnd = (95 / pageFileExtArray.Length) * (k + 1) + 5;
                        if (progEnd >= 100)
                            progEnd = 99;
                        // Only the ppt/dps pair in either direction is handled as a plain slide
                        // edit; every other source/target pair is converted through CToPpt.
                        if ((fileExt == "dps" && filesPath.ToLower().EndsWith(".ppt")) || (fileExt == "ppt" && filesPath.ToLower().EndsWith(".dps")))
                        {
                            if (pageFileExtArray[k].Length > 0)
                            {
                                string[] pageArray = pageFileExtArray[k].Split(',');
                                int pageCount = asPose.pptFile.Slides.Count;

                                // A presentation with no slides saves nothing for this group, but
                                // its path is still recorded below.
                                if (pageCount > 0)
                                {
                                    // Marks the slides to keep, indexed from 0, while the range
                                    // uses 1-based numbers: "2,4-5" on 6 slides sets indexes 1, 3
                                    // and 4.
                                    int[] pageArrayDelNew = new int[pageCount];
                                    for (int i = 0; i < pageArray.Length; i++)
                                    {
                                        // A dash after the first character is read as an inclusive
                                        // range; any other entry is a single page.
                                        if (pageArray[i].IndexOf('-') > 0)
                                        {
                                            string[] pageStr = pageArray[i].Split('-');
                                            int firNum = int.Parse(pageStr[0]);
                                            int endNum = int.Parse(pageStr[1]);
                                            for (int j = firNum; j <= endNum; j++)
                                            {
                                                pageArrayDelNew[j - 1] = 1;
                                            }
                                        }
                                        else
                                        {
                                            int pageNum = int.Parse(pageArray[i]) - 1;
                                            pageArrayDelNew[pageNum] = 1;
                                        }
                                    }

                                    // removedCount counts removed slides so that k1 - removedCount is
                                    // the current index of original slide k1 after earlier removals.
                                    int removedCount = 0;
                                    for (int k1 = 0; k1 < pageCount; k1++)
                                    {
                                        // Unmarked slides are deleted; with the example above,
                                        // slides 1, 3 and 6 go.
                                        if (pageArrayDelNew[k1] != 1)
                                        {
                                            asPose.pptFile.Slides.RemoveAt(k1 - removedCount);
                                            // After each removal the file is saved and reopened,
                                            // so asPose then refers to the trimmed output. The
                                            // index arithmetic still holds because the reopened
                                            // file contains exactly the remaining slides. Later
                                            // groups and the final disposal use this reopened
                                            // object.
                                            asPose.pptFile.Save(fileOutPath, Aspose.Slides.Export.SaveFormat.Ppt);
                                            removedCount++;

                                            if (asPose.pptFile != null)
                                            {
                                                asPose.pptFile.Dispose();
                                                asPose = new AsPoseFile(fileOutPath, iniPath, filePwd, out blretc);
                                            }

                                        }
                                    }
                                }
                            }
                            else
                            {
                                // An empty group saves the whole presentation unchanged in Ppt
                                // format.
                                asPose.pptFile.Save(fileOutPath, Aspose.Slides.Export.SaveFormat.Ppt);
                            }
                        }
                        else
                        {
                            CToPpt(asPose.pdfFile, asPose.wordFile, asPose.excelFile, asPose.pptFile, taskType, fileOutPath, pageFileExtArray[k], iniPath, tempFolder, fileExt, filePwd, progStart, progEnd);
                        }
                        // Records each group's final path, including any random suffix, under
                        // outputfiles/file_k.
                        iniHelp.Write(iniPath, "outputfiles", "file_" + k, fileOutPath);
                    }

                    // Cleanup errors are swallowed, so a finished conversion is not turned into
                    // intResult -1.
                    try
                    {
                        if (asPose.pdfFile != null)
                        {
                            asPose.pdfFile.FreeMemory();
                            asPose.pdfFile.Dispose();
                        }
                        if (asPose.pptFile != null)
                            asPose.pptFile.Dispose();
                        if (asPose.excelFile != null)
                            asPose.excelFile.Dispose();

                    }
                    catch
                    {

                    }
                    // filecount equals the number of groups and matches the file_0 … file_(n-1)
                    // keys written above.
                    iniHelp.Write(iniPath, "outputfiles", "filecount", pageFileExtArray.Length.ToString());
                    iniHelp.Write(iniPath, "progress", "progress", "100");
                }
                else
                {
                    intResult = -1;
                }
            }
            catch (Exception ex)
            {
                pubMethod.writelog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errlog.txt"),
                    string.Format("{0}：TOPPT：{1}{2}", DateTime.Now.ToString(), ex.Message, ex.StackTrace));
                intResult = -1;

            }
            // Runs after both the success path and the failure path.
            pubMethod.memoryDispose(this);
        }
        /// <summary>
        ///  转换方法
        /// </summary>
        private void CToPpt(DraneZo.Document pdfFile, ZenbeMex.Document wordFile, Workbook excelFile, Presentation pptFile, string taskType, string fileOutPath
            , string pageRange, string iniPath, string tempFolder, string fileExt, string filePwd, int progStart, int progEnd)
        {
            // Excel, Word and presentation input are checked in that order. The first one present
            // is converted to PDF by ToPdf with the group's range, using the first half of the
            // progress slice, e.g. a slice of 5–99 gives progMid 52.
            int progMid = 0; bool rangeApplied = false;
            if (excelFile != null)
            {
                progMid = progStart + (progEnd - progStart) / 2;
                ToPdf toPdf = new ToPdf();
                toPdf.EXCELtoPDF(taskType, excelFile, string.Empty, iniPath, pageRange, tempFolder, fileExt, filePwd, progStart, progMid);

                pdfFile = toPdf.pdfoutFile;
                iniHelp.Write(iniPath, "progress", "progress", progMid.ToString());
                // rangeApplied marks that ToPdf already received pageRange, so the range is not
                // applied a second time to the converted PDF.
                rangeApplied = true;
            }
            else if (wordFile != null)
            {
                progMid = progStart + (progEnd - progStart) / 2;
                ToPdf toPdf = new ToPdf();
                toPdf.WORDtoPDF(taskType, wordFile, string.Empty, iniPath, pageRange, tempFolder, fileExt, filePwd, progStart, progMid);
                pdfFile = toPdf.pdfoutFile;
                iniHelp.Write(iniPath, "progress", "progress", progMid.ToString());
                rangeApplied = true;
            }
            else if (pptFile != null)
            {
                progMid = progStart + (progEnd - progStart) / 2;
                ToPdf toPdf = new ToPdf();
                toPdf.PPTtoPDF(taskType, pptFile, string.Empty, iniPath, pageRange, tempFolder, fileExt, filePwd, progStart, progMid);
                pdfFile = toPdf.pdfoutFile;
                iniHelp.Write(iniPath, "progress", "progress", progMid.ToString());
                rangeApplied = true;
            }

            // When none of the three is present, the PDF from AsPoseFile is used as given. A PDF
            // with no pages ends the group without calling pdfCpptPage.
            int pageCount = pdfFile.Pages.Count;
            if (pageCount == 0)
            {
                return;
            }
            // After a conversion, the page step gets the remaining half of the slice, e.g. 52–99.
            if (progMid > 0)
            {
                progStart = progMid;
            }



            List<int> pageArray = new List<int>();
            // Only PDF input still needs its range resolved here against pageCount.
            if (!rangeApplied)
            {
                //下面生成ppt文件
                pageArray = Fpagenum.GetPage(pageRange, pageCount);
            }
            Aspose.Slides.LoadOptions loadOptions = new Aspose.Slides.LoadOptions();
            loadOptions.LoadFormat = Aspose.Slides.LoadFormat.Ppt;
            loadOptions.OnlyLoadDocumentProperties = false;
            loadOptions.DefaultAsianFont = "SimSun";
            loadOptions.DefaultRegularFont = "SimSun";

            //文档全部转换
            if (pageArray == null || pageArray.Count < 1)
            {
                pageArray = new List<int>();
                for (int i = 1; i <= pageCount; i++)
                {
                    pageArray.Add(i);
                }
            }
            // pdfCpptPage receives the 1-based page list and the progress range that is left.
            pdfCpptPage(pdfFile, taskType, fileOutPath, pageArray, iniPath, tempFolder, progStart, progEnd);
        }
    }
}
