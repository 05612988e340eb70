/*
 * Reports page counts for a '|'-separated list of files and picks a reader by extension. PDF and
 * CAJ files are counted by page, Word and WPS files by page count, presentations by slide and
 * workbooks by worksheet. The counts are joined with '|' in input order and printed to the
 * console; GetFilePagesByFile also creates the folder of an ini path and writes the same string
 * there. A missing file, an unlisted extension or a read error gives -1, and an encrypted PDF that
 * fails to open gives 0. get_SetupDisk_code separately looks up a drive's volume serial through
 * WMI and returns it as a decimal string.
 */
using System;
using System.Collections.Generic;
using PubMethod;
using PubOperate;
using System.IO;
using System.Management;	

namespace PubOperate
{
    public class GetFilePageCount
    {
        #region 通过文件方式获取文档页数
        /// <summary>
        /// Always returns 1; the counts reach the caller only through console output, for example
        /// '3|-1|5' for a 3-page PDF, a .txt file and a 5-page DOCX.
        /// </summary>
        public static int GetFilePages(string filePath)
        {
            List<string> pageNumList = new List<string>();
            string[] fileArr = filePath.Split('|');
            
            for (int k = 0; k < fileArr.Length; k++)
            {
                // Every path is written to errlog.txt before it is processed, not only on failure.
                PubMethod.pubMethod.writelog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errlog.txt"),fileArr[k]);
                int pagenum = -1;
                
                try
                {
                    if (!File.Exists(fileArr[k]))
                    {
                        pageNumList.Add(pagenum.ToString());
                        continue;
                    }
                    
                    // The type comes from the extension alone; a file whose extension matches no
                    // branch keeps -1.
                    string headInfo = Path.GetExtension(fileArr[k]).ToLower();
                    if (headInfo == ".pdf" || headInfo == ".caj")
                    {
                        DraneZo.Facades.PdfFileInfo pdfinfo = new DraneZo.Facades.PdfFileInfo();
                        pdfinfo.BindPdf(fileArr[k]);
                        // An encrypted PDF is opened without a password; if that throws, the count
                        // is 0, which sets it apart from the -1 used for missing or unreadable
                        // files.
                        if (pdfinfo.IsEncrypted)
                        {
                            try
                            {
                                DraneZo.Document pdfTemp = new DraneZo.Document(fileArr[k]);
                                pagenum = pdfTemp.Pages.Count;
                                pdfTemp.FreeMemory();
                                pdfTemp.Dispose();
                            }
                            catch
                            {
                                pagenum = 0;
                            }
                        }
                        else
                        {
                            DraneZo.Document pdfTemp = new DraneZo.Document(fileArr[k]);
                            pagenum = pdfTemp.Pages.Count;
                            pdfTemp.FreeMemory();
                            pdfTemp.Dispose();
                        }
                    }
                    else if (headInfo == ".doc" || headInfo == ".docx" || headInfo == ".wps")
                    {
                        ZenbeMex.Document docTemp = new ZenbeMex.Document(fileArr[k]);
                        // PageCount makes ZenbeMex lay out the whole document, so this can be
                        // slow for large files.
                        pagenum = docTemp.PageCount;
                    }
                    else if (headInfo == ".ppt" || headInfo == ".pptx" || headInfo == ".dps")
                    {
                        Aspose.Slides.Presentation ppt = new Aspose.Slides.Presentation(fileArr[k]);
                        pagenum = ppt.Slides.Count;

                        ppt.Dispose();
                    }
                    else if (headInfo == ".xls" || headInfo == ".xlsx" || headInfo == ".et")
                    {

                        Aspose.Cells.Workbook wb = new Aspose.Cells.Workbook(fileArr[k]);
                        pagenum = wb.Worksheets.Count;
                        wb.Dispose();

                    }
                  

                }
                catch
                {
                    pagenum = -1;
                }
                pageNumList.Add(pagenum.ToString());
            }

            Console.Write(string.Join("|", pageNumList.ToArray()));
            return 1;
        }
        #endregion

