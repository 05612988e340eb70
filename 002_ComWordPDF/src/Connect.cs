/*
 * A Word add-in that sends the active document to an external converter program. Office passes in
 * the Word application through OnConnection, gets the ribbon XML from GetCustomUI, and runs
 * Ribbon_Load, which looks up the converter's path in the registry. Each conversion button passes
 * its own numeric code to startUpPDF. That method saves the document, copies it into a timestamped
 * output folder next to the converter, and starts the converter with the code and the copy's path.
 * The other buttons open web pages, and the getters return button icons from embedded resources.
 */
namespace ComWordPDF
{
    using Extensibility;
    using Microsoft.Office.Core;
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    [Guid("5765D81F-D7E8-4FC8-9B8B-E26995F77D4C"), ProgId("ComWordPDF.Connect")]
    public class Connect : IDTExtensibility2, IRibbonExtensibility
    {
        /// <summary>
        /// Holds the host object from OnConnection and stays null until that runs.
        /// </summary>
        private object applicationObject;
        private object addInInstance;
        [DllImport("user32.dll")]
        public static extern void SwitchToThisWindow(IntPtr hWnd, [MarshalAs(UnmanagedType.Bool)] bool fAltTab);
        /// <summary>
        /// Holds the full path of the saved document; startUpPDF sets it before copying.
        /// </summary>
        private string param = string.Empty ;
        /// <summary>
        /// Typed as object because registry GetValue returns object. It stays empty when no
        /// registry value is found, and startUpPDF then fills in the default path.
        /// </summary>
        private object pdfPath =string.Empty ;
        /// <summary>
        /// Starts as the LocalMachine root. Ribbon_Load replaces it with the converter's subkey, or
        /// with null when that subkey is missing, and startUpPDF treats non-null as a sign the
        /// converter is installed.
        /// </summary>
        private Microsoft.Win32.RegistryKey pRegKey = Microsoft.Win32.Registry.LocalMachine;
        /// <summary>
        /// Ignores RibbonID and returns the same XML file. A missing or unreadable file gives an
        /// empty string instead of an exception.
        /// </summary>
        public string GetCustomUI(string RibbonID)
        {
            try
            {
                string path = "C:\\ProgramData\\pdfconverter\\OfficeCom\\Word\\customUI.xml";
                using (StreamReader sr = new StreamReader(path))
                {
                    return sr.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        public void Ribbon_Load(IRibbonControl control)
        {
            // OpenSubKey returns null when the key does not exist.
            pRegKey = pRegKey.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\pdfconverter");
            if (pRegKey != null)
            {
                // An empty name reads the key's default value.
                pdfPath = pRegKey.GetValue("");
            }
        }

        public void btn_pdf_click(IRibbonControl control)
        {
            // The conversion buttons differ only in this code, running from 400 to 900. It is
            // passed through to the converter unchanged as its first argument.
            startUpPDF("400");
        }

        public void btn_excel_click(IRibbonControl control)
        {
            startUpPDF("500");
        }
        public void btn_ppt_click(IRibbonControl control)
        {
            startUpPDF("600");
        }

        public void btn_html_click(IRibbonControl control)
        {
            startUpPDF("700");
        }
        public void btn_txt_click(IRibbonControl control)
        {
            startUpPDF("800");
        }
        public void btn_img_click(IRibbonControl control)
        {
            startUpPDF("900");
        }

        public void btn_galvitia_click(IRibbonControl control)
        {
            System.Diagnostics.Process.Start("https://www.pdftools.example/");
        }

        public void btn_info_click(IRibbonControl control)
        {
            System.Diagnostics.Process.Start("https://www.pdftools.example/converter-buy");
        }
        public void btn_convert_click(IRibbonControl control)
        {
            System.Diagnostics.Process.Start("http://app.pdftools.example/");
        }
        /// <summary>
        /// Creates the folder only if it is missing; CreateDirectory also builds any missing parent
        /// folders.
        /// </summary>
        public void create_Directory(string sPath)//创建文件目录
        {
            if (!System.IO.Directory.Exists(sPath))
            {
                System.IO.Directory.CreateDirectory(sPath);
            }
        }
        public bool Check_Path(string path)//检查目录是否存在
        {
            if (!System.IO.Directory.Exists(path))
            {
                return false;

            }
            return true;
        }
        private void startUpPDF(string Code)
        {
            // The Word instance handed in by OnConnection, else the running one. This sits
            // outside the try, so a missing Word instance throws out of the click handler.
            var wdapp = (Microsoft.Office.Interop.Word.Application)(applicationObject ?? Marshal.GetActiveObject("Word.Application"));
            try
            {
                // The presence of this folder counts as an install even without a registry entry.
                bool converterFolderExists = this.Check_Path("C:\\ProgramData\\pdfconverter");
                // Convert.ToString turns a null registry value into an empty string, so both cases
                // fall back to the default path.
                if (string.IsNullOrEmpty(Convert.ToString(this.pdfPath)))
                {
                    pdfPath = "C:\\ProgramData\\pdfconverter\\pdfconverter.exe";
                }
                string basePath = this.pdfPath.ToString();
                string rootPath = this.pdfPath.ToString();

                // Example: "C:\ProgramData\pdfconverter\pdfconverter.exe" splits into C:,
                // ProgramData, pdfconverter and pdfconverter.exe. Removing element 3 leaves
                // "C:\ProgramData\pdfconverter\", to which "output\<timestamp>\" is added. A path
                // with fewer than four segments throws here, and the outer catch handles it.
                string outPath = basePath.Replace(rootPath.Split('\\')[3].ToString(), "") + "output\\" + DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";
                if (pRegKey != null || converterFolderExists)
                {
                    DialogResult prompt = MessageBox.Show("即将前往PDF转换器，将自动保存当前文档内容!", "提示", MessageBoxButtons.YesNo);
                    if (prompt == DialogResult.Yes)
                    {
                        try
                        {
                            // A document that was never saved has an empty Path, so it is saved
                            // even when Word reports no changes.
                            if (!wdapp.ActiveDocument.Saved || string.IsNullOrEmpty(wdapp.ActiveDocument.Path))
                            {
                                wdapp.ActiveDocument.Save();
                            }
                            // Read after the save so that it names the file on disk.
                            param = wdapp.ActiveDocument.FullName;

                            create_Directory(outPath);
                            string newpath = outPath + wdapp.ActiveDocument.Name;
                            var file = new FileInfo(param);
                            // The converter gets this copy, not the open document. CopyTo does not
                            // overwrite, so an existing target throws into the inner catch.
                            file.CopyTo(newpath);

                            string processName = "pdfconverter";
                            // If the converter is already running, its main window is brought to
                            // the front before another start with the new file.
                            Process[] PsList = Process.GetProcessesByName(processName);
                            if (PsList.Length > 0)
                            {
                                IntPtr hWnd = PsList[0].MainWindowHandle;
                                SwitchToThisWindow(hWnd, true);
                                // The argument looks like: 400
                                // "C:\ProgramData\pdfconverter\output\<timestamp>\report.docx".
                                Process.Start(this.pdfPath.ToString(), Code + " " + '"' + newpath + '"');//启动转换器
                            }
                            else
                            {
                                Process.Start(this.pdfPath.ToString(), Code + " " + '"' + newpath + '"');//启动转换器
                            }

                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("启动PDF转换器失败");
                        }
                    }
                }
                else
                {
                    // Reached when there is neither a registry key nor the ProgramData folder;
                    // choosing Yes opens the download site.
                    DialogResult result = MessageBox.Show("请先安装示例PDF转换器", "提示", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        Process.Start("https://www.pdftools.example/");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("启动示例PDF转换器失败");
                return;
            }
        }
        /// <summary>
        /// Each getter returns one embedded bitmap to use as a ribbon button's image.
        /// </summary>
        public Image getPdfImg(IRibbonControl control)
        {
            return Properties.Resources.pdf;
        }
        public Image getExcImg(IRibbonControl control)
        {
            return Properties.Resources.exles;
        }
        public Image getPptImg(IRibbonControl control)
        {
            return Properties.Resources.ppt;
        }
        public Image getHtmlImg(IRibbonControl control)
        {
            return Properties.Resources.html;
        }
        public Image getTxtImg(IRibbonControl control)
        {
            return Properties.Resources.txt;
        }
        public Image getImg(IRibbonControl control)
        {
            return Properties.Resources.pic;
        }
        public Image getXjImg(IRibbonControl control)
        {
            return Properties.Resources._1;
        }
        public Image getInfoImg(IRibbonControl control)
        {
            return Properties.Resources._2;
        }
        public Image getConvertImg(IRibbonControl control)
        {
            return Properties.Resources._3;
        }
        /// <summary>
        /// Keeps the application object so that startUpPDF can reach Word without looking for a
        /// running instance.
        /// </summary>
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            applicationObject = application;
            addInInstance = addInInst;
        }

        /// <summary>
        /// The remaining lifecycle callbacks need no work; they exist only to satisfy
        /// IDTExtensibility2.
        /// </summary>
        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
        }

        public void OnAddInsUpdate(ref Array custom)
        {
        }

        public void OnStartupComplete(ref Array custom)
        {
        }

        public void OnBeginShutdown(ref Array custom)
        {
        }
    }
}
