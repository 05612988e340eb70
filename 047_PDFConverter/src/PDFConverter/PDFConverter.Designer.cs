using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Image = System.Drawing.Image;
using Font = System.Drawing.Font;

namespace PDFConverter
{
    public partial class PDFConverter : Form
    {
        /// <summary>
        /// Layout stays suspended until every control is set, then resumes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PDFConverter));
            this.skinEngine1 = new Sunisoft.IrisSkin.SkinEngine();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.wtopdf_retain_struct_checkbox = new System.Windows.Forms.CheckBox();
            this.wtopdf_open_folder_btn = new System.Windows.Forms.Button();
            this.wtopdf_custom_folder_btn = new System.Windows.Forms.Button();
            this.wtopdf_other_folder_input = new System.Windows.Forms.TextBox();
            this.wtopdf_other_folder_checkbox = new System.Windows.Forms.RadioButton();
            this.wtopdf_origin_folder_checkbox = new System.Windows.Forms.RadioButton();
            this.wtopdf_files_listview = new System.Windows.Forms.ListView();
            this.wtopdf_context_menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.WtopdfRemoveFileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.WtopdfOpenSourceMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.wtopdf_handle_btn = new System.Windows.Forms.Button();
            this.wtopdf_clean_btn = new System.Windows.Forms.Button();
            this.wtopdf_add_folder_btn = new System.Windows.Forms.Button();
            this.wtopdf_add_file_btn = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.itopdf_down_label = new System.Windows.Forms.Label();
            this.itopdf_bottom_label = new System.Windows.Forms.Label();
            this.itopdf_up_label = new System.Windows.Forms.Label();
            this.itopdf_top_label = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.height_pixsize_textbox = new System.Windows.Forms.TextBox();
            this.width_pixsize_textbox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.unify_pic_size_checkbox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.itopdf_open_folder_btn = new System.Windows.Forms.Button();
            this.itopdf_custom_folder_btn = new System.Windows.Forms.Button();
            this.itopdf_output_input = new System.Windows.Forms.TextBox();
            this.itopdf_merge_folder_radio = new System.Windows.Forms.RadioButton();
            this.itopdf_onebyone_radio = new System.Windows.Forms.RadioButton();
            this.itopdf_merge_one_radio = new System.Windows.Forms.RadioButton();
            this.itopdf_file_list_view = new System.Windows.Forms.ListView();
            this.itopdf_context_menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ItopdfRemoveFileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.ItopdfOpenSourceMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.itopdf_handle_btn = new System.Windows.Forms.Button();
            this.itopdf_clean_btn = new System.Windows.Forms.Button();
            this.itopdf_add_folder_btn = new System.Windows.Forms.Button();
            this.itopdf_add_file_btn = new System.Windows.Forms.Button();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.otopdf_retain_struct_checkbox = new System.Windows.Forms.CheckBox();
            this.otopdf_open_folder_btn = new System.Windows.Forms.Button();
            this.otopdf_custom_folder_btn = new System.Windows.Forms.Button();
            this.otopdf_ouput_input = new System.Windows.Forms.TextBox();
            this.otopdf_other_folder_radio = new System.Windows.Forms.RadioButton();
            this.otopdff_origin_folder_radio = new System.Windows.Forms.RadioButton();
            this.otopdf_file_list_view = new System.Windows.Forms.ListView();
            this.otopdf_context_menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.OtopdfRemoveFileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.OtopdfOpenSourceMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.otopdf_handle_btn = new System.Windows.Forms.Button();
            this.otopdf_clean_btn = new System.Windows.Forms.Button();
            this.otopdf_add_folder_btn = new System.Windows.Forms.Button();
            this.otopdf_add_file_btn = new System.Windows.Forms.Button();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.pdftoword_retain_struct_checkbox = new System.Windows.Forms.CheckBox();
            this.pdftoword_open_folder_btn = new System.Windows.Forms.Button();
            this.pdftoword_custom_folder_btn = new System.Windows.Forms.Button();
            this.pdftoword_output_folder_input = new System.Windows.Forms.TextBox();
            this.pdftoword_other_folder_radio = new System.Windows.Forms.RadioButton();
            this.pdftoword_orgin_folder_radio = new System.Windows.Forms.RadioButton();
            this.pdftoword_files_list_view = new System.Windows.Forms.ListView();
            this.pdftoword_context_menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.PdftowordRemoveFileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.PdftowordOpenSourceMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.pdftoword_handle_btn = new System.Windows.Forms.Button();
            this.pdftoword_clean_btn = new System.Windows.Forms.Button();
            this.pdftoword_add_folder_btn = new System.Windows.Forms.Button();
            this.pdftoword_add_file_btn = new System.Windows.Forms.Button();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.pdftoimg_filename_folder_checkbox = new System.Windows.Forms.CheckBox();
            this.pdftoimg_retain_struct_checkbox = new System.Windows.Forms.CheckBox();
            this.pdftoimg_open_folder_btn = new System.Windows.Forms.Button();
            this.pdftoimg_custom_folder_btn = new System.Windows.Forms.Button();
            this.pdftoimg_output_input = new System.Windows.Forms.TextBox();
            this.pdftoimg_other_folder_radio = new System.Windows.Forms.RadioButton();
            this.pdftoimg_origin_folder_radio = new System.Windows.Forms.RadioButton();
            this.pdftoimg_files_list_view = new System.Windows.Forms.ListView();
            this.pdftoimg_context_menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.PdftoimgRemoveFileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.PdftoimgOpenSourceMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.pdftoimg_handle_btn = new System.Windows.Forms.Button();
            this.pdftoimg_clean_btn = new System.Windows.Forms.Button();
            this.pdftoimg_add_folder_btn = new System.Windows.Forms.Button();
            this.pdftoimg_add_file_btn = new System.Windows.Forms.Button();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.wordtoimg_filename_folder_checkbox = new System.Windows.Forms.CheckBox();
            this.wordtoimg_retain_struct_checkbox = new System.Windows.Forms.CheckBox();
            this.wordtoimg_open_folder_btn = new System.Windows.Forms.Button();
            this.wordtoimg_custom_folder_btn = new System.Windows.Forms.Button();
            this.wordtoimg_output_input = new System.Windows.Forms.TextBox();
            this.wordtoimg_other_folder_radio = new System.Windows.Forms.RadioButton();
            this.wordtoimg_origin_folder_radio = new System.Windows.Forms.RadioButton();
            this.wordtoimg_files_list_view = new System.Windows.Forms.ListView();
            this.wordtoimg_context_menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.WordtopdfRemoveFileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.WordtoimgOpenSourceMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.wordtoimg_handle_btn = new System.Windows.Forms.Button();
            this.wordtoimg_clean_btn = new System.Windows.Forms.Button();
            this.wordtoimg_add_folder_btn = new System.Windows.Forms.Button();
            this.wordtoimg_add_file_btn = new System.Windows.Forms.Button();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.pdfmerge_bottom_label = new System.Windows.Forms.Label();
            this.pdfmerge_down_label = new System.Windows.Forms.Label();
            this.pdfmerge_up_label = new System.Windows.Forms.Label();
            this.pdfmerge_top_label = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label25 = new System.Windows.Forms.Label();
            this.pdfmerge_open_folder_btn = new System.Windows.Forms.Button();
            this.pdfmerge_custom_folder_btn = new System.Windows.Forms.Button();
            this.pdfmerge_output_input = new System.Windows.Forms.TextBox();
            this.pdfmerge_files_list_view = new System.Windows.Forms.ListView();
            this.pdfmerge_context_menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.PdfmergeRemoveFileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.PdfmergeOpenSourceMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.pdfmerge_handle_btn = new System.Windows.Forms.Button();
            this.pdfmerge_clean_btn = new System.Windows.Forms.Button();
            this.pdfmerge_add_folder_btn = new System.Windows.Forms.Button();
            this.pdfmerge_add_file_btn = new System.Windows.Forms.Button();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.partition_open_folder_btn = new System.Windows.Forms.Button();
            this.start_handle_parition_btn = new System.Windows.Forms.Button();
            this.partition_select_folder_btn = new System.Windows.Forms.Button();
            this.partition_output_folder_textbox = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.retain_start_page_textbox = new System.Windows.Forms.TextBox();
            this.retain_end_page_textbox = new System.Windows.Forms.TextBox();
            this.delete_end_page_textbox = new System.Windows.Forms.TextBox();
            this.delete_start_page_textbox = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.partition_retain_page_radio = new System.Windows.Forms.RadioButton();
            this.partition_delete_page_radio = new System.Windows.Forms.RadioButton();
            this.parition_by_page_radio = new System.Windows.Forms.RadioButton();
            this.label8 = new System.Windows.Forms.Label();
            this.select_partition_file_btn = new System.Windows.Forms.Button();
            this.select_partition_file_textbox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tabPage9 = new System.Windows.Forms.TabPage();
            this.encrypt_mofify_comment_checkbox = new System.Windows.Forms.CheckBox();
            this.encrypt_copy_char_checkbox = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.encrypt_modify_doc_checkbox = new System.Windows.Forms.CheckBox();
            this.encrypt_print_doc_checkbox = new System.Windows.Forms.CheckBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.encrypt_author_password_textbox = new System.Windows.Forms.TextBox();
            this.encrypt_open_password_textbox = new System.Windows.Forms.TextBox();
            this.encrypt_open_password_checkbox = new System.Windows.Forms.CheckBox();
            this.encypt_author_password_checkbox = new System.Windows.Forms.CheckBox();
            this.encrypt_output_folder_input = new System.Windows.Forms.TextBox();
            this.encrypt_open_folder_btn = new System.Windows.Forms.Button();
            this.encrypt_custom_folder_btn = new System.Windows.Forms.Button();
            this.encrypt_files_list_view = new System.Windows.Forms.ListView();
            this.encrypt_context_menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.EncryptRemoveFileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.EncryptOpenSourceMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.encrypt_handle_btn = new System.Windows.Forms.Button();
            this.encrypt_clean_btn = new System.Windows.Forms.Button();
            this.encrypt_add_folder_btn = new System.Windows.Forms.Button();
            this.encrypt_add_file_btn = new System.Windows.Forms.Button();
            this.tabPage10 = new System.Windows.Forms.TabPage();
            this.pdftoppt_files_listview = new System.Windows.Forms.ListView();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.pdftoppt_retain_struct_checkbox = new System.Windows.Forms.CheckBox();
            this.pdftoppt_open_folder_btn = new System.Windows.Forms.Button();
            this.pdftoppt_custom_folder_btn = new System.Windows.Forms.Button();
            this.pdftoppt_other_folder_input = new System.Windows.Forms.TextBox();
            this.pdftoppt_other_folder_checkbox = new System.Windows.Forms.RadioButton();
            this.pdftoppt_origin_folder_checkbox = new System.Windows.Forms.RadioButton();
            this.pdftoppt_handle_btn = new System.Windows.Forms.Button();
            this.pdftoppt_clean_btn = new System.Windows.Forms.Button();
            this.pdftoppt_add_folder_btn = new System.Windows.Forms.Button();
            this.pdftoppt_add_file_btn = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.移除文件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.main_title_menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AboutUsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.show_context_menu_btn = new System.Windows.Forms.Button();
            this.reward_menu_btn = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.wtopdf_context_menu.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.itopdf_context_menu.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.otopdf_context_menu.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.pdftoword_context_menu.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.pdftoimg_context_menu.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.wordtoimg_context_menu.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.pdfmerge_context_menu.SuspendLayout();
            this.tabPage8.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.tabPage9.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.encrypt_context_menu.SuspendLayout();
            this.tabPage10.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.main_title_menu.SuspendLayout();
            this.SuspendLayout();
            // 
            // skinEngine1
            // 
            this.skinEngine1.__DrawButtonFocusRectangle = true;
            this.skinEngine1.DisabledButtonTextColor = System.Drawing.Color.Gray;
            this.skinEngine1.DisabledMenuFontColor = System.Drawing.SystemColors.GrayText;
            this.skinEngine1.InactiveCaptionColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.skinEngine1.SerialNumber = "";
            this.skinEngine1.SkinFile = null;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Controls.Add(this.tabPage7);
            this.tabControl1.Controls.Add(this.tabPage8);
            this.tabControl1.Controls.Add(this.tabPage9);
            this.tabControl1.Controls.Add(this.tabPage10);
            this.tabControl1.Location = new System.Drawing.Point(223, 79);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(716, 506);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.wtopdf_files_listview);
            this.tabPage1.Controls.Add(this.wtopdf_handle_btn);
            this.tabPage1.Controls.Add(this.wtopdf_clean_btn);
            this.tabPage1.Controls.Add(this.wtopdf_add_folder_btn);
            this.tabPage1.Controls.Add(this.wtopdf_add_file_btn);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(708, 480);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.wtopdf_retain_struct_checkbox);
            this.groupBox1.Controls.Add(this.wtopdf_open_folder_btn);
            this.groupBox1.Controls.Add(this.wtopdf_custom_folder_btn);
            this.groupBox1.Controls.Add(this.wtopdf_other_folder_input);
            this.groupBox1.Controls.Add(this.wtopdf_other_folder_checkbox);
            this.groupBox1.Controls.Add(this.wtopdf_origin_folder_checkbox);
            this.groupBox1.Location = new System.Drawing.Point(10, 325);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(671, 139);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "文件输出到";
            // 
            // wtopdf_retain_struct_checkbox
            // 
            this.wtopdf_retain_struct_checkbox.AutoSize = true;
            this.wtopdf_retain_struct_checkbox.Location = new System.Drawing.Point(216, 85);
            this.wtopdf_retain_struct_checkbox.Name = "wtopdf_retain_struct_checkbox";
            this.wtopdf_retain_struct_checkbox.Size = new System.Drawing.Size(120, 16);
            this.wtopdf_retain_struct_checkbox.TabIndex = 3;
            this.wtopdf_retain_struct_checkbox.Text = "保留源文件夹结构";
            this.wtopdf_retain_struct_checkbox.UseVisualStyleBackColor = true;
            // 
            // wtopdf_open_folder_btn
            // 
            this.wtopdf_open_folder_btn.Image = global::PDFConverter.Properties.Resources.open_folder;
            this.wtopdf_open_folder_btn.Location = new System.Drawing.Point(575, 31);
            this.wtopdf_open_folder_btn.Name = "wtopdf_open_folder_btn";
            this.wtopdf_open_folder_btn.Size = new System.Drawing.Size(88, 23);
            this.wtopdf_open_folder_btn.TabIndex = 2;
            this.wtopdf_open_folder_btn.Text = "打开目录";
            this.wtopdf_open_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.wtopdf_open_folder_btn.UseVisualStyleBackColor = true;
            this.wtopdf_open_folder_btn.Click += new System.EventHandler(this.wtopdf_open_folder_btn_Click);
            // 
            // wtopdf_custom_folder_btn
            // 
            this.wtopdf_custom_folder_btn.Image = global::PDFConverter.Properties.Resources.open_folder;
            this.wtopdf_custom_folder_btn.Location = new System.Drawing.Point(471, 31);
            this.wtopdf_custom_folder_btn.Name = "wtopdf_custom_folder_btn";
            this.wtopdf_custom_folder_btn.Size = new System.Drawing.Size(100, 23);
            this.wtopdf_custom_folder_btn.TabIndex = 2;
            this.wtopdf_custom_folder_btn.Text = "自定义目录";
            this.wtopdf_custom_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.wtopdf_custom_folder_btn.UseVisualStyleBackColor = true;
            this.wtopdf_custom_folder_btn.Click += new System.EventHandler(this.wtopdf_custom_folder_btn_Click);
            // 
            // wtopdf_other_folder_input
            // 
            this.wtopdf_other_folder_input.Location = new System.Drawing.Point(216, 33);
            this.wtopdf_other_folder_input.Name = "wtopdf_other_folder_input";
            this.wtopdf_other_folder_input.ReadOnly = true;
            this.wtopdf_other_folder_input.Size = new System.Drawing.Size(252, 21);
            this.wtopdf_other_folder_input.TabIndex = 1;
            this.wtopdf_other_folder_input.Text = "C:\\DocumentOutput";
            // 
            // wtopdf_other_folder_checkbox
            // 
            this.wtopdf_other_folder_checkbox.AutoSize = true;
            this.wtopdf_other_folder_checkbox.Checked = true;
            this.wtopdf_other_folder_checkbox.Location = new System.Drawing.Point(132, 38);
            this.wtopdf_other_folder_checkbox.Name = "wtopdf_other_folder_checkbox";
            this.wtopdf_other_folder_checkbox.Size = new System.Drawing.Size(83, 16);
            this.wtopdf_other_folder_checkbox.TabIndex = 0;
            this.wtopdf_other_folder_checkbox.TabStop = true;
            this.wtopdf_other_folder_checkbox.Text = "其他文件夹";
            this.wtopdf_other_folder_checkbox.UseVisualStyleBackColor = true;
            this.wtopdf_other_folder_checkbox.CheckedChanged += new System.EventHandler(this.wtopdf_other_folder_checkbox_CheckedChanged);
            // 
            // wtopdf_origin_folder_checkbox
            // 
            this.wtopdf_origin_folder_checkbox.AutoSize = true;
            this.wtopdf_origin_folder_checkbox.Location = new System.Drawing.Point(26, 38);
            this.wtopdf_origin_folder_checkbox.Name = "wtopdf_origin_folder_checkbox";
            this.wtopdf_origin_folder_checkbox.Size = new System.Drawing.Size(71, 16);
            this.wtopdf_origin_folder_checkbox.TabIndex = 0;
            this.wtopdf_origin_folder_checkbox.Text = "原文件夹";
            this.wtopdf_origin_folder_checkbox.UseVisualStyleBackColor = true;
            // 
            // wtopdf_files_listview
            // 
            this.wtopdf_files_listview.ContextMenuStrip = this.wtopdf_context_menu;
            this.wtopdf_files_listview.FullRowSelect = true;
            this.wtopdf_files_listview.GridLines = true;
            this.wtopdf_files_listview.Location = new System.Drawing.Point(10, 44);
            this.wtopdf_files_listview.Name = "wtopdf_files_listview";
            this.wtopdf_files_listview.Size = new System.Drawing.Size(671, 275);
            this.wtopdf_files_listview.TabIndex = 1;
            this.wtopdf_files_listview.UseCompatibleStateImageBehavior = false;
            // 
            // wtopdf_context_menu
            // 
            this.wtopdf_context_menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.WtopdfRemoveFileMenu,
            this.WtopdfOpenSourceMenu});
            this.wtopdf_context_menu.Name = "wtopdf_context_menu";
            this.wtopdf_context_menu.Size = new System.Drawing.Size(137, 48);
            // 
            // WtopdfRemoveFileMenu
            // 
            this.WtopdfRemoveFileMenu.Name = "WtopdfRemoveFileMenu";
            this.WtopdfRemoveFileMenu.Size = new System.Drawing.Size(136, 22);
            this.WtopdfRemoveFileMenu.Text = "移除文件";
            this.WtopdfRemoveFileMenu.Click += new System.EventHandler(this.WtopdfRemoveFileMenu_Click);
            // 
            // WtopdfOpenSourceMenu
            // 
            this.WtopdfOpenSourceMenu.Name = "WtopdfOpenSourceMenu";
            this.WtopdfOpenSourceMenu.Size = new System.Drawing.Size(136, 22);
            this.WtopdfOpenSourceMenu.Text = "打开源文件";
            this.WtopdfOpenSourceMenu.Click += new System.EventHandler(this.WtopdfOpenSourceMenu_Click);
            // 
            // wtopdf_handle_btn
            // 
            this.wtopdf_handle_btn.Image = global::PDFConverter.Properties.Resources.run;
            this.wtopdf_handle_btn.Location = new System.Drawing.Point(322, 7);
            this.wtopdf_handle_btn.Name = "wtopdf_handle_btn";
            this.wtopdf_handle_btn.Size = new System.Drawing.Size(98, 30);
            this.wtopdf_handle_btn.TabIndex = 0;
            this.wtopdf_handle_btn.Text = "开始处理";
            this.wtopdf_handle_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.wtopdf_handle_btn.UseVisualStyleBackColor = true;
            this.wtopdf_handle_btn.Click += new System.EventHandler(this.wtopdf_handle_btn_Click);
            // 
            // wtopdf_clean_btn
            // 
            this.wtopdf_clean_btn.Image = global::PDFConverter.Properties.Resources.clean;
            this.wtopdf_clean_btn.Location = new System.Drawing.Point(218, 7);
            this.wtopdf_clean_btn.Name = "wtopdf_clean_btn";
            this.wtopdf_clean_btn.Size = new System.Drawing.Size(98, 30);
            this.wtopdf_clean_btn.TabIndex = 0;
            this.wtopdf_clean_btn.Text = "清除列表";
            this.wtopdf_clean_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.wtopdf_clean_btn.UseVisualStyleBackColor = true;
            this.wtopdf_clean_btn.Click += new System.EventHandler(this.wtopdf_clean_btn_Click);
            // 
            // wtopdf_add_folder_btn
            // 
            this.wtopdf_add_folder_btn.Image = global::PDFConverter.Properties.Resources.add_folder;
            this.wtopdf_add_folder_btn.Location = new System.Drawing.Point(114, 7);
            this.wtopdf_add_folder_btn.Name = "wtopdf_add_folder_btn";
            this.wtopdf_add_folder_btn.Size = new System.Drawing.Size(98, 30);
            this.wtopdf_add_folder_btn.TabIndex = 0;
            this.wtopdf_add_folder_btn.Text = "添加文件夹";
            this.wtopdf_add_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.wtopdf_add_folder_btn.UseVisualStyleBackColor = true;
            this.wtopdf_add_folder_btn.Click += new System.EventHandler(this.wtopdf_add_folder_btn_Click);
            // 
            // wtopdf_add_file_btn
            // 
            this.wtopdf_add_file_btn.Image = global::PDFConverter.Properties.Resources.add_file;
            this.wtopdf_add_file_btn.Location = new System.Drawing.Point(10, 7);
            this.wtopdf_add_file_btn.Name = "wtopdf_add_file_btn";
            this.wtopdf_add_file_btn.Size = new System.Drawing.Size(98, 30);
            this.wtopdf_add_file_btn.TabIndex = 0;
            this.wtopdf_add_file_btn.Text = "添加文件";
            this.wtopdf_add_file_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.wtopdf_add_file_btn.UseVisualStyleBackColor = true;
            this.wtopdf_add_file_btn.Click += new System.EventHandler(this.wtopdf_add_file_btn_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.itopdf_down_label);
            this.tabPage2.Controls.Add(this.itopdf_bottom_label);
            this.tabPage2.Controls.Add(this.itopdf_up_label);
            this.tabPage2.Controls.Add(this.itopdf_top_label);
            this.tabPage2.Controls.Add(this.label20);
            this.tabPage2.Controls.Add(this.label19);
            this.tabPage2.Controls.Add(this.label18);
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Controls.Add(this.groupBox2);
            this.tabPage2.Controls.Add(this.itopdf_file_list_view);
            this.tabPage2.Controls.Add(this.itopdf_handle_btn);
            this.tabPage2.Controls.Add(this.itopdf_clean_btn);
            this.tabPage2.Controls.Add(this.itopdf_add_folder_btn);
            this.tabPage2.Controls.Add(this.itopdf_add_file_btn);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(708, 480);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // itopdf_down_label
            // 
            this.itopdf_down_label.Image = global::PDFConverter.Properties.Resources.down;
            this.itopdf_down_label.Location = new System.Drawing.Point(474, 16);
            this.itopdf_down_label.Name = "itopdf_down_label";
            this.itopdf_down_label.Size = new System.Drawing.Size(16, 16);
            this.itopdf_down_label.TabIndex = 11;
            this.toolTip1.SetToolTip(this.itopdf_down_label, "下移");
            this.itopdf_down_label.Click += new System.EventHandler(this.itopdf_down_label_Click);
            // 
            // itopdf_bottom_label
            // 
            this.itopdf_bottom_label.Image = global::PDFConverter.Properties.Resources.bottom;
            this.itopdf_bottom_label.Location = new System.Drawing.Point(496, 16);
            this.itopdf_bottom_label.Name = "itopdf_bottom_label";
            this.itopdf_bottom_label.Size = new System.Drawing.Size(16, 16);
            this.itopdf_bottom_label.TabIndex = 10;
            this.toolTip1.SetToolTip(this.itopdf_bottom_label, "置底");
            this.itopdf_bottom_label.Click += new System.EventHandler(this.itopdf_bottom_label_Click);
            // 
            // itopdf_up_label
            // 
            this.itopdf_up_label.Image = global::PDFConverter.Properties.Resources.up;
            this.itopdf_up_label.Location = new System.Drawing.Point(452, 16);
            this.itopdf_up_label.Name = "itopdf_up_label";
            this.itopdf_up_label.Size = new System.Drawing.Size(16, 16);
            this.itopdf_up_label.TabIndex = 8;
            this.toolTip1.SetToolTip(this.itopdf_up_label, "上移");
            this.itopdf_up_label.Click += new System.EventHandler(this.itopdf_up_label_Click);
            // 
            // itopdf_top_label
            // 
            this.itopdf_top_label.Image = global::PDFConverter.Properties.Resources.top;
            this.itopdf_top_label.Location = new System.Drawing.Point(430, 16);
            this.itopdf_top_label.Name = "itopdf_top_label";
            this.itopdf_top_label.Size = new System.Drawing.Size(16, 16);
            this.itopdf_top_label.TabIndex = 9;
            this.toolTip1.SetToolTip(this.itopdf_top_label, "置顶");
            this.itopdf_top_label.Click += new System.EventHandler(this.itopdf_top_label_Click);
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(496, 16);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(16, 16);
            this.label20.TabIndex = 7;
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(474, 16);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(16, 16);
            this.label19.TabIndex = 7;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(452, 16);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(16, 16);
            this.label18.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(430, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 16);
            this.label2.TabIndex = 7;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.height_pixsize_textbox);
            this.groupBox2.Controls.Add(this.width_pixsize_textbox);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.unify_pic_size_checkbox);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.itopdf_open_folder_btn);
            this.groupBox2.Controls.Add(this.itopdf_custom_folder_btn);
            this.groupBox2.Controls.Add(this.itopdf_output_input);
            this.groupBox2.Controls.Add(this.itopdf_merge_folder_radio);
            this.groupBox2.Controls.Add(this.itopdf_onebyone_radio);
            this.groupBox2.Controls.Add(this.itopdf_merge_one_radio);
            this.groupBox2.Location = new System.Drawing.Point(10, 325);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(671, 139);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "文件输出参数";
            // 
            // height_pixsize_textbox
            // 
            this.height_pixsize_textbox.Location = new System.Drawing.Point(277, 97);
            this.height_pixsize_textbox.Name = "height_pixsize_textbox";
            this.height_pixsize_textbox.Size = new System.Drawing.Size(35, 21);
            this.height_pixsize_textbox.TabIndex = 9;
            // 
            // width_pixsize_textbox
            // 
            this.width_pixsize_textbox.Location = new System.Drawing.Point(163, 97);
            this.width_pixsize_textbox.Name = "width_pixsize_textbox";
            this.width_pixsize_textbox.Size = new System.Drawing.Size(35, 21);
            this.width_pixsize_textbox.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(316, 103);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 12);
            this.label6.TabIndex = 8;
            this.label6.Text = "像素";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(257, 103);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "高";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(203, 103);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "像素";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(143, 104);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "宽";
            // 
            // unify_pic_size_checkbox
            // 
            this.unify_pic_size_checkbox.AutoSize = true;
            this.unify_pic_size_checkbox.Location = new System.Drawing.Point(28, 101);
            this.unify_pic_size_checkbox.Name = "unify_pic_size_checkbox";
            this.unify_pic_size_checkbox.Size = new System.Drawing.Size(96, 16);
            this.unify_pic_size_checkbox.TabIndex = 7;
            this.unify_pic_size_checkbox.Text = "统一图片尺寸";
            this.unify_pic_size_checkbox.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 62);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "输出文件";
            // 
            // itopdf_open_folder_btn
            // 
            this.itopdf_open_folder_btn.Image = global::PDFConverter.Properties.Resources.open_folder;
            this.itopdf_open_folder_btn.Location = new System.Drawing.Point(535, 55);
            this.itopdf_open_folder_btn.Name = "itopdf_open_folder_btn";
            this.itopdf_open_folder_btn.Size = new System.Drawing.Size(88, 23);
            this.itopdf_open_folder_btn.TabIndex = 2;
            this.itopdf_open_folder_btn.Text = "打开目录";
            this.itopdf_open_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.itopdf_open_folder_btn.UseVisualStyleBackColor = true;
            this.itopdf_open_folder_btn.Click += new System.EventHandler(this.itopdf_open_folder_btn_Click);
            // 
            // itopdf_custom_folder_btn
            // 
            this.itopdf_custom_folder_btn.Image = global::PDFConverter.Properties.Resources.open_folder;
            this.itopdf_custom_folder_btn.Location = new System.Drawing.Point(431, 55);
            this.itopdf_custom_folder_btn.Name = "itopdf_custom_folder_btn";
            this.itopdf_custom_folder_btn.Size = new System.Drawing.Size(100, 23);
            this.itopdf_custom_folder_btn.TabIndex = 2;
            this.itopdf_custom_folder_btn.Text = "自定义目录";
            this.itopdf_custom_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.itopdf_custom_folder_btn.UseVisualStyleBackColor = true;
            this.itopdf_custom_folder_btn.Click += new System.EventHandler(this.itopdf_custom_folder_btn_Click);
            // 
            // itopdf_output_input
            // 
            this.itopdf_output_input.Location = new System.Drawing.Point(90, 57);
            this.itopdf_output_input.Name = "itopdf_output_input";
            this.itopdf_output_input.ReadOnly = true;
            this.itopdf_output_input.Size = new System.Drawing.Size(335, 21);
            this.itopdf_output_input.TabIndex = 1;
            this.itopdf_output_input.Text = "C:\\DocumentOutput";
            // 
            // itopdf_merge_folder_radio
            // 
            this.itopdf_merge_folder_radio.AutoSize = true;
            this.itopdf_merge_folder_radio.Location = new System.Drawing.Point(324, 24);
            this.itopdf_merge_folder_radio.Name = "itopdf_merge_folder_radio";
            this.itopdf_merge_folder_radio.Size = new System.Drawing.Size(305, 16);
            this.itopdf_merge_folder_radio.TabIndex = 0;
            this.itopdf_merge_folder_radio.Text = "按文件夹合并（一个图片文件夹合并到一个PDF文件）";
            this.itopdf_merge_folder_radio.UseVisualStyleBackColor = true;
            this.itopdf_merge_folder_radio.CheckedChanged += new System.EventHandler(this.itopdf_merge_folder_radio_CheckedChanged);
            // 
            // itopdf_onebyone_radio
            // 
            this.itopdf_onebyone_radio.AutoSize = true;
            this.itopdf_onebyone_radio.Location = new System.Drawing.Point(191, 24);
            this.itopdf_onebyone_radio.Name = "itopdf_onebyone_radio";
            this.itopdf_onebyone_radio.Size = new System.Drawing.Size(125, 16);
            this.itopdf_onebyone_radio.TabIndex = 0;
            this.itopdf_onebyone_radio.Text = "逐个转换到PDF文件";
            this.itopdf_onebyone_radio.UseVisualStyleBackColor = true;
            this.itopdf_onebyone_radio.CheckedChanged += new System.EventHandler(this.itopdf_onebyone_radio_CheckedChanged);
            // 
            // itopdf_merge_one_radio
            // 
            this.itopdf_merge_one_radio.AutoSize = true;
            this.itopdf_merge_one_radio.Checked = true;
            this.itopdf_merge_one_radio.Location = new System.Drawing.Point(28, 24);
            this.itopdf_merge_one_radio.Name = "itopdf_merge_one_radio";
            this.itopdf_merge_one_radio.Size = new System.Drawing.Size(161, 16);
            this.itopdf_merge_one_radio.TabIndex = 0;
            this.itopdf_merge_one_radio.TabStop = true;
            this.itopdf_merge_one_radio.Text = "合并输出到一个PDF文件中";
            this.itopdf_merge_one_radio.UseVisualStyleBackColor = true;
            // 
            // itopdf_file_list_view
            // 
            this.itopdf_file_list_view.ContextMenuStrip = this.itopdf_context_menu;
            this.itopdf_file_list_view.Location = new System.Drawing.Point(10, 44);
            this.itopdf_file_list_view.Name = "itopdf_file_list_view";
            this.itopdf_file_list_view.Size = new System.Drawing.Size(671, 275);
            this.itopdf_file_list_view.TabIndex = 5;
            this.itopdf_file_list_view.UseCompatibleStateImageBehavior = false;
            // 
            // itopdf_context_menu
            // 
            this.itopdf_context_menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ItopdfRemoveFileMenu,
            this.ItopdfOpenSourceMenu});
            this.itopdf_context_menu.Name = "itopdf_context_menu";
            this.itopdf_context_menu.Size = new System.Drawing.Size(137, 48);
            // 
            // ItopdfRemoveFileMenu
            // 
            this.ItopdfRemoveFileMenu.Name = "ItopdfRemoveFileMenu";
            this.ItopdfRemoveFileMenu.Size = new System.Drawing.Size(136, 22);
            this.ItopdfRemoveFileMenu.Text = "移除文件";
            this.ItopdfRemoveFileMenu.Click += new System.EventHandler(this.ItopdfRemoveFileMenu_Click);
            // 
            // ItopdfOpenSourceMenu
            // 
            this.ItopdfOpenSourceMenu.Name = "ItopdfOpenSourceMenu";
            this.ItopdfOpenSourceMenu.Size = new System.Drawing.Size(136, 22);
            this.ItopdfOpenSourceMenu.Text = "打开源文件";
            this.ItopdfOpenSourceMenu.Click += new System.EventHandler(this.ItopdfOpenSourceMenu_Click);
            // 
            // itopdf_handle_btn
            // 
            this.itopdf_handle_btn.Image = global::PDFConverter.Properties.Resources.run;
            this.itopdf_handle_btn.Location = new System.Drawing.Point(322, 7);
            this.itopdf_handle_btn.Name = "itopdf_handle_btn";
            this.itopdf_handle_btn.Size = new System.Drawing.Size(98, 30);
            this.itopdf_handle_btn.TabIndex = 3;
            this.itopdf_handle_btn.Text = "开始处理";
            this.itopdf_handle_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.itopdf_handle_btn.UseVisualStyleBackColor = true;
            this.itopdf_handle_btn.Click += new System.EventHandler(this.itopdf_handle_btn_Click);
            // 
            // itopdf_clean_btn
            // 
            this.itopdf_clean_btn.Image = global::PDFConverter.Properties.Resources.clean;
            this.itopdf_clean_btn.Location = new System.Drawing.Point(218, 7);
            this.itopdf_clean_btn.Name = "itopdf_clean_btn";
            this.itopdf_clean_btn.Size = new System.Drawing.Size(98, 30);
            this.itopdf_clean_btn.TabIndex = 4;
            this.itopdf_clean_btn.Text = "清除列表";
            this.itopdf_clean_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.itopdf_clean_btn.UseVisualStyleBackColor = true;
            this.itopdf_clean_btn.Click += new System.EventHandler(this.itopdf_clean_btn_Click);
            // 
            // itopdf_add_folder_btn
            // 
            this.itopdf_add_folder_btn.Image = global::PDFConverter.Properties.Resources.add_folder;
            this.itopdf_add_folder_btn.Location = new System.Drawing.Point(114, 7);
            this.itopdf_add_folder_btn.Name = "itopdf_add_folder_btn";
            this.itopdf_add_folder_btn.Size = new System.Drawing.Size(98, 30);
            this.itopdf_add_folder_btn.TabIndex = 1;
            this.itopdf_add_folder_btn.Text = "添加文件夹";
            this.itopdf_add_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.itopdf_add_folder_btn.UseVisualStyleBackColor = true;
            this.itopdf_add_folder_btn.Click += new System.EventHandler(this.itopdf_add_folder_btn_Click);
            // 
            // itopdf_add_file_btn
            // 
            this.itopdf_add_file_btn.Image = global::PDFConverter.Properties.Resources.add_file;
            this.itopdf_add_file_btn.Location = new System.Drawing.Point(10, 7);
            this.itopdf_add_file_btn.Name = "itopdf_add_file_btn";
            this.itopdf_add_file_btn.Size = new System.Drawing.Size(98, 30);
            this.itopdf_add_file_btn.TabIndex = 2;
            this.itopdf_add_file_btn.Text = "添加文件";
            this.itopdf_add_file_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.itopdf_add_file_btn.UseVisualStyleBackColor = true;
            this.itopdf_add_file_btn.Click += new System.EventHandler(this.itopdf_add_file_btn_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.groupBox3);
            this.tabPage3.Controls.Add(this.otopdf_file_list_view);
            this.tabPage3.Controls.Add(this.otopdf_handle_btn);
            this.tabPage3.Controls.Add(this.otopdf_clean_btn);
            this.tabPage3.Controls.Add(this.otopdf_add_folder_btn);
            this.tabPage3.Controls.Add(this.otopdf_add_file_btn);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(708, 480);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.otopdf_retain_struct_checkbox);
            this.groupBox3.Controls.Add(this.otopdf_open_folder_btn);
            this.groupBox3.Controls.Add(this.otopdf_custom_folder_btn);
            this.groupBox3.Controls.Add(this.otopdf_ouput_input);
            this.groupBox3.Controls.Add(this.otopdf_other_folder_radio);
            this.groupBox3.Controls.Add(this.otopdff_origin_folder_radio);
            this.groupBox3.Location = new System.Drawing.Point(14, 329);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(671, 139);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "文件输出到";
            // 
            // otopdf_retain_struct_checkbox
            // 
            this.otopdf_retain_struct_checkbox.AutoSize = true;
            this.otopdf_retain_struct_checkbox.Location = new System.Drawing.Point(216, 85);
            this.otopdf_retain_struct_checkbox.Name = "otopdf_retain_struct_checkbox";
            this.otopdf_retain_struct_checkbox.Size = new System.Drawing.Size(120, 16);
            this.otopdf_retain_struct_checkbox.TabIndex = 3;
            this.otopdf_retain_struct_checkbox.Text = "保留源文件夹结构";
            this.otopdf_retain_struct_checkbox.UseVisualStyleBackColor = true;
            // 
            // otopdf_open_folder_btn
            // 
            this.otopdf_open_folder_btn.Image = global::PDFConverter.Properties.Resources.open_folder;
            this.otopdf_open_folder_btn.Location = new System.Drawing.Point(575, 31);
            this.otopdf_open_folder_btn.Name = "otopdf_open_folder_btn";
            this.otopdf_open_folder_btn.Size = new System.Drawing.Size(88, 23);
            this.otopdf_open_folder_btn.TabIndex = 2;
            this.otopdf_open_folder_btn.Text = "打开目录";
            this.otopdf_open_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.otopdf_open_folder_btn.UseVisualStyleBackColor = true;
            this.otopdf_open_folder_btn.Click += new System.EventHandler(this.otopdf_open_folder_btn_Click);
            // 
            // otopdf_custom_folder_btn
            // 
            this.otopdf_custom_folder_btn.Image = global::PDFConverter.Properties.Resources.open_folder;
            this.otopdf_custom_folder_btn.Location = new System.Drawing.Point(471, 31);
            this.otopdf_custom_folder_btn.Name = "otopdf_custom_folder_btn";
            this.otopdf_custom_folder_btn.Size = new System.Drawing.Size(100, 23);
            this.otopdf_custom_folder_btn.TabIndex = 2;
            this.otopdf_custom_folder_btn.Text = "自定义目录";
            this.otopdf_custom_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.otopdf_custom_folder_btn.UseVisualStyleBackColor = true;
            this.otopdf_custom_folder_btn.Click += new System.EventHandler(this.otopdf_custom_folder_btn_Click);
            // 
            // otopdf_ouput_input
            // 
            this.otopdf_ouput_input.Location = new System.Drawing.Point(216, 33);
            this.otopdf_ouput_input.Name = "otopdf_ouput_input";
            this.otopdf_ouput_input.ReadOnly = true;
            this.otopdf_ouput_input.Size = new System.Drawing.Size(252, 21);
            this.otopdf_ouput_input.TabIndex = 1;
            this.otopdf_ouput_input.Text = "C:\\DocumentOutput";
            // 
            // otopdf_other_folder_radio
            // 
            this.otopdf_other_folder_radio.AutoSize = true;
            this.otopdf_other_folder_radio.Checked = true;
            this.otopdf_other_folder_radio.Location = new System.Drawing.Point(132, 38);
            this.otopdf_other_folder_radio.Name = "otopdf_other_folder_radio";
            this.otopdf_other_folder_radio.Size = new System.Drawing.Size(83, 16);
            this.otopdf_other_folder_radio.TabIndex = 0;
            this.otopdf_other_folder_radio.TabStop = true;
            this.otopdf_other_folder_radio.Text = "其他文件夹";
            this.otopdf_other_folder_radio.UseVisualStyleBackColor = true;
            // 
            // otopdff_origin_folder_radio
            // 
            this.otopdff_origin_folder_radio.AutoSize = true;
            this.otopdff_origin_folder_radio.Location = new System.Drawing.Point(26, 38);
            this.otopdff_origin_folder_radio.Name = "otopdff_origin_folder_radio";
            this.otopdff_origin_folder_radio.Size = new System.Drawing.Size(71, 16);
            this.otopdff_origin_folder_radio.TabIndex = 0;
            this.otopdff_origin_folder_radio.Text = "原文件夹";
            this.otopdff_origin_folder_radio.UseVisualStyleBackColor = true;
            // 
            // otopdf_file_list_view
            // 
            this.otopdf_file_list_view.ContextMenuStrip = this.otopdf_context_menu;
            this.otopdf_file_list_view.Location = new System.Drawing.Point(14, 48);
            this.otopdf_file_list_view.Name = "otopdf_file_list_view";
            this.otopdf_file_list_view.Size = new System.Drawing.Size(671, 275);
            this.otopdf_file_list_view.TabIndex = 7;
            this.otopdf_file_list_view.UseCompatibleStateImageBehavior = false;
            // 
            // otopdf_context_menu
            // 
            this.otopdf_context_menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OtopdfRemoveFileMenu,
            this.OtopdfOpenSourceMenu});
            this.otopdf_context_menu.Name = "contextMenuStrip1";
            this.otopdf_context_menu.Size = new System.Drawing.Size(137, 48);
            // 
            // OtopdfRemoveFileMenu
            // 
            this.OtopdfRemoveFileMenu.Name = "OtopdfRemoveFileMenu";
            this.OtopdfRemoveFileMenu.Size = new System.Drawing.Size(136, 22);
            this.OtopdfRemoveFileMenu.Text = "移除文件";
            this.OtopdfRemoveFileMenu.Click += new System.EventHandler(this.OtopdfRemoveFileMenu_Click);
            // 
            // OtopdfOpenSourceMenu
            // 
            this.OtopdfOpenSourceMenu.Name = "OtopdfOpenSourceMenu";
            this.OtopdfOpenSourceMenu.Size = new System.Drawing.Size(136, 22);
            this.OtopdfOpenSourceMenu.Text = "打开源文件";
            this.OtopdfOpenSourceMenu.Click += new System.EventHandler(this.OtopdfOpenSourceMenu_Click);
            // 
            // otopdf_handle_btn
            // 
            this.otopdf_handle_btn.Image = global::PDFConverter.Properties.Resources.run;
            this.otopdf_handle_btn.Location = new System.Drawing.Point(322, 7);
            this.otopdf_handle_btn.Name = "otopdf_handle_btn";
            this.otopdf_handle_btn.Size = new System.Drawing.Size(98, 30);
            this.otopdf_handle_btn.TabIndex = 6;
            this.otopdf_handle_btn.Text = "开始处理";
            this.otopdf_handle_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.otopdf_handle_btn.UseVisualStyleBackColor = true;
            this.otopdf_handle_btn.Click += new System.EventHandler(this.otopdf_handle_btn_Click);
            // 
            // otopdf_clean_btn
            // 
            this.otopdf_clean_btn.Image = global::PDFConverter.Properties.Resources.clean;
            this.otopdf_clean_btn.Location = new System.Drawing.Point(218, 7);
            this.otopdf_clean_btn.Name = "otopdf_clean_btn";
            this.otopdf_clean_btn.Size = new System.Drawing.Size(98, 30);
            this.otopdf_clean_btn.TabIndex = 3;
            this.otopdf_clean_btn.Text = "清除列表";
            this.otopdf_clean_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.otopdf_clean_btn.UseVisualStyleBackColor = true;
            this.otopdf_clean_btn.Click += new System.EventHandler(this.otopdf_clean_btn_Click);
            // 
            // otopdf_add_folder_btn
            // 
            this.otopdf_add_folder_btn.Image = global::PDFConverter.Properties.Resources.add_folder;
            this.otopdf_add_folder_btn.Location = new System.Drawing.Point(114, 7);
            this.otopdf_add_folder_btn.Name = "otopdf_add_folder_btn";
            this.otopdf_add_folder_btn.Size = new System.Drawing.Size(98, 30);
            this.otopdf_add_folder_btn.TabIndex = 4;
            this.otopdf_add_folder_btn.Text = "添加文件夹";
            this.otopdf_add_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.otopdf_add_folder_btn.UseVisualStyleBackColor = true;
            this.otopdf_add_folder_btn.Click += new System.EventHandler(this.otopdf_add_folder_btn_Click);
            // 
            // otopdf_add_file_btn
            // 
            this.otopdf_add_file_btn.Image = global::PDFConverter.Properties.Resources.add_file;
            this.otopdf_add_file_btn.Location = new System.Drawing.Point(10, 7);
            this.otopdf_add_file_btn.Name = "otopdf_add_file_btn";
            this.otopdf_add_file_btn.Size = new System.Drawing.Size(98, 30);
            this.otopdf_add_file_btn.TabIndex = 5;
            this.otopdf_add_file_btn.Text = "添加文件";
            this.otopdf_add_file_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.otopdf_add_file_btn.UseVisualStyleBackColor = true;
            this.otopdf_add_file_btn.Click += new System.EventHandler(this.otopdf_add_file_btn_Click);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.groupBox4);
            this.tabPage4.Controls.Add(this.pdftoword_files_list_view);
            this.tabPage4.Controls.Add(this.pdftoword_handle_btn);
            this.tabPage4.Controls.Add(this.pdftoword_clean_btn);
            this.tabPage4.Controls.Add(this.pdftoword_add_folder_btn);
            this.tabPage4.Controls.Add(this.pdftoword_add_file_btn);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(708, 480);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.pdftoword_retain_struct_checkbox);
            this.groupBox4.Controls.Add(this.pdftoword_open_folder_btn);
            this.groupBox4.Controls.Add(this.pdftoword_custom_folder_btn);
            this.groupBox4.Controls.Add(this.pdftoword_output_folder_input);
            this.groupBox4.Controls.Add(this.pdftoword_other_folder_radio);
            this.groupBox4.Controls.Add(this.pdftoword_orgin_folder_radio);
            this.groupBox4.Location = new System.Drawing.Point(10, 325);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(671, 139);
            this.groupBox4.TabIndex = 14;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "文件输出到";
            // 
            // pdftoword_retain_struct_checkbox
            // 
            this.pdftoword_retain_struct_checkbox.AutoSize = true;
            this.pdftoword_retain_struct_checkbox.Location = new System.Drawing.Point(216, 83);
            this.pdftoword_retain_struct_checkbox.Name = "pdftoword_retain_struct_checkbox";
            this.pdftoword_retain_struct_checkbox.Size = new System.Drawing.Size(120, 16);
            this.pdftoword_retain_struct_checkbox.TabIndex = 3;
            this.pdftoword_retain_struct_checkbox.Text = "保留源文件夹结构";
            this.pdftoword_retain_struct_checkbox.UseVisualStyleBackColor = true;
            // 
            // pdftoword_open_folder_btn
            // 
            this.pdftoword_open_folder_btn.Image = global::PDFConverter.Properties.Resources.open_folder;
            this.pdftoword_open_folder_btn.Location = new System.Drawing.Point(575, 31);
            this.pdftoword_open_folder_btn.Name = "pdftoword_open_folder_btn";
            this.pdftoword_open_folder_btn.Size = new System.Drawing.Size(88, 23);
            this.pdftoword_open_folder_btn.TabIndex = 2;
            this.pdftoword_open_folder_btn.Text = "打开目录";
            this.pdftoword_open_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdftoword_open_folder_btn.UseVisualStyleBackColor = true;
            this.pdftoword_open_folder_btn.Click += new System.EventHandler(this.pdftoword_open_folder_btn_Click);
            // 
            // pdftoword_custom_folder_btn
            // 
            this.pdftoword_custom_folder_btn.Image = global::PDFConverter.Properties.Resources.open_folder;
            this.pdftoword_custom_folder_btn.Location = new System.Drawing.Point(471, 31);
            this.pdftoword_custom_folder_btn.Name = "pdftoword_custom_folder_btn";
            this.pdftoword_custom_folder_btn.Size = new System.Drawing.Size(100, 23);
            this.pdftoword_custom_folder_btn.TabIndex = 2;
            this.pdftoword_custom_folder_btn.Text = "自定义目录";
            this.pdftoword_custom_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdftoword_custom_folder_btn.UseVisualStyleBackColor = true;
            this.pdftoword_custom_folder_btn.Click += new System.EventHandler(this.pdftoword_custom_folder_btn_Click);
            // 
            // pdftoword_output_folder_input
            // 
            this.pdftoword_output_folder_input.Location = new System.Drawing.Point(216, 33);
            this.pdftoword_output_folder_input.Name = "pdftoword_output_folder_input";
            this.pdftoword_output_folder_input.ReadOnly = true;
            this.pdftoword_output_folder_input.Size = new System.Drawing.Size(252, 21);
            this.pdftoword_output_folder_input.TabIndex = 1;
            this.pdftoword_output_folder_input.Text = "C:\\DocumentOutput";
            // 
            // pdftoword_other_folder_radio
            // 
            this.pdftoword_other_folder_radio.AutoSize = true;
            this.pdftoword_other_folder_radio.Checked = true;
            this.pdftoword_other_folder_radio.Location = new System.Drawing.Point(132, 38);
            this.pdftoword_other_folder_radio.Name = "pdftoword_other_folder_radio";
            this.pdftoword_other_folder_radio.Size = new System.Drawing.Size(83, 16);
            this.pdftoword_other_folder_radio.TabIndex = 0;
            this.pdftoword_other_folder_radio.TabStop = true;
            this.pdftoword_other_folder_radio.Text = "其他文件夹";
            this.pdftoword_other_folder_radio.UseVisualStyleBackColor = true;
            // 
            // pdftoword_orgin_folder_radio
            // 
            this.pdftoword_orgin_folder_radio.AutoSize = true;
            this.pdftoword_orgin_folder_radio.Location = new System.Drawing.Point(26, 38);
            this.pdftoword_orgin_folder_radio.Name = "pdftoword_orgin_folder_radio";
            this.pdftoword_orgin_folder_radio.Size = new System.Drawing.Size(71, 16);
            this.pdftoword_orgin_folder_radio.TabIndex = 0;
            this.pdftoword_orgin_folder_radio.Text = "原文件夹";
            this.pdftoword_orgin_folder_radio.UseVisualStyleBackColor = true;
            // 
            // pdftoword_files_list_view
            // 
            this.pdftoword_files_list_view.ContextMenuStrip = this.pdftoword_context_menu;
            this.pdftoword_files_list_view.Location = new System.Drawing.Point(10, 44);
            this.pdftoword_files_list_view.Name = "pdftoword_files_list_view";
            this.pdftoword_files_list_view.Size = new System.Drawing.Size(671, 275);
            this.pdftoword_files_list_view.TabIndex = 13;
            this.pdftoword_files_list_view.UseCompatibleStateImageBehavior = false;
            // 
            // pdftoword_context_menu
            // 
            this.pdftoword_context_menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PdftowordRemoveFileMenu,
            this.PdftowordOpenSourceMenu});
            this.pdftoword_context_menu.Name = "pdftoword_context_menu";
            this.pdftoword_context_menu.Size = new System.Drawing.Size(137, 48);
            // 
            // PdftowordRemoveFileMenu
            // 
            this.PdftowordRemoveFileMenu.Name = "PdftowordRemoveFileMenu";
            this.PdftowordRemoveFileMenu.Size = new System.Drawing.Size(136, 22);
            this.PdftowordRemoveFileMenu.Text = "移除文件";
            this.PdftowordRemoveFileMenu.Click += new System.EventHandler(this.PdftowordRemoveFileMenu_Click);
            // 
            // PdftowordOpenSourceMenu
            // 
            this.PdftowordOpenSourceMenu.Name = "PdftowordOpenSourceMenu";
            this.PdftowordOpenSourceMenu.Size = new System.Drawing.Size(136, 22);
            this.PdftowordOpenSourceMenu.Text = "打开源文件";
            this.PdftowordOpenSourceMenu.Click += new System.EventHandler(this.PdftowordOpenSourceMenu_Click);
            // 
            // pdftoword_handle_btn
            // 
            this.pdftoword_handle_btn.Image = global::PDFConverter.Properties.Resources.run;
            this.pdftoword_handle_btn.Location = new System.Drawing.Point(322, 7);
            this.pdftoword_handle_btn.Name = "pdftoword_handle_btn";
            this.pdftoword_handle_btn.Size = new System.Drawing.Size(98, 30);
            this.pdftoword_handle_btn.TabIndex = 12;
            this.pdftoword_handle_btn.Text = "开始处理";
            this.pdftoword_handle_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdftoword_handle_btn.UseVisualStyleBackColor = true;
            this.pdftoword_handle_btn.Click += new System.EventHandler(this.pdftoword_handle_btn_Click);
            // 
            // pdftoword_clean_btn
            // 
            this.pdftoword_clean_btn.Image = global::PDFConverter.Properties.Resources.clean;
            this.pdftoword_clean_btn.Location = new System.Drawing.Point(218, 7);
            this.pdftoword_clean_btn.Name = "pdftoword_clean_btn";
            this.pdftoword_clean_btn.Size = new System.Drawing.Size(98, 30);
            this.pdftoword_clean_btn.TabIndex = 9;
            this.pdftoword_clean_btn.Text = "清除列表";
            this.pdftoword_clean_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdftoword_clean_btn.UseVisualStyleBackColor = true;
            this.pdftoword_clean_btn.Click += new System.EventHandler(this.pdftoword_clean_btn_Click);
            // 
            // pdftoword_add_folder_btn
            // 
            this.pdftoword_add_folder_btn.Image = global::PDFConverter.Properties.Resources.add_folder;
            this.pdftoword_add_folder_btn.Location = new System.Drawing.Point(114, 7);
            this.pdftoword_add_folder_btn.Name = "pdftoword_add_folder_btn";
            this.pdftoword_add_folder_btn.Size = new System.Drawing.Size(98, 30);
            this.pdftoword_add_folder_btn.TabIndex = 10;
            this.pdftoword_add_folder_btn.Text = "添加文件夹";
            this.pdftoword_add_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdftoword_add_folder_btn.UseVisualStyleBackColor = true;
            this.pdftoword_add_folder_btn.Click += new System.EventHandler(this.pdftoword_add_folder_btn_Click);
            // 
            // pdftoword_add_file_btn
            // 
            this.pdftoword_add_file_btn.Image = global::PDFConverter.Properties.Resources.add_file;
            this.pdftoword_add_file_btn.Location = new System.Drawing.Point(10, 7);
            this.pdftoword_add_file_btn.Name = "pdftoword_add_file_btn";
            this.pdftoword_add_file_btn.Size = new System.Drawing.Size(98, 30);
            this.pdftoword_add_file_btn.TabIndex = 11;
            this.pdftoword_add_file_btn.Text = "添加文件";
            this.pdftoword_add_file_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdftoword_add_file_btn.UseVisualStyleBackColor = true;
            this.pdftoword_add_file_btn.Click += new System.EventHandler(this.pdftoword_add_file_btn_Click);
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.groupBox5);
            this.tabPage5.Controls.Add(this.pdftoimg_files_list_view);
            this.tabPage5.Controls.Add(this.pdftoimg_handle_btn);
            this.tabPage5.Controls.Add(this.pdftoimg_clean_btn);
            this.tabPage5.Controls.Add(this.pdftoimg_add_folder_btn);
            this.tabPage5.Controls.Add(this.pdftoimg_add_file_btn);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new System.Drawing.Size(708, 480);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.pdftoimg_filename_folder_checkbox);
            this.groupBox5.Controls.Add(this.pdftoimg_retain_struct_checkbox);
            this.groupBox5.Controls.Add(this.pdftoimg_open_folder_btn);
            this.groupBox5.Controls.Add(this.pdftoimg_custom_folder_btn);
            this.groupBox5.Controls.Add(this.pdftoimg_output_input);
            this.groupBox5.Controls.Add(this.pdftoimg_other_folder_radio);
            this.groupBox5.Controls.Add(this.pdftoimg_origin_folder_radio);
            this.groupBox5.Location = new System.Drawing.Point(10, 325);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(671, 139);
            this.groupBox5.TabIndex = 14;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "文件输出到";
            // 
            // pdftoimg_filename_folder_checkbox
            // 
            this.pdftoimg_filename_folder_checkbox.AutoSize = true;
            this.pdftoimg_filename_folder_checkbox.Checked = true;
            this.pdftoimg_filename_folder_checkbox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.pdftoimg_filename_folder_checkbox.Location = new System.Drawing.Point(355, 84);
            this.pdftoimg_filename_folder_checkbox.Name = "pdftoimg_filename_folder_checkbox";
            this.pdftoimg_filename_folder_checkbox.Size = new System.Drawing.Size(246, 16);
            this.pdftoimg_filename_folder_checkbox.TabIndex = 4;
            this.pdftoimg_filename_folder_checkbox.Text = "图片存放在以PDF文件名命名的子文件夹中";
            this.pdftoimg_filename_folder_checkbox.UseVisualStyleBackColor = true;
            // 
            // pdftoimg_retain_struct_checkbox
            // 
            this.pdftoimg_retain_struct_checkbox.AutoSize = true;
            this.pdftoimg_retain_struct_checkbox.Location = new System.Drawing.Point(216, 85);
            this.pdftoimg_retain_struct_checkbox.Name = "pdftoimg_retain_struct_checkbox";
            this.pdftoimg_retain_struct_checkbox.Size = new System.Drawing.Size(120, 16);
            this.pdftoimg_retain_struct_checkbox.TabIndex = 3;
            this.pdftoimg_retain_struct_checkbox.Text = "保留源文件夹结构";
            this.pdftoimg_retain_struct_checkbox.UseVisualStyleBackColor = true;
            // 
            // pdftoimg_open_folder_btn
            // 
            this.pdftoimg_open_folder_btn.Image = global::PDFConverter.Properties.Resources.open_folder;
            this.pdftoimg_open_folder_btn.Location = new System.Drawing.Point(575, 31);
            this.pdftoimg_open_folder_btn.Name = "pdftoimg_open_folder_btn";
            this.pdftoimg_open_folder_btn.Size = new System.Drawing.Size(88, 23);
            this.pdftoimg_open_folder_btn.TabIndex = 2;
            this.pdftoimg_open_folder_btn.Text = "打开目录";
            this.pdftoimg_open_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdftoimg_open_folder_btn.UseVisualStyleBackColor = true;
            this.pdftoimg_open_folder_btn.Click += new System.EventHandler(this.pdftoimg_open_folder_btn_Click);
            // 
            // pdftoimg_custom_folder_btn
            // 
            this.pdftoimg_custom_folder_btn.Image = global::PDFConverter.Properties.Resources.open_folder;
            this.pdftoimg_custom_folder_btn.Location = new System.Drawing.Point(471, 31);
            this.pdftoimg_custom_folder_btn.Name = "pdftoimg_custom_folder_btn";
            this.pdftoimg_custom_folder_btn.Size = new System.Drawing.Size(100, 23);
            this.pdftoimg_custom_folder_btn.TabIndex = 2;
            this.pdftoimg_custom_folder_btn.Text = "自定义目录";
            this.pdftoimg_custom_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdftoimg_custom_folder_btn.UseVisualStyleBackColor = true;
            this.pdftoimg_custom_folder_btn.Click += new System.EventHandler(this.pdftoimg_custom_folder_btn_Click);
            // 
            // pdftoimg_output_input
            // 
            this.pdftoimg_output_input.Location = new System.Drawing.Point(216, 33);
            this.pdftoimg_output_input.Name = "pdftoimg_output_input";
            this.pdftoimg_output_input.ReadOnly = true;
            this.pdftoimg_output_input.Size = new System.Drawing.Size(252, 21);
            this.pdftoimg_output_input.TabIndex = 1;
            this.pdftoimg_output_input.Text = "C:\\DocumentOutput";
            // 
            // pdftoimg_other_folder_radio
            // 
            this.pdftoimg_other_folder_radio.AutoSize = true;
            this.pdftoimg_other_folder_radio.Checked = true;
            this.pdftoimg_other_folder_radio.Location = new System.Drawing.Point(132, 38);
            this.pdftoimg_other_folder_radio.Name = "pdftoimg_other_folder_radio";
            this.pdftoimg_other_folder_radio.Size = new System.Drawing.Size(83, 16);
            this.pdftoimg_other_folder_radio.TabIndex = 0;
            this.pdftoimg_other_folder_radio.TabStop = true;
            this.pdftoimg_other_folder_radio.Text = "其他文件夹";
            this.pdftoimg_other_folder_radio.UseVisualStyleBackColor = true;
            // 
            // pdftoimg_origin_folder_radio
            // 
            this.pdftoimg_origin_folder_radio.AutoSize = true;
            this.pdftoimg_origin_folder_radio.Location = new System.Drawing.Point(26, 38);
            this.pdftoimg_origin_folder_radio.Name = "pdftoimg_origin_folder_radio";
            this.pdftoimg_origin_folder_radio.Size = new System.Drawing.Size(71, 16);
            this.pdftoimg_origin_folder_radio.TabIndex = 0;
            this.pdftoimg_origin_folder_radio.Text = "原文件夹";
            this.pdftoimg_origin_folder_radio.UseVisualStyleBackColor = true;
            // 
            // pdftoimg_files_list_view
            // 
            this.pdftoimg_files_list_view.ContextMenuStrip = this.pdftoimg_context_menu;
            this.pdftoimg_files_list_view.Location = new System.Drawing.Point(10, 44);
            this.pdftoimg_files_list_view.Name = "pdftoimg_files_list_view";
            this.pdftoimg_files_list_view.Size = new System.Drawing.Size(671, 275);
            this.pdftoimg_files_list_view.TabIndex = 13;
            this.pdftoimg_files_list_view.UseCompatibleStateImageBehavior = false;
            // 
            // pdftoimg_context_menu
            // 
            this.pdftoimg_context_menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PdftoimgRemoveFileMenu,
            this.PdftoimgOpenSourceMenu});
            this.pdftoimg_context_menu.Name = "pdftoimg_context_menu";
            this.pdftoimg_context_menu.Size = new System.Drawing.Size(137, 48);
            // 
            // PdftoimgRemoveFileMenu
            // 
            this.PdftoimgRemoveFileMenu.Name = "PdftoimgRemoveFileMenu";
            this.PdftoimgRemoveFileMenu.Size = new System.Drawing.Size(136, 22);
            this.PdftoimgRemoveFileMenu.Text = "移除文件";
            this.PdftoimgRemoveFileMenu.Click += new System.EventHandler(this.PdftoimgRemoveFileMenu_Click);
            // 
            // PdftoimgOpenSourceMenu
            // 
            this.PdftoimgOpenSourceMenu.Name = "PdftoimgOpenSourceMenu";
            this.PdftoimgOpenSourceMenu.Size = new System.Drawing.Size(136, 22);
            this.PdftoimgOpenSourceMenu.Text = "打开源文件";
            this.PdftoimgOpenSourceMenu.Click += new System.EventHandler(this.PdftoimgOpenSourceMenu_Click);
            // 
            // pdftoimg_handle_btn
            // 
            this.pdftoimg_handle_btn.Image = global::PDFConverter.Properties.Resources.run;
            this.pdftoimg_handle_btn.Location = new System.Drawing.Point(322, 7);
            this.pdftoimg_handle_btn.Name = "pdftoimg_handle_btn";
            this.pdftoimg_handle_btn.Size = new System.Drawing.Size(98, 30);
            this.pdftoimg_handle_btn.TabIndex = 12;
            this.pdftoimg_handle_btn.Text = "开始处理";
            this.pdftoimg_handle_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdftoimg_handle_btn.UseVisualStyleBackColor = true;
            this.pdftoimg_handle_btn.Click += new System.EventHandler(this.pdftoimg_handle_btn_Click);
            // 
            // pdftoimg_clean_btn
            // 
            this.pdftoimg_clean_btn.Image = global::PDFConverter.Properties.Resources.clean;
            this.pdftoimg_clean_btn.Location = new System.Drawing.Point(218, 7);
            this.pdftoimg_clean_btn.Name = "pdftoimg_clean_btn";
            this.pdftoimg_clean_btn.Size = new System.Drawing.Size(98, 30);
            this.pdftoimg_clean_btn.TabIndex = 9;
            this.pdftoimg_clean_btn.Text = "清除列表";
            this.pdftoimg_clean_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdftoimg_clean_btn.UseVisualStyleBackColor = true;
            this.pdftoimg_clean_btn.Click += new System.EventHandler(this.pdftoimg_clean_btn_Click);
            // 
            // pdftoimg_add_folder_btn
            // 
            this.pdftoimg_add_folder_btn.Image = global::PDFConverter.Properties.Resources.add_folder;
            this.pdftoimg_add_folder_btn.Location = new System.Drawing.Point(114, 7);
            this.pdftoimg_add_folder_btn.Name = "pdftoimg_add_folder_btn";
            this.pdftoimg_add_folder_btn.Size = new System.Drawing.Size(98, 30);
            this.pdftoimg_add_folder_btn.TabIndex = 10;
            this.pdftoimg_add_folder_btn.Text = "添加文件夹";
            this.pdftoimg_add_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdftoimg_add_folder_btn.UseVisualStyleBackColor = true;
            this.pdftoimg_add_folder_btn.Click += new System.EventHandler(this.pdftoimg_add_folder_btn_Click);
            // 
            // pdftoimg_add_file_btn
            // 
            this.pdftoimg_add_file_btn.Image = global::PDFConverter.Properties.Resources.add_file;
            this.pdftoimg_add_file_btn.Location = new System.Drawing.Point(10, 7);
            this.pdftoimg_add_file_btn.Name = "pdftoimg_add_file_btn";
            this.pdftoimg_add_file_btn.Size = new System.Drawing.Size(98, 30);
            this.pdftoimg_add_file_btn.TabIndex = 11;
            this.pdftoimg_add_file_btn.Text = "添加文件";
            this.pdftoimg_add_file_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdftoimg_add_file_btn.UseVisualStyleBackColor = true;
            this.pdftoimg_add_file_btn.Click += new System.EventHandler(this.pdftoimg_add_file_btn_Click);
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.groupBox6);
            this.tabPage6.Controls.Add(this.wordtoimg_files_list_view);
            this.tabPage6.Controls.Add(this.wordtoimg_handle_btn);
            this.tabPage6.Controls.Add(this.wordtoimg_clean_btn);
            this.tabPage6.Controls.Add(this.wordtoimg_add_folder_btn);
            this.tabPage6.Controls.Add(this.wordtoimg_add_file_btn);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Size = new System.Drawing.Size(708, 480);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.wordtoimg_filename_folder_checkbox);
            this.groupBox6.Controls.Add(this.wordtoimg_retain_struct_checkbox);
            this.groupBox6.Controls.Add(this.wordtoimg_open_folder_btn);
            this.groupBox6.Controls.Add(this.wordtoimg_custom_folder_btn);
            this.groupBox6.Controls.Add(this.wordtoimg_output_input);
            this.groupBox6.Controls.Add(this.wordtoimg_other_folder_radio);
            this.groupBox6.Controls.Add(this.wordtoimg_origin_folder_radio);
            this.groupBox6.Location = new System.Drawing.Point(10, 325);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(671, 139);
            this.groupBox6.TabIndex = 14;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "文件输出到";
            // 
            // wordtoimg_filename_folder_checkbox
            // 
            this.wordtoimg_filename_folder_checkbox.AutoSize = true;
            this.wordtoimg_filename_folder_checkbox.Checked = true;
            this.wordtoimg_filename_folder_checkbox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.wordtoimg_filename_folder_checkbox.Location = new System.Drawing.Point(355, 84);
            this.wordtoimg_filename_folder_checkbox.Name = "wordtoimg_filename_folder_checkbox";
            this.wordtoimg_filename_folder_checkbox.Size = new System.Drawing.Size(252, 16);
            this.wordtoimg_filename_folder_checkbox.TabIndex = 4;
            this.wordtoimg_filename_folder_checkbox.Text = "图片存放在以Word文件名命名的子文件夹中";
            this.wordtoimg_filename_folder_checkbox.UseVisualStyleBackColor = true;
            // 
            // wordtoimg_retain_struct_checkbox
            // 
            this.wordtoimg_retain_struct_checkbox.AutoSize = true;
            this.wordtoimg_retain_struct_checkbox.Location = new System.Drawing.Point(216, 85);
            this.wordtoimg_retain_struct_checkbox.Name = "wordtoimg_retain_struct_checkbox";
            this.wordtoimg_retain_struct_checkbox.Size = new System.Drawing.Size(120, 16);
            this.wordtoimg_retain_struct_checkbox.TabIndex = 3;
            this.wordtoimg_retain_struct_checkbox.Text = "保留源文件夹结构";
            this.wordtoimg_retain_struct_checkbox.UseVisualStyleBackColor = true;
            // 
            // wordtoimg_open_folder_btn
            // 
            this.wordtoimg_open_folder_btn.Image = global::PDFConverter.Properties.Resources.open_folder;
            this.wordtoimg_open_folder_btn.Location = new System.Drawing.Point(575, 31);
            this.wordtoimg_open_folder_btn.Name = "wordtoimg_open_folder_btn";
            this.wordtoimg_open_folder_btn.Size = new System.Drawing.Size(88, 23);
            this.wordtoimg_open_folder_btn.TabIndex = 2;
            this.wordtoimg_open_folder_btn.Text = "打开目录";
            this.wordtoimg_open_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.wordtoimg_open_folder_btn.UseVisualStyleBackColor = true;
            this.wordtoimg_open_folder_btn.Click += new System.EventHandler(this.wordtoimg_open_folder_btn_Click);
            // 
            // wordtoimg_custom_folder_btn
            // 
            this.wordtoimg_custom_folder_btn.Image = global::PDFConverter.Properties.Resources.open_folder;
            this.wordtoimg_custom_folder_btn.Location = new System.Drawing.Point(471, 31);
            this.wordtoimg_custom_folder_btn.Name = "wordtoimg_custom_folder_btn";
            this.wordtoimg_custom_folder_btn.Size = new System.Drawing.Size(100, 23);
            this.wordtoimg_custom_folder_btn.TabIndex = 2;
            this.wordtoimg_custom_folder_btn.Text = "自定义目录";
            this.wordtoimg_custom_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.wordtoimg_custom_folder_btn.UseVisualStyleBackColor = true;
            this.wordtoimg_custom_folder_btn.Click += new System.EventHandler(this.wordtoimg_custom_folder_btn_Click);
            // 
            // wordtoimg_output_input
            // 
            this.wordtoimg_output_input.Location = new System.Drawing.Point(216, 33);
            this.wordtoimg_output_input.Name = "wordtoimg_output_input";
            this.wordtoimg_output_input.ReadOnly = true;
            this.wordtoimg_output_input.Size = new System.Drawing.Size(252, 21);
            this.wordtoimg_output_input.TabIndex = 1;
            this.wordtoimg_output_input.Text = "C:\\DocumentOutput";
            // 
            // wordtoimg_other_folder_radio
            // 
            this.wordtoimg_other_folder_radio.AutoSize = true;
            this.wordtoimg_other_folder_radio.Checked = true;
            this.wordtoimg_other_folder_radio.Location = new System.Drawing.Point(132, 38);
            this.wordtoimg_other_folder_radio.Name = "wordtoimg_other_folder_radio";
            this.wordtoimg_other_folder_radio.Size = new System.Drawing.Size(83, 16);
            this.wordtoimg_other_folder_radio.TabIndex = 0;
            this.wordtoimg_other_folder_radio.TabStop = true;
            this.wordtoimg_other_folder_radio.Text = "其他文件夹";
            this.wordtoimg_other_folder_radio.UseVisualStyleBackColor = true;
            // 
            // wordtoimg_origin_folder_radio
            // 
            this.wordtoimg_origin_folder_radio.AutoSize = true;
            this.wordtoimg_origin_folder_radio.Location = new System.Drawing.Point(26, 38);
            this.wordtoimg_origin_folder_radio.Name = "wordtoimg_origin_folder_radio";
            this.wordtoimg_origin_folder_radio.Size = new System.Drawing.Size(71, 16);
            this.wordtoimg_origin_folder_radio.TabIndex = 0;
            this.wordtoimg_origin_folder_radio.Text = "原文件夹";
            this.wordtoimg_origin_folder_radio.UseVisualStyleBackColor = true;
            // 
            // wordtoimg_files_list_view
            // 
            this.wordtoimg_files_list_view.ContextMenuStrip = this.wordtoimg_context_menu;
            this.wordtoimg_files_list_view.Location = new System.Drawing.Point(10, 44);
            this.wordtoimg_files_list_view.Name = "wordtoimg_files_list_view";
            this.wordtoimg_files_list_view.Size = new System.Drawing.Size(671, 275);
            this.wordtoimg_files_list_view.TabIndex = 13;
            this.wordtoimg_files_list_view.UseCompatibleStateImageBehavior = false;
            // 
            // wordtoimg_context_menu
            // 
            this.wordtoimg_context_menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.WordtopdfRemoveFileMenu,
            this.WordtoimgOpenSourceMenu});
            this.wordtoimg_context_menu.Name = "wordtoimg_context_menu";
            this.wordtoimg_context_menu.Size = new System.Drawing.Size(137, 48);
            // 
            // WordtopdfRemoveFileMenu
            // 
            this.WordtopdfRemoveFileMenu.Name = "WordtopdfRemoveFileMenu";
            this.WordtopdfRemoveFileMenu.Size = new System.Drawing.Size(136, 22);
            this.WordtopdfRemoveFileMenu.Text = "移除文件";
            this.WordtopdfRemoveFileMenu.Click += new System.EventHandler(this.WordtopdfRemoveFileMenu_Click);
            // 
            // WordtoimgOpenSourceMenu
            // 
            this.WordtoimgOpenSourceMenu.Name = "WordtoimgOpenSourceMenu";
            this.WordtoimgOpenSourceMenu.Size = new System.Drawing.Size(136, 22);
            this.WordtoimgOpenSourceMenu.Text = "打开源文件";
            this.WordtoimgOpenSourceMenu.Click += new System.EventHandler(this.WordtoimgOpenSourceMenu_Click);
            // 
            // wordtoimg_handle_btn
            // 
            this.wordtoimg_handle_btn.Image = global::PDFConverter.Properties.Resources.run;
            this.wordtoimg_handle_btn.Location = new System.Drawing.Point(322, 7);
            this.wordtoimg_handle_btn.Name = "wordtoimg_handle_btn";
            this.wordtoimg_handle_btn.Size = new System.Drawing.Size(98, 30);
            this.wordtoimg_handle_btn.TabIndex = 12;
            this.wordtoimg_handle_btn.Text = "开始处理";
            this.wordtoimg_handle_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.wordtoimg_handle_btn.UseVisualStyleBackColor = true;
            this.wordtoimg_handle_btn.Click += new System.EventHandler(this.wordtoimg_handle_btn_Click);
            // 
            // wordtoimg_clean_btn
            // 
            this.wordtoimg_clean_btn.Image = global::PDFConverter.Properties.Resources.clean;
            this.wordtoimg_clean_btn.Location = new System.Drawing.Point(218, 7);
            this.wordtoimg_clean_btn.Name = "wordtoimg_clean_btn";
            this.wordtoimg_clean_btn.Size = new System.Drawing.Size(98, 30);
            this.wordtoimg_clean_btn.TabIndex = 9;
            this.wordtoimg_clean_btn.Text = "清除列表";
            this.wordtoimg_clean_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.wordtoimg_clean_btn.UseVisualStyleBackColor = true;
            this.wordtoimg_clean_btn.Click += new System.EventHandler(this.wordtoimg_clean_btn_Click);
            // 
            // wordtoimg_add_folder_btn
            // 
            this.wordtoimg_add_folder_btn.Image = global::PDFConverter.Properties.Resources.add_folder;
            this.wordtoimg_add_folder_btn.Location = new System.Drawing.Point(114, 7);
            this.wordtoimg_add_folder_btn.Name = "wordtoimg_add_folder_btn";
            this.wordtoimg_add_folder_btn.Size = new System.Drawing.Size(98, 30);
            this.wordtoimg_add_folder_btn.TabIndex = 10;
            this.wordtoimg_add_folder_btn.Text = "添加文件夹";
            this.wordtoimg_add_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.wordtoimg_add_folder_btn.UseVisualStyleBackColor = true;
            this.wordtoimg_add_folder_btn.Click += new System.EventHandler(this.wordtoimg_add_folder_btn_Click);
            // 
            // wordtoimg_add_file_btn
            // 
            this.wordtoimg_add_file_btn.Image = global::PDFConverter.Properties.Resources.add_file;
            this.wordtoimg_add_file_btn.Location = new System.Drawing.Point(10, 7);
            this.wordtoimg_add_file_btn.Name = "wordtoimg_add_file_btn";
            this.wordtoimg_add_file_btn.Size = new System.Drawing.Size(98, 30);
            this.wordtoimg_add_file_btn.TabIndex = 11;
            this.wordtoimg_add_file_btn.Text = "添加文件";
            this.wordtoimg_add_file_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.wordtoimg_add_file_btn.UseVisualStyleBackColor = true;
            this.wordtoimg_add_file_btn.Click += new System.EventHandler(this.wordtoimg_add_file_btn_Click);
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.pdfmerge_bottom_label);
            this.tabPage7.Controls.Add(this.pdfmerge_down_label);
            this.tabPage7.Controls.Add(this.pdfmerge_up_label);
            this.tabPage7.Controls.Add(this.pdfmerge_top_label);
            this.tabPage7.Controls.Add(this.groupBox7);
            this.tabPage7.Controls.Add(this.pdfmerge_files_list_view);
            this.tabPage7.Controls.Add(this.pdfmerge_handle_btn);
            this.tabPage7.Controls.Add(this.pdfmerge_clean_btn);
            this.tabPage7.Controls.Add(this.pdfmerge_add_folder_btn);
            this.tabPage7.Controls.Add(this.pdfmerge_add_file_btn);
            this.tabPage7.Location = new System.Drawing.Point(4, 22);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Size = new System.Drawing.Size(708, 480);
            this.tabPage7.TabIndex = 6;
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // pdfmerge_bottom_label
            // 
            this.pdfmerge_bottom_label.Image = global::PDFConverter.Properties.Resources.bottom;
            this.pdfmerge_bottom_label.Location = new System.Drawing.Point(492, 16);
            this.pdfmerge_bottom_label.Name = "pdfmerge_bottom_label";
            this.pdfmerge_bottom_label.Size = new System.Drawing.Size(16, 16);
            this.pdfmerge_bottom_label.TabIndex = 9;
            this.toolTip1.SetToolTip(this.pdfmerge_bottom_label, "置底");
            this.pdfmerge_bottom_label.Click += new System.EventHandler(this.pdfmerge_bottom_label_Click);
            // 
            // pdfmerge_down_label
            // 
            this.pdfmerge_down_label.Image = global::PDFConverter.Properties.Resources.down;
            this.pdfmerge_down_label.Location = new System.Drawing.Point(470, 16);
            this.pdfmerge_down_label.Name = "pdfmerge_down_label";
            this.pdfmerge_down_label.Size = new System.Drawing.Size(16, 16);
            this.pdfmerge_down_label.TabIndex = 9;
            this.toolTip1.SetToolTip(this.pdfmerge_down_label, "下");
            this.pdfmerge_down_label.Click += new System.EventHandler(this.pdfmerge_down_label_Click);
            // 
            // pdfmerge_up_label
            // 
            this.pdfmerge_up_label.Image = global::PDFConverter.Properties.Resources.up;
            this.pdfmerge_up_label.Location = new System.Drawing.Point(448, 16);
            this.pdfmerge_up_label.Name = "pdfmerge_up_label";
            this.pdfmerge_up_label.Size = new System.Drawing.Size(16, 16);
            this.pdfmerge_up_label.TabIndex = 9;
            this.toolTip1.SetToolTip(this.pdfmerge_up_label, "上移");
            this.pdfmerge_up_label.Click += new System.EventHandler(this.pdfmerge_up_label_Click);
            // 
            // pdfmerge_top_label
            // 
            this.pdfmerge_top_label.Image = global::PDFConverter.Properties.Resources.top;
            this.pdfmerge_top_label.Location = new System.Drawing.Point(426, 16);
            this.pdfmerge_top_label.Name = "pdfmerge_top_label";
            this.pdfmerge_top_label.Size = new System.Drawing.Size(16, 16);
            this.pdfmerge_top_label.TabIndex = 9;
            this.toolTip1.SetToolTip(this.pdfmerge_top_label, "置顶");
            this.pdfmerge_top_label.Click += new System.EventHandler(this.pdfmerge_top_label_Click);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label25);
            this.groupBox7.Controls.Add(this.pdfmerge_open_folder_btn);
            this.groupBox7.Controls.Add(this.pdfmerge_custom_folder_btn);
            this.groupBox7.Controls.Add(this.pdfmerge_output_input);
            this.groupBox7.Location = new System.Drawing.Point(10, 325);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(671, 139);
            this.groupBox7.TabIndex = 8;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "文件输出到";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(24, 37);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(65, 12);
            this.label25.TabIndex = 3;
            this.label25.Text = "输出文件：";
            // 
            // pdfmerge_open_folder_btn
            // 
            this.pdfmerge_open_folder_btn.Image = global::PDFConverter.Properties.Resources.open_folder;
            this.pdfmerge_open_folder_btn.Location = new System.Drawing.Point(551, 31);
            this.pdfmerge_open_folder_btn.Name = "pdfmerge_open_folder_btn";
            this.pdfmerge_open_folder_btn.Size = new System.Drawing.Size(111, 23);
            this.pdfmerge_open_folder_btn.TabIndex = 2;
            this.pdfmerge_open_folder_btn.Text = "打开输入目录";
            this.pdfmerge_open_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdfmerge_open_folder_btn.UseVisualStyleBackColor = true;
            this.pdfmerge_open_folder_btn.Click += new System.EventHandler(this.pdfmerge_open_folder_btn_Click);
            // 
            // pdfmerge_custom_folder_btn
            // 
            this.pdfmerge_custom_folder_btn.Image = global::PDFConverter.Properties.Resources.open_folder;
            this.pdfmerge_custom_folder_btn.Location = new System.Drawing.Point(435, 31);
            this.pdfmerge_custom_folder_btn.Name = "pdfmerge_custom_folder_btn";
            this.pdfmerge_custom_folder_btn.Size = new System.Drawing.Size(110, 23);
            this.pdfmerge_custom_folder_btn.TabIndex = 2;
            this.pdfmerge_custom_folder_btn.Text = "设置输出文件";
            this.pdfmerge_custom_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdfmerge_custom_folder_btn.UseVisualStyleBackColor = true;
            this.pdfmerge_custom_folder_btn.Click += new System.EventHandler(this.pdfmerge_custom_folder_btn_Click);
            // 
            // pdfmerge_output_input
            // 
            this.pdfmerge_output_input.Location = new System.Drawing.Point(94, 33);
            this.pdfmerge_output_input.Name = "pdfmerge_output_input";
            this.pdfmerge_output_input.ReadOnly = true;
            this.pdfmerge_output_input.Size = new System.Drawing.Size(335, 21);
            this.pdfmerge_output_input.TabIndex = 1;
            this.pdfmerge_output_input.Text = "C:\\DocumentOutput\\合并.PDF";
            // 
            // pdfmerge_files_list_view
            // 
            this.pdfmerge_files_list_view.ContextMenuStrip = this.pdfmerge_context_menu;
            this.pdfmerge_files_list_view.Location = new System.Drawing.Point(10, 44);
            this.pdfmerge_files_list_view.Name = "pdfmerge_files_list_view";
            this.pdfmerge_files_list_view.Size = new System.Drawing.Size(671, 275);
            this.pdfmerge_files_list_view.TabIndex = 7;
            this.pdfmerge_files_list_view.UseCompatibleStateImageBehavior = false;
            // 
            // pdfmerge_context_menu
            // 
            this.pdfmerge_context_menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PdfmergeRemoveFileMenu,
            this.PdfmergeOpenSourceMenu});
            this.pdfmerge_context_menu.Name = "pdfmerge_context_menu";
            this.pdfmerge_context_menu.Size = new System.Drawing.Size(137, 48);
            // 
            // PdfmergeRemoveFileMenu
            // 
            this.PdfmergeRemoveFileMenu.Name = "PdfmergeRemoveFileMenu";
            this.PdfmergeRemoveFileMenu.Size = new System.Drawing.Size(136, 22);
            this.PdfmergeRemoveFileMenu.Text = "移除文件";
            this.PdfmergeRemoveFileMenu.Click += new System.EventHandler(this.PdfmergeRemoveFileMenu_Click);
            // 
            // PdfmergeOpenSourceMenu
            // 
            this.PdfmergeOpenSourceMenu.Name = "PdfmergeOpenSourceMenu";
            this.PdfmergeOpenSourceMenu.Size = new System.Drawing.Size(136, 22);
            this.PdfmergeOpenSourceMenu.Text = "打开源文件";
            this.PdfmergeOpenSourceMenu.Click += new System.EventHandler(this.PdfmergeOpenSourceMenu_Click);
            // 
            // pdfmerge_handle_btn
            // 
            this.pdfmerge_handle_btn.Image = global::PDFConverter.Properties.Resources.run;
            this.pdfmerge_handle_btn.Location = new System.Drawing.Point(322, 7);
            this.pdfmerge_handle_btn.Name = "pdfmerge_handle_btn";
            this.pdfmerge_handle_btn.Size = new System.Drawing.Size(98, 30);
            this.pdfmerge_handle_btn.TabIndex = 6;
            this.pdfmerge_handle_btn.Text = "开始处理";
            this.pdfmerge_handle_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdfmerge_handle_btn.UseVisualStyleBackColor = true;
            this.pdfmerge_handle_btn.Click += new System.EventHandler(this.pdfmerge_handle_btn_Click);
            // 
            // pdfmerge_clean_btn
            // 
            this.pdfmerge_clean_btn.Image = global::PDFConverter.Properties.Resources.clean;
            this.pdfmerge_clean_btn.Location = new System.Drawing.Point(218, 7);
            this.pdfmerge_clean_btn.Name = "pdfmerge_clean_btn";
            this.pdfmerge_clean_btn.Size = new System.Drawing.Size(98, 30);
            this.pdfmerge_clean_btn.TabIndex = 3;
            this.pdfmerge_clean_btn.Text = "清除列表";
            this.pdfmerge_clean_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdfmerge_clean_btn.UseVisualStyleBackColor = true;
            this.pdfmerge_clean_btn.Click += new System.EventHandler(this.pdfmerge_clean_btn_Click);
            // 
            // pdfmerge_add_folder_btn
            // 
            this.pdfmerge_add_folder_btn.Image = global::PDFConverter.Properties.Resources.add_folder;
            this.pdfmerge_add_folder_btn.Location = new System.Drawing.Point(114, 7);
            this.pdfmerge_add_folder_btn.Name = "pdfmerge_add_folder_btn";
            this.pdfmerge_add_folder_btn.Size = new System.Drawing.Size(98, 30);
            this.pdfmerge_add_folder_btn.TabIndex = 4;
            this.pdfmerge_add_folder_btn.Text = "添加文件夹";
            this.pdfmerge_add_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdfmerge_add_folder_btn.UseVisualStyleBackColor = true;
            this.pdfmerge_add_folder_btn.Click += new System.EventHandler(this.pdfmerge_add_folder_btn_Click);
            // 
            // pdfmerge_add_file_btn
            // 
            this.pdfmerge_add_file_btn.Image = global::PDFConverter.Properties.Resources.add_file;
            this.pdfmerge_add_file_btn.Location = new System.Drawing.Point(10, 7);
            this.pdfmerge_add_file_btn.Name = "pdfmerge_add_file_btn";
            this.pdfmerge_add_file_btn.Size = new System.Drawing.Size(98, 30);
            this.pdfmerge_add_file_btn.TabIndex = 5;
            this.pdfmerge_add_file_btn.Text = "添加文件";
            this.pdfmerge_add_file_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdfmerge_add_file_btn.UseVisualStyleBackColor = true;
            this.pdfmerge_add_file_btn.Click += new System.EventHandler(this.pdfmerge_add_file_btn_Click);
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.groupBox9);
            this.tabPage8.Location = new System.Drawing.Point(4, 22);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Size = new System.Drawing.Size(708, 480);
            this.tabPage8.TabIndex = 7;
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.partition_open_folder_btn);
            this.groupBox9.Controls.Add(this.start_handle_parition_btn);
            this.groupBox9.Controls.Add(this.partition_select_folder_btn);
            this.groupBox9.Controls.Add(this.partition_output_folder_textbox);
            this.groupBox9.Controls.Add(this.label15);
            this.groupBox9.Controls.Add(this.retain_start_page_textbox);
            this.groupBox9.Controls.Add(this.retain_end_page_textbox);
            this.groupBox9.Controls.Add(this.delete_end_page_textbox);
            this.groupBox9.Controls.Add(this.delete_start_page_textbox);
            this.groupBox9.Controls.Add(this.label12);
            this.groupBox9.Controls.Add(this.label11);
            this.groupBox9.Controls.Add(this.label14);
            this.groupBox9.Controls.Add(this.label13);
            this.groupBox9.Controls.Add(this.label10);
            this.groupBox9.Controls.Add(this.label16);
            this.groupBox9.Controls.Add(this.label9);
            this.groupBox9.Controls.Add(this.partition_retain_page_radio);
            this.groupBox9.Controls.Add(this.partition_delete_page_radio);
            this.groupBox9.Controls.Add(this.parition_by_page_radio);
            this.groupBox9.Controls.Add(this.label8);
            this.groupBox9.Controls.Add(this.select_partition_file_btn);
            this.groupBox9.Controls.Add(this.select_partition_file_textbox);
            this.groupBox9.Controls.Add(this.label7);
            this.groupBox9.Location = new System.Drawing.Point(10, 7);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(690, 457);
            this.groupBox9.TabIndex = 0;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "分割PDF文件";
            // 
            // partition_open_folder_btn
            // 
            this.partition_open_folder_btn.Image = global::PDFConverter.Properties.Resources.open_folder;
            this.partition_open_folder_btn.Location = new System.Drawing.Point(565, 338);
            this.partition_open_folder_btn.Name = "partition_open_folder_btn";
            this.partition_open_folder_btn.Size = new System.Drawing.Size(82, 23);
            this.partition_open_folder_btn.TabIndex = 9;
            this.partition_open_folder_btn.Text = "打开";
            this.partition_open_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.partition_open_folder_btn.UseVisualStyleBackColor = true;
            this.partition_open_folder_btn.Click += new System.EventHandler(this.partition_open_folder_btn_Click);
            // 
            // start_handle_parition_btn
            // 
            this.start_handle_parition_btn.Image = global::PDFConverter.Properties.Resources.run;
            this.start_handle_parition_btn.Location = new System.Drawing.Point(298, 387);
            this.start_handle_parition_btn.Name = "start_handle_parition_btn";
            this.start_handle_parition_btn.Size = new System.Drawing.Size(94, 23);
            this.start_handle_parition_btn.TabIndex = 9;
            this.start_handle_parition_btn.Text = "开始分割";
            this.start_handle_parition_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.start_handle_parition_btn.UseVisualStyleBackColor = true;
            this.start_handle_parition_btn.Click += new System.EventHandler(this.start_handle_parition_btn_Click);
            // 
            // partition_select_folder_btn
            // 
            this.partition_select_folder_btn.Image = global::PDFConverter.Properties.Resources.open_folder;
            this.partition_select_folder_btn.Location = new System.Drawing.Point(462, 338);
            this.partition_select_folder_btn.Name = "partition_select_folder_btn";
            this.partition_select_folder_btn.Size = new System.Drawing.Size(98, 23);
            this.partition_select_folder_btn.TabIndex = 9;
            this.partition_select_folder_btn.Text = "选择文件夹";
            this.partition_select_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.partition_select_folder_btn.UseVisualStyleBackColor = true;
            this.partition_select_folder_btn.Click += new System.EventHandler(this.partition_select_folder_btn_Click);
            // 
            // partition_output_folder_textbox
            // 
            this.partition_output_folder_textbox.Location = new System.Drawing.Point(33, 340);
            this.partition_output_folder_textbox.Name = "partition_output_folder_textbox";
            this.partition_output_folder_textbox.ReadOnly = true;
            this.partition_output_folder_textbox.Size = new System.Drawing.Size(425, 21);
            this.partition_output_folder_textbox.TabIndex = 8;
            this.partition_output_folder_textbox.Text = "C:\\DocumentOutput";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(33, 314);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(143, 12);
            this.label15.TabIndex = 7;
            this.label15.Text = "3、设置新文件保留文件夹";
            // 
            // retain_start_page_textbox
            // 
            this.retain_start_page_textbox.Location = new System.Drawing.Point(288, 240);
            this.retain_start_page_textbox.Name = "retain_start_page_textbox";
            this.retain_start_page_textbox.Size = new System.Drawing.Size(48, 21);
            this.retain_start_page_textbox.TabIndex = 6;
            this.retain_start_page_textbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.retain_start_page_textbox_KeyPress);
            // 
            // retain_end_page_textbox
            // 
            this.retain_end_page_textbox.Location = new System.Drawing.Point(382, 240);
            this.retain_end_page_textbox.Name = "retain_end_page_textbox";
            this.retain_end_page_textbox.Size = new System.Drawing.Size(48, 21);
            this.retain_end_page_textbox.TabIndex = 6;
            this.retain_end_page_textbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.retain_end_page_textbox_KeyPress);
            // 
            // delete_end_page_textbox
            // 
            this.delete_end_page_textbox.Location = new System.Drawing.Point(384, 192);
            this.delete_end_page_textbox.Name = "delete_end_page_textbox";
            this.delete_end_page_textbox.Size = new System.Drawing.Size(48, 21);
            this.delete_end_page_textbox.TabIndex = 6;
            this.delete_end_page_textbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.delete_end_page_textbox_KeyPress);
            // 
            // delete_start_page_textbox
            // 
            this.delete_start_page_textbox.Location = new System.Drawing.Point(287, 192);
            this.delete_start_page_textbox.Name = "delete_start_page_textbox";
            this.delete_start_page_textbox.Size = new System.Drawing.Size(48, 21);
            this.delete_start_page_textbox.TabIndex = 6;
            this.delete_start_page_textbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.delete_start_page_textbox_KeyPress);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(336, 249);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(41, 12);
            this.label12.TabIndex = 5;
            this.label12.Text = "页至第";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(232, 249);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(53, 12);
            this.label11.TabIndex = 5;
            this.label11.Text = "（保留第";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(439, 249);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(29, 12);
            this.label14.TabIndex = 5;
            this.label14.Text = "页）";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(439, 201);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(29, 12);
            this.label13.TabIndex = 5;
            this.label13.Text = "页）";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(337, 201);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(41, 12);
            this.label10.TabIndex = 5;
            this.label10.Text = "页至第";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(232, 152);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(137, 12);
            this.label16.TabIndex = 5;
            this.label16.Text = "（每页分割成一个文件）";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(232, 201);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 12);
            this.label9.TabIndex = 5;
            this.label9.Text = "（删除第";
            // 
            // partition_retain_page_radio
            // 
            this.partition_retain_page_radio.AutoSize = true;
            this.partition_retain_page_radio.Location = new System.Drawing.Point(58, 245);
            this.partition_retain_page_radio.Name = "partition_retain_page_radio";
            this.partition_retain_page_radio.Size = new System.Drawing.Size(71, 16);
            this.partition_retain_page_radio.TabIndex = 4;
            this.partition_retain_page_radio.Text = "保留界面";
            this.partition_retain_page_radio.UseVisualStyleBackColor = true;
            this.partition_retain_page_radio.CheckedChanged += new System.EventHandler(this.partition_retain_page_radio_CheckedChanged);
            // 
            // partition_delete_page_radio
            // 
            this.partition_delete_page_radio.AutoSize = true;
            this.partition_delete_page_radio.Location = new System.Drawing.Point(58, 197);
            this.partition_delete_page_radio.Name = "partition_delete_page_radio";
            this.partition_delete_page_radio.Size = new System.Drawing.Size(71, 16);
            this.partition_delete_page_radio.TabIndex = 4;
            this.partition_delete_page_radio.Text = "删除页面";
            this.partition_delete_page_radio.UseVisualStyleBackColor = true;
            this.partition_delete_page_radio.CheckedChanged += new System.EventHandler(this.partition_delete_page_radio_CheckedChanged);
            // 
            // parition_by_page_radio
            // 
            this.parition_by_page_radio.AutoSize = true;
            this.parition_by_page_radio.Checked = true;
            this.parition_by_page_radio.Location = new System.Drawing.Point(58, 148);
            this.parition_by_page_radio.Name = "parition_by_page_radio";
            this.parition_by_page_radio.Size = new System.Drawing.Size(71, 16);
            this.parition_by_page_radio.TabIndex = 4;
            this.parition_by_page_radio.TabStop = true;
            this.parition_by_page_radio.Text = "按页分割";
            this.parition_by_page_radio.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(33, 94);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(95, 12);
            this.label8.TabIndex = 3;
            this.label8.Text = "2、选择分割方式";
            // 
            // select_partition_file_btn
            // 
            this.select_partition_file_btn.Image = global::PDFConverter.Properties.Resources.add_file;
            this.select_partition_file_btn.Location = new System.Drawing.Point(474, 53);
            this.select_partition_file_btn.Name = "select_partition_file_btn";
            this.select_partition_file_btn.Size = new System.Drawing.Size(94, 23);
            this.select_partition_file_btn.TabIndex = 2;
            this.select_partition_file_btn.Text = "选择文件";
            this.select_partition_file_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.select_partition_file_btn.UseVisualStyleBackColor = true;
            this.select_partition_file_btn.Click += new System.EventHandler(this.select_partition_file_btn_Click);
            // 
            // select_partition_file_textbox
            // 
            this.select_partition_file_textbox.Location = new System.Drawing.Point(33, 55);
            this.select_partition_file_textbox.Name = "select_partition_file_textbox";
            this.select_partition_file_textbox.Size = new System.Drawing.Size(429, 21);
            this.select_partition_file_textbox.TabIndex = 1;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(33, 34);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(119, 12);
            this.label7.TabIndex = 0;
            this.label7.Text = "1、选择要分割的文件";
            // 
            // tabPage9
            // 
            this.tabPage9.Controls.Add(this.encrypt_mofify_comment_checkbox);
            this.tabPage9.Controls.Add(this.encrypt_copy_char_checkbox);
            this.tabPage9.Controls.Add(this.label17);
            this.tabPage9.Controls.Add(this.groupBox10);
            this.tabPage9.Controls.Add(this.groupBox8);
            this.tabPage9.Controls.Add(this.encrypt_output_folder_input);
            this.tabPage9.Controls.Add(this.encrypt_open_folder_btn);
            this.tabPage9.Controls.Add(this.encrypt_custom_folder_btn);
            this.tabPage9.Controls.Add(this.encrypt_files_list_view);
            this.tabPage9.Controls.Add(this.encrypt_handle_btn);
            this.tabPage9.Controls.Add(this.encrypt_clean_btn);
            this.tabPage9.Controls.Add(this.encrypt_add_folder_btn);
            this.tabPage9.Controls.Add(this.encrypt_add_file_btn);
            this.tabPage9.Location = new System.Drawing.Point(4, 22);
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.Size = new System.Drawing.Size(708, 480);
            this.tabPage9.TabIndex = 8;
            this.tabPage9.UseVisualStyleBackColor = true;
            // 
            // encrypt_mofify_comment_checkbox
            // 
            this.encrypt_mofify_comment_checkbox.AutoSize = true;
            this.encrypt_mofify_comment_checkbox.Checked = true;
            this.encrypt_mofify_comment_checkbox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.encrypt_mofify_comment_checkbox.Location = new System.Drawing.Point(434, 377);
            this.encrypt_mofify_comment_checkbox.Name = "encrypt_mofify_comment_checkbox";
            this.encrypt_mofify_comment_checkbox.Size = new System.Drawing.Size(72, 16);
            this.encrypt_mofify_comment_checkbox.TabIndex = 0;
            this.encrypt_mofify_comment_checkbox.Text = "修改评论";
            this.encrypt_mofify_comment_checkbox.UseVisualStyleBackColor = true;
            // 
            // encrypt_copy_char_checkbox
            // 
            this.encrypt_copy_char_checkbox.AutoSize = true;
            this.encrypt_copy_char_checkbox.Checked = true;
            this.encrypt_copy_char_checkbox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.encrypt_copy_char_checkbox.Location = new System.Drawing.Point(433, 348);
            this.encrypt_copy_char_checkbox.Name = "encrypt_copy_char_checkbox";
            this.encrypt_copy_char_checkbox.Size = new System.Drawing.Size(108, 16);
            this.encrypt_copy_char_checkbox.TabIndex = 0;
            this.encrypt_copy_char_checkbox.Text = "复制文字和图片";
            this.encrypt_copy_char_checkbox.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(35, 437);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(53, 12);
            this.label17.TabIndex = 12;
            this.label17.Text = "输出目录";
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.encrypt_modify_doc_checkbox);
            this.groupBox10.Controls.Add(this.encrypt_print_doc_checkbox);
            this.groupBox10.Location = new System.Drawing.Point(326, 325);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(258, 85);
            this.groupBox10.TabIndex = 11;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "禁止用户";
            // 
            // encrypt_modify_doc_checkbox
            // 
            this.encrypt_modify_doc_checkbox.AutoSize = true;
            this.encrypt_modify_doc_checkbox.Checked = true;
            this.encrypt_modify_doc_checkbox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.encrypt_modify_doc_checkbox.Location = new System.Drawing.Point(19, 52);
            this.encrypt_modify_doc_checkbox.Name = "encrypt_modify_doc_checkbox";
            this.encrypt_modify_doc_checkbox.Size = new System.Drawing.Size(72, 16);
            this.encrypt_modify_doc_checkbox.TabIndex = 0;
            this.encrypt_modify_doc_checkbox.Text = "修改文档";
            this.encrypt_modify_doc_checkbox.UseVisualStyleBackColor = true;
            // 
            // encrypt_print_doc_checkbox
            // 
            this.encrypt_print_doc_checkbox.AutoSize = true;
            this.encrypt_print_doc_checkbox.Checked = true;
            this.encrypt_print_doc_checkbox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.encrypt_print_doc_checkbox.Location = new System.Drawing.Point(19, 23);
            this.encrypt_print_doc_checkbox.Name = "encrypt_print_doc_checkbox";
            this.encrypt_print_doc_checkbox.Size = new System.Drawing.Size(72, 16);
            this.encrypt_print_doc_checkbox.TabIndex = 0;
            this.encrypt_print_doc_checkbox.Text = "打印文档";
            this.encrypt_print_doc_checkbox.UseVisualStyleBackColor = true;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.encrypt_author_password_textbox);
            this.groupBox8.Controls.Add(this.encrypt_open_password_textbox);
            this.groupBox8.Controls.Add(this.encrypt_open_password_checkbox);
            this.groupBox8.Controls.Add(this.encypt_author_password_checkbox);
            this.groupBox8.Location = new System.Drawing.Point(30, 325);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(259, 87);
            this.groupBox8.TabIndex = 11;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "密码";
            // 
            // encrypt_author_password_textbox
            // 
            this.encrypt_author_password_textbox.Location = new System.Drawing.Point(108, 48);
            this.encrypt_author_password_textbox.Name = "encrypt_author_password_textbox";
            this.encrypt_author_password_textbox.Size = new System.Drawing.Size(134, 21);
            this.encrypt_author_password_textbox.TabIndex = 1;
            // 
            // encrypt_open_password_textbox
            // 
            this.encrypt_open_password_textbox.Location = new System.Drawing.Point(108, 21);
            this.encrypt_open_password_textbox.Name = "encrypt_open_password_textbox";
            this.encrypt_open_password_textbox.Size = new System.Drawing.Size(134, 21);
            this.encrypt_open_password_textbox.TabIndex = 1;
            // 
            // encrypt_open_password_checkbox
            // 
            this.encrypt_open_password_checkbox.AutoSize = true;
            this.encrypt_open_password_checkbox.Location = new System.Drawing.Point(16, 26);
            this.encrypt_open_password_checkbox.Name = "encrypt_open_password_checkbox";
            this.encrypt_open_password_checkbox.Size = new System.Drawing.Size(72, 16);
            this.encrypt_open_password_checkbox.TabIndex = 0;
            this.encrypt_open_password_checkbox.Text = "打开密码";
            this.encrypt_open_password_checkbox.UseVisualStyleBackColor = true;
            // 
            // encypt_author_password_checkbox
            // 
            this.encypt_author_password_checkbox.AutoSize = true;
            this.encypt_author_password_checkbox.Checked = true;
            this.encypt_author_password_checkbox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.encypt_author_password_checkbox.Location = new System.Drawing.Point(16, 52);
            this.encypt_author_password_checkbox.Name = "encypt_author_password_checkbox";
            this.encypt_author_password_checkbox.Size = new System.Drawing.Size(72, 16);
            this.encypt_author_password_checkbox.TabIndex = 0;
            this.encypt_author_password_checkbox.Text = "权限密码";
            this.encypt_author_password_checkbox.UseVisualStyleBackColor = true;
            // 
            // encrypt_output_folder_input
            // 
            this.encrypt_output_folder_input.Location = new System.Drawing.Point(99, 431);
            this.encrypt_output_folder_input.Name = "encrypt_output_folder_input";
            this.encrypt_output_folder_input.ReadOnly = true;
            this.encrypt_output_folder_input.Size = new System.Drawing.Size(351, 21);
            this.encrypt_output_folder_input.TabIndex = 8;
            this.encrypt_output_folder_input.Text = "C:\\DocumentOutput";
            // 
            // encrypt_open_folder_btn
            // 
            this.encrypt_open_folder_btn.Image = global::PDFConverter.Properties.Resources.open_folder;
            this.encrypt_open_folder_btn.Location = new System.Drawing.Point(557, 429);
            this.encrypt_open_folder_btn.Name = "encrypt_open_folder_btn";
            this.encrypt_open_folder_btn.Size = new System.Drawing.Size(88, 23);
            this.encrypt_open_folder_btn.TabIndex = 9;
            this.encrypt_open_folder_btn.Text = "打开目录";
            this.encrypt_open_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.encrypt_open_folder_btn.UseVisualStyleBackColor = true;
            this.encrypt_open_folder_btn.Click += new System.EventHandler(this.encrypt_open_folder_btn_Click);
            // 
            // encrypt_custom_folder_btn
            // 
            this.encrypt_custom_folder_btn.Image = global::PDFConverter.Properties.Resources.open_folder;
            this.encrypt_custom_folder_btn.Location = new System.Drawing.Point(453, 429);
            this.encrypt_custom_folder_btn.Name = "encrypt_custom_folder_btn";
            this.encrypt_custom_folder_btn.Size = new System.Drawing.Size(100, 23);
            this.encrypt_custom_folder_btn.TabIndex = 10;
            this.encrypt_custom_folder_btn.Text = "自定义目录";
            this.encrypt_custom_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.encrypt_custom_folder_btn.UseVisualStyleBackColor = true;
            this.encrypt_custom_folder_btn.Click += new System.EventHandler(this.encrypt_custom_folder_btn_Click);
            // 
            // encrypt_files_list_view
            // 
            this.encrypt_files_list_view.ContextMenuStrip = this.encrypt_context_menu;
            this.encrypt_files_list_view.Location = new System.Drawing.Point(10, 44);
            this.encrypt_files_list_view.Name = "encrypt_files_list_view";
            this.encrypt_files_list_view.Size = new System.Drawing.Size(671, 275);
            this.encrypt_files_list_view.TabIndex = 7;
            this.encrypt_files_list_view.UseCompatibleStateImageBehavior = false;
            // 
            // encrypt_context_menu
            // 
            this.encrypt_context_menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.EncryptRemoveFileMenu,
            this.EncryptOpenSourceMenu});
            this.encrypt_context_menu.Name = "encrypt_context_menu";
            this.encrypt_context_menu.Size = new System.Drawing.Size(137, 48);
            // 
            // EncryptRemoveFileMenu
            // 
            this.EncryptRemoveFileMenu.Name = "EncryptRemoveFileMenu";
            this.EncryptRemoveFileMenu.Size = new System.Drawing.Size(136, 22);
            this.EncryptRemoveFileMenu.Text = "移除文件";
            this.EncryptRemoveFileMenu.Click += new System.EventHandler(this.EncryptRemoveFileMenu_Click);
            // 
            // EncryptOpenSourceMenu
            // 
            this.EncryptOpenSourceMenu.Name = "EncryptOpenSourceMenu";
            this.EncryptOpenSourceMenu.Size = new System.Drawing.Size(136, 22);
            this.EncryptOpenSourceMenu.Text = "打开源文件";
            this.EncryptOpenSourceMenu.Click += new System.EventHandler(this.EncryptOpenSourceMenu_Click);
            // 
            // encrypt_handle_btn
            // 
            this.encrypt_handle_btn.Image = global::PDFConverter.Properties.Resources.run;
            this.encrypt_handle_btn.Location = new System.Drawing.Point(322, 7);
            this.encrypt_handle_btn.Name = "encrypt_handle_btn";
            this.encrypt_handle_btn.Size = new System.Drawing.Size(98, 30);
            this.encrypt_handle_btn.TabIndex = 6;
            this.encrypt_handle_btn.Text = "开始处理";
            this.encrypt_handle_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.encrypt_handle_btn.UseVisualStyleBackColor = true;
            this.encrypt_handle_btn.Click += new System.EventHandler(this.encrypt_handle_btn_Click);
            // 
            // encrypt_clean_btn
            // 
            this.encrypt_clean_btn.Image = global::PDFConverter.Properties.Resources.clean;
            this.encrypt_clean_btn.Location = new System.Drawing.Point(218, 7);
            this.encrypt_clean_btn.Name = "encrypt_clean_btn";
            this.encrypt_clean_btn.Size = new System.Drawing.Size(98, 30);
            this.encrypt_clean_btn.TabIndex = 3;
            this.encrypt_clean_btn.Text = "清除列表";
            this.encrypt_clean_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.encrypt_clean_btn.UseVisualStyleBackColor = true;
            this.encrypt_clean_btn.Click += new System.EventHandler(this.encrypt_clean_btn_Click);
            // 
            // encrypt_add_folder_btn
            // 
            this.encrypt_add_folder_btn.Image = global::PDFConverter.Properties.Resources.add_folder;
            this.encrypt_add_folder_btn.Location = new System.Drawing.Point(114, 7);
            this.encrypt_add_folder_btn.Name = "encrypt_add_folder_btn";
            this.encrypt_add_folder_btn.Size = new System.Drawing.Size(98, 30);
            this.encrypt_add_folder_btn.TabIndex = 4;
            this.encrypt_add_folder_btn.Text = "添加文件夹";
            this.encrypt_add_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.encrypt_add_folder_btn.UseVisualStyleBackColor = true;
            this.encrypt_add_folder_btn.Click += new System.EventHandler(this.encrypt_add_folder_btn_Click);
            // 
            // encrypt_add_file_btn
            // 
            this.encrypt_add_file_btn.Image = global::PDFConverter.Properties.Resources.add_file;
            this.encrypt_add_file_btn.Location = new System.Drawing.Point(10, 7);
            this.encrypt_add_file_btn.Name = "encrypt_add_file_btn";
            this.encrypt_add_file_btn.Size = new System.Drawing.Size(98, 30);
            this.encrypt_add_file_btn.TabIndex = 5;
            this.encrypt_add_file_btn.Text = "添加文件";
            this.encrypt_add_file_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.encrypt_add_file_btn.UseVisualStyleBackColor = true;
            this.encrypt_add_file_btn.Click += new System.EventHandler(this.encrypt_add_file_btn_Click);
            // 
            // tabPage10
            // 
            this.tabPage10.Controls.Add(this.pdftoppt_files_listview);
            this.tabPage10.Controls.Add(this.groupBox11);
            this.tabPage10.Controls.Add(this.pdftoppt_handle_btn);
            this.tabPage10.Controls.Add(this.pdftoppt_clean_btn);
            this.tabPage10.Controls.Add(this.pdftoppt_add_folder_btn);
            this.tabPage10.Controls.Add(this.pdftoppt_add_file_btn);
            this.tabPage10.Location = new System.Drawing.Point(4, 22);
            this.tabPage10.Name = "tabPage10";
            this.tabPage10.Size = new System.Drawing.Size(708, 480);
            this.tabPage10.TabIndex = 9;
            this.tabPage10.UseVisualStyleBackColor = true;
            // 
            // pdftoppt_files_listview
            // 
            this.pdftoppt_files_listview.ContextMenuStrip = this.wtopdf_context_menu;
            this.pdftoppt_files_listview.FullRowSelect = true;
            this.pdftoppt_files_listview.GridLines = true;
            this.pdftoppt_files_listview.Location = new System.Drawing.Point(19, 49);
            this.pdftoppt_files_listview.Name = "pdftoppt_files_listview";
            this.pdftoppt_files_listview.Size = new System.Drawing.Size(671, 275);
            this.pdftoppt_files_listview.TabIndex = 7;
            this.pdftoppt_files_listview.UseCompatibleStateImageBehavior = false;
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.pdftoppt_retain_struct_checkbox);
            this.groupBox11.Controls.Add(this.pdftoppt_open_folder_btn);
            this.groupBox11.Controls.Add(this.pdftoppt_custom_folder_btn);
            this.groupBox11.Controls.Add(this.pdftoppt_other_folder_input);
            this.groupBox11.Controls.Add(this.pdftoppt_other_folder_checkbox);
            this.groupBox11.Controls.Add(this.pdftoppt_origin_folder_checkbox);
            this.groupBox11.Location = new System.Drawing.Point(19, 330);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(671, 139);
            this.groupBox11.TabIndex = 8;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "文件输出到";
            // 
            // pdftoppt_retain_struct_checkbox
            // 
            this.pdftoppt_retain_struct_checkbox.AutoSize = true;
            this.pdftoppt_retain_struct_checkbox.Location = new System.Drawing.Point(216, 85);
            this.pdftoppt_retain_struct_checkbox.Name = "pdftoppt_retain_struct_checkbox";
            this.pdftoppt_retain_struct_checkbox.Size = new System.Drawing.Size(120, 16);
            this.pdftoppt_retain_struct_checkbox.TabIndex = 3;
            this.pdftoppt_retain_struct_checkbox.Text = "保留源文件夹结构";
            this.pdftoppt_retain_struct_checkbox.UseVisualStyleBackColor = true;
            // 
            // pdftoppt_open_folder_btn
            // 
            this.pdftoppt_open_folder_btn.Image = global::PDFConverter.Properties.Resources.open_folder;
            this.pdftoppt_open_folder_btn.Location = new System.Drawing.Point(575, 31);
            this.pdftoppt_open_folder_btn.Name = "pdftoppt_open_folder_btn";
            this.pdftoppt_open_folder_btn.Size = new System.Drawing.Size(88, 23);
            this.pdftoppt_open_folder_btn.TabIndex = 2;
            this.pdftoppt_open_folder_btn.Text = "打开目录";
            this.pdftoppt_open_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdftoppt_open_folder_btn.UseVisualStyleBackColor = true;
            this.pdftoppt_open_folder_btn.Click += new System.EventHandler(this.pdftoppt_open_folder_btn_Click);
            // 
            // pdftoppt_custom_folder_btn
            // 
            this.pdftoppt_custom_folder_btn.Image = global::PDFConverter.Properties.Resources.open_folder;
            this.pdftoppt_custom_folder_btn.Location = new System.Drawing.Point(471, 31);
            this.pdftoppt_custom_folder_btn.Name = "pdftoppt_custom_folder_btn";
            this.pdftoppt_custom_folder_btn.Size = new System.Drawing.Size(100, 23);
            this.pdftoppt_custom_folder_btn.TabIndex = 2;
            this.pdftoppt_custom_folder_btn.Text = "自定义目录";
            this.pdftoppt_custom_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdftoppt_custom_folder_btn.UseVisualStyleBackColor = true;
            this.pdftoppt_custom_folder_btn.Click += new System.EventHandler(this.pdftoppt_custom_folder_btn_Click);
            // 
            // pdftoppt_other_folder_input
            // 
            this.pdftoppt_other_folder_input.Location = new System.Drawing.Point(216, 33);
            this.pdftoppt_other_folder_input.Name = "pdftoppt_other_folder_input";
            this.pdftoppt_other_folder_input.ReadOnly = true;
            this.pdftoppt_other_folder_input.Size = new System.Drawing.Size(252, 21);
            this.pdftoppt_other_folder_input.TabIndex = 1;
            this.pdftoppt_other_folder_input.Text = "C:\\DocumentOutput";
            // 
            // pdftoppt_other_folder_checkbox
            // 
            this.pdftoppt_other_folder_checkbox.AutoSize = true;
            this.pdftoppt_other_folder_checkbox.Checked = true;
            this.pdftoppt_other_folder_checkbox.Location = new System.Drawing.Point(132, 38);
            this.pdftoppt_other_folder_checkbox.Name = "pdftoppt_other_folder_checkbox";
            this.pdftoppt_other_folder_checkbox.Size = new System.Drawing.Size(83, 16);
            this.pdftoppt_other_folder_checkbox.TabIndex = 0;
            this.pdftoppt_other_folder_checkbox.TabStop = true;
            this.pdftoppt_other_folder_checkbox.Text = "其他文件夹";
            this.pdftoppt_other_folder_checkbox.UseVisualStyleBackColor = true;
            // 
            // pdftoppt_origin_folder_checkbox
            // 
            this.pdftoppt_origin_folder_checkbox.AutoSize = true;
            this.pdftoppt_origin_folder_checkbox.Location = new System.Drawing.Point(26, 38);
            this.pdftoppt_origin_folder_checkbox.Name = "pdftoppt_origin_folder_checkbox";
            this.pdftoppt_origin_folder_checkbox.Size = new System.Drawing.Size(71, 16);
            this.pdftoppt_origin_folder_checkbox.TabIndex = 0;
            this.pdftoppt_origin_folder_checkbox.Text = "原文件夹";
            this.pdftoppt_origin_folder_checkbox.UseVisualStyleBackColor = true;
            // 
            // pdftoppt_handle_btn
            // 
            this.pdftoppt_handle_btn.Image = global::PDFConverter.Properties.Resources.run;
            this.pdftoppt_handle_btn.Location = new System.Drawing.Point(331, 12);
            this.pdftoppt_handle_btn.Name = "pdftoppt_handle_btn";
            this.pdftoppt_handle_btn.Size = new System.Drawing.Size(98, 30);
            this.pdftoppt_handle_btn.TabIndex = 6;
            this.pdftoppt_handle_btn.Text = "开始处理";
            this.pdftoppt_handle_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdftoppt_handle_btn.UseVisualStyleBackColor = true;
            this.pdftoppt_handle_btn.Click += new System.EventHandler(this.pdftoppt_handle_btn_Click);
            // 
            // pdftoppt_clean_btn
            // 
            this.pdftoppt_clean_btn.Image = global::PDFConverter.Properties.Resources.clean;
            this.pdftoppt_clean_btn.Location = new System.Drawing.Point(227, 12);
            this.pdftoppt_clean_btn.Name = "pdftoppt_clean_btn";
            this.pdftoppt_clean_btn.Size = new System.Drawing.Size(98, 30);
            this.pdftoppt_clean_btn.TabIndex = 3;
            this.pdftoppt_clean_btn.Text = "清除列表";
            this.pdftoppt_clean_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdftoppt_clean_btn.UseVisualStyleBackColor = true;
            this.pdftoppt_clean_btn.Click += new System.EventHandler(this.pdftoppt_clean_btn_Click);
            // 
            // pdftoppt_add_folder_btn
            // 
            this.pdftoppt_add_folder_btn.Image = global::PDFConverter.Properties.Resources.add_folder;
            this.pdftoppt_add_folder_btn.Location = new System.Drawing.Point(123, 12);
            this.pdftoppt_add_folder_btn.Name = "pdftoppt_add_folder_btn";
            this.pdftoppt_add_folder_btn.Size = new System.Drawing.Size(98, 30);
            this.pdftoppt_add_folder_btn.TabIndex = 4;
            this.pdftoppt_add_folder_btn.Text = "添加文件夹";
            this.pdftoppt_add_folder_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdftoppt_add_folder_btn.UseVisualStyleBackColor = true;
            this.pdftoppt_add_folder_btn.Click += new System.EventHandler(this.pdftoppt_add_folder_btn_Click);
            // 
            // pdftoppt_add_file_btn
            // 
            this.pdftoppt_add_file_btn.Image = global::PDFConverter.Properties.Resources.add_file;
            this.pdftoppt_add_file_btn.Location = new System.Drawing.Point(19, 12);
            this.pdftoppt_add_file_btn.Name = "pdftoppt_add_file_btn";
            this.pdftoppt_add_file_btn.Size = new System.Drawing.Size(98, 30);
            this.pdftoppt_add_file_btn.TabIndex = 5;
            this.pdftoppt_add_file_btn.Text = "添加文件";
            this.pdftoppt_add_file_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdftoppt_add_file_btn.UseVisualStyleBackColor = true;
            this.pdftoppt_add_file_btn.Click += new System.EventHandler(this.pdftoppt_add_file_btn_Click);
            // 
            // listBox1
            // 
            this.listBox1.BackColor = System.Drawing.Color.FromArgb(216, 229, 250);
            this.listBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBox1.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.listBox1.ForeColor = System.Drawing.Color.Black;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.listBox1.ItemHeight = 40;
            this.listBox1.Items.AddRange(new object[] {
            "Word/PPT/Excel转PDF",
            "图片合并转PDF",
            "其他文件转PDF",
            "PDF转Word",
            "PDF转图片",
            "Word转图片",
            "合并PDF文件",
            "分割PDF文件",
            "加密PDF文件"});
            this.listBox1.Location = new System.Drawing.Point(0, 80);
            this.listBox1.Margin = new System.Windows.Forms.Padding(0);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(223, 506);
            this.listBox1.TabIndex = 2;
            this.listBox1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox1_DrawItem);
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 568);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(939, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(131, 17);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            // 
            // 移除文件ToolStripMenuItem
            // 
            this.移除文件ToolStripMenuItem.Name = "移除文件ToolStripMenuItem";
            this.移除文件ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.移除文件ToolStripMenuItem.Text = "移除文件";
            // 
            // main_title_menu
            // 
            this.main_title_menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AboutUsMenu});
            this.main_title_menu.Name = "main_title_menu";
            this.main_title_menu.Size = new System.Drawing.Size(125, 26);
            // 
            // AboutUsMenu
            // 
            this.AboutUsMenu.Name = "AboutUsMenu";
            this.AboutUsMenu.Size = new System.Drawing.Size(124, 22);
            this.AboutUsMenu.Text = "关于我们";
            this.AboutUsMenu.Click += new System.EventHandler(this.AboutUsMenu_Click);
            // 
            // show_context_menu_btn
            // 
            this.show_context_menu_btn.BackColor = System.Drawing.SystemColors.Control;
            this.show_context_menu_btn.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.show_context_menu_btn.Image = global::PDFConverter.Properties.Resources.menu;
            this.show_context_menu_btn.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.show_context_menu_btn.Location = new System.Drawing.Point(858, 6);
            this.show_context_menu_btn.Name = "show_context_menu_btn";
            this.show_context_menu_btn.Size = new System.Drawing.Size(75, 64);
            this.show_context_menu_btn.TabIndex = 0;
            this.show_context_menu_btn.Text = "菜单";
            this.show_context_menu_btn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.show_context_menu_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.show_context_menu_btn.UseVisualStyleBackColor = false;
            this.show_context_menu_btn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.show_context_menu_btn_MouseDown);
            // 
            // reward_menu_btn
            // 
            this.reward_menu_btn.BackColor = System.Drawing.SystemColors.Control;
            this.reward_menu_btn.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.reward_menu_btn.Image = global::PDFConverter.Properties.Resources.reward;
            this.reward_menu_btn.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.reward_menu_btn.Location = new System.Drawing.Point(768, 6);
            this.reward_menu_btn.Name = "reward_menu_btn";
            this.reward_menu_btn.Size = new System.Drawing.Size(75, 64);
            this.reward_menu_btn.TabIndex = 0;
            this.reward_menu_btn.Text = "打赏";
            this.reward_menu_btn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.reward_menu_btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.reward_menu_btn.UseVisualStyleBackColor = false;
            this.reward_menu_btn.Click += new System.EventHandler(this.reward_menu_btn_Click);
            // 
            // PDFConverter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(939, 590);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.reward_menu_btn);
            this.Controls.Add(this.show_context_menu_btn);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "PDFConverter";
            this.Text = "智安PDF转换大师";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.wtopdf_context_menu.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.itopdf_context_menu.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.otopdf_context_menu.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.pdftoword_context_menu.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.pdftoimg_context_menu.ResumeLayout(false);
            this.tabPage6.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.wordtoimg_context_menu.ResumeLayout(false);
            this.tabPage7.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.pdfmerge_context_menu.ResumeLayout(false);
            this.tabPage8.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.tabPage9.ResumeLayout(false);
            this.tabPage9.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.encrypt_context_menu.ResumeLayout(false);
            this.tabPage10.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.main_title_menu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
