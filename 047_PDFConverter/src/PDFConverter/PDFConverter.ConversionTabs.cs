/*
 * Runs the conversion tabs of the main form: images to PDF, other document formats to PDF, PDF to
 * Word and PDF to images, plus the list-filling handlers of a Word-to-image tab. Most tabs work
 * the same way. Add-file and add-folder handlers fill a ListView with paths. A handle button then
 * packs each row into a ThreadData holding input path, output path, row and form, and starts one
 * background thread per row. That thread converts with DraneZo and writes a status into the row's
 * second column. A per-tab GetOutputPath helper picks the output folder from the tab's radio
 * button, checkbox and folder box. Image-to-PDF instead runs one routine over the whole list and
 * receives the form itself as its argument.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace PDFConverter
{
    public partial class PDFConverter: Form
    {
        /**
         *  img to pdf
         *  
         */
        private static void ItopdfhandleThread(object obj)
        {
            // Converts every path in itopdf_file_list_view to PDF in one of three modes chosen by
            // the radio buttons: merge all images into one file, one file per image, or, when
            // neither radio is checked, one file per parent-folder name. The argument must be the
            // form instance, because it is cast to PDFConverter. Each mode ends with a message
            // box, and an exception stops the mode at the failing image.
            PDFConverter pdfQuavalior = (PDFConverter)obj;
            String imgFilePathName = "";
            int fixWidth = 0;
            int fixHeight = 0;
            bool unifySize = false;
            // With the unify option on, both boxes must parse as int. For example, width "800"
            // with height "abc" shows the size message and returns before any document is built.
            // With the option off, fixWidth and fixHeight stay 0 and are not applied in any mode.
            if (pdfQuavalior.unify_pic_size_checkbox.Checked)
            {
                unifySize = true;
                if (!int.TryParse(pdfQuavalior.width_pixsize_textbox.Text, out fixWidth)
                    || !int.TryParse(pdfQuavalior.height_pixsize_textbox.Text, out fixHeight))
                {
                    MessageBox.Show("文件转换失败,图片尺寸无效", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            // Merge mode: all rows go into one document, one page per row, in list order.
            if (pdfQuavalior.itopdf_merge_one_radio.Checked)
            {
                DraneZo.Document doc = new DraneZo.Document();
                String outputFilePathName = pdfQuavalior.itopdf_output_input.Text;
                // The merged file always has the fixed name imgmerge.pdf inside the output folder,
                // so repeated merges into the same folder target the same path.
                outputFilePathName += "\\imgmerge.pdf";
                // Receives the full file path, not the folder, and runs before any save.
                Common.Util.RecursiveCreateDir(outputFilePathName);
                try
                {
                    for (int i = 0; i < pdfQuavalior.itopdf_file_list_view.Items.Count; i++)
                    {
                        DraneZo.Page page = doc.Pages.Add();
                        ListViewItem lvi = pdfQuavalior.itopdf_file_list_view.Items[i];
                        imgFilePathName = lvi.Text;
                        DraneZo.Image image = new DraneZo.Image();
                        image.File = imgFilePathName;
                        // The same fixed width and height are applied to every image, whatever its
                        // own proportions.
                        if (unifySize)
                        {
                            image.FixWidth = fixWidth;
                            image.FixHeight = fixHeight;
                        }
                        page.Paragraphs.Add(image);
                    }
                    doc.Save(outputFilePathName);
                    doc = null;
                    // After the first save the document is dropped and the file is read back. Each
                    // page is copied into newDoc, and newDoc is saved to the same path, so the
                    // file is written twice. Pages are numbered from 1 here, which is why the loop
                    // runs from 1 through Count inclusive.
                    DraneZo.Document savedDoc = new DraneZo.Document(outputFilePathName);
                    DraneZo.Document newDoc = new DraneZo.Document();
                    for (int i = 1; i <= savedDoc.Pages.Count; i++)
                    {
                        newDoc.Pages.Add(savedDoc.Pages[i]);
                    }
                    savedDoc = null;
                    newDoc.Save(outputFilePathName);
                }
                catch (Exception ex)
                {
                    // A failure while adding images or in either save lands here. Of the three
                    // modes, only this one also writes the message to the error log.
                    MessageBox.Show("文件转换失败," + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    Common.LogManager.WriteLog(Common.LogFile.Error, ex.Message);
                    return;
                }
                MessageBox.Show("文件转换成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // One-by-one mode: a separate PDF per row, all placed directly in the output folder.
            if (pdfQuavalior.itopdf_onebyone_radio.Checked)
            {
                String outputFolder = pdfQuavalior.itopdf_output_input.Text;
                try
                {
                    for (int i = 0; i < pdfQuavalior.itopdf_file_list_view.Items.Count; i++)
                    {
                        // Each row gets a fresh document with a single page, saved before the next
                        // row starts.
                        DraneZo.Document doc = new DraneZo.Document();
                        DraneZo.Page page = doc.Pages.Add();
                        DraneZo.Image image = new DraneZo.Image();
                        ListViewItem lvi = pdfQuavalior.itopdf_file_list_view.Items[i];
                        imgFilePathName = lvi.Text;
                        String fileNameWithoutExtension = Path.GetFileNameWithoutExtension(imgFilePathName);
                        // The output is <output folder>\<image base name>.pdf. For example,
                        // C:\pics\cat.png with output D:\out gives D:\out\cat.pdf. cat.png and
                        // cat.jpg, or two cat.png files from different folders, therefore target
                        // the same file.
                        String outputFilePathName = outputFolder + "\\" + fileNameWithoutExtension + ".pdf";
                        Common.Util.RecursiveCreateDir(outputFilePathName);
                        image.File = imgFilePathName;
                        if (unifySize)
                        {
                            image.FixWidth = fixWidth;
                            image.FixHeight = fixHeight;
                        }
                        page.Paragraphs.Add(image);
                        doc.Save(outputFilePathName);
                    }
                }
                catch (Exception ex)
                {
                    // Rows already processed keep their saved PDFs; the failing row and all later
                    // rows are not converted.
                    MessageBox.Show("文件转换失败," + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                MessageBox.Show("文件转换成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Default mode: images are grouped by the name of the folder that directly contains
            // them, and each group becomes one PDF.
            String folder = pdfQuavalior.itopdf_output_input.Text;
            List<String> folderNames = new List<String>();
            try
            {
                for (int i = 0; i < pdfQuavalior.itopdf_file_list_view.Items.Count; i++)
                {
                    ListViewItem lvi = pdfQuavalior.itopdf_file_list_view.Items[i];
                    imgFilePathName = lvi.Text;
                    // Only the last segment of the parent directory is kept: C:\a\trip\1.jpg
                    // yields "trip".
                    String name = Path.GetFileName(Path.GetDirectoryName(imgFilePathName));
                    folderNames.Add(name);
                }
                // The HashSet removes repeats, so [trip, trip, home] becomes two names. The list
                // order then follows the set's enumeration, which only affects the order in which
                // the PDFs are written.
                HashSet<String> distinctNames = new HashSet<String>(folderNames);
                folderNames = new List<String>(distinctNames);
                for (int i = 0; i < folderNames.Count; i++)
                {
                    String folderName = folderNames[i];
                    DraneZo.Document doc = new DraneZo.Document();
                    // Every row is rescanned for each name, so images keep their list order inside
                    // their PDF. Images from C:\a\trip and D:\b\trip share the last segment "trip"
                    // and therefore land in the same PDF.
                    for (int j = 0; j < pdfQuavalior.itopdf_file_list_view.Items.Count; j++)
                    {
                        ListViewItem lvi = pdfQuavalior.itopdf_file_list_view.Items[j];
                        imgFilePathName = lvi.Text;
                        if (folderName == Path.GetFileName(Path.GetDirectoryName(imgFilePathName)))
                        {
                            DraneZo.Page page = doc.Pages.Add();
                            DraneZo.Image image = new DraneZo.Image();
                            image.File = imgFilePathName;
                            if (unifySize)
                            {
                                image.FixWidth = fixWidth;
                                image.FixHeight = fixHeight;
                            }
                            page.Paragraphs.Add(image);
                        }
                    }
                    // One PDF per name: "trip" becomes <output folder>\trip.pdf.
                    String outputFilePathName = folder + "\\" + folderName + ".pdf";
                    Common.Util.RecursiveCreateDir(outputFilePathName);
                    doc.Save(outputFilePathName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("文件转换失败," + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            MessageBox.Show("文件转换成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        
        private void AddItopdfListView(String fileName)
        {
            // Image rows hold only the path as item text and have no status column. The image
            // routine reads lvi.Text and never writes a status. BeginUpdate and EndUpdate bracket
            // the add so the control redraws once.
            this.itopdf_file_list_view.BeginUpdate();
            ListViewItem t = new ListViewItem();
            t.Text = fileName;
            this.itopdf_file_list_view.Items.Add(t);
            this.itopdf_file_list_view.EndUpdate();
        }

        private void RemoveItopdfListView(ListViewItem lvi)
        {
            this.itopdf_file_list_view.Items.Remove(lvi);
        }

        private void CleanItopdfListView() 
        {
            this.itopdf_file_list_view.Items.Clear();
        }


        private void itopdf_custom_folder_btn_Click(object sender, EventArgs e)
        {
            // Puts the chosen folder into itopdf_output_input, which all three image modes read as
            // the output folder. Cancelling leaves the box unchanged.
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                String filePathName = fbd.SelectedPath;
                itopdf_output_input.Text = filePathName;
            }
        }

        private void itopdf_open_folder_btn_Click(object sender, EventArgs e)
        {
            String filePathName = itopdf_output_input.Text;
            // Starts Explorer with whatever text the output box holds at that moment as its
            // argument.
            Process.Start("explorer.exe", filePathName);
        }

        /**
         * 
         * 
         * OtherToPdf
         * 
         */

        private void otopdf_add_file_btn_Click(object sender, EventArgs e)
        {
            // The filter has one entry per extension, and FilterIndex 1 picks the first one. When
            // GetOsVersion reports XP, a single entry matching all files replaces them. Selected
            // paths are added without a type check, so the worker decides the format later from
            // the name.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "CGM文件(*.cgm)|*.cgm|EPUM文件(*.epum)|*.epum|HTML文件(*.html)|*.html|HTM文件(*.htm)|*.htm|PCL文件(*.pcl)|*.pcl|SVG文件(*.svg)|*.svg|TEX文件(*.tex)|*.tex|TXT文件(*.txt)|*.txt|XPS文件(*.xps)|*.xps";
            if (Common.Util.GetOsVersion() == Common.OsVersionType.OS_XP)
            {
                ofd.Filter = "其他文件(*.cgm,*.epum,*.html,*.htm,*.pcl,*.svg,*.tex,*.txt,*.xps)|*.*";
            }
            ofd.FilterIndex = 1;
            ofd.Multiselect = true;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                String[] filePathNames = ofd.FileNames;
                foreach (String filePathName in filePathNames)
                {
                    AddOtopdfListView(filePathName);
                }
            }
        }

        private void otopdf_add_folder_btn_Click(object sender, EventArgs e)
        {
            // Folder adds are blocked while _is_use_code_timeout is set: UseCodeWin is shown
            // modally and nothing is added.
            if (_is_use_code_timeout == true)
            {
                UseCodeWin useCodeWin = new UseCodeWin();
                useCodeWin.ShowDialog();
                return;
            }
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            String currentDir = "";
            List<String> filePathNames = new List<String>();
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                filePathNames.Clear();
                currentDir = fbd.SelectedPath;
                // FindFiles fills filePathNames from the chosen folder. Only paths whose detected
                // type is in the accepted set below become rows; the rest are skipped without
                // notice.
                Common.Util.FindFiles(currentDir, filePathNames);
                foreach (String filePathName in filePathNames)
                {
                    Common.FileType fileType = Common.Util.GetFileTypeByName(filePathName);
                    if (fileType == Common.FileType.CGM || fileType == Common.FileType.EPUM
                        || fileType == Common.FileType.HTML || fileType == Common.FileType.MHT
                        || fileType == Common.FileType.PCL || fileType == Common.FileType.SVG
                        || fileType == Common.FileType.TEX || fileType == Common.FileType.TXT
                        || fileType == Common.FileType.XPS )
                    {
                        AddOtopdfListView(filePathName);
                    }
                }
            }
        }

        private void otopdf_clean_btn_Click(object sender, EventArgs e)
        {
            CleanOtopdfListView();
        }

        private void otopdf_handle_btn_Click(object sender, EventArgs e)
        {
            //获取输入的文件
            String inputFilePath = "";
            String outputFilePath = "";
            String outputFolder = "";
            String outputFilePathName = "";
            // The checks run in order: the timeout check first, then the empty-list prompt.
            // Analytics.SendEvent is therefore reached only by clicks that go on to start work,
            // once per click rather than once per file.
            if (_is_use_code_timeout == true)
            {
                UseCodeWin useCodeWin = new UseCodeWin();
                useCodeWin.ShowDialog();
                return;
            }
            if (otopdf_file_list_view.Items.Count == 0)
            {
                MessageBox.Show("请选择要转换的文件！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            Analytics.SendEvent("PDFQuavalior", "otopdf", "click");
            //遍历列表
            for (int i = 0; i < otopdf_file_list_view.Items.Count; i++)
            {
                ListViewItem lvi = otopdf_file_list_view.Items[i];
                // SubItems[0] is the item's own text, i.e. the input path set by
                // AddOtopdfListView.
                inputFilePath = lvi.SubItems[0].Text;
                outputFilePath = OtopdfGetOutputPath(inputFilePath);
                outputFolder = Path.GetFileNameWithoutExtension(inputFilePath);
                // The output is <folder from OtopdfGetOutputPath>\<input base name>.pdf. For
                // example, D:\in\notes.txt in same-folder mode gives D:\in\notes.pdf.
                outputFilePathName = outputFilePath + "\\" + outputFolder + ".pdf";
                //执行响应操作
                ThreadData threadData = new ThreadData(inputFilePath, outputFilePathName, lvi, this);
                // One thread per row, never joined. The handler returns at once and all rows
                // convert at the same time. Each thread updates only its own row's status column.
                Thread mythread = new Thread(new ParameterizedThreadStart(OtopdfhandleThread));
                mythread.Start(threadData);
            }
        }

        private static void OtopdfhandleThread(object obj)
        {
            // Converts one row. It unpacks the ThreadData from the click handler and picks a
            // load-options class by the type detected from the file name. The row's status moves
            // from the in-progress text to success or failure.
            ThreadData threadData = (ThreadData)obj;
            String filePathName = threadData._filePathName;
            String outputFilePathName = threadData._outputFilePathName;
            ListViewItem lvi = threadData._lvi;
            PDFConverter pdfQuavalior = threadData._pdfQuavalior;

            Common.FileType fileType = Common.Util.GetFileTypeByName(filePathName);
            lvi.SubItems[1].Text = "处理中...";

            try
            {
                // Receives the output file path and runs before the input is opened, so a failure
                // here also marks the row failed.
                Common.Util.RecursiveCreateDir(outputFilePathName);
                if (fileType == Common.FileType.CGM)
                {
                    // Each format branch has the same shape: open the input with that format's
                    // load options, save it as PDF to the output path, then mark the row
                    // successful.
                    DraneZo.CgmLoadOptions cgmLoadOptions = new DraneZo.CgmLoadOptions();
                    DraneZo.Document doc = new DraneZo.Document(filePathName, cgmLoadOptions);
                    doc.Save(outputFilePathName);
                    lvi.SubItems[1].Text = "成功";
                }
                else if (fileType == Common.FileType.EPUM)
                {
                    DraneZo.EpubLoadOptions epubLoadOptions = new DraneZo.EpubLoadOptions();
                    DraneZo.Document doc = new DraneZo.Document(filePathName, epubLoadOptions);
                    doc.Save(outputFilePathName);
                    lvi.SubItems[1].Text = "成功";
                }
                else if (fileType == Common.FileType.HTML)
                {
                    DraneZo.HtmlLoadOptions htmlLoadOptions = new DraneZo.HtmlLoadOptions();
                    DraneZo.Document doc = new DraneZo.Document(filePathName, htmlLoadOptions);
                    doc.Save(outputFilePathName);
                    lvi.SubItems[1].Text = "成功";
                }
                else if (fileType == Common.FileType.MHT)
                {
                    DraneZo.MhtLoadOptions mhtLoadOptions = new DraneZo.MhtLoadOptions();
                    DraneZo.Document doc = new DraneZo.Document(filePathName, mhtLoadOptions);
                    doc.Save(outputFilePathName);
                    lvi.SubItems[1].Text = "成功";
                }
                else if (fileType == Common.FileType.PCL)
                {
                    DraneZo.LoadOptions pclLoadOptions = new DraneZo.PclLoadOptions();
                    DraneZo.Document doc = new DraneZo.Document(filePathName, pclLoadOptions);
                    doc.Save(outputFilePathName);
                    lvi.SubItems[1].Text = "成功";
                }
                else if (fileType == Common.FileType.SVG)
                {
                    DraneZo.LoadOptions svgLoadOptions = new DraneZo.SvgLoadOptions();
                    DraneZo.Document doc = new DraneZo.Document(filePathName, svgLoadOptions);
                    doc.Save(outputFilePathName);
                    lvi.SubItems[1].Text = "成功";
                }
                else if (fileType == Common.FileType.TEX)
                {
                    DraneZo.LoadOptions latexLoadOptions = new DraneZo.LatexLoadOptions();
                    DraneZo.Document doc = new DraneZo.Document(filePathName, latexLoadOptions);
                    doc.Save(outputFilePathName);
                    lvi.SubItems[1].Text = "成功";
                }
                else if (fileType == Common.FileType.TXT)
                {
                    // Text files bypass load options. StreamReader reads the whole file into one
                    // string, which is placed as a single TextFragment on one added page.
                    String text;
                    using (TextReader reader = new StreamReader(filePathName))
                    {
                        text = reader.ReadToEnd();
                    }
                    DraneZo.Document doc = new DraneZo.Document();
                    DraneZo.Page page = doc.Pages.Add();
                    DraneZo.Text.TextFragment txtFragment = new DraneZo.Text.TextFragment(text);
                    page.Paragraphs.Add(txtFragment);
                    doc.Save(outputFilePathName);
                    lvi.SubItems[1].Text = "成功";

                }
                else if (fileType == Common.FileType.XPS)
                {
                    DraneZo.LoadOptions xpsLoadOptions = new DraneZo.XpsLoadOptions();
                    DraneZo.Document doc = new DraneZo.Document(filePathName, xpsLoadOptions);
                    doc.Save(outputFilePathName);
                    lvi.SubItems[1].Text = "成功";
                }
                // After the branches, the written PDF is reopened, its pages are copied (numbered
                // from 1) into a fresh document, and that document is saved over the same path.
                // This pass runs whichever branch matched. If it throws, the catch replaces a
                // success status already set by the branch.
                DraneZo.Document savedDoc = new DraneZo.Document(outputFilePathName);
                DraneZo.Document newDoc = new DraneZo.Document();
                for (int i = 1; i <= savedDoc.Pages.Count; i++)
                {
                    newDoc.Pages.Add(savedDoc.Pages[i]);
                }
                savedDoc = null;
                newDoc.Save(outputFilePathName);
            }
            catch (Exception dExp)
            {
                // A failure changes only this row's status and goes to the console and the error
                // log; other rows' threads continue.
                lvi.SubItems[1].Text = "失败";
                Console.WriteLine("{0}", dExp.Message);
                Common.LogManager.WriteLog(Common.LogFile.Error, dExp.Message);
            }
        }

        private void AddOtopdfListView(String fileName)
        {
            // Adds a row whose text is the path and whose second column starts as the pending
            // text. The workers index SubItems[1], so every row needs this second column.
            this.otopdf_file_list_view.BeginUpdate();
            ListViewItem t = new ListViewItem();
            t.Text = fileName;
            t.SubItems.Add("待处理");
            this.otopdf_file_list_view.Items.Add(t);
            this.otopdf_file_list_view.EndUpdate();
        }

        private void RemoveOtopdfListView(ListViewItem lvi)
        {
            this.otopdf_file_list_view.Items.Remove(lvi);
        }

        private void CleanOtopdfListView() 
        {
            this.otopdf_file_list_view.Items.Clear();
        }

        private void otopdf_custom_folder_btn_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                String filePathName = fbd.SelectedPath;
                // The chosen folder goes into otopdf_ouput_input, the box OtopdfGetOutputPath
                // reads in other-folder mode and when keeping structure.
                otopdf_ouput_input.Text = filePathName;
            }
        }

        private void otopdf_open_folder_btn_Click(object sender, EventArgs e)
        {
            String filePathName = otopdf_ouput_input.Text;
            Process.Start("explorer.exe", filePathName);
        }

        private String OtopdfGetOutputPath(String filePathName)
        {
            // Returns a folder, not a file name. Same-folder mode returns the input's directory.
            // Other-folder mode returns the chosen folder, or, with the structure option, the
            // chosen folder plus the input's directory without its root. For example,
            // C:\docs\sub\a.txt has root C:\ (length 3), leaving docs\sub, so with D:\out the
            // result is D:\out\docs\sub.
            String outputFilePath = "";
            if (otopdf_other_folder_radio.Checked)
            {
                if (otopdf_retain_struct_checkbox.Checked)
                {
                    String filePath = Path.GetDirectoryName(filePathName);
                    String driverPath = Path.GetPathRoot(filePathName);
                    String diff = filePath.Substring(driverPath.Length);
                    String seletFolderPath = otopdf_ouput_input.Text;
                    outputFilePath = seletFolderPath + "\\" + diff;
                }
                else
                {
                    outputFilePath = otopdf_ouput_input.Text;
                }
            }
            else
            {
                outputFilePath = Path.GetDirectoryName(filePathName);
            }
            return outputFilePath;
        }

        /**
         * 
         * PdfToWord
         * 
         * 
         */ 

        private void pdftoword_add_file_btn_Click(object sender, EventArgs e)
        {
            // Same pattern as the other-format picker: a PDF filter normally, and an all-files
            // pattern under the same label on XP. Multiple files can be selected.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "PDF文件(*.pdf)|*.pdf";
            if (Common.Util.GetOsVersion() == Common.OsVersionType.OS_XP)
            {
                ofd.Filter = "PDF文件(*.pdf)|*.*";
            }
            ofd.FilterIndex = 1;
            ofd.Multiselect = true;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                String[] filePathNames = ofd.FileNames;
                foreach (String filePathName in filePathNames)
                {
                    AddPdftowordListView(filePathName);
                }
            }
        }

        private void pdftoword_add_folder_btn_Click(object sender, EventArgs e)
        {
            // Same timeout gate as the other folder adds: nothing is added while it is set.
            if (_is_use_code_timeout == true)
            {
                UseCodeWin useCodeWin = new UseCodeWin();
                useCodeWin.ShowDialog();
                return;
            }
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            String currentDir = "";
            List<String> filePathNames = new List<String>();
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                filePathNames.Clear();
                currentDir = fbd.SelectedPath;
                Common.Util.FindFiles(currentDir, filePathNames);
                foreach (String filePathName in filePathNames)
                {
                    Common.FileType fileType = Common.Util.GetFileTypeByName(filePathName);
                    // Only paths detected as PDF become rows.
                    if (fileType == Common.FileType.PDF)
                    {
                        AddPdftowordListView(filePathName);
                    }
                }
            }
        }

        private void pdftoword_clean_btn_Click(object sender, EventArgs e)
        {
            CleanPdftowordListView();
        }

        private void pdftoword_handle_btn_Click(object sender, EventArgs e)
        {
            //获取输入的文件
            String inputFilePath = "";
            String outputFilePath = "";
            String outputFolder = "";
            String outputFilePathName = "";
            // The timeout gate and the empty-list prompt both return before the analytics event
            // and before any thread starts.
            if (_is_use_code_timeout == true)
            {
                UseCodeWin useCodeWin = new UseCodeWin();
                useCodeWin.ShowDialog();
                return;
            }

            if (pdftoword_files_list_view.Items.Count == 0)
            {
                MessageBox.Show("请选择要转换的文件！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            Analytics.SendEvent("PDFQuavalior", "pdftoword", "click");
            //遍历列表
            for (int i = 0; i < pdftoword_files_list_view.Items.Count; i++)
            {
                ListViewItem lvi = pdftoword_files_list_view.Items[i];
                inputFilePath = lvi.SubItems[0].Text;
                outputFilePath = PdftowordGetOutputPath(inputFilePath);
                outputFolder = Path.GetFileNameWithoutExtension(inputFilePath);
                // The .doc extension matches the DocFormat.Doc option the worker saves with. For
                // example, report.pdf becomes <folder>\report.doc.
                outputFilePathName = outputFilePath + "\\" + outputFolder + ".doc";

                //执行响应操作
                ThreadData threadData = new ThreadData(inputFilePath, outputFilePathName, lvi, this);
                // One unjoined thread per row, as in the other-format tab; rows convert
                // concurrently.
                Thread mythread = new Thread(new ParameterizedThreadStart(PdftowordHandleThread));
                mythread.Start(threadData);
            }
        }

        private void pdftoword_custom_folder_btn_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                String filePathName = fbd.SelectedPath;
                pdftoword_output_folder_input.Text = filePathName;
            }
        }

        private void pdftoword_open_folder_btn_Click(object sender, EventArgs e)
        {
            String filePathName = pdftoword_output_folder_input.Text;
            Process.Start("explorer.exe", filePathName);
        }

        private static void PdftowordHandleThread(object obj)
        {
            // Converts one PDF row to a Word file. A row whose name is not detected as PDF gets
            // the in-progress text and never a success or failure status, because only the PDF
            // branch sets one.
            ThreadData threadData = (ThreadData)obj;
            String filePathName = threadData._filePathName;
            String outputFilePathName = threadData._outputFilePathName;
            ListViewItem lvi = threadData._lvi;
            PDFConverter pdfQuavalior = threadData._pdfQuavalior;

            Common.FileType fileType = Common.Util.GetFileTypeByName(filePathName);
            lvi.SubItems[1].Text = "处理中...";
            try
            {
                // Receives the output file path and runs before the PDF is opened, inside the try,
                // so a failure here marks the row failed.
                Common.Util.RecursiveCreateDir(outputFilePathName);
                if (fileType == Common.FileType.PDF)
                {
                    DraneZo.Document doc = new DraneZo.Document(filePathName);
                    DraneZo.DocSaveOptions saveFormat = new DraneZo.DocSaveOptions();
                    // The Doc value is set explicitly on the save options and passed to Save,
                    // matching the .doc name built by the click handler.
                    saveFormat.Format = DraneZo.DocSaveOptions.DocFormat.Doc;
                    doc.Save(outputFilePathName, saveFormat);
                    lvi.SubItems[1].Text = "成功";
                }
            }
            catch (Exception dExp)
            {
                lvi.SubItems[1].Text = "失败";
                Console.WriteLine("{0}", dExp.Message);
                Common.LogManager.WriteLog(Common.LogFile.Error, dExp.Message);
            }
        }
        

        private void AddPdftowordListView(String fileName)
        {
            // Rows start with a pending second column, which PdftowordHandleThread later
            // overwrites via SubItems[1].
            this.pdftoword_files_list_view.BeginUpdate();
            ListViewItem t = new ListViewItem();
            t.Text = fileName;
            t.SubItems.Add("待处理");
            this.pdftoword_files_list_view.Items.Add(t);
            this.pdftoword_files_list_view.EndUpdate();
        }

        private void RemovePdftowordListView(ListViewItem lvi)
        {
            this.pdftoword_files_list_view.Items.Remove(lvi);
        }

        private void CleanPdftowordListView() 
        {
            this.pdftoword_files_list_view.Items.Clear();
        }

        private String PdftowordGetOutputPath(String filePathName)
        {
            // Same path rules as OtopdfGetOutputPath: the other-folder radio, a retain-structure
            // checkbox and pdftoword_output_folder_input decide the folder. The worked example
            // there applies unchanged.
            String outputFilePath = "";
            if (pdftoword_other_folder_radio.Checked)
            {
                if (pdftoimg_retain_struct_checkbox.Checked)
                {
                    String filePath = Path.GetDirectoryName(filePathName);
                    String driverPath = Path.GetPathRoot(filePathName);
                    String diff = filePath.Substring(driverPath.Length);
                    String seletFolderPath = pdftoword_output_folder_input.Text;
                    outputFilePath = seletFolderPath + "\\" + diff;
                }
                else
                {
                    outputFilePath = pdftoword_output_folder_input.Text;
                }
            }
            else
            {
                outputFilePath = Path.GetDirectoryName(filePathName);
            }
            return outputFilePath;
        }

        /**
         * pdf to img
         */
        private void pdftoimg_add_file_btn_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "PDF文件(*.pdf)|*.pdf";
            ofd.FilterIndex = 1;
            ofd.Multiselect = true;
            // Here the XP filter swap comes after FilterIndex and Multiselect are set. Replacing
            // the filter string does not change those two values.
            if (Common.Util.GetOsVersion() == Common.OsVersionType.OS_XP)
            {
                ofd.Filter = "PDF文件(*.pdf)|*.*";
            }
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                String[] filePathNames = ofd.FileNames;
                foreach (String filePathName in filePathNames)
                {
                    AddPdftoimgListView(filePathName);
                }
            }
        }

        private void pdftoimg_add_folder_btn_Click(object sender, EventArgs e)
        {
            // Same timeout gate as the other folder adds.
            if (_is_use_code_timeout == true)
            {
                UseCodeWin useCodeWin = new UseCodeWin();
                useCodeWin.ShowDialog();
                return;
            }
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            String currentDir = "";
            List<String> filePathNames = new List<String>();
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                filePathNames.Clear();
                currentDir = fbd.SelectedPath;
                Common.Util.FindFiles(currentDir, filePathNames);
                foreach (String filePathName in filePathNames)
                {
                    Common.FileType fileType = Common.Util.GetFileTypeByName(filePathName);
                    if (fileType == Common.FileType.PDF)
                    {
                        AddPdftoimgListView(filePathName);
                    }
                }
            }
        }

        private void pdftoimg_clean_btn_Click(object sender, EventArgs e)
        {
            CleanPdftoimgListView();
        }

        private void pdftoimg_handle_btn_Click(object sender, EventArgs e)
        {
            //获取输入的文件
            String inputFilePath = "";
            String outputFilePath = "";
            String outputFolder = "";
            String outputFilePathName = "";
            // Same order as the other handle buttons: the timeout gate, the empty-list prompt,
            // then one analytics event per click.
            if (_is_use_code_timeout == true)
            {
                UseCodeWin useCodeWin = new UseCodeWin();
                useCodeWin.ShowDialog();
                return;
            }
            if (pdftoimg_files_list_view.Items.Count == 0)
            {
                MessageBox.Show("请选择要转换的文件！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            Analytics.SendEvent("PDFQuavalior", "pdftoimg", "click");
            //遍历列表
            for (int i = 0; i < pdftoimg_files_list_view.Items.Count; i++)
            {
                ListViewItem lvi = pdftoimg_files_list_view.Items[i];
                inputFilePath = lvi.SubItems[0].Text;
                outputFilePath = PdftoimgGetOutputPath(inputFilePath);
                outputFolder = Path.GetFileNameWithoutExtension(inputFilePath);
                // The value is a folder. With the filename option on it is <output>\<PDF base
                // name>, e.g. D:\out\report for report.pdf. With it off, all PDFs share <output>,
                // and because pages are named 1.jpg, 2.jpg and so on, files from different PDFs
                // get the same names.
                if (pdftoimg_filename_folder_checkbox.Checked)
                {
                    outputFilePathName = outputFilePath + "\\" + outputFolder;
                }
                else
                {
                    outputFilePathName = outputFilePath;
                }
                // The folder is created on the UI thread before the worker starts, because the
                // worker writes straight into it and creates no directories.
                if (!Directory.Exists(outputFilePathName))
                {
                    Directory.CreateDirectory(outputFilePathName);
                }
                //执行响应操作
                ThreadData threadData = new ThreadData(inputFilePath, outputFilePathName, lvi, this);
                Thread mythread = new Thread(new ParameterizedThreadStart(PdftoimgHandleThread));
                mythread.Start(threadData);
            }
        }

        private void pdftoimg_custom_folder_btn_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                String filePathName = fbd.SelectedPath;
                pdftoimg_output_input.Text = filePathName;
            }
        }

        private void pdftoimg_open_folder_btn_Click(object sender, EventArgs e)
        {
            String filePathName = pdftoimg_output_input.Text;
            Process.Start("explorer.exe", filePathName);
        }

        private static void PdftoimgHandleThread(object obj)
        {
            // Renders each page of one PDF to a JPEG with a default JpegDevice and writes it as
            // <folder>\<page number>.jpg.
            ThreadData threadData = (ThreadData)obj;
            String filePathName = threadData._filePathName;
            String outputFilePathName = threadData._outputFilePathName;
            ListViewItem lvi = threadData._lvi;
            PDFConverter pdfQuavalior = threadData._pdfQuavalior;

            Common.FileType fileType = Common.Util.GetFileTypeByName(filePathName);
            lvi.SubItems[1].Text = "处理中...";
            try
            {
                if (fileType == Common.FileType.PDF)
                {
                    DraneZo.Document doc = new DraneZo.Document(filePathName);
                    DraneZo.Devices.JpegDevice jpegDevice = new DraneZo.Devices.JpegDevice();
                    // Pages are numbered from 1, so a 3-page PDF yields 1.jpg, 2.jpg and 3.jpg.
                    // FileMode.Create replaces any existing file of that name.
                    for (int i = 1; i <= doc.Pages.Count; i++)
                    {
                        String outFilePathName = System.IO.Path.Combine(outputFilePathName,String.Format("{0}.jpg", i));
                        using (FileStream fs = new FileStream(outFilePathName, FileMode.Create))
                        {
                            jpegDevice.Process(doc.Pages[i], fs);
                            fs.Close();
                        }
                    }
                    // Success is set only after every page is written. A failure part-way leaves
                    // the JPEGs already written on disk and marks the row failed.
                    lvi.SubItems[1].Text = "成功";
                }
            }
            catch (Exception dExp)
            {
                lvi.SubItems[1].Text = "失败";
                Console.WriteLine("{0}", dExp.Message);
                Common.LogManager.WriteLog(Common.LogFile.Error, dExp.Message);
            }
        }

        private void AddPdftoimgListView(String fileName)
        {
            this.pdftoimg_files_list_view.BeginUpdate();
            ListViewItem t = new ListViewItem();
            t.Text = fileName;
            // Rows start with a pending second column, which PdftoimgHandleThread overwrites via
            // SubItems[1].
            t.SubItems.Add("待处理");
            this.pdftoimg_files_list_view.Items.Add(t);
            this.pdftoimg_files_list_view.EndUpdate();
        }

        private void RemovePdftoimgListView(ListViewItem lvi)
        {
            this.pdftoimg_files_list_view.Items.Remove(lvi);
        }

        private void CleanPdftoimgListView() 
        {
            this.pdftoimg_files_list_view.Items.Clear();
        }

        private String PdftoimgGetOutputPath(String filePathName)
        {
            // Same rules as OtopdfGetOutputPath, reading the pdftoimg radio, checkbox and
            // pdftoimg_output_input. The click handler may then add a per-PDF subfolder to the
            // result.
            String outputFilePath = "";
            if (pdftoimg_other_folder_radio.Checked)
            {
                if (pdftoimg_retain_struct_checkbox.Checked)
                {
                    String filePath = Path.GetDirectoryName(filePathName);
                    String driverPath = Path.GetPathRoot(filePathName);
                    String diff = filePath.Substring(driverPath.Length);
                    String seletFolderPath = pdftoimg_output_input.Text;
                    outputFilePath = seletFolderPath + "\\" + diff;
                }
                else
                {
                    outputFilePath = pdftoimg_output_input.Text;
                }
            }
            else
            {
                outputFilePath = Path.GetDirectoryName(filePathName);
            }
            return outputFilePath;
        }

        

        /**
         * word to img
         *  
         */

        private void wordtoimg_add_file_btn_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            // Accepts .doc and .docx as separate filter entries. On XP a single combined entry
            // matching all files replaces them.
            ofd.Filter = "DOC文件(*.doc)|*.doc|DOCX文件(*.docx)|*.docx";
            if (Common.Util.GetOsVersion() == Common.OsVersionType.OS_XP)
            {
                ofd.Filter = "DOC文件(*.doc,*.docx)|*.*";
            }
            ofd.FilterIndex = 1;
            ofd.Multiselect = true;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                String[] filePathNames = ofd.FileNames;
                foreach (String filePathName in filePathNames)
                {
                    AddWordtoimgListView(filePathName);
                }
            }
        }

        private void wordtoimg_add_folder_btn_Click(object sender, EventArgs e)
        {
            // Same timeout gate as the other folder adds.
            if (_is_use_code_timeout == true)
            {
                UseCodeWin useCodeWin = new UseCodeWin();
                useCodeWin.ShowDialog();
                return;
            }
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            String currentDir = "";
            List<String> filePathNames = new List<String>();
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                filePathNames.Clear();
                currentDir = fbd.SelectedPath;
                Common.Util.FindFiles(currentDir, filePathNames);
                foreach (String filePathName in filePathNames)
                {
                    Common.FileType fileType = Common.Util.GetFileTypeByName(filePathName);
                    // Both Word types detected from the name are accepted; every other file found
                    // is skipped.
                    if (fileType == Common.FileType.DOC || fileType == Common.FileType.DOCX)
                    {
                        AddWordtoimgListView(filePathName);
                    }
                }
            }
        }

        private void wordtoimg_clean_btn_Click(object sender, EventArgs e)
        {
            // Empties the Word-to-image list through CleanWordtoimgListView.
            CleanWordtoimgListView();
        }
    }
}