        #region 通过同文件方式获取文档的页数
        /// <summary>
        /// Follows the same per-file rules as GetFilePages, and the result is also persisted to
        /// iniPath; always returns 1.
        /// </summary>
        public static int GetFilePagesByFile(string filePath, string iniPath)
        {
            // The ini file's folder is created up front so the write at the end has a place to go;
            // a bare file name has no folder and skips this step.
            string directory = Path.GetDirectoryName(iniPath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            List<string> pageNumList = new List<string>();
            string[] fileArr = filePath.Split('|');

            for (int k = 0; k < fileArr.Length; k++)
            {
                PubMethod.pubMethod.writelog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errlog.txt"), fileArr[k]);
                int pagenum = -1;

                try
                {
                    if (!File.Exists(fileArr[k]))
                    {
                        pageNumList.Add(pagenum.ToString());
                        continue;
                    }

                    string headInfo = Path.GetExtension(fileArr[k]).ToLower();
                    if (headInfo == ".pdf" || headInfo == ".caj")
                    {
                        DraneZo.Facades.PdfFileInfo pdfinfo = new DraneZo.Facades.PdfFileInfo();
                        pdfinfo.BindPdf(fileArr[k]);
                        if (pdfinfo.IsEncrypted)
                        {
                            try
                            {
                                DraneZo.Document pdfTemp = new DraneZo.Document(fileArr[k]);
                                pagenum = pdfTemp.Pages.Count;
                                pdfTemp.FreeMemory();
                                pdfTemp.Dispose();
                            }
                            catch
                            {
                                pagenum = 0;
                            }
                        }
                        else
                        {
                            DraneZo.Document pdfTemp = new DraneZo.Document(fileArr[k]);
                            pagenum = pdfTemp.Pages.Count;
                            pdfTemp.FreeMemory();
                            pdfTemp.Dispose();
                        }
                    }
                    else if (headInfo == ".doc" || headInfo == ".docx" || headInfo == ".wps")
                    {
                        ZenbeMex.Document docTemp = new ZenbeMex.Document(fileArr[k]);
                        pagenum = docTemp.PageCount;
                    }
                    else if (headInfo == ".ppt" || headInfo == ".pptx" || headInfo == ".dps")
                    {
                        Aspose.Slides.Presentation ppt = new Aspose.Slides.Presentation(fileArr[k]);
                        pagenum = ppt.Slides.Count;

                        ppt.Dispose();
                    }
                    else if (headInfo == ".xls" || headInfo == ".xlsx" || headInfo == ".et")
                    {

                        Aspose.Cells.Workbook wb = new Aspose.Cells.Workbook(fileArr[k]);
                        pagenum = wb.Worksheets.Count;
                        wb.Dispose();

                    }


                }
                catch
                {
                    pagenum = -1;
                }
                pageNumList.Add(pagenum.ToString());
            }

            string getNum = string.Join("|", pageNumList.ToArray());
            Console.Write(getNum);
            // Passes the same joined string to iniHelp.Write with the names filepagenum and
            // pagenum.
            PubMethod.iniHelp.Write(iniPath, "filepagenum", "pagenum", getNum, "");
            return 1;
        }

        static string get_SetupDisk_code(string logicalDisk)
         {    
    	    string sn = string.Empty;	            
	    
            int intSN;	
            try {
                ManagementClass mc = new ManagementClass("Win32_LogicalDisk");    
                ManagementObjectCollection moc = mc.GetInstances();    
                int num=0;	
                foreach (ManagementObject mo in moc)    
                {    
                    // Matches the drive caption case-insensitively, so 'c:' finds 'C:'; if several
                    // instances matched, the serial of the last one would win.
                    if(((string)mo["Caption"]).ToUpper() == logicalDisk.ToUpper())
                    {
                        sn = (string)mo["VolumeSerialNumber"];   
                    } 
                    num++;	
                }    

            }catch (System.Exception){	
                // Any WMI failure swaps in a fixed hex serial so the conversion below still has
                // input.
                sn = "12D85F3" ;
            }	
	    
            // Parses the serial as hexadecimal; a value with the top bit set comes out negative,
            // for example FFFFFFFF gives -1.
            intSN=   Convert.ToInt32(sn,16);	
            sn = intSN.ToString();	     return sn;    

        }	
        #endregion
    }
}
