/*
 * Event handlers for a form split across partial class files: reordering the merge file list,
 * opening dialogs and the title menu, pushing some radio options back to a default choice, and
 * running the PDF-to-PPT tab. On that tab, each chosen file becomes a list row holding its path
 * and a status cell. The handle button builds an output .pptx path for every row from the
 * output-folder options. It then starts one worker thread per row, passing a ThreadData that
 * bundles the paths, the row and the form. The worker writes its progress into that row's status
 * cell.
 */
namespace PDFConverter {
	partial class PDFConverter {

		private void pdfmerge_down_label_Click(object sender, System.EventArgs e) {
			// Runs only when something is selected and the last selected item is not already at
			// the bottom, so index + 1 is always a valid insert position after the removal.
			if (this.pdfmerge_files_list_view.SelectedItems.Count > 0
				&& this.pdfmerge_files_list_view.SelectedItems[
					this.pdfmerge_files_list_view.SelectedItems.Count - 1].Index < this.pdfmerge_files_list_view.Items.Count - 1) {
				this.pdfmerge_files_list_view.BeginUpdate();
				int selItemsCnt = this.pdfmerge_files_list_view.SelectedItems.Count;
				System.Windows.Forms.ListViewItem[] selItems = new System.Windows.Forms.ListViewItem[selItemsCnt];
				// The selection is copied into an array first because removing and reinserting
				// items changes the live selection collection during the loop.
				this.pdfmerge_files_list_view.SelectedItems.CopyTo(selItems, 0);
				// Items are moved from last to first so that one moved item never swaps back past
				// another; e.g. with A,B,C,D and B,C selected, C moves first (A,B,D,C), then B
				// (A,D,B,C).
				for (int i = selItemsCnt - 1; i >= 0; --i) {
					System.Windows.Forms.ListViewItem lvi = selItems[i];
					System.Windows.Forms.ListViewItem item = lvi;
					int index = lvi.Index;
					this.pdfmerge_files_list_view.Items.RemoveAt(index);
					this.pdfmerge_files_list_view.Items.Insert(index + 1, item);
				}
				this.pdfmerge_files_list_view.EndUpdate();
			}
			this.pdfmerge_files_list_view.Focus();

		}

		private void pdfmerge_bottom_label_Click(object sender, System.EventArgs e) {
			// Uses the same guard as the move-down handler: nothing happens when the last selected
			// item is already the final row.
			if (this.pdfmerge_files_list_view.SelectedItems.Count > 0
				&& this.pdfmerge_files_list_view.SelectedItems[
					this.pdfmerge_files_list_view.SelectedItems.Count - 1].Index < this.pdfmerge_files_list_view.Items.Count - 1) {
				this.pdfmerge_files_list_view.BeginUpdate();
				int selItemsCnt = this.pdfmerge_files_list_view.SelectedItems.Count;
				foreach (System.Windows.Forms.ListViewItem lvi in this.pdfmerge_files_list_view.SelectedItems) {
					System.Windows.Forms.ListViewItem item = lvi;
					int index = lvi.Index;
					this.pdfmerge_files_list_view.Items.RemoveAt(index);
					// Inserting at Count appends the item, so each selected item ends up after
					// every unselected one.
					this.pdfmerge_files_list_view.Items.Insert(this.pdfmerge_files_list_view.Items.Count, item);
				}

				this.pdfmerge_files_list_view.EndUpdate();
			}
			this.pdfmerge_files_list_view.Focus();
		}

		private void FeedbackInfoMenu_Click(object sender, System.EventArgs e) {
		}

		private void AboutUsMenu_Click(object sender, System.EventArgs e) {
			AboutUsWin aboutUsWin = new AboutUsWin();

			aboutUsWin.ShowDialog(this);

		}

		private void show_context_menu_btn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			if (e.Button == System.Windows.Forms.MouseButtons.Left) {

				// The cast means this handler must be attached to a Button; the menu opens at the
				// click point, measured relative to that button.
				this.main_title_menu.Show((System.Windows.Forms.Button)sender, new System.Drawing.Point(e.X, e.Y));
			}
		}

