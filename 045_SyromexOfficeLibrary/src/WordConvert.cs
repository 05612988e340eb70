/*
 * Renders pages of a Word document to PNG thumbnails. StartConvert sets a ZenbeMex license and
 * renders the file at ReportParams.DocumentPath; if that throws, Word opens and repairs the file,
 * saves a copy, and that copy is rendered instead. Rendering loads the document into a shared
 * field, then a timer reads page numbers from an ini file and saves each listed page as a PNG. An
 * exception escaping the fallback ends the process.
 */
using System;
using System.Timers;
using System.IO;
using Syromex.CBSCustomizedClient;


namespace Syromex.OfficeLibrary
{
    public class WordConvert
    {
        private ZenbeMex.Document document = null;
        private string checkDocx()
        {
            String oldPath = ReportParams.DocumentPath;
            // Every ".doc" in the path gets "_1" before it, so "C:\r\a.docx" becomes
            // "C:\r\a_1.docx".
            String newPath = oldPath.Replace(".doc", "_1.doc");


            var wordApp = new Microsoft.Office.Interop.Word.Application();
            Microsoft.Office.Interop.Word.Document doc;
            object missing = System.Reflection.Missing.Value;
            try
            {
                // -------------------------------------------------
                Object objPath = oldPath;
                // Open document.
                Object isReadOnly = true;
                Object isVisible = false;
                // Read-only, hidden, with open-and-repair so Word can still load a damaged file;
                // SaveAs then writes the repaired copy.
                Object openAndRepair = true;
                doc = wordApp.Documents.Open(ref objPath, ref missing, ref isReadOnly, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref isVisible, ref openAndRepair, ref missing, ref missing, ref missing);
                objPath = newPath;
                doc.SaveAs(ref objPath, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
                // Close document.
                doc.Close(ref missing, ref missing, ref missing);
                // Quit
                wordApp.Quit(ref missing, ref missing, ref missing);
                // -------------------- open success --------------------S
                return newPath;
            }
            catch (System.Exception)
            {
                //-------------------- open failed --------------------S
                wordApp.Quit(ref missing, ref missing, ref missing);
                // The empty string tells the caller the repair failed; Word is quit on both paths
                // so its process ends.
                return string.Empty;
            }

        }





        private void SaveIamge(String filePath)
        {
            // Kept in the field so the timer callback, which returns early while it is null, can
            // reach the loaded document.
            document = new ZenbeMex.Document(filePath);

            // One options object serves every page at 100 dpi; PageIndex is changed under the lock
            // because Elapsed can run on several pool threads at once.
            ZenbeMex.Saving.ImageSaveOptions iso = new ZenbeMex.Saving.ImageSaveOptions(ZenbeMex.SaveFormat.Png)
            {
                Resolution = 100,
                PrettyFormat = true
            };

            int i_pageCount = document.PageCount;
            System.Timers.Timer timer = new System.Timers.Timer();
            timer.Interval = 800;
            timer.Elapsed += new ElapsedEventHandler((object source, ElapsedEventArgs e) =>
            {
                
                var path = ReportParams.DocumentOutPath;
                // The ini sits in the output path with "thumbnail" removed, so "C:\out\thumbnail"
                // is looked up as "C:\out\thum.ini".
                path = path.Replace("thumbnail", "");

                if (document == null) return;
                var iniPath = Path.Combine(path, "thum.ini");
                Syromex.CBSCustomizedClient.IniFile inif = new Syromex.CBSCustomizedClient.IniFile(iniPath);

                // Keys thumb0 to thumb19 in section "thumbnail"; missing or empty values are
                // skipped.
                for (int i = 0; i < 20; i++)
                {
                    try
                    {
                        string key = string.Format("thumb{0:D}", i);
                        string str = inif.IniReadValue("thumbnail", key, null);

                        if (string.IsNullOrEmpty(str)) continue;

                        int thumbIndx = Convert.ToInt32(str);
                        lock (iso)
                        {
                            iso.PageIndex = thumbIndx;
                            // Page index 7 of a 12-page document gives "007_12.png".
                            var image = Path.Combine(ReportParams.DocumentOutPath, string.Format("{0:D3}_{1}.png", thumbIndx, i_pageCount));
                            // CreateNew throws when the file already exists, so a page written on
                            // an earlier tick is not rewritten; the empty catch also lets one bad
                            // key leave the others running.
                            using (FileStream fs = new FileStream(image, FileMode.CreateNew))
                            {
                                document.Save(fs, iso);
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                    }

                }
            });
            timer.Start();
            // Blocks until a line arrives on standard input, keeping this method from returning
            // while the timer fires every 800 ms.
            Console.ReadLine();

        }

        public void StartConvert()
        {
            try
            {
                try
                {
                    ZenbeMex.License license = new ZenbeMex.License();
                    byte[] licBytes =
                        Convert.FromBase64String(
                            @"<ASPOSE_LICENSE_BASE64>");
                    license.SetLicense(new MemoryStream(licBytes));
                    // Any failure here, in licensing or rendering, sends control to the Word
                    // repair path below.
                    SaveIamge(ReportParams.DocumentPath);
                }
                catch
                {
                    var docxPath = checkDocx();
                    SaveIamge(docxPath);
                }
            }
            catch (System.Exception)
            {
                // Reached when the repair path itself throws; the process exits with code -1.
                Environment.Exit(-1);
            }

        }
    }
}
