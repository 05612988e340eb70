/*
 * A Windows Forms window for converting documents that also gates some actions behind a trial
 * period kept in the registry. The constructor builds the controls. LoadConfigFile then reads the
 * version from config.ini and sets _is_use_code_timeout from registry values, and only after that
 * do InitControlData and InitListData set up the skin, the hidden-tab navigation and the list
 * columns. A list box on the left picks the tab page, and each page holds a file list, add and
 * clear buttons and output options. On the Office page a convert click starts one worker thread
 * per listed file, and each worker writes its own row's status text from that thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Drawing.Printing;
using Microsoft.Win32; 
using System.Drawing.Imaging;


namespace PDFConverter
{
    public partial class PDFConverter : Form
    {
        /// <summary>
        /// Local-machine registry subkey holding the UseCode, StartTime, Days and Version string
        /// values that LoadConfigFile creates and reads.
        /// </summary>
        public const string SOFTWARE_REGISTER_KEY = @"SOFTWARE\EIOPDFQuavalior";

        /// <summary>
        /// Read from config.ini by LoadConfigFile, shown in the window title and written into the
        /// registry's Version value on each start where the subkey already exists. Static, so every
        /// instance of the form shares it.
        /// </summary>
        public static string _software_version;

        /// <summary>
        /// When true, the add-folder and convert handlers of the Office page and the add-folder
        /// handler of the image page open UseCodeWin and return instead of working. It starts false
        /// in the constructor and only LoadConfigFile changes it.
        /// </summary>
        public bool _is_use_code_timeout;
        /// <summary>
        /// Raw registry strings for StartTime and Days. LoadConfigFile parses them into _start_time
        /// and _days only when both are non-blank.
        /// </summary>
        public string _start_time_str;
        public DateTime _start_time;
        public string _days_str;
        public int _days;

         /// <summary>
         /// Raw UseCode registry value, loaded by LoadConfigFile together with StartTime and Days.
         /// </summary>
         public static string _use_code;
        public UseCodeManage _use_code_manage;

        /// <summary>
        /// Skin engine whose skin file is assigned in InitControlData.
        /// </summary>
        private Sunisoft.IrisSkin.SkinEngine skinEngine1;
        /// <summary>
        /// Its tab headers are shrunk out of sight in InitControlData, so pages change only through
        /// listBox1's selection, index for index.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        /// <summary>
        /// Navigation list. Its item order must match the tab page order because the selected index
        /// is copied straight onto tabControl1.
        /// </summary>
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.TabPage tabPage9;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Button show_context_menu_btn;
        private System.Windows.Forms.Button wtopdf_add_file_btn;
        private System.Windows.Forms.Button wtopdf_handle_btn;
        private System.Windows.Forms.Button wtopdf_clean_btn;
        private System.Windows.Forms.Button wtopdf_add_folder_btn;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox wtopdf_retain_struct_checkbox;
        private System.Windows.Forms.Button wtopdf_open_folder_btn;
        private System.Windows.Forms.Button wtopdf_custom_folder_btn;
        private System.Windows.Forms.TextBox wtopdf_other_folder_input;
        private System.Windows.Forms.RadioButton wtopdf_other_folder_checkbox;
        private System.Windows.Forms.RadioButton wtopdf_origin_folder_checkbox;
        /// <summary>
        /// Office-to-PDF file list. Column 0 holds the source path and column 1 the status text
        /// that worker threads overwrite.
        /// </summary>
        private System.Windows.Forms.ListView wtopdf_files_listview;
        private System.Windows.Forms.Button itopdf_handle_btn;
        private System.Windows.Forms.Button itopdf_clean_btn;
        private System.Windows.Forms.Button itopdf_add_folder_btn;
        private System.Windows.Forms.Button itopdf_add_file_btn;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button itopdf_open_folder_btn;
        private System.Windows.Forms.Button itopdf_custom_folder_btn;
        private System.Windows.Forms.TextBox itopdf_output_input;
        private System.Windows.Forms.RadioButton itopdf_onebyone_radio;
        private System.Windows.Forms.RadioButton itopdf_merge_one_radio;
        /// <summary>
        /// Image-to-PDF list with a single path column and no status column, as set up in
        /// InitListData.
        /// </summary>
        private System.Windows.Forms.ListView itopdf_file_list_view;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton itopdf_merge_folder_radio;
        private System.Windows.Forms.TextBox height_pixsize_textbox;
        private System.Windows.Forms.TextBox width_pixsize_textbox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox unify_pic_size_checkbox;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox otopdf_retain_struct_checkbox;
        private System.Windows.Forms.Button otopdf_open_folder_btn;
        private System.Windows.Forms.Button otopdf_custom_folder_btn;
        private System.Windows.Forms.TextBox otopdf_ouput_input;
        private System.Windows.Forms.RadioButton otopdf_other_folder_radio;
        private System.Windows.Forms.RadioButton otopdff_origin_folder_radio;
        private System.Windows.Forms.ListView otopdf_file_list_view;
        private System.Windows.Forms.Button otopdf_handle_btn;
        private System.Windows.Forms.Button otopdf_clean_btn;
        private System.Windows.Forms.Button otopdf_add_folder_btn;
        private System.Windows.Forms.Button otopdf_add_file_btn;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox pdftoword_retain_struct_checkbox;
        private System.Windows.Forms.Button pdftoword_open_folder_btn;
        private System.Windows.Forms.Button pdftoword_custom_folder_btn;
        private System.Windows.Forms.TextBox pdftoword_output_folder_input;
        private System.Windows.Forms.RadioButton pdftoword_other_folder_radio;
        private System.Windows.Forms.RadioButton pdftoword_orgin_folder_radio;
        private System.Windows.Forms.ListView pdftoword_files_list_view;
        private System.Windows.Forms.Button pdftoword_handle_btn;
        private System.Windows.Forms.Button pdftoword_clean_btn;
        private System.Windows.Forms.Button pdftoword_add_folder_btn;
        private System.Windows.Forms.Button pdftoword_add_file_btn;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.CheckBox pdftoimg_retain_struct_checkbox;
        private System.Windows.Forms.Button pdftoimg_open_folder_btn;
        private System.Windows.Forms.Button pdftoimg_custom_folder_btn;
        private System.Windows.Forms.TextBox pdftoimg_output_input;
        private System.Windows.Forms.RadioButton pdftoimg_other_folder_radio;
        private System.Windows.Forms.RadioButton pdftoimg_origin_folder_radio;
        private System.Windows.Forms.ListView pdftoimg_files_list_view;
        private System.Windows.Forms.Button pdftoimg_handle_btn;
        private System.Windows.Forms.Button pdftoimg_clean_btn;
        private System.Windows.Forms.Button pdftoimg_add_folder_btn;
        private System.Windows.Forms.Button pdftoimg_add_file_btn;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.CheckBox wordtoimg_retain_struct_checkbox;
        private System.Windows.Forms.Button wordtoimg_open_folder_btn;
        private System.Windows.Forms.Button wordtoimg_custom_folder_btn;
        private System.Windows.Forms.TextBox wordtoimg_output_input;
        private System.Windows.Forms.RadioButton wordtoimg_other_folder_radio;
        private System.Windows.Forms.RadioButton wordtoimg_origin_folder_radio;
        private System.Windows.Forms.ListView wordtoimg_files_list_view;
        private System.Windows.Forms.Button wordtoimg_handle_btn;
        private System.Windows.Forms.Button wordtoimg_clean_btn;
        private System.Windows.Forms.Button wordtoimg_add_folder_btn;
        private System.Windows.Forms.Button wordtoimg_add_file_btn;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Button pdfmerge_open_folder_btn;
        private System.Windows.Forms.Button pdfmerge_custom_folder_btn;
        private System.Windows.Forms.TextBox pdfmerge_output_input;
        private System.Windows.Forms.ListView pdfmerge_files_list_view;
        private System.Windows.Forms.Button pdfmerge_handle_btn;
        private System.Windows.Forms.Button pdfmerge_clean_btn;
        private System.Windows.Forms.Button pdfmerge_add_folder_btn;
        private System.Windows.Forms.Button pdfmerge_add_file_btn;
        private System.Windows.Forms.ListView encrypt_files_list_view;
        private System.Windows.Forms.Button encrypt_handle_btn;
        private System.Windows.Forms.Button encrypt_clean_btn;
        private System.Windows.Forms.Button encrypt_add_folder_btn;
        private System.Windows.Forms.Button encrypt_add_file_btn;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.Button partition_open_folder_btn;
        private System.Windows.Forms.Button start_handle_parition_btn;
        private System.Windows.Forms.Button partition_select_folder_btn;
        private System.Windows.Forms.TextBox partition_output_folder_textbox;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox retain_start_page_textbox;
        private System.Windows.Forms.TextBox retain_end_page_textbox;
        private System.Windows.Forms.TextBox delete_end_page_textbox;
        private System.Windows.Forms.TextBox delete_start_page_textbox;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.RadioButton partition_retain_page_radio;
        private System.Windows.Forms.RadioButton partition_delete_page_radio;
        private System.Windows.Forms.RadioButton parition_by_page_radio;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button select_partition_file_btn;
        private System.Windows.Forms.TextBox select_partition_file_textbox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.CheckBox pdftoimg_filename_folder_checkbox;
        private System.Windows.Forms.CheckBox wordtoimg_filename_folder_checkbox;
        private System.Windows.Forms.Button encrypt_open_folder_btn;
        private System.Windows.Forms.Button encrypt_custom_folder_btn;
        private System.Windows.Forms.TextBox encrypt_output_folder_input;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.CheckBox encrypt_mofify_comment_checkbox;
        private System.Windows.Forms.CheckBox encrypt_copy_char_checkbox;
        private System.Windows.Forms.CheckBox encrypt_modify_doc_checkbox;
        private System.Windows.Forms.CheckBox encrypt_print_doc_checkbox;
        private System.Windows.Forms.TextBox encrypt_author_password_textbox;
        private System.Windows.Forms.TextBox encrypt_open_password_textbox;
        private System.Windows.Forms.CheckBox encrypt_open_password_checkbox;
        private System.Windows.Forms.CheckBox encypt_author_password_checkbox;
        private System.Windows.Forms.ContextMenuStrip wtopdf_context_menu;
        private System.Windows.Forms.ToolStripMenuItem WtopdfRemoveFileMenu;
        private System.Windows.Forms.ToolStripMenuItem WtopdfOpenSourceMenu;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label itopdf_down_label;
        private System.Windows.Forms.Label itopdf_bottom_label;
        private System.Windows.Forms.Label itopdf_up_label;
        private System.Windows.Forms.Label itopdf_top_label;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label pdfmerge_bottom_label;
        private System.Windows.Forms.Label pdfmerge_down_label;
        private System.Windows.Forms.Label pdfmerge_up_label;
        private System.Windows.Forms.Label pdfmerge_top_label;
        private System.Windows.Forms.ContextMenuStrip itopdf_context_menu;
        private System.Windows.Forms.ToolStripMenuItem ItopdfRemoveFileMenu;
        private System.Windows.Forms.ToolStripMenuItem ItopdfOpenSourceMenu;
        private System.Windows.Forms.ToolStripMenuItem 移除文件ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip otopdf_context_menu;
        private System.Windows.Forms.ToolStripMenuItem OtopdfRemoveFileMenu;
        private System.Windows.Forms.ToolStripMenuItem OtopdfOpenSourceMenu;
        private System.Windows.Forms.ContextMenuStrip pdftoword_context_menu;
        private System.Windows.Forms.ToolStripMenuItem PdftowordRemoveFileMenu;
        private System.Windows.Forms.ToolStripMenuItem PdftowordOpenSourceMenu;
        private System.Windows.Forms.ContextMenuStrip pdftoimg_context_menu;
        private System.Windows.Forms.ToolStripMenuItem PdftoimgRemoveFileMenu;
        private System.Windows.Forms.ToolStripMenuItem PdftoimgOpenSourceMenu;
        private System.Windows.Forms.ContextMenuStrip wordtoimg_context_menu;
        private System.Windows.Forms.ToolStripMenuItem WordtopdfRemoveFileMenu;
        private System.Windows.Forms.ToolStripMenuItem WordtoimgOpenSourceMenu;
        private System.Windows.Forms.ContextMenuStrip pdfmerge_context_menu;
        private System.Windows.Forms.ToolStripMenuItem PdfmergeRemoveFileMenu;
        private System.Windows.Forms.ToolStripMenuItem PdfmergeOpenSourceMenu;
        private System.Windows.Forms.ContextMenuStrip encrypt_context_menu;
        private System.Windows.Forms.ToolStripMenuItem EncryptRemoveFileMenu;
        private System.Windows.Forms.ToolStripMenuItem EncryptOpenSourceMenu;
        private System.Windows.Forms.ContextMenuStrip main_title_menu;
        private System.Windows.Forms.ToolStripMenuItem AboutUsMenu;
        private System.Windows.Forms.TabPage tabPage10;
        private System.Windows.Forms.ListView pdftoppt_files_listview;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.CheckBox pdftoppt_retain_struct_checkbox;
        private System.Windows.Forms.Button pdftoppt_open_folder_btn;
        private System.Windows.Forms.Button pdftoppt_custom_folder_btn;
        private System.Windows.Forms.TextBox pdftoppt_other_folder_input;
        private System.Windows.Forms.RadioButton pdftoppt_other_folder_checkbox;
        private System.Windows.Forms.RadioButton pdftoppt_origin_folder_checkbox;
        private System.Windows.Forms.Button pdftoppt_handle_btn;
        private System.Windows.Forms.Button pdftoppt_clean_btn;
        private System.Windows.Forms.Button pdftoppt_add_folder_btn;
        private System.Windows.Forms.Button pdftoppt_add_file_btn;
        private System.Windows.Forms.Button reward_menu_btn;
        private System.ComponentModel.IContainer components = null;

        public PDFConverter()
        {
            // Creates the controls, which every call below reads or changes.
            InitializeComponent();

            _is_use_code_timeout = false;
            _use_code_manage = new UseCodeManage();

            // Runs before InitControlData because the title built there uses _software_version.
            // Its bool result is not checked. On either of its early false returns,
            // _is_use_code_timeout keeps the false value set just above.
            LoadConfigFile();

            // InitListData then adds the columns that the add methods and the worker threads index
            // into.
            InitControlData();
            InitListData();
        }

        // 从配置文件中读取配置
        public bool LoadConfigFile()
        {
            // The version is read from section App, and the empty default is what marks it as
            // missing below.
            Common.IniFiles iniFile = new Common.IniFiles("config.ini");
            _software_version = iniFile.ReadString("App", "Version", "");

            // 判断文件中是否有版本信息
            if (_software_version == "")
            {
                // Without a version the method stops before the registry is touched, so the trial
                // fields keep their constructor defaults.
                MessageBox.Show("读取版本信息失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Common.LogManager.WriteLog(Common.LogFile.Error, "读取版本信息失败！");
                return false;
            }

            Common.Register regEdit = new Common.Register(SOFTWARE_REGISTER_KEY, Common.RegDomain.LocalMachine);

            // 判断注册表中是否有参数
            if (!regEdit.IsSubKeyExist())
            {
                // First run: the subkey and four empty string values are created, and the method
                // returns false without reading anything. The trial is therefore not marked as
                // timed out on this start.
                regEdit.CreateSubKey();

                regEdit.WriteRegeditKey("UseCode", "", Common.RegValueKind.String);
                regEdit.WriteRegeditKey("StartTime", "", Common.RegValueKind.String);
                regEdit.WriteRegeditKey("Days", "", Common.RegValueKind.String);
                regEdit.WriteRegeditKey("Version", "", Common.RegValueKind.String);
                return false;
            }
            else
            {
                // Version is refreshed on every later start, before the other values are read.
                regEdit.WriteRegeditKey("Version", _software_version, Common.RegValueKind.String);

                 try
                 {
                     // The casts to String throw if a value is stored with another type. Any
                     // exception here marks the trial as timed out and returns true straight away.
                     _use_code = (String)regEdit.ReadRegeditKey("UseCode");
                     _start_time_str = (String)regEdit.ReadRegeditKey("StartTime");
                     _days_str = (String)regEdit.ReadRegeditKey("Days");
                 }
                 catch (System.Exception)
                 {
                     _is_use_code_timeout = true;
                     return true;
                 }

                // Trim makes whitespace-only values count as blank. Either value being blank is
                // enough to block the gated actions.
                if(_start_time_str.Trim() == "" || _days_str.Trim() == "")
                {
                    // 没有输入过注册码，还没有开始计时
                     _is_use_code_timeout = true;
                }
                else
                {
                    // Both parses sit outside the try above. A malformed date or a non-integer day
                    // count therefore throws out of LoadConfigFile and out of the constructor.
                    _start_time = Convert.ToDateTime(_start_time_str); ;
                    _days = int.Parse(_days_str);

                    // 计算期限是否到
                    TimeSpan span = DateTime.Now - _start_time;
                    // TimeSpan.Days counts whole days, truncated. Example: StartTime ten and a
                    // half days ago with Days "10" gives span.Days 10, and 10 > 10 is false, so
                    // the trial is still open. It closes once 11 whole days have passed. A
                    // StartTime in the future gives a negative count, which never exceeds a
                    // non-negative Days.
                    if (span.Days > _days)
                    {
                        _is_use_code_timeout = true;
                    }
                    else
                    {
                        _is_use_code_timeout = false;
                    }

                }
                return true;
            }
        }

        /// <summary>
        /// Builds a per-machine code. The CPU and board IDs are joined, encrypted with
        /// CryptoHelper.EncryptAes, turned into a hex string and hashed with MD5Encrypt. The result
        /// changes if either ID or the helper's encryption output changes.
        /// </summary>
        public string GetMachineCode()
        {
            string cpu_id = Common.LicenseUtil.GetCpuID();
            string board_id = Common.LicenseUtil.GetBoardID();

            Common.CryptoHelper cryptor = new Common.CryptoHelper();
            string code_str = cryptor.EncryptAes(cpu_id + board_id);

            string hex_str = Common.LicenseUtil.ConvertStringToHex(code_str);
            string md5_str = cryptor.MD5Encrypt(hex_str);

            return md5_str;
        }

        // 初始化控件数据
        private void InitControlData()
        {
            Common.CryptoHelper cryptor = new Common.CryptoHelper();

            // 换肤
            this.skinEngine1.SkinFile = System.Environment.CurrentDirectory + @"\skins\mp10.ssk";

             // 隐藏Tab的标题头，用listbox控制显示哪个功能
            tabControl1.SizeMode = TabSizeMode.Fixed;
            // SizeMode must be Fixed for ItemSize to apply to every header. The 0-by-1 size leaves
            // the headers practically invisible, so they cannot be clicked.
            tabControl1.ItemSize = new Size(0, 1);
            // 默认选中第一个tab项
            listBox1.SelectedIndex = 0;
            // Set explicitly as well, so the shown page matches the list box without depending on
            // its SelectedIndexChanged handler.
            tabControl1.SelectedIndex = 0;

            toolStripStatusLabel1.Text = "作者QQ：123456789";

            // 默认转换的图片输出为自定义路径C:\DocumentOutput
            itopdf_output_input.Text = @"C:\DocumentOutput";

            // 允许工作线程直接更新控件
            Control.CheckForIllegalCrossThreadCalls = false;

            // Needs LoadConfigFile to have run first. If the version was missing, the title simply
            // has nothing after the V.
            this.Text = "易奥PDF转换器V" + _software_version + "免费版";
        }

        // listView按位置加入表格头
        private void InitListData()
        {
            // Columns.Add appends, so the order of these calls fixes the subitem indexes. Index 0
            // is the path, and index 1 is the status that AddWtopdfListView seeds and the worker
            // thread overwrites.
            wtopdf_files_listview.View = View.Details;
            wtopdf_files_listview.Columns.Add("文件路径", 571, HorizontalAlignment.Left);
            wtopdf_files_listview.Columns.Add("状态", 100, HorizontalAlignment.Left);

            itopdf_file_list_view.View = View.Details;
            // One wider column (671 = 571 + 100) instead of path plus status.
            itopdf_file_list_view.Columns.Add("文件路径", 671, HorizontalAlignment.Left);

            otopdf_file_list_view.View = View.Details;
            otopdf_file_list_view.Columns.Add("文件路径", 571, HorizontalAlignment.Left);
            otopdf_file_list_view.Columns.Add("状态", 100, HorizontalAlignment.Left);

            pdftoword_files_list_view.View = View.Details;
            pdftoword_files_list_view.Columns.Add("文件路径", 571, HorizontalAlignment.Left);
            pdftoword_files_list_view.Columns.Add("状态", 100, HorizontalAlignment.Left);

            pdftoimg_files_list_view.View = View.Details;
            pdftoimg_files_list_view.Columns.Add("文件路径", 571, HorizontalAlignment.Left);
            pdftoimg_files_list_view.Columns.Add("状态", 100, HorizontalAlignment.Left);

            wordtoimg_files_list_view.View = View.Details;
            wordtoimg_files_list_view.Columns.Add("文件路径", 571, HorizontalAlignment.Left);
            wordtoimg_files_list_view.Columns.Add("状态", 100, HorizontalAlignment.Left);

            pdfmerge_files_list_view.View = View.Details;
            pdfmerge_files_list_view.Columns.Add("文件路径", 571, HorizontalAlignment.Left);
            pdfmerge_files_list_view.Columns.Add("状态", 100, HorizontalAlignment.Left);

            encrypt_files_list_view.View = View.Details;
            encrypt_files_list_view.Columns.Add("文件路径", 571, HorizontalAlignment.Left);
            encrypt_files_list_view.Columns.Add("状态", 100, HorizontalAlignment.Left);
        }

        /////////////////////////
        // 按钮控件动作
        /////////////////////////

        // 让ListBox的选项栏居中
        private void listBox1_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Draws each item by hand. The 2 px right and 10 px down shift is fixed rather than
            // computed from the font or item height, so it looks centered only for the current
            // item height.
            Rectangle rectangle = e.Bounds;
            rectangle.X += 2;
            rectangle.Y += 10;
            // Background and focus rectangle are drawn before the text so the text ends up on top.
            e.DrawBackground();
            e.DrawFocusRectangle();
            // The using block disposes the brush after each item.
            using (SolidBrush brush = new SolidBrush(e.ForeColor))
                e.Graphics.DrawString(listBox1.Items[e.Index].ToString(), e.Font, brush, rectangle);
        }

        // 选择主功能页
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // List item n shows tab page n, so inserting an item or a page shifts the mapping for
            // all later ones.
            tabControl1.SelectedIndex = listBox1.SelectedIndex;
        }


        /////////////////////////
        // 功能1的事件和方法
        /////////////////////////

        // 增加文件按钮
        private void wtopdf_add_file_btn_Click(object sender, EventArgs e)
        {

            // Adds each picked file without checking its type, duplicates included. No trial check
            // runs here, unlike in the folder button.
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            // 增加XP系统支持
            openFileDialog1.Filter = "Office文件(*.doc,*.docx,*.xls,*.xlsx,*.ppt,*.pptx)|*.doc;*.docx;*.xls;*.xlsx;*.ppt;*.pptx";

            if (Common.Util.GetOsVersion() == Common.OsVersionType.OS_XP)
            {
                // On XP the pattern becomes *.*, so any file can be picked. Such files enter the
                // list unchanged and later match none of the converter branches in
                // WtopdfhandleThread.
                openFileDialog1.Filter = "Office文件(*.doc,*.docx,*.xls,*.ppt)|*.*";
            }

            openFileDialog1.FilterIndex = 1;
            openFileDialog1.Multiselect = true;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string[] files = openFileDialog1.FileNames;

                // Each chosen file becomes one row, in the order the dialog returns them.
                foreach (string filePathName in files)
                {
                    AddWtopdfListView(filePathName);
                }
            }
        }

        // 增加文件夹按钮
        private void wtopdf_add_folder_btn_Click(object sender, EventArgs e)
        {
            // 首先查询授权信息
            if (_is_use_code_timeout == true)
            {
                // With a timed-out trial, UseCodeWin is shown modally and no folder is scanned.
                UseCodeWin frm_usecode = new UseCodeWin();
                frm_usecode.ShowDialog();
                return;
            }

            //定义対话框
            FolderBrowserDialog fileDialog = new FolderBrowserDialog();
            string folderPath = "";
            List<string> files = new List<string>();

            //打开文件夹对话框
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                files.Clear();

                folderPath = fileDialog.SelectedPath;
                // FindFiles fills the list with files found under the chosen folder. The switch
                // below keeps only the six Office types and silently drops the rest.
                Common.Util.FindFiles(folderPath, files);

                foreach (string filePath in files)
                {
                    Common.FileType type = Common.Util.GetFileTypeByName(filePath);
                    switch (type)
                    {
                        case Common.FileType.DOC:
                        case Common.FileType.DOCX:
                        case Common.FileType.PPT:
                        case Common.FileType.PPTX:
                        case Common.FileType.XLS:
                        case Common.FileType.XLSX:
                            {
                                AddWtopdfListView(filePath);
                                break;
                            }
                    }
                }
            }
        }

        // 清除文件按钮
        private void wtopdf_clean_btn_Click(object sender, EventArgs e)
        {
            CleanWtopdfListView();
        }

        // 点击转换按钮
        // 功能1 Office转PDF 中间处理模块
        private void wtopdf_handle_btn_Click(object sender, EventArgs e)
        {
            // Declared once and reused on every loop pass. Each pass copies the current values
            // into its own ThreadData, so a thread never sees a later pass's values.
            string filePathName = "";
            string folderPath = "";
            string fileName = "";
            string outputFilePathName = "";

            // 首先查询授权信息
            if (_is_use_code_timeout == true)
            { 
                UseCodeWin frm_usecode = new UseCodeWin();
                frm_usecode.ShowDialog();
                return;
            }

            // 如果文件列表中的文件数量为0，退出
            if (wtopdf_files_listview.Items.Count == 0)
            {
                MessageBox.Show("请选择要转换的文件！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
               
                return;
            }

            // Sent once per click and only after both checks pass, not once per file.
            Analytics.SendEvent("PDFQuavalior", "wtopdf", "click");

            // One thread is started per file, all at once, and none is joined, so the click
            // returns right away. Rows update as each thread finishes. Duplicate rows, or files
            // with the same name that resolve to the same folder, give the same output path; their
            // threads write it one after another.
            for (int i = 0; i < wtopdf_files_listview.Items.Count; i++)
            {
                ListViewItem lvi = wtopdf_files_listview.Items[i];

                // Column 0 of the row is the source path, as set in AddWtopdfListView.
                filePathName = lvi.SubItems[0].Text;
                // Worked out here on the UI thread because it reads the radio button, check box
                // and text box states. Example: with the source-folder option, D:\docs\a.docx
                // gives the folder D:\docs and the output D:\docs\a.pdf.
                folderPath = WtopdfGetOutputPath(filePathName);
                fileName = Path.GetFileNameWithoutExtension(filePathName);
                outputFilePathName = folderPath + "\\" + fileName + ".pdf";

                // Carries the two paths, the row to update and this form into the static worker.
                ThreadData threadData = new ThreadData(
                            filePathName, outputFilePathName, lvi, this);
                Thread th1 = new Thread(new ParameterizedThreadStart(WtopdfhandleThread));
                th1.Start(threadData);
            }
        }

        /// <summary>
        /// Worker for one file. It gets everything it needs from the ThreadData and reports only by
        /// writing the row's status cell, lvi.SubItems[1].
        /// </summary>
        static private void WtopdfhandleThread(object obj)
        {
            ThreadData data = (ThreadData)obj;
            String filePathName = data._filePathName;
            String outputFilePathName = data._outputFilePathName;
            ListViewItem lvi = data._lvi;
            PDFConverter pdfQuavalior = data._pdfQuavalior;

            // The type is worked out again from the source path, and it decides which converter
            // branch below runs.
            Common.FileType type = Common.Util.GetFileTypeByName(filePathName);

            // Written from the worker thread, which relies on CheckForIllegalCrossThreadCalls
            // having been set to false in InitControlData.
            lvi.SubItems[1].Text = "处理中...";

            // Interning maps equal path strings to one object. Workers with the same output path
            // therefore take the same lock and run one at a time, while different paths run in
            // parallel. The match is exact, so paths that differ only in letter case lock
            // separately. The lock covers the whole try/catch below.
            lock (string.Intern(outputFilePathName))
            try
            {
                // Called with the full output file path, not just its folder, before any converter
                // writes.
                Common.Util.RecursiveCreateDir(outputFilePathName);
                if (type == Common.FileType.DOC || type == Common.FileType.DOCX)
                {
                    // 利用aspose.word的输出到处PDF文档
                    ZenbeMex.Document wordDoc = new ZenbeMex.Document(filePathName);
                    // Saved with only a path and no explicit format argument, unlike the Cells and
                    // Slides branches below.
                    wordDoc.Save(outputFilePathName);
                    lvi.SubItems[1].Text = "成功";
                }

                // The three type checks are separate ifs, but they test disjoint type values, so
                // at most one branch runs for a file.
                if (type == Common.FileType.XLS || type == Common.FileType.XLSX)
                {
                    // 利用aspose.cells的输出到处PDF文档
                    Aspose.Cells.Workbook excelDoc = new Aspose.Cells.Workbook(filePathName);
                    // Cells and Slides are given the PDF format explicitly in their Save calls.
                    excelDoc.Save(outputFilePathName, Aspose.Cells.SaveFormat.Pdf);
                    lvi.SubItems[1].Text = "成功";
                }

                if (type == Common.FileType.PPT || type == Common.FileType.PPTX)
                {
                    // 载入Powerpoint文档
                    Aspose.Slides.Presentation pptDoc = new Aspose.Slides.Presentation(filePathName);
                    pptDoc.Save(outputFilePathName, Aspose.Slides.Export.SaveFormat.Pdf);
                    lvi.SubItems[1].Text = "成功";
                }

                 // Reopen the PDF that was just written, copy its pages into a new document and
                 // save that copy over the same path. DraneZo pages are 1-based, so the loop
                 // runs from 1 to Count. This step runs for every file type. If the type matched
                 // none of the branches above, nothing was written, so it either fails or rewrites
                 // a PDF already at that path. A failure here replaces the earlier "成功" with "失败".
                 DraneZo.Document savedDoc = new DraneZo.Document(outputFilePathName);
                 DraneZo.Document newDoc = new DraneZo.Document();
                 for (int k = 1; k <= savedDoc.Pages.Count; k++)
                 {
                    newDoc.Pages.Add(savedDoc.Pages[k]);
                 }
                 savedDoc = null;
                 newDoc.Save(outputFilePathName);
            }
            catch (Exception ex)
            {
                // Any exception from creating the directory, converting or copying pages ends up
                // here. The row shows 失败 and the message goes to the console and the error log.
                // Catching everything keeps the error inside this thread, since an unhandled
                // exception on a worker thread ends the process.
                lvi.SubItems[1].Text = "失败";
                Console.WriteLine("{0}",ex.Message);
                Common.LogManager.WriteLog(Common.LogFile.Error, ex.Message);
            }
        }

        // 增加一条ListView记录
        private void AddWtopdfListView(string fileName)
        {
            // BeginUpdate and EndUpdate bracket a single insert. The second subitem, 待处理, gives
            // the row the index-1 status cell the worker writes. Nothing stops the same path from
            // being added twice.
            wtopdf_files_listview.BeginUpdate();
            ListViewItem lvi = new ListViewItem();
            lvi.Text = fileName;
            lvi.SubItems.Add("待处理");
            wtopdf_files_listview.Items.Add(lvi);
            wtopdf_files_listview.EndUpdate();
        }

        // 移除一条ListView记录
        private void RemoveWtopdfListView(ListViewItem lvi)
        {
            // Removing a row does not stop a worker already running for it. That worker keeps
            // writing status into the detached item.
            wtopdf_files_listview.Items.Remove(lvi);
        }

        // 清除ListView
        private void CleanWtopdfListView()
        {
            // Clears rows whose workers may still be running, and their later status writes go to
            // items no longer shown.
            wtopdf_files_listview.Items.Clear();
        }

        // 功能1的分析PDF的自定义文件夹
        private void wtopdf_custom_folder_btn_Click(object sender, EventArgs e)
        {

            //定义対话框
            FolderBrowserDialog fileDialog = new FolderBrowserDialog();
            string folderPath = "";

            //打开文件夹对话框
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                // 选择文件夹位置
                folderPath = fileDialog.SelectedPath;

                // Only fills the text box. Cancel leaves the earlier text, and WtopdfGetOutputPath
                // reads the box at convert time.
                wtopdf_other_folder_input.Text = folderPath;
            }
        }

        // 功能1的分析PDF的打开文件夹
        private void wtopdf_open_folder_btn_Click(object sender, EventArgs e)
        {
            string folderPath = wtopdf_other_folder_input.Text;

            // The path is quoted so that a folder containing spaces stays a single explorer
            // argument.
            System.Diagnostics.Process.Start("explorer.exe", "\"" + folderPath + "\"");

        }

        // 自定义路径时，启用添加路径选择框
        private void wtopdf_other_folder_checkbox_CheckedChanged(object sender, EventArgs e)
        {
            // Keeping the folder structure applies only to a custom folder, so the box is enabled
            // only then. Its checked state is not cleared, but WtopdfGetOutputPath ignores it
            // while the source-folder option is chosen.
            if (wtopdf_other_folder_checkbox.Checked == true)
            {
                wtopdf_retain_struct_checkbox.Enabled = true;
            }
            else
            {
                wtopdf_retain_struct_checkbox.Enabled = false;
            }
        }

        // 移除文件菜单
        private void WtopdfRemoveFileMenu_Click(object sender, EventArgs e)
        {
            if (wtopdf_files_listview.SelectedItems.Count == 0)
            {
                return;
            }

            // Only the first selected row is removed, even when several are selected.
            ListViewItem lvi = wtopdf_files_listview.SelectedItems[0];
            RemoveWtopdfListView(lvi);
        }

        // 打开源文件菜单
        private void WtopdfOpenSourceMenu_Click(object sender, EventArgs e)
        {
            if (wtopdf_files_listview.SelectedItems.Count == 0)
            {
                return;
            }

            ListViewItem lvi = wtopdf_files_listview.SelectedItems[0];
            string filePathName = lvi.SubItems[0].Text;

            // Hands the quoted source file path to explorer.exe.
            System.Diagnostics.Process.Start("explorer.exe", "\"" + filePathName + "\"");
        }

        // 查询当前选中文件转换后的输出文件夹路径
        private string WtopdfGetOutputPath(string filePathName)
        {
            string folderPath = "";

            // The custom folder wins whenever its radio button is checked. Otherwise the file's
            // own folder is used and the text box is ignored.
            if (wtopdf_other_folder_checkbox.Checked == true)
            {
                // 指定文件夹时
                // 控制是否需要在指定文件夹内復制系统的层级结构，如果需要计算该文件在文件中的相对位置并在输出目录复制
                if (wtopdf_retain_struct_checkbox.Checked == true)
                {
                    // 首先获得原始文件的
                    string currFileFolderAbsolute = Path.GetDirectoryName(filePathName);
                    string rootFolderAbsolute = Path.GetPathRoot(filePathName);
                    // Cuts off the drive root to get the folder path relative to it. Example:
                    // D:\docs\2020\a.docx gives folder D:\docs\2020, root D:\ and relative part
                    // docs\2020. With custom folder E:\out the result is E:\out\docs\2020, and
                    // without the keep-structure box it is just E:\out.
                    string rootFolderRelative = currFileFolderAbsolute.Substring(rootFolderAbsolute.Length);

                    string otherFilderPath = wtopdf_other_folder_input.Text;

                    folderPath = otherFilderPath + @"\" + rootFolderRelative;
                }
                else
                {
                    folderPath = wtopdf_other_folder_input.Text;
                }
            }
            else
            {
                // 和源文件在同一文件夹时
                folderPath = Path.GetDirectoryName(filePathName);
            }

            return folderPath;
        }

        /////////////////////////
        // 功能2的事件和方法
        /////////////////////////

        // 增加文件按钮
        private void itopdf_add_file_btn_Click(object sender, EventArgs e)
        {

            // Same filter handling as the Office page. On XP any file type can be picked, and it
            // is added without a check.
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            // 增加XP系统支持
            openFileDialog1.Filter = "图片文件(*.jpg,*.gif,*.bmp,*.png,*.tif)|*.jpg;*.gif;*.bmp;*.png;*.tif";

            if (Common.Util.GetOsVersion() == Common.OsVersionType.OS_XP)
            {
                openFileDialog1.Filter = "图片文件(*.jpg,*.gif,*.bmp,*.png,*.tif)|*.*";
            }

            openFileDialog1.FilterIndex = 1;
            openFileDialog1.Multiselect = true;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string[] files = openFileDialog1.FileNames;

                foreach (string filePathName in files)
                {
                    AddItopdfListView(filePathName);
                }
            }
        }

        // 增加文件夹按钮
        private void itopdf_add_folder_btn_Click(object sender, EventArgs e)
        {
            //定义対话框
            FolderBrowserDialog fileDialog = new FolderBrowserDialog();
            string folderPath = "";
            List<string> files = new List<string>();

            // 首先查询授权信息
            if (_is_use_code_timeout == true)
            {
                // The dialog object above is already created, but with a timed-out trial it is
                // never shown.
                UseCodeWin frm_usecode = new UseCodeWin();
                frm_usecode.ShowDialog();
                return;
            }
            
            //打开文件夹对话框
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                files.Clear();

                folderPath = fileDialog.SelectedPath;
                // Only the five image types below are kept. Anything else that is found is
                // skipped.
                Common.Util.FindFiles(folderPath, files);

                foreach (string filePath in files)
                {
                    Common.FileType type = Common.Util.GetFileTypeByName(filePath);
                    switch (type)
                    {
                        case Common.FileType.JPG:
                        case Common.FileType.GIF:
                        case Common.FileType.BMP:
                        case Common.FileType.PNG:
                        case Common.FileType.TIF:
                            {
                                AddItopdfListView(filePath);
                                break;
                            }
                    }
                }
            }
        }

        // 清除文件按钮
        private void itopdf_clean_btn_Click(object sender, EventArgs e)
        {
            CleanItopdfListView();
        }

        // 点击转换按钮
        // 功能2 图片转PDF 中间处理模块
        private void itopdf_handle_btn_Click(object sender, EventArgs e)
        {
            // 如果文件列表中的文件数量为0，退出
            if (itopdf_file_list_view.Items.Count == 0)
            {
                // An empty list stops here. This is the only check made before the worker starts.
                MessageBox.Show("请选择要转换的文件！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            Analytics.SendEvent("PDFQuavalior", "itopdf", "click");

            // One thread handles the whole list. It is started with this form as its argument
            // rather than a per-file ThreadData, and it is not joined, so the click returns at
            // once.
            Thread th1 = new Thread(new ParameterizedThreadStart(ItopdfhandleThread));
            th1.Start(this);
        }
    }
}