		private void partition_delete_page_radio_CheckedChanged(object sender, System.EventArgs e) {
			// Checking this option immediately switches the choice back to split-by-page and
			// clears this radio, so it cannot stay selected.
			if (this.partition_delete_page_radio.Checked) {
				this.parition_by_page_radio.Checked = true;
				this.partition_delete_page_radio.Checked = false;
			}
		}

		private void partition_retain_page_radio_CheckedChanged(object sender, System.EventArgs e) {
			if (this.partition_retain_page_radio.Checked) {
				this.parition_by_page_radio.Checked = true;
				this.partition_retain_page_radio.Checked = false;
			}
		}

		/// <summary>
		/// Like the partition radios, this option reverts to merge-into-one as soon as it is
		/// checked.
		/// </summary>
		private void itopdf_onebyone_radio_CheckedChanged(object sender, System.EventArgs e) {
			if (this.itopdf_onebyone_radio.Checked) {
				this.itopdf_merge_one_radio.Checked = true;
				this.itopdf_onebyone_radio.Checked = false;
			}
		}

		private void itopdf_merge_folder_radio_CheckedChanged(object sender, System.EventArgs e) {
			if (this.itopdf_merge_folder_radio.Checked) {
				this.itopdf_merge_one_radio.Checked = true;
				this.itopdf_merge_folder_radio.Checked = false;
			}
		}

		//pdftoppt相关事件

