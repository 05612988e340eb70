/*
 * A list view with one row per index field, where the third column (sub-item 2) can be edited in
 * place through an overlaid text box, a combo box, or a small button that opens a menu of
 * constants and field names. Clicking a selected row, or pressing Right/Space on it, places the
 * button. Menu choices or typing fill an editor, and Return, Escape, loss of focus or a menu pick
 * end the edit. Each edit raises BeforeLabelEdit at the start; at the end it writes sub-item 2 and
 * raises AfterLabelEdit and ItemValidating. bEditting, nCurrentRow and strEdditing carry this
 * state between handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
	public class FieldMappingListView : ListView
	{
		#region Column headers
		ColumnHeader colIndexField = new ColumnHeader();
		ColumnHeader colValue = new ColumnHeader();
		#endregion

		#region controls
		/// <summary>
		/// bEditting is true between the before-edit and after-edit events. strEdditing holds the
		/// text that will be committed, and nCurrentRow is the row being edited.
		/// </summary>
		private bool bEditting;
		private string strEdditing;
		/// <summary>
		/// Set by the Return and Escape handlers so the Leave event caused by the focus change does
		/// not finish the edit a second time; the Leave handler then clears it.
		/// </summary>
		private bool bSkipControlLeaveEvent;
		private int nCurrentRow;	
		/// <summary>
		/// Set on Backspace or Delete so autocomplete does not restore the characters the user just
		/// removed.
		/// </summary>
		private bool bSkipAutoComplete;

		private ArrayList oComboItems = new ArrayList();

		private ComboBox cmbBox = new ComboBox();
		private Button menuButton = new Button();
		private ContextMenu contextMenu = new ContextMenu();
		private TextBox textBox = new TextBox();
		#endregion //controls

		public FieldMappingListView()
		{	
			// Lets OnNotifyMessage receive window messages, which it uses to reposition the combo
			// while painting.
			this.SetStyle(ControlStyles.EnableNotifyMessage, true);

			FullRowSelect = true;
			AllowColumnReorder = false;
			View = View.Details;

			//init columns
			InitColumnHeaders();

			//init combo box, button and context menu
			InitComboBox();
			InitContextMenu();

			Controls.AddRange(new Control[]{cmbBox, menuButton, textBox});
		}

		/// <summary>
		/// Raised with the ListViewItem as sender when a row is added and when an edit is
		/// committed.
		/// </summary>
		public event EventHandler ItemValidating;

		public void SetContextMenuButtonImae(Image image)
		{
			menuButton.Image = image;
							   
		}
		
		public void SetColumnText(MappingComlumnEnum column, string text)
		{
				Columns[(int)column].Text = text;
		}

		/// <summary>
		/// Row layout: item text is the name, sub-item 1 the default value, and sub-item 2 the
		/// editable value that every editor reads and writes.
		/// </summary>
		public void AddIndexField(string name, string defaultValue, string value)
		{
			ListViewItem oIndex = Items.Add(name);

			oIndex.SubItems.Add(defaultValue);

			oIndex.SubItems.Add(value);

			OnItemValidating(oIndex);
		}

		public void AddComboRange(object[] oArray)
		{
			oComboItems.AddRange(oArray);					 
		}

		/// <summary>
		/// The empty Tag becomes the text box contents when this item is clicked, and the edit
		/// finishes at once.
		/// </summary>
		public void AddMenuClearItem(string menuItemText)
		{
			MenuItem oClearItem = new MenuItem(menuItemText);
			contextMenu.MenuItems.Add(oClearItem);
			oClearItem.Tag = "";
			oClearItem.Click += new EventHandler(OnContextMenuClearClick);			
		}

        /// <summary>
        /// Finds a top-level item by its text, removes it, and rebuilds it at the same position
        /// with a submenu for the new values. If no item has that text, nothing changes. The loop
        /// breaks right after Remove, so the collection is not enumerated after it is modified.
        /// </summary>
        public void UpdateMenu(string menuItemText, string[] values, string fieldMask)
        {
            MenuItem oFieldMenu = null;
            int nIndex = -1;
            foreach (MenuItem oMenu in contextMenu.MenuItems)
            {
                if (oMenu.Text == menuItemText)
                {
                    oFieldMenu = oMenu;
                    nIndex = oMenu.Index;
                    contextMenu.MenuItems.Remove(oMenu);
                    break;
                }
            }
            if (oFieldMenu != null)
                AddMenuItem(nIndex, oFieldMenu.Text, values, fieldMask);
        }

        public void AddMenuItem(string menuItemText, string fieldMask)
        {
            MenuItem oFieldMenu = new MenuItem(menuItemText);
            contextMenu.MenuItems.Add(oFieldMenu);
            oFieldMenu.Tag = fieldMask;
            oFieldMenu.Click += new EventHandler(OnContextMenuConstantClick);
        }

        /// <summary>
        /// Each submenu entry's Tag is fieldMask formatted with the field name. An index of -1
        /// appends the parent item at the end.
        /// </summary>
        private void AddMenuItem(int index, string menuItemText, string[] fieldNames, string fieldMask)
        {
            MenuItem oFieldMenu = new MenuItem(menuItemText);
            if (index > -1)
                contextMenu.MenuItems.Add(index, oFieldMenu);
            else
                contextMenu.MenuItems.Add(oFieldMenu);

            foreach (string strFieldName in fieldNames)
            {
                MenuItem moi = new MenuItem(strFieldName);
                oFieldMenu.MenuItems.Add(moi);
                moi.Text = strFieldName;
                moi.Tag = String.Format(fieldMask, strFieldName);
                moi.Click += new EventHandler(OnContextMenuClick);
            }
        }

        public void AddMenuItem(string menuItemText, string[] fieldNames, string fieldMask)
        {
            AddMenuItem(-1, menuItemText, fieldNames, fieldMask);
        }
		private void InitComboBox()
		{
			cmbBox.Leave +=	 new EventHandler(OnComboLeave);
			cmbBox.TextChanged += new EventHandler(OnComboTextChanged);
			cmbBox.DropDown += new EventHandler(OnComboDropDown);
			cmbBox.KeyDown += new KeyEventHandler(OnComboKeyDown);
			cmbBox.DropDownStyle = ComboBoxStyle.DropDown;
			cmbBox.Hide();
		}

		#region init
		private void InitColumnHeaders()
		{
			#region IndexField Column
			colIndexField.Text = "$Index Field";			 			
			//end IndexFields Column
			#endregion
			#region Value Column		
			colValue.Text = "$Value";            
			#endregion
		}

		private void InitContextMenu()
		{
			menuButton.Click += new EventHandler(OnMenuButtonClick);
			textBox.KeyDown += new KeyEventHandler(OnTextBoxKeyDown);
			textBox.Leave += new EventHandler(OnTextBoxLeave);
			menuButton.Hide();
			textBox.Hide();
		}

		#endregion


		#region helper methods

		/// <summary>
		/// Sums column widths and returns the index of the first column whose right edge reaches
		/// nX. With widths 100 and 120, nX 150 gives 1, and an nX past every column gives
		/// Columns.Count.
		/// </summary>
		private int GetCollumnAt(int nX)
		{
			int nPos = 0;
			int nIndex = 0;
			foreach(ColumnHeader oColumn in Columns)
			{
				int nWidth = oColumn.Width;
				if(nPos + nWidth >= nX)
					break ;
			
				nPos += nWidth;
				nIndex ++;
			}

			return nIndex;
		}

		/// <summary>
		/// Left is the sum of widths before column nX (widths 100 and 120 with nX 2 give 220),
		/// minus 1, plus the row's left. Top is raised by half the difference between combo and row
		/// height; a 21-pixel combo on a 17-pixel row moves it up 2 pixels, which centres the combo
		/// on the row.
		/// </summary>
		private Rectangle GetCellRec(int nX, int nY)
		{
			int nPos = 0;
			for(int iX = 0; iX < nX; iX ++)
			{
				nPos +=  Columns[ iX ].Width;
			}

			Rectangle rcItem = this.GetItemRect(nY);
			int nDeltaHeight = cmbBox.Height - rcItem.Height;

			return new Rectangle(nPos - 1 + rcItem.Left, rcItem.Top - (nDeltaHeight / 2), Columns[nX].Width, rcItem.Height);
		}

		/// <summary>
		/// On finish, sub-item 2 is written before AfterLabelEdit and ItemValidating are raised, so
		/// their handlers see the new value.
		/// </summary>
		private void RaiseLabelEditEvent(string strText, bool bBefore)
		{
			//need to notify of the changes
			LabelEditEventArgs leea = new LabelEditEventArgs(nCurrentRow, strText);
			if(bBefore)
			{
				OnBeforeLabelEdit(leea);
				bEditting = true;
			}
			else
			{
				//set the subitem text, when deliberately editting
				Items[nCurrentRow].SubItems[2].Text = strText;
				OnAfterLabelEdit(leea);
				OnItemValidating(Items[nCurrentRow]);
				bEditting = false;
			}

		}

		/// <summary>
		/// Completes only on a unique prefix match, and scanning stops at the second match. With
		/// items "Alpha" and "Alpine", typing "Alph" fills "Alpha" and selects the trailing "a" so
		/// the next keystroke replaces it. Typing "Alp" matches both, so the text is left as typed.
		/// The StartsWith comparison is case-sensitive.
		/// </summary>
		private void DoAutoComplete(ComboBox oCombo)
		{
			string strText = oCombo.Text;
			string strFullText = String.Empty;
			int nCount = 0;

			foreach(object oData in oComboItems)
			{
				if(oData.ToString().StartsWith(strText))
				{
					nCount ++;
					strFullText = oData.ToString();
				}

				if(nCount == 2)
					break;
			}

			if(nCount == 1)
			{
				oCombo.Text = strFullText;
				oCombo.Select();
				oCombo.Select(strText.Length, strFullText.Length - strText.Length);
			}
		}

		private void OnItemValidating(ListViewItem oItem)
		{
			if(ItemValidating != null)
				ItemValidating(oItem, EventArgs.Empty);
		}

		/// <summary>
		/// If the selected row has scrolled above TopItem, the combo is moved, with zero size, just
		/// past the bottom-right corner so it is not drawn over another row.
		/// </summary>
		private void SetComboBoxPos()
		{
			if(!bEditting)
				return;

			//Make sure its visible 
			if((SelectedIndices[0] - TopItem.Index) >= 0)
				cmbBox.Bounds = GetCellRec(2, SelectedIndices[0]);
			else
				cmbBox.Bounds = new Rectangle(this.Width + 1, this.Height + 1, 0, 0);
		}

		/// <summary>
		/// Hides the editors, commits strEdditing to nCurrentRow and returns focus to the list;
		/// callers set strEdditing beforehand.
		/// </summary>
		private void DoFinishEditting()
		{
			if(cmbBox.Visible)
				cmbBox.Hide();

			menuButton.Hide();
			textBox.Hide();
			RaiseLabelEditEvent(strEdditing, false);
			Select();
		}

		/// <summary>
		/// Fills the combo only while it is empty. ToArray(typeof(string)) throws
		/// InvalidCastException unless every item passed to AddComboRange is a string.
		/// </summary>
		private void AddItemsToCombo()
		{
			if(cmbBox.Items.Count == 0)
				cmbBox.Items.AddRange((string[])oComboItems.ToArray(typeof(string)));
		}

		#endregion

		#region event handlers

		private void OnMenuButtonClick(object sender, EventArgs e)
		{
			contextMenu.Show(menuButton, new Point(0, 20));				
		}

		/// <summary>
		/// Selects from just after the first ":" up to, but not including, the last character, so
		/// typing replaces that part. For example, "a:xyz]" selects "xyz". Without a ":", nStart is
		/// 0 and no selection is made. The edit stays open until Return, Escape or loss of focus.
		/// </summary>
		private void OnContextMenuConstantClick(object sender, EventArgs e)
		{			
			CreateTextBox();

			textBox.Text = ((MenuItem)sender).Tag.ToString();

			int nStart = textBox.Text.IndexOf(":") + 1;
			if(nStart > 0)
				textBox.Select(nStart, textBox.Text.Length - nStart - 1);

			menuButton.Hide();
		}

		private void OnContextMenuClearClick(object sender, EventArgs e)
		{
			CreateTextBox();

			textBox.Text = ((MenuItem)sender).Tag.ToString();

			textBox.Select(6, 4);

			menuButton.Hide();

			DoFinishEditting();
		}

		private void OnContextMenuClick(object sender, EventArgs e)
		{
			MenuItem oMenu = (MenuItem)sender;

			CreateTextBox();

			textBox.Text = oMenu.Tag.ToString();

			DoFinishEditting();
		}

		/// <summary>
		/// Loss of focus commits the typed text unless a key handler has already finished the edit;
		/// in that case only the skip flag is reset.
		/// </summary>
		private void OnTextBoxLeave(object sender, EventArgs e)
		{
			if(!bSkipControlLeaveEvent)
			{					
				strEdditing = textBox.Text;
				DoFinishEditting();
			}
			else
				bSkipControlLeaveEvent = false;
		}

		/// <summary>
		/// Return commits the typed text. Escape commits the row's current sub-item 2 text, which
		/// leaves the value unchanged.
		/// </summary>
		private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
		{
			strEdditing = textBox.Text;

			EnsureVisible(nCurrentRow);				
			Application.DoEvents();

			switch(e.KeyData)
			{				
				case Keys.Return:
					bSkipControlLeaveEvent = true;
					DoFinishEditting();					
					Select();
					e.Handled = true;
					break ;
				case Keys.Escape:
					strEdditing = SelectedItems[0].SubItems[2].Text;
					bSkipControlLeaveEvent = true;
					DoFinishEditting();
					Select();
					e.Handled = true;
					break;
			}
		}

		private void OnComboKeyDown(object sender, KeyEventArgs e)
		{
			strEdditing = cmbBox.Text;

			EnsureVisible(nCurrentRow);

			Application.DoEvents();
			
			bSkipAutoComplete = e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete;
			
			switch(e.KeyData)
			{				
				case Keys.Return:
					bSkipControlLeaveEvent = true;
					DoFinishEditting();					
					Select();
					e.Handled = true;
					break ;
				case Keys.Escape:
					strEdditing = SelectedItems[0].SubItems[2].Text;
					bSkipControlLeaveEvent = true;
					DoFinishEditting();
					Select();
					e.Handled = true;
					break;
			}
		}

		/// <summary>
		/// Text set by CreateCombo before the edit starts arrives while bEditting is false, so it
		/// is neither autocompleted nor reported through ComboTextChanged.
		/// </summary>
		private void OnComboTextChanged(object sender, EventArgs e)
		{				
			if(!bEditting)
				return;
	
			if(!bSkipAutoComplete)
				DoAutoComplete(cmbBox);

			if(ComboTextChanged != null)
				ComboTextChanged(this,e);
		}
		#endregion
		public event EventHandler ComboTextChanged;

		private void OnComboLeave(object sender, System.EventArgs e)
		{									
			if(!bSkipControlLeaveEvent)
			{												
				strEdditing = cmbBox.Text;
				DoFinishEditting();					
			}
			else
				bSkipControlLeaveEvent = false;
		}

		private void OnComboDropDown(object sender, EventArgs e)
		{			
			AddItemsToCombo();			   
		}

		/// <summary>
		/// A single left click with a row selected places the menu button at the right end of the
		/// value cell.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if(SelectedIndices.Count > 0 && e.Button == MouseButtons.Left && e.Clicks == 1)
				CreateContextMenu();

			base.OnMouseUp (e);
		}

		/// <summary>
		/// While editing, keys go straight to the base so the editors receive them. Otherwise, Up,
		/// Down and Escape hide the button, and Right or Space on a selected row shows the button
		/// and opens its menu.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message m, Keys keyData)
		{
			if(bEditting)
				return base.ProcessCmdKey (ref m, keyData);

			if(keyData == Keys.Up || keyData == Keys.Down)
				menuButton.Hide();
                

			if(keyData == Keys.Right || keyData == Keys.Space)
			{
				if(SelectedIndices.Count > 0)
				{
					CreateContextMenu();
					OnMenuButtonClick(null, null);
				}
          
			}

			if(keyData == Keys.Escape)
				menuButton.Hide();
			
			return base.ProcessCmdKey (ref m, keyData);
		}
	
		protected override void OnMouseDown(MouseEventArgs e)
		{
			try
			{                  
			}
			finally
			{
				base.OnMouseDown (e);
			}
		}
        
		/// <summary>
		/// The 20×19 button's left edge sits 17 pixels inside the right edge of the value cell; the
		/// selected row becomes the row being edited.
		/// </summary>
		private void CreateContextMenu()
		{
			int nCol = 2;
			ListViewItem oSelectedItem = SelectedItems[0];
			Rectangle rcItem = GetCellRec(nCol, oSelectedItem.Index);
			string strText = oSelectedItem.SubItems[nCol].Text;

			int nComboHeight = cmbBox.Height;
			int nDeltaHeight = rcItem.Height;

			//place it to the right of the combo
			rcItem = new Rectangle(rcItem.Left + rcItem.Width - 17, rcItem.Top, 20, 19);
			menuButton.Bounds = rcItem;
			
			nCurrentRow = SelectedIndices[0];
			menuButton.Show();
        }

		/// <summary>
		/// If nothing is selected, the last row is selected first; with no rows, SelectedItems[0]
		/// throws.
		/// </summary>
		private void CreateTextBox()
		{
			int nCol = 2;
			if(SelectedItems.Count == 0 && Items.Count > 0)
				Items[ Items.Count - 1].Selected = true;

			ListViewItem oSelectedItem = SelectedItems[0];
			Rectangle rcItem = GetCellRec(nCol, oSelectedItem.Index);                        
			string strText = oSelectedItem.SubItems[nCol].Text;
            
			textBox.Text = strText;
			textBox.Bounds = rcItem;
			nCurrentRow = SelectedIndices[0];
			textBox.Show();

			RaiseLabelEditEvent(textBox.Text, true);

			textBox.Select();
		}

		/// <summary>
		/// Clearing the items makes the next drop-down refill them from oComboItems.
		/// </summary>
		private void CreateCombo()
		{
			int nCol = 2;
			if(SelectedItems.Count == 0 && Items.Count > 0)
				Items[ Items.Count - 1].Selected = true;

			ListViewItem oSelectedItem = SelectedItems[0];
			Rectangle rcItem = GetCellRec(nCol, oSelectedItem.Index);                        
			string strText = oSelectedItem.SubItems[nCol].Text;
            
			cmbBox.Items.Clear();
			cmbBox.Text = strText;
			cmbBox.Bounds = rcItem;
			nCurrentRow = SelectedIndices[0];
			cmbBox.Show();

			RaiseLabelEditEvent(cmbBox.Text, true);

			cmbBox.Select();
		}

		
		/// <summary>
		/// Clicking the first column header toggles ascending and descending sort, but only with at
		/// least two rows and a clickable header.
		/// </summary>
		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			if(Items.Count >= 2 && e.Column == 0 && HeaderStyle == ColumnHeaderStyle.Clickable)
			{
				if(Sorting == SortOrder.Ascending)
					Sorting = SortOrder.Descending;
				else
					Sorting = SortOrder.Ascending;
			}

			base.OnColumnClick (e);		   		
		}

		/// <summary>
		/// Exceptions from repositioning are caught so the base notification handling always runs.
		/// </summary>
		protected override void OnNotifyMessage(Message oMsg)
		{	
			try
			{	
				//15 - WM_PAINT
				//12 - WM_SETTEXT
				if(15 == oMsg.Msg && bEditting)
					SetComboBoxPos();	   
			}
			catch (Exception)
			{}
			finally
			{
				base.OnNotifyMessage (oMsg);
			}
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			Select();
			base.OnSelectedIndexChanged (e);
		}

		/// <summary>
		/// Hides all three editors when the list loses focus.
		/// </summary>
		protected override void OnLeave(EventArgs e)
		{				
			menuButton.Visible = false;
			textBox.Visible = false;
			cmbBox.Visible = false;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.ResumeLayout(false);
		}
	}

	public class FieldMappings: System.Collections.Generic.List<FieldMapping>
	{
        /// <summary>
        /// Returns the first mapping whose Destination equals the name exactly, or null when none
        /// matches.
        /// </summary>
        public FieldMapping GetIndexField(string destinationFieldName)
        {
            return Find(delegate (FieldMapping field) { return field.Destination == destinationFieldName; });
        }
	}
}
