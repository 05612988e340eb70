/*
 * Handles the word-to-image, PDF merge, PDF partition and PDF encryption tabs of the form, plus
 * context-menu and reordering actions for several file lists. Each tab keeps its input files in a
 * ListView whose first column holds the full path and whose second column holds a status text, and
 * Add/Remove/Clean helpers manage those rows. A start button packs the data into a ThreadData and
 * runs a static worker on a new Thread. For per-file jobs that data is the path, the destination
 * and the row; otherwise it is just the form. The worker casts the data back and reads its other
 * settings straight from the form's controls. Workers catch their own exceptions: they set the row
 * status or show a message box, and write the exception message to the console and the error log.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Management;

using Aspose;
using ZenbeMex;
using ZenbeMex.Saving;
using Aspose.Cells;
using Aspose.Slides;
using DraneZo;
using DraneZo.Facades;
using Common;

namespace PDFConverter
{
	public partial class PDFConverter : System.Windows.Forms.Form
	{
        #region wordtoimg event
        /// <summary>
        /// Starts one worker thread per listed file in a single loop without waiting, so all files
        /// of the list convert at the same time. Each thread gets its file, its image folder and
        /// its row.
        /// </summary>
        private void wordtoimg_handle_btn_Click(object sender, System.EventArgs e)
        {
            String filePath = "";
            String outputPath = "";
            String parentDir = "";
            String childDir = "";
            
            // While _is_use_code_timeout is set, only UseCodeWin is shown and nothing is
            // converted, even when files are listed.
            if (_is_use_code_timeout)
            {
                UseCodeWin dlg = new UseCodeWin();
                dlg.ShowDialog();
            }
            else if (wordtoimg_files_list_view.Items.Count == 0)
            {
                MessageBox.Show("请选择要转换的文件！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                // The event is sent once per click, not once per file.
                Analytics.SendEvent("PDFQuavalior", "wordtoimg", "click");
                
                for (int i = 0; i < wordtoimg_files_list_view.Items.Count; i++)
                {
                    ListViewItem lvi = wordtoimg_files_list_view.Items[i];
                    filePath = lvi.SubItems[0].Text;

                    // The destination depends on the radio and checkbox state and is resolved for
                    // each file in WordtoimgGetOutputPath.
                    outputPath = WordtoimgGetOutputPath(filePath);

                    parentDir = Path.GetFileNameWithoutExtension(filePath);

                    // Page images are named only by page index. The per-file subfolder named after
                    // the source (for C:\in\report.docx it is outputPath\report) keeps the pages
                    // of different sources apart.
                    if (wordtoimg_filename_folder_checkbox.Checked)
                    {
                        childDir = outputPath + "\\" + parentDir;
                    }
                    else
                    {
                        childDir = outputPath;
                    }

                    // The folder is created here, on the UI thread and before the worker starts,
                    // because the worker writes straight into this path and makes no folder
                    // itself.
                    if (!Directory.Exists(childDir))
                    {
                        Directory.CreateDirectory(childDir);
                    }

                    // This ThreadData carries the source path, the image folder (stored in
                    // _outputFilePathName) and the row the worker updates.
                    PDFConverter.ThreadData data = new ThreadData(filePath, childDir, lvi, this);

                    Thread thread = new Thread(new ParameterizedThreadStart(WordtoimgHandleThread));
                    thread.Start(data);
                }
            }
        }

        //change output folder
        private void wordtoimg_custom_folder_btn_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string outputPath = dlg.SelectedPath;
                wordtoimg_output_input.Text = outputPath;
            }
        }

        //open output folder
        private void wordtoimg_open_folder_btn_Click(object sender, System.EventArgs e)
        {
            string outputPath = wordtoimg_output_input.Text;

            // explorer.exe gets the text box content as its argument, whatever was typed or
            // picked.
            System.Diagnostics.Process.Start("explorer.exe", outputPath);
        }

        /// <summary>
        /// Runs on its own thread for one file. Only DOC and DOCX files are converted; any other
        /// type passes through the try without work, and its row keeps the in-progress status set
        /// below.
        /// </summary>
        private static void WordtoimgHandleThread(object obj)
        {
            PDFConverter.ThreadData data = (PDFConverter.ThreadData)obj;
            string filePathName = data._filePathName;
            string outputFilePathName = data._outputFilePathName;
            ListViewItem lvi = data._lvi;
            PDFConverter quavalior = data._pdfQuavalior;

            FileType fileType = Util.GetFileTypeByName(filePathName);
            // The status is set before loading, so the row shows work in progress while the
            // document opens and renders.
            lvi.SubItems[1].Text = "处理中...";

            try
            {
                if (fileType == FileType.DOC || fileType == FileType.DOCX)
                {
                    ZenbeMex.Document doc = new ZenbeMex.Document(filePathName);
                    // One options object serves every page; only PageIndex changes between saves.
                    ZenbeMex.Saving.ImageSaveOptions imageOptions = new ZenbeMex.Saving.ImageSaveOptions(ZenbeMex.SaveFormat.Jpeg);
                    imageOptions.Resolution = 128f;
                    imageOptions.PrettyFormat = true;
                    imageOptions.UseAntiAliasing = true;

                    // PageIndex is 0-based here and also names the file. A 3-page document yields
                    // 0.jpg, 1.jpg and 2.jpg in outputFilePathName.
                    for (int nPageIndex = 0; nPageIndex < doc.PageCount; nPageIndex++)
                    {
                        string s = Path.Combine(outputFilePathName, string.Format("{0}.jpg", nPageIndex));
                        imageOptions.PageIndex = nPageIndex;
                        doc.Save(s, imageOptions);
                    }

                    // Set only after every page has been saved. An exception on any page jumps to
                    // the catch, so images already written stay on disk while the row shows
                    // failure.
                    lvi.SubItems[1].Text = "成功";
                }
            }
            catch (Exception e)
            {
                // Only the exception message is kept, on the console and in the error log; the row
                // text is the user's sole sign of failure.
                lvi.SubItems[1].Text = "失败";
                System.Console.WriteLine("{0}", e.Message);
                LogManager.WriteLog(LogFile.Error, e.Message);
            }
        }

        /// <summary>
        /// Adds a row with the path as its text and the pending status as its second column. There
        /// is no duplicate check, so a file added twice is listed and later processed twice.
        /// </summary>
        private void AddWordtoimgListView(string fileName)
        {
            // BeginUpdate and EndUpdate suspend redraw around the single add.
            wordtoimg_files_list_view.BeginUpdate();

            ListViewItem lvi = null;
            lvi = new ListViewItem();
            lvi.Text = fileName;
            lvi.SubItems.Add("待处理");
            wordtoimg_files_list_view.Items.Add(lvi);

            wordtoimg_files_list_view.EndUpdate();
        }

        private void RemoveWordtoimgListView(ListViewItem lvi)
        {
            wordtoimg_files_list_view.Items.Remove(lvi);
        }

        private void CleanWordtoimgListView()
        {
            wordtoimg_files_list_view.Items.Clear();
        }

        /// <summary>
        /// Returns the folder that images go to. Say the other-folder radio and retain-structure
        /// are both checked, the source is C:\docs\a\x.doc and the box holds D:\out. Then dir is
        /// C:\docs\a, root is C:\, childDir is docs\a, and the result is D:\out\docs\a. With
        /// retain-structure unchecked, every file goes to D:\out. With the radio off, the source's
        /// own folder is used.
        /// </summary>
        private string WordtoimgGetOutputPath(string filePathName)
        {
            string outputPath = "";

            if (wordtoimg_other_folder_radio.Checked)
            {
                if (wordtoimg_retain_struct_checkbox.Checked)
                {
                    string dir = Path.GetDirectoryName(filePathName);
                    string root = Path.GetPathRoot(filePathName);
                    // Cutting off the root leaves the path below the drive, which is then nested
                    // under the chosen base folder.
                    string childDir = dir.Substring(root.Length);
                    string basedir = wordtoimg_output_input.Text;
                    outputPath = basedir + "\\" + childDir;
                }
                else
                {
                    outputPath = wordtoimg_output_input.Text;
                }
            }
            else
            {
                outputPath = Path.GetDirectoryName(filePathName);
            }

            return outputPath;
        }
        #endregion

        #region pdfmerge event
        /// <summary>
        /// Adds every chosen file in selection order to the end of the merge list; that list order
        /// later becomes the page order of the merged file.
        /// </summary>
        private void pdfmerge_add_file_btn_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "PDF文件(*.pdf)|*.pdf";
            // On XP the filter pattern shows all files, so non-PDF files can enter the list here.
            // The merge thread skips them later by type.
            if (Util.GetOsVersion() == OsVersionType.OS_XP)
            {
                dlg.Filter = "PDF文件(*.pdf)|*.*";
            }
            dlg.FilterIndex = 1;
            dlg.Multiselect = true;

            // Show the dialog and get result.
            if (dlg.ShowDialog() == DialogResult.OK) 
            {
                foreach (String filePathName in dlg.FileNames)
                {
                    AddPdfmergeListView(filePathName);
                }
            }
        }

        /// <summary>
        /// Scans the chosen folder with Util.FindFiles and adds only results whose type is PDF. It
        /// sits behind the same _is_use_code_timeout gate as conversion.
        /// </summary>
        private void pdfmerge_add_folder_btn_Click(object sender, System.EventArgs e)
        {
            if (_is_use_code_timeout)
            {
                UseCodeWin dlg = new UseCodeWin();
                dlg.ShowDialog();
            }
            else
            {
                FolderBrowserDialog dlg = new FolderBrowserDialog();
                String inputPath = "";
                List<String> arrFileNames = new List<String>();

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    arrFileNames.Clear();
                    inputPath = dlg.SelectedPath;
                    Util.FindFiles(inputPath, arrFileNames);
                    foreach (String filePathName in arrFileNames)
                    {
                        FileType fileType = Util.GetFileTypeByName(filePathName);
                        if (fileType == FileType.PDF)
                        {
                            AddPdfmergeListView(filePathName);
                        }
                    }
                }
            }
        }

        private void pdfmerge_clean_btn_Click(object sender, System.EventArgs e)
        {
            CleanPdfmergeListView();
        }

        /// <summary>
        /// Unlike the per-file tabs, one thread merges the whole list. ThreadData carries only the
        /// form, and the thread reads the rows and the output path from its controls.
        /// </summary>
        private void pdfmerge_handle_btn_Click(object sender, System.EventArgs e)
        {
            if (pdfmerge_files_list_view.Items.Count == 0)
            {
                MessageBox.Show("请选择要合并的文件！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                Analytics.SendEvent("PDFQuavalior", "pdfmerge", "click");

                PDFConverter.ThreadData data = new ThreadData(this);

                Thread thread = new Thread(new ParameterizedThreadStart(PdfmergeHandleThread));
                thread.Start(data);
            }
        }

        /// <summary>
        /// Appends the pages of each PDF row, in list order, to one new document and saves it to
        /// the path in pdfmerge_output_input. Rows a.pdf (2 pages) and b.pdf (3 pages) give a
        /// 5-page file with a's pages first. Rows whose type is not PDF add nothing.
        /// </summary>
        private static void PdfmergeHandleThread(object obj)
        {
            PDFConverter.ThreadData data = (PDFConverter.ThreadData)obj;
            PDFConverter quavalior = data._pdfQuavalior;
            // Every opened source is held here so the finally block disposes it after save_doc,
            // built from their pages, has been written. This happens whether the save worked or
            // not.
            List<DraneZo.Document> temp_docs = new List<DraneZo.Document>();

            try
            {
                DraneZo.Document save_doc = new DraneZo.Document();

                for (int i = 0; i < quavalior.pdfmerge_files_list_view.Items.Count; i++)
                {
                    String pdfPath = quavalior.pdfmerge_files_list_view.Items[i].SubItems[0].Text;

                    FileType fileType = Util.GetFileTypeByName(pdfPath);

                    if (fileType == FileType.PDF)
                    {
                        DraneZo.Document temp_doc = new DraneZo.Document(pdfPath); 
                        temp_docs.Add(temp_doc);
                        // Adds the source's whole page collection at once, after the pages taken
                        // from earlier rows.
                        save_doc.Pages.Add(temp_doc.Pages);
                    }
                }

                // A failure while opening any source skips this save and shows the failure message
                // instead of the success one.
                save_doc.Save(quavalior.pdfmerge_output_input.Text);

                MessageBox.Show("合并成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception e)
            {
                MessageBox.Show("合并失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                System.Console.WriteLine("{0}", e.Message);
                LogManager.WriteLog(LogFile.Error, e.Message);
            }
            finally
            {
                foreach (DraneZo.Document temp in temp_docs)
                {
                    temp.Dispose();
                }
            }
        }

        /// <summary>
        /// Picks a single file path, not a folder, and it becomes the merge output. Multiselect is
        /// off, so FileName is the one choice.
        /// </summary>
        private void pdfmerge_custom_folder_btn_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "PDF文件(*.pdf)|*.pdf";
            dlg.FilterIndex = 1;
            dlg.Multiselect = false;

            // Show the dialog and get result.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string outputFilePathName = dlg.FileName;
                pdfmerge_output_input.Text = outputFilePathName;
            }
        }

        /// <summary>
        /// Passes the output file path itself, not its folder, to explorer.exe.
        /// </summary>
        private void pdfmerge_open_folder_btn_Click(object sender, System.EventArgs e)
        {
            string outputPath = pdfmerge_output_input.Text;

            System.Diagnostics.Process.Start("explorer.exe", outputPath);
        }

        private void AddPdfmergeListView(string fileName)
        {
            pdfmerge_files_list_view.BeginUpdate();

            ListViewItem lvi = null;
            lvi = new ListViewItem();
            lvi.Text = fileName;
            lvi.SubItems.Add("待处理");
            pdfmerge_files_list_view.Items.Add(lvi);

            pdfmerge_files_list_view.EndUpdate();
        }

        private void RemovePdfmergeListView(ListViewItem lvi)
        {
            pdfmerge_files_list_view.Items.Remove(lvi);
        }

        private void CleanPdfmergeListView()
        {
            pdfmerge_files_list_view.Items.Clear();
        }
        #endregion

        #region pdfpartition event
        /// <summary>
        /// Only dlg.FileName is stored, so one file is split even when several are picked.
        /// </summary>
        private void select_partition_file_btn_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "PDF文件(*.pdf)|*.pdf";
            dlg.FilterIndex = 1;
            dlg.Multiselect = true;

            // Show the dialog and get result.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string filePath = dlg.FileName;
                select_partition_file_textbox.Text = filePath;
            }
        }

        /// <summary>
        /// Writes into the same select_partition_file_textbox as the file picker, so whichever
        /// picker ran last decides the path the partition thread reads.
        /// </summary>
        private void partition_select_folder_btn_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string outputPath = dlg.SelectedPath;
                select_partition_file_textbox.Text = outputPath;
            }
        }

        private void partition_open_folder_btn_Click(object sender, System.EventArgs e)
        {
            string outputPath = select_partition_file_textbox.Text;

            System.Diagnostics.Process.Start("explorer.exe", outputPath);
        }

        /// <summary>
        /// Only an empty box is rejected here; the file type is checked on the worker thread.
        /// </summary>
        private void start_handle_parition_btn_Click(object sender, System.EventArgs e)
        {
            if (select_partition_file_textbox.Text == "")
            {
                MessageBox.Show("请选择要转换的文件！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                PDFConverter.ThreadData data = new ThreadData(this);

                Thread thread = new Thread(new ParameterizedThreadStart(PdfPartitionHandleThread));
                thread.Start(data);
            }
        }

        /// <summary>
        /// Chooses one of three modes by radio: one file per page, drop a page range, or keep a
        /// page range. Every output is written into the source file's folder, and the source file
        /// is only read.
        /// </summary>
        private static void PdfPartitionHandleThread(object obj)
        {
            PDFConverter.ThreadData data = (PDFConverter.ThreadData)obj;
            PDFConverter quavalior = data._pdfQuavalior;

            String pdfPath = quavalior.select_partition_file_textbox.Text;
            String outputPdfPath = "";

            // A path whose type is not PDF returns with a message before any document is opened,
            // outside the try.
            FileType type = Util.GetFileTypeByName(pdfPath);
            if (type != FileType.PDF)
            {
                MessageBox.Show("文件格式错误，只能选择PDF文件！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            try
            {
                if (quavalior.parition_by_page_radio.Checked)
                {
                    // Open document
                    DraneZo.Document doc = new DraneZo.Document(pdfPath);

                    // Loop through each page and save it as a pdf
                    for (int i = 1; i <= doc.Pages.Count; i++)
                    {
                        // Each new document gets exactly one page, taken from doc by its 1-based
                        // number i.
                        DraneZo.Document newPdfDocument = new DraneZo.Document();
                        newPdfDocument.Pages.Add(doc.Pages[i]);
                        // The file is written in the source folder. A 3-page file yields
                        // page_1.pdf to page_3.pdf there.
                        outputPdfPath = Path.Combine(Path.GetDirectoryName(pdfPath), String.Format("page_{0}.pdf", i));
                        newPdfDocument.Save(outputPdfPath);
                    }

                    MessageBox.Show("分割PDF文件成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else if (quavalior.partition_delete_page_radio.Checked)
                {
                    // Open document
                    DraneZo.Document doc = new DraneZo.Document(pdfPath);
                    // Convert.ToInt32 throws FormatException on an empty box, and the catch turns
                    // that into the failure message. The KeyPress handlers drop typed keys other
                    // than digits and backspace.
                    int startPage = System.Convert.ToInt32(quavalior.delete_start_page_textbox.Text);
                    int endPage = System.Convert.ToInt32(quavalior.delete_end_page_textbox.Text);

                    // Page numbers start at 1. A zero in either box stops here with a message, and
                    // no file is written.
                    if (startPage == 0 || endPage == 0)
                    {
                        MessageBox.Show("页数下标不能为零！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // A start equal to the end is allowed and selects a single page.
                    if (startPage > endPage)
                    {
                        MessageBox.Show("数据不合法，选择的开始页面要小于等于结束页面！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    DraneZo.Document newPdfDocument = new DraneZo.Document();

                    // Keep every page outside the range
                    for (int i = 1; i <= doc.Pages.Count; i++)
                    {
                        // With 5 pages, start 2 and end 3, pages 1, 4 and 5 are kept. An end
                        // beyond the page count removes through the last page, and a start past it
                        // removes nothing.
                        if (i >= startPage && i <= endPage)
                        {
                            continue;
                        }
                        else
                        {
                            newPdfDocument.Pages.Add(doc.Pages[i]);
                        }
                    }

                    // The output name is fixed in the source folder, so every delete run on files
                    // from that folder writes to the same name.
                    outputPdfPath = Path.Combine(Path.GetDirectoryName(pdfPath), "删除分割.pdf");
                    newPdfDocument.Save(outputPdfPath);
                }
                else
                {
                    // Open document
                    DraneZo.Document doc = new DraneZo.Document(pdfPath);
                    // Uses the same parsing, zero rule and order rule as the delete branch,
                    // applied to the retain boxes.
                    int startPage = System.Convert.ToInt32(quavalior.retain_start_page_textbox.Text);
                    int endPage = System.Convert.ToInt32(quavalior.retain_end_page_textbox.Text);

                    if (startPage == 0 || endPage == 0)
                    {
                        MessageBox.Show("页数下标不能为零！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    if (startPage > endPage)
                    {
                        MessageBox.Show("数据不合法，选择的开始页面要小于等于结束页面！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    DraneZo.Document newPdfDocument = new DraneZo.Document();

                    // Keep only the pages inside the range
                    for (int i = 1; i <= doc.Pages.Count; i++)
                    {
                        // With 5 pages, start 2 and end 9, pages 2 to 5 are kept. A range wholly
                        // past the last page adds no pages, and Save is still called on the empty
                        // document.
                        if (i >= startPage && i <= endPage)
                        {
                            newPdfDocument.Pages.Add(doc.Pages[i]);
                        }
                    }

                    // This mode also writes to a fixed name in the source folder, separate from
                    // the delete mode's name.
                    outputPdfPath = Path.Combine(Path.GetDirectoryName(pdfPath), "保留分割.pdf");
                    newPdfDocument.Save(outputPdfPath);
                }
            }
            catch (Exception e)
            {
                // The catch covers parse errors and document errors alike, and the message does
                // not tell them apart.
                MessageBox.Show("分割PDF文件失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                System.Console.WriteLine("{0}", e.Message);
                LogManager.WriteLog(LogFile.Error, e.Message);
            }
        }

        /// <summary>
        /// Marks any key other than a digit or backspace as handled, so it never reaches the box.
        /// </summary>
        private void delete_start_page_textbox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            //1:48~57 2:8
            if ((e.KeyChar != 8) && !Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same digit-and-backspace filter, for the delete-end box.
        /// </summary>
        private void delete_end_page_textbox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            //1:48~57 2:8
            if ((e.KeyChar != 8) && !Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same digit-and-backspace filter, for the retain-start box.
        /// </summary>
        private void retain_start_page_textbox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            //1:48~57 2:8
            if ((e.KeyChar != 8) && !Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same digit-and-backspace filter, for the retain-end box.
        /// </summary>
        private void retain_end_page_textbox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            //1:48~57 2:8
            if ((e.KeyChar != 8) && !Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }
        #endregion

        #region encrypt event
        /// <summary>
        /// Same picker behaviour as the merge add, including the all-files filter on XP, but it
        /// fills the encryption list.
        /// </summary>
        private void encrypt_add_file_btn_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "PDF文件(*.pdf)|*.pdf";
            if (Util.GetOsVersion() == OsVersionType.OS_XP)
            {
                dlg.Filter = "PDF文件(*.pdf)|*.*";
            }
            dlg.FilterIndex = 1;
            dlg.Multiselect = true;

            // Show the dialog and get result.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                foreach (String filePathName in dlg.FileNames)
                {
                    AddEncryptFileListView(filePathName);
                }
            }
        }

        /// <summary>
        /// Same folder scan and PDF-only filter as the merge folder add, behind the
        /// _is_use_code_timeout gate, filling the encryption list.
        /// </summary>
        private void encrypt_add_folder_btn_Click(object sender, System.EventArgs e)
        {
            if (_is_use_code_timeout)
            {
                UseCodeWin dlg = new UseCodeWin();
                dlg.ShowDialog();
            }
            else
            {
                FolderBrowserDialog dlg = new FolderBrowserDialog();
                String inputPath = "";
                List<String> arrFileNames = new List<String>();

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    arrFileNames.Clear();
                    inputPath = dlg.SelectedPath;
                    Util.FindFiles(inputPath, arrFileNames);
                    foreach (String filePathName in arrFileNames)
                    {
                        FileType fileType = Util.GetFileTypeByName(filePathName);
                        if (fileType == FileType.PDF)
                        {
                            AddEncryptFileListView(filePathName);
                        }
                    }
                }
            }
        }

        private void encrypt_clean_btn_Click(object sender, System.EventArgs e)
        {
            CleanEncryptFileListView();
        }

        /// <summary>
        /// Starts one thread per row. Each output keeps the source's base name with .pdf and goes
        /// into the single folder in encrypt_output_folder_input; C:\in\a.pdf with D:\enc gives
        /// D:\enc\a.pdf.
        /// </summary>
        private void encrypt_handle_btn_Click(object sender, System.EventArgs e)
        {
            String filePath = "";
            String outputPath = "";
            String outputDir = "";
            String outputFilePathName = "";

            if (encrypt_files_list_view.Items.Count == 0)
            {
                MessageBox.Show("请选择要加密的文件！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                Analytics.SendEvent("PDFQuavalior", "encryptpdf", "click");

                for (int i = 0; i < encrypt_files_list_view.Items.Count; i++)
                {
                    ListViewItem lvi = encrypt_files_list_view.Items[i];
                    filePath = lvi.SubItems[0].Text;
                     
                    outputDir = encrypt_output_folder_input.Text;
                    outputFilePathName = Path.GetFileNameWithoutExtension(filePath);
                    outputFilePathName = outputDir + "\\" + outputFilePathName + ".pdf";

                    // Created on the UI thread before the worker for this row runs, since the
                    // worker saves straight to a path inside it.
                    if (!Directory.Exists(outputDir))
                    {
                        Directory.CreateDirectory(outputDir);
                    }

                    PDFConverter.ThreadData data = new ThreadData(filePath, outputFilePathName, lvi, this);

                    Thread thread = new Thread(new ParameterizedThreadStart(EncryptFileHandleThread));
                    thread.Start(data);
                }
            }
        }

        //change output folder
        private void encrypt_custom_folder_btn_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string outputPath = dlg.SelectedPath;
                encrypt_output_folder_input.Text = outputPath;
            }
        }

        //open output folder
        private void encrypt_open_folder_btn_Click(object sender, System.EventArgs e)
        {
            string outputPath = encrypt_output_folder_input.Text;

            System.Diagnostics.Process.Start("explorer.exe", outputPath);
        }

        /// <summary>
        /// Reads the password and permission settings from the form's controls when the thread
        /// runs, not from a copy taken at the click. Every thread therefore uses whatever those
        /// controls hold at that moment.
        /// </summary>
        private static void EncryptFileHandleThread(object obj)
        {
            PDFConverter.ThreadData data = (PDFConverter.ThreadData)obj;
            string filePathName = data._filePathName;
            string outputFilePathName = data._outputFilePathName;
            ListViewItem lvi = data._lvi;
            PDFConverter quavalior = data._pdfQuavalior;

            FileType fileType = Util.GetFileTypeByName(filePathName);
            lvi.SubItems[1].Text = "处理中...";

            try
            {
                // Types other than PDF pass through without work, and the row keeps the
                // in-progress status.
                if (fileType == FileType.PDF)
                {
                    DraneZo.Document doc = new DraneZo.Document(filePathName);

                    // Starts with no permission flags. Flags are added only inside the
                    // author-password branch, so without that box the set stays empty.
                    DraneZo.Permissions permissions = 0;
                    string openPassword = "";
                    string authorPassword = "";

                    // An unchecked open-password box leaves openPassword as the empty string it
                    // started as.
                    if (quavalior.encrypt_open_password_checkbox.Checked)
                    {
                        openPassword = quavalior.encrypt_open_password_textbox.Text;
                    }

                    if (quavalior.encypt_author_password_checkbox.Checked)
                    {
                        authorPassword = quavalior.encrypt_author_password_textbox.Text; 

                        // Each checked box ORs in one flag; with print and copy checked the result
                        // is PrintDocument | ExtractContent.
                        if (quavalior.encrypt_print_doc_checkbox.Checked)
                        {
                            permissions |= DraneZo.Permissions.PrintDocument;
                        }

                        if (quavalior.encrypt_copy_char_checkbox.Checked)
                        {
                            permissions |= DraneZo.Permissions.ExtractContent;
                        }

                        if (quavalior.encrypt_modify_doc_checkbox.Checked)
                        {
                            permissions |= DraneZo.Permissions.ModifyContent;
                        }

                        if (quavalior.encrypt_mofify_comment_checkbox.Checked)
                        {
                            permissions |= DraneZo.Permissions.ModifyTextAnnotations;
                        }
                    }

                    // Both strings start empty, so leaving both boxes unchecked counts as equal,
                    // and so does typing the same text. In either case the file gets a message and
                    // returns before Encrypt, and the row keeps the in-progress text.
                    if (openPassword == authorPassword)
                    {
                        MessageBox.Show("打开密码和权限密码相同，请设置为不同密码", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // AESx256 is used for every file. The two passwords and the collected flags
                    // are passed in as they stand.
                    doc.Encrypt(openPassword, authorPassword, permissions, DraneZo.CryptoAlgorithm.AESx256);
                    doc.Save(outputFilePathName);

                    lvi.SubItems[1].Text = "成功";
                }
            }
            catch (Exception e)
            {
                lvi.SubItems[1].Text = "失败";
                System.Console.WriteLine("{0}", e.Message);
                LogManager.WriteLog(LogFile.Error, e.Message);
            }
        }

        private void AddEncryptFileListView(string fileName)
        {
            encrypt_files_list_view.BeginUpdate();

            ListViewItem lvi = null;
            lvi = new ListViewItem();
            lvi.Text = fileName;
            lvi.SubItems.Add("待处理");
            encrypt_files_list_view.Items.Add(lvi);

            encrypt_files_list_view.EndUpdate();
        }

        private void RemoveEncryptFileListView(ListViewItem lvi)
        {
            encrypt_files_list_view.Items.Remove(lvi);
        }

        private void CleanEncryptFileListView()
        {
            encrypt_files_list_view.Items.Clear();
        }
        #endregion

        #region settings event
        /// <summary>
        /// RegisterWin opens modally, with this form as its owner.
        /// </summary>
        private void show_register_dlg_btn_Click(object sender, System.EventArgs e)
        {
            RegisterWin dlg = new RegisterWin();

            dlg.ShowDialog(this);
        }
        #endregion

        #region menu event
        /// <summary>
        /// BuyWin opens modally, without an owner.
        /// </summary>
        private void show_buy_dlg_btn_Click(object sender, System.EventArgs e)
        {
            BuyWin dlg = new BuyWin();

            dlg.ShowDialog();
        }
        #endregion

        #region right-menu event

        /// <summary>
        /// Like every right-menu handler here, it acts on SelectedItems[0], the first selected row
        /// only, even when several rows are selected.
        /// </summary>
        private void ItopdfRemoveFileMenu_Click(object sender, System.EventArgs e)
        {
            ListViewItem lvi = itopdf_file_list_view.SelectedItems[0];
            RemoveItopdfListView(lvi);
        }

        /// <summary>
        /// Passes the source file path itself to explorer.exe.
        /// </summary>
        private void ItopdfOpenSourceMenu_Click(object sender, System.EventArgs e)
        {
            ListViewItem lvi = itopdf_file_list_view.SelectedItems[0];
            String filePath = lvi.SubItems[0].Text;
            System.Diagnostics.Process.Start("explorer.exe", filePath);
        }

        private void OtopdfRemoveFileMenu_Click(object sender, System.EventArgs e)
        {
            ListViewItem lvi = otopdf_file_list_view.SelectedItems[0];
            RemoveOtopdfListView(lvi);
        }

        private void OtopdfOpenSourceMenu_Click(object sender, System.EventArgs e)
        {
            ListViewItem lvi = otopdf_file_list_view.SelectedItems[0];
            String filePath = lvi.SubItems[0].Text;
            System.Diagnostics.Process.Start("explorer.exe", filePath);
        }

        private void PdftowordRemoveFileMenu_Click(object sender, System.EventArgs e)
        {
            ListViewItem lvi = pdftoword_files_list_view.SelectedItems[0];
            RemovePdftowordListView(lvi);
        }

        private void PdftowordOpenSourceMenu_Click(object sender, System.EventArgs e)
        {
            ListViewItem lvi = pdftoword_files_list_view.SelectedItems[0];
            String filePath = lvi.SubItems[0].Text;
            System.Diagnostics.Process.Start("explorer.exe", filePath);
        }

        private void PdftoimgRemoveFileMenu_Click(object sender, System.EventArgs e)
        {
            ListViewItem lvi = pdftoimg_files_list_view.SelectedItems[0];
            RemovePdftoimgListView(lvi);
        }

        private void PdftoimgOpenSourceMenu_Click(object sender, System.EventArgs e)
        {
            ListViewItem lvi = pdftoimg_files_list_view.SelectedItems[0];
            String filePath = lvi.SubItems[0].Text;
            System.Diagnostics.Process.Start("explorer.exe", filePath);
        }

        /// <summary>
        /// Removes the first selected row of wordtoimg_files_list_view.
        /// </summary>
        private void WordtopdfRemoveFileMenu_Click(object sender, System.EventArgs e)
        {
            ListViewItem lvi = wordtoimg_files_list_view.SelectedItems[0];
            RemoveWordtoimgListView(lvi);
        }

        private void WordtoimgOpenSourceMenu_Click(object sender, System.EventArgs e)
        {
            ListViewItem lvi = wordtoimg_files_list_view.SelectedItems[0];
            String filePath = lvi.SubItems[0].Text;
            System.Diagnostics.Process.Start("explorer.exe", filePath);
        }

        private void PdfmergeRemoveFileMenu_Click(object sender, System.EventArgs e)
        {
            ListViewItem lvi = pdfmerge_files_list_view.SelectedItems[0];
            RemovePdfmergeListView(lvi);
        }

        private void PdfmergeOpenSourceMenu_Click(object sender, System.EventArgs e)
        {
            ListViewItem lvi = pdfmerge_files_list_view.SelectedItems[0];
            String filePath = lvi.SubItems[0].Text;
            System.Diagnostics.Process.Start("explorer.exe", filePath);
        }

        private void EncryptRemoveFileMenu_Click(object sender, System.EventArgs e)
        {
            ListViewItem lvi = encrypt_files_list_view.SelectedItems[0];
            RemoveEncryptFileListView(lvi);
        }

        private void EncryptOpenSourceMenu_Click(object sender, System.EventArgs e)
        {
            ListViewItem lvi = encrypt_files_list_view.SelectedItems[0];
            String filePath = lvi.SubItems[0].Text;
            System.Diagnostics.Process.Start("explorer.exe", filePath);
        }
        #endregion

        #region itopdf_label_event
        /// <summary>
        /// Removes each selected row and inserts it at index 0, so each later row lands above the
        /// ones moved before it. Nothing moves while the first selected row is already first.
        /// </summary>
        private void itopdf_top_label_Click(object sender, System.EventArgs e)
        {
            if (itopdf_file_list_view.SelectedItems.Count > 0 && itopdf_file_list_view.SelectedItems[0].Index != 0)
            {
                itopdf_file_list_view.BeginUpdate();

                foreach (ListViewItem lvi in itopdf_file_list_view.SelectedItems)
                {
                    ListViewItem itemTempToTop = lvi;
                    int LvindexInt = lvi.Index;
                    itopdf_file_list_view.Items.RemoveAt(LvindexInt);
                    itopdf_file_list_view.Items.Insert(0, itemTempToTop);
                }

                itopdf_file_list_view.EndUpdate();
            }
            itopdf_file_list_view.Focus();
        }

        /// <summary>
        /// Moves each selected row up one place. Visited top first, rows at 2 and 3 end at 1 and 2.
        /// The guard stops the click when the first selected row is at 0, where Insert would get
        /// index -1.
        /// </summary>
        private void itopdf_up_label_Click(object sender, System.EventArgs e)
        {
            if (itopdf_file_list_view.SelectedItems.Count > 0 && itopdf_file_list_view.SelectedItems[0].Index != 0)
            {
                itopdf_file_list_view.BeginUpdate();

                foreach (ListViewItem lvi in itopdf_file_list_view.SelectedItems)
                {
                    ListViewItem itemTempToTop = lvi;
                    int LvindexInt = lvi.Index;
                    itopdf_file_list_view.Items.RemoveAt(LvindexInt);
                    itopdf_file_list_view.Items.Insert(LvindexInt - 1, itemTempToTop);
                }

                itopdf_file_list_view.EndUpdate();
            }
            itopdf_file_list_view.Focus();
        }

        /// <summary>
        /// The guard needs the last selected row to be above the last index, because moving it down
        /// would otherwise need an insert past the end.
        /// </summary>
        private void itopdf_down_label_Click(object sender, System.EventArgs e)
        {
            if (itopdf_file_list_view.SelectedItems.Count > 0 && itopdf_file_list_view.SelectedItems[itopdf_file_list_view.SelectedItems.Count - 1].Index < itopdf_file_list_view.Items.Count - 1)
            {
                itopdf_file_list_view.BeginUpdate();

                int selectNum = itopdf_file_list_view.SelectedItems.Count;
                ListViewItem[] selectedItems = new ListViewItem[selectNum];
                // The copy fixes which rows move, and in what order, before any index changes.
                itopdf_file_list_view.SelectedItems.CopyTo(selectedItems, 0);

                // Walks from the bottom-most selection upward. For selected rows at 1 and 2, the
                // row at 2 moves to 3 first and the row at 1 then takes 2. A top-down walk would
                // swap the two selected rows and then swap them back.
                for (int k = selectNum - 1; k >= 0; k--)
                {
                    ListViewItem lvi = selectedItems[k];
                    ListViewItem itemTempToTop = lvi;
                    int LvindexInt = lvi.Index;
                    itopdf_file_list_view.Items.RemoveAt(LvindexInt);
                    itopdf_file_list_view.Items.Insert(LvindexInt + 1, itemTempToTop);
                }

                itopdf_file_list_view.EndUpdate();
            }
            itopdf_file_list_view.Focus();
        }

        /// <summary>
        /// Removes each selected row and inserts it at Items.Count, which after the removal is the
        /// last position, so the row ends up at the end.
        /// </summary>
        private void itopdf_bottom_label_Click(object sender, System.EventArgs e)
        {
            if (itopdf_file_list_view.SelectedItems.Count > 0 && itopdf_file_list_view.SelectedItems[itopdf_file_list_view.SelectedItems.Count - 1].Index < itopdf_file_list_view.Items.Count - 1)
            {
                itopdf_file_list_view.BeginUpdate();

                int selectNum = itopdf_file_list_view.SelectedItems.Count;

                foreach (ListViewItem lvi in itopdf_file_list_view.SelectedItems)
                {
                    ListViewItem itemTempToTop = lvi;
                    int LvindexInt = lvi.Index;
                    itopdf_file_list_view.Items.RemoveAt(LvindexInt);
                    itopdf_file_list_view.Items.Insert(itopdf_file_list_view.Items.Count, itemTempToTop);
                }

                itopdf_file_list_view.EndUpdate();
            }
            itopdf_file_list_view.Focus();
        }
        #endregion

        #region pdfmerge_label_event
        /// <summary>
        /// topIndex counts up from 0, so moved rows land at 0, 1, 2 in the order they are visited
        /// instead of each going to 0. This list's order is the page order of the merged PDF.
        /// </summary>
        private void pdfmerge_top_label_Click(object sender, System.EventArgs e)
        {
            int topIndex = 0;
            if (pdfmerge_files_list_view.SelectedItems.Count > 0 && pdfmerge_files_list_view.SelectedItems[0].Index != 0)
            {
                pdfmerge_files_list_view.BeginUpdate();

                foreach (ListViewItem lvi in pdfmerge_files_list_view.SelectedItems)
                {
                    ListViewItem itemTempToTop = lvi;
                    int LvindexInt = lvi.Index;
                    pdfmerge_files_list_view.Items.RemoveAt(LvindexInt);
                    pdfmerge_files_list_view.Items.Insert(topIndex++, itemTempToTop);
                }

                pdfmerge_files_list_view.EndUpdate();
            }
            pdfmerge_files_list_view.Focus();
        }

        /// <summary>
        /// Same one-step upward move and guard as itopdf_up_label_Click, applied to the merge list,
        /// which changes where those files' pages fall in the merged output.
        /// </summary>
        private void pdfmerge_up_label_Click(object sender, System.EventArgs e)
        {
            if (pdfmerge_files_list_view.SelectedItems.Count > 0 && pdfmerge_files_list_view.SelectedItems[0].Index != 0)
            {
                pdfmerge_files_list_view.BeginUpdate();

                foreach (ListViewItem lvi in pdfmerge_files_list_view.SelectedItems)
                {
                    ListViewItem itemTempToTop = lvi;
                    int LvindexInt = lvi.Index;
                    pdfmerge_files_list_view.Items.RemoveAt(LvindexInt);
                    pdfmerge_files_list_view.Items.Insert(LvindexInt - 1, itemTempToTop);
                }

                pdfmerge_files_list_view.EndUpdate();
            }
            pdfmerge_files_list_view.Focus();
        }
        #endregion
	}
}
