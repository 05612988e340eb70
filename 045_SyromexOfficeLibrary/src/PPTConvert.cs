/*
 * Renders chosen slides of a presentation to PNG files, using an INI file of slide indices that a
 * timer reads every 800 ms. StartConvert applies the license and calls SaveIamge on
 * ReportParams.DocumentPath. If that throws, checkPPT has PowerPoint open the file with repair and
 * save a copy, and SaveIamge is run again on the copy. If the second attempt also fails, the
 * process ends with exit code -1.
 */
using Microsoft.Office.Interop.PowerPoint;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using Aspose.Slides;
using System.Timers;
using Syromex.CBSCustomizedClient;

namespace Syromex.OfficeLibrary
{
    public class PPTConvert
    {
        /// <summary>
        /// Written by SaveIamge and read by the timer handler on each tick.
        /// </summary>
        private Aspose.Slides.Presentation document = null;

        /// <summary>
        /// Opens the file through PowerPoint with repair on and no window, then saves a copy under
        /// a new name and returns that path. If any step throws, it returns an empty string
        /// instead. PowerPoint is told to quit on both paths.
        /// </summary>
        private string checkPPT()
        {
            //修复ppt
            string strDocPath = ReportParams.DocumentPath;
            // Replace matches every ".ppt", so deck.pptx becomes deck_1.pptx and the extension is
            // kept.
            string strRPDocPath = strDocPath.Replace(".ppt", "_1.ppt");
            Microsoft.Office.Interop.PowerPoint.Application app = new Microsoft.Office.Interop.PowerPoint.ApplicationClass();
            Microsoft.Office.Interop.PowerPoint.Presentation pre = null;
            try
            {
                pre = app.Presentations.Open2007(strDocPath, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue);
                pre.SaveAs(strRPDocPath, Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsDefault, Microsoft.Office.Core.MsoTriState.msoTriStateMixed);
                pre.Close();
                app.Quit();
                return strRPDocPath;
            }
            catch (Exception ex)
            {
                app.Quit();
                return string.Empty;
            }
        }

        private void SaveIamge(string filePath)
        {
            document = new Aspose.Slides.Presentation(filePath);

            // With no slides the method returns without starting the timer or waiting, so
            // StartConvert returns at once.
            if (document.Slides.Count <= 0)
            {
                return;
            }

            // The thumbnail size is the slide size cut to whole units, e.g. 720.5 by 540 gives 720
            // by 540.
            int nWidth = (int)document.SlideSize.Size.Width;
            int nHeight = (int)document.SlideSize.Size.Height;
            int pageCount = document.Slides.Count;

            System.Timers.Timer timerSavePic = new System.Timers.Timer();

            timerSavePic.Interval = 800;
            timerSavePic.Elapsed += new System.Timers.ElapsedEventHandler((object sender, System.Timers.ElapsedEventArgs e) =>
            {
                //删除最后的字符串
                string strOutPutPath = ReportParams.DocumentOutPath;
                // Removes every "thumbnail" from the output path to find the folder holding
                // thum.ini; images still go to the unchanged output path.
                strOutPutPath = strOutPutPath.Replace("thumbnail", "");

                if (document != null)
                {
                    // 文主目录名  
                    String fileName = Path.Combine(strOutPutPath, "thum.ini");
                    IniFile iniFile = new IniFile(fileName);

                    // Reads keys thumb0 to thumb19 in section thumbnail and stops at the first
                    // empty one. The file is reread on every tick.
                    for (int i = 0; i < 20; i++)
                    {
                        try
                        {
                            // 子节节点  
                            String Section = string.Format("thumb{0:D}", i);
                            String ini = iniFile.IniReadValue("thumbnail", Section);
                            if (string.IsNullOrEmpty(ini)) //跳出循环
                            {
                                break;
                            }
                            else
                            {
                                int nIndex = Convert.ToInt32(ini); //当前页码
                                Aspose.Slides.Slide oSlide = (Aspose.Slides.Slide)document.Slides[nIndex];
                                using (System.Drawing.Bitmap bitMap = oSlide.GetThumbnail(new System.Drawing.Size(nWidth, nHeight)))
                                {
                                    // For example, entry 4 in a 10-slide deck gives 004_10.png.
                                    // Here the entry is used directly as the slide index.
                                    string name = string.Format("{0:D3}_{1}.png", nIndex, pageCount); //命名规则根据当前页码 + 总页码

                                    string strPath = Path.Combine(ReportParams.DocumentOutPath, name);
                                    // CreateNew throws when the file already exists. So on later
                                    // ticks, slides already written fail here, and the empty catch
                                    // moves on to the next entry.
                                    using (FileStream stream = new FileStream(strPath, FileMode.CreateNew))
                                    {
                                        bitMap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                }
            });
            timerSavePic.Start();
            Console.ReadLine(); //加它，用于让控制台进程不消亡
        }

        /// <summary>
        /// 开始转换
        /// </summary>
        public void StartConvert()
        {
            try
            {
                try
                {
                    Aspose.Slides.License license = new Aspose.Slides.License();
                    MemoryStream ms = new System.IO.MemoryStream(System.Convert.FromBase64String("ASPOSE_LICENSE_BASE64_PLACEHOLDER"));
                    license.SetLicense(ms);

                    SaveIamge(ReportParams.DocumentPath);
                }
                catch
                {
                    //修复ppt
                    string strRPDocPath = checkPPT();
                    // Runs only when the first attempt threw, including when applying the license
                    // failed. An exception here reaches the outer catch.
                    SaveIamge(strRPDocPath);
                }
            }
            catch (Exception e)
            {
                System.Environment.Exit(-1);
            }
        }
    }
}
