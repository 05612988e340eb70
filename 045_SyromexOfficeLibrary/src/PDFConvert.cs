/*
 * Renders chosen pages of the document at ReportParams.DocumentPath to PNG files. The page numbers
 * come from an INI file that a timer reads every 800 ms. StartConvert applies the license, loads
 * the document into the shared field, starts the timer and then blocks on console input. Errors
 * during loading are swallowed, and the method returns.
 */
using System;
using DraneZo;
using System.IO;
using System.Timers;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DraneZo.Devices;
using Syromex.CBSCustomizedClient;

namespace Syromex.OfficeLibrary
{
    public class PDFConvert
    {
        /// <summary>
        /// Set once by StartConvert and read by each timer tick; a tick does nothing while it is
        /// null.
        /// </summary>
        private Document document = null;
 
        /// <summary>
        /// One device is shared by all ticks and reused for every page written.
        /// </summary>
        PngDevice pngDevice = new PngDevice(new Resolution(128, 128));
 
        public  void StartConvert()
        {
            try
            {
                DraneZo.License license = new DraneZo.License();
                MemoryStream ms = new System.IO.MemoryStream(System.Convert.FromBase64String("ASPOSE_LICENSE_BASE64_PLACEHOLDER"));
                license.SetLicense(ms);
                document = new DraneZo.Document(ReportParams.DocumentPath);

                if (document == null)
                {
                    return;
                }

                // An empty document returns before the timer starts, so the method ends without
                // waiting for input.
                if (document.Pages.Count <= 0)
                {
                    return;
                }

                System.Timers.Timer timerSavePic = new System.Timers.Timer();
                timerSavePic.Interval = 800;
                timerSavePic.Elapsed += new System.Timers.ElapsedEventHandler((object sender, System.Timers.ElapsedEventArgs e) =>
                {
                    //删除最后的字符串
                    string strOutPutPath = ReportParams.DocumentOutPath;
                    // Removes every occurrence of "thumbnail", so for an output path
                    // C:\out\thumbnail the INI file is looked for in C:\out\, while images still
                    // go into the unchanged output path.
                    strOutPutPath = strOutPutPath.Replace("thumbnail", "");

                    if (document != null)
                    {
                        // 文主目录名  
                        String fileName = Path.Combine(strOutPutPath, "thum.ini");
                        IniFile iniFile = new IniFile(fileName);

                        // Reads at most 20 keys, thumb0 to thumb19 in section thumbnail, and stops
                        // at the first empty one. The file is reread on every tick, so entries
                        // added later are picked up.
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
                                    // For example, entry 3 in a 12-page document gives 003_12.png.
                                    // The name uses the entry itself, while the page taken from
                                    // the collection is entry + 1.
                                    string strPath = Path.Combine(ReportParams.DocumentOutPath, string.Format("{0:D3}_{1}.png", nIndex, document.Pages.Count)); //命名规则根据当前页码 + 总页码
  
                                    // Existing files are skipped, so each page is written once
                                    // across ticks.
                                    if (!File.Exists(strPath))
                                    {
                                        FileStream stream = new FileStream(strPath, FileMode.CreateNew);
                                        try
                                        {
                                            pngDevice.Process(document.Pages[nIndex + 1], stream);
                                            stream.Dispose();
                                        }
                                        catch
                                        {
                                            stream.Dispose();
                                            // Deleting the partial file keeps the File.Exists
                                            // check from skipping that page on a later tick.
                                            File.Delete(strPath);
                                            throw;
                                        }
                                    }
                                }
                            }
                            catch(Exception ex)
                            {

                            }
                        }
                    }
                });
                timerSavePic.Start();

                Console.ReadLine(); //加它，用于让控制台进程不消亡
            }
            catch
            {

            }
        }
    }
}