		private void pdftoppt_add_file_btn_Click(object sender, System.EventArgs e) {
			System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
			openFileDialog.Filter = "PDF文件(*.pdf)|*.pdf";
			// xp系统不支持filter，改变filter过滤器
			if (Common.Util.GetOsVersion() == Common.OsVersionType.OS_XP) {
				openFileDialog.Filter = "PDF文件(*.pdf)|*.*";
			}
			openFileDialog.FilterIndex = 1;
			openFileDialog.Multiselect = true;

			if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				string[] fileNames = openFileDialog.FileNames;
				foreach (string fileName in fileNames) {
					this.AddPdftopptListView(fileName);
				}
			}
		}

		private void pdftoppt_add_folder_btn_Click(object sender, System.EventArgs e) {
			System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			string selectedPath = "";
			System.Collections.Generic.List<string> fileLst = new System.Collections.Generic.List<string>();
			if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				fileLst.Clear();
				selectedPath = folderBrowserDialog.SelectedPath;
				// FindFiles fills fileLst, and only names that GetFileTypeByName classifies as PDF
				// are added.
				Common.Util.FindFiles(selectedPath, fileLst);
				Common.FileType fileType;
				foreach (string fileName in fileLst) {
					fileType = Common.Util.GetFileTypeByName(fileName);
					if (fileType == Common.FileType.PDF) {
						this.AddPdftopptListView(fileName);
					}
				}
			}
		}

		private void pdftoppt_clean_btn_Click(object sender, System.EventArgs e) {
			this.CleanPdftopptListView();
		}

		private void pdftoppt_handle_btn_Click(object sender, System.EventArgs e) {
			string filePathName = "";
			string outputFilePath = "";
			string fileName = "";
			string outputFilePathName = "";

			// An empty list shows a notice and stops before the analytics event or any thread is
			// started.
			if (this.pdftoppt_files_listview.Items.Count == 0) {
				System.Windows.Forms.MessageBox.Show("请选择要转换的文件！", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
				return;
			}
				Analytics.SendEvent("PDFQuavalior", "pdftoppt", "click");
				
				for (int i = 0; i < this.pdftoppt_files_listview.Items.Count; ++i) {
					System.Windows.Forms.ListViewItem lvi = this.pdftoppt_files_listview.Items[i];
					filePathName = lvi.SubItems[0].Text;
					outputFilePath = this.PdftopptGetOutputPath(filePathName);
					fileName = System.IO.Path.GetFileNameWithoutExtension(filePathName);
					// E.g. C:\docs\a.pdf with no custom folder gives C:\docs\a.pptx; files with
					// the same name in one output folder map to the same path.
					outputFilePathName = outputFilePath + "\\" + fileName + ".pptx";
					//开启线程
					ThreadData td = new ThreadData(filePathName, outputFilePathName, lvi, this);
					// Each row gets its own thread and none is awaited, so every file is handled
					// concurrently and this handler returns at once.
					System.Threading.Thread handleThread = new System.Threading.Thread(PdftoppthandleThread);
					handleThread.Start(td);
				}

		}
		
		private void pdftoppt_custom_folder_btn_Click(object sender, System.EventArgs e) {
			System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				string selectedPath = folderBrowserDialog.SelectedPath;
				this.pdftoppt_other_folder_input.Text = selectedPath;
			}
		}

		private void pdftoppt_open_folder_btn_Click(object sender, System.EventArgs e) {
			string path = this.pdftoppt_other_folder_input.Text;
			// Opens Explorer on whatever text the custom-folder box currently holds.
			System.Diagnostics.Process.Start("explorer.exe", path);
		}

		private void AddPdftopptListView(string fileName) {
			this.pdftoppt_files_listview.BeginUpdate();
			System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem();
			lvi.Text = fileName;
			// This second sub-item is the status cell (index 1) that the worker thread later
			// overwrites.
			lvi.SubItems.Add("待处理");
			this.pdftoppt_files_listview.Items.Add(lvi);
			this.pdftoppt_files_listview.EndUpdate();
		}

		private void CleanPdftopptListView() {
			this.pdftoppt_files_listview.Items.Clear();
		}

		/// <summary>
		/// Static worker started by the handle button; it reaches the row and form only through the
		/// ThreadData it receives.
		/// </summary>
		private static void PdftoppthandleThread(object obj) {
			ThreadData td = (ThreadData)obj;
			string filePathName = td._filePathName;
			string outputFilePathName = td._outputFilePathName;
			System.Windows.Forms.ListViewItem lvi = td._lvi;
			PDFConverter pdfQuavalior = td._pdfQuavalior;
			Common.FileType fileType = Common.Util.GetFileTypeByName(filePathName);

			// Sets the row's status to the in-progress text, writing to the list item from this
			// worker thread.
			lvi.SubItems[1].Text = "处理中...";
		}

		/// <summary>
		/// Chooses the output directory from the two checkboxes; it only builds a path and does not
		/// create the folder.
		/// </summary>
		private string PdftopptGetOutputPath(string filePathName) {
			string outputPath = "";
			if (this.pdftoppt_other_folder_checkbox.Checked) {
				if (this.pdftoppt_retain_struct_checkbox.Checked) {

					string oldFileDirPath = System.IO.Path.GetDirectoryName(filePathName);
					string rootPath = System.IO.Path.GetPathRoot(filePathName);
					// Strips the drive root to get the folder chain below it; e.g. D:\in\sub\a.pdf
					// has root D:\ and gives in\sub.
					string relateDirPath = oldFileDirPath.Substring(rootPath.Length);
					string outputRootPath = this.pdftoppt_other_folder_input.Text;
					// Rebuilds the source folder tree under the custom folder; e.g. E:\out with
					// in\sub gives E:\out\in\sub.
					outputPath = outputRootPath + "\\" + relateDirPath;
				} else {
					// Without structure retention, every file goes directly into the custom
					// folder.
					outputPath = this.pdftoppt_other_folder_input.Text;
				}
			} else {
				// With no custom folder, output sits beside the source PDF.
				outputPath = System.IO.Path.GetDirectoryName(filePathName);
			}
			return outputPath;
		}

		private void reward_menu_btn_Click(object sender, System.EventArgs e) {
			RewardUsWin rewardUsWin = new RewardUsWin();
			rewardUsWin.ShowDialog(this);
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing) {
			// Components are released only on an explicit dispose, not during finalization;
			// base.Dispose runs in both cases.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
