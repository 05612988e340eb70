/*
 * Holds the state of one worksheet inside a custom view: visibility, tab colour, gridline colour,
 * page setup, page breaks, autofilter, outline, and two packed flag words. Panes, selections,
 * zoom, view type, page-break preview and ruler are not stored here. They are forwarded to a
 * WorksheetView that the constructor creates, so those properties read and write that object's
 * fields. AutoFilter, PageSetup, the page-break collections, panes and selections are created on
 * first read. WorkbookView finds the parent custom workbook view by matching _Guid against the
 * workbook's CViews. CustomSheetViewCollection appends views and returns the new entry's index.
 */
using System;
using System.Drawing;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells
{
	// <summary>
	// Represents the CustomSheetView object
	// </summary>
	internal class CustomSheetView
	{
		internal double NumX = -1;
		internal double NumY = -1;

		[CXXRawPointerMember]
		internal Worksheet sheet;

		internal string PrinterSettingRelId;

		//parent workbook's custom view
		[CXXRawPointerMember]
		internal CustomWorkbookView m_WorkbookView;
		internal string ExtLst;
		//collection, AutoFilter
		internal AutoFilter m_AutoFilter;
		//property
		internal bool HasFirstVisibleRC = false;
		//first cell's address in the visible area
		internal CellArea VisibleArea = new CellArea();

		internal WorksheetView WorksheetView;
		//the object reference of the PageSetup object.
		internal PageSetup m_PageSetup;

		//Collection
		internal HorizontalPageBreakCollection m_hBreaks;
		//Collection
		internal VerticalPageBreakCollection m_vBreaks;
		// Outlineobject
		internal Outline m_Outline;

		/// <summary>
		/// Key that links this sheet view to its CustomWorkbookView. The WorkbookView getter
		/// compares it with each workbook view's Guid, and the Guid property exposes it. No setter
		/// exists here, so the field is assigned directly.
		/// </summary>
		internal Guid _Guid;

		/// <summary>
		/// Packed flags read and written by the properties in the Option region. The bits used are
		/// 0x0001, 0x0002, 0x0004, 0x0008, 0x0020, 0x0080, 0x0100, 0x0200, 0x0400, 0x0800 and
		/// 0x1000. It starts at 0, so every flag reads false.
		/// </summary>
		internal short Option;

		//@tabSelected index of tab
		internal int TabId = 1;

		private int m_FirstVisibleRow;
		private int m_FirstVisibleColumn;

		/// <summary>
		/// Holds 0, 1 or 2, mapped to VisibilityType by the VisibilityType property. The default 0
		/// reads as Visible.
		/// </summary>
		private byte m_VisibilityOption ;
		/*
	m_VisibilityOption is 一个值 
	v0表示VisibilityType.Visible;
	v1表示VisibilityType.Hidden
	v2表示VisibilityType.VeryHidden
	 *
	 */

		internal InternalColor TabInternalColor;
		/// <summary>
		/// Indices of 64 and above mean no palette colour, and GridlineColor then returns
		/// Color.Empty.
		/// </summary>
		private int m_gridlineColorIndex = 64;
		#region  constructions method

		//constructions  method
		internal CustomSheetView(Worksheet sheet)
		{
			// sheet must be non-null, because its Index is read two lines below.
			this.sheet = sheet;
			TabInternalColor = new InternalColor(false);
			TabId = ((sheet).Index + 1);
			Option = 0;
			// A new WorksheetView owned by this custom view. Panes, Selections, Zoom, ViewType,
			// IsPageBreakPreview and IsRulerVisible all operate on this instance.
			this.WorksheetView = new WorksheetView(sheet);
		}
		#endregion

		//property
		internal CustomWorkbookView WorkbookView
		{
			get
			{
				// Linear scan of the workbook's custom views. The first Guid match is cached in
				// m_WorkbookView and ends the loop. With no match, whatever m_WorkbookView already
				// held is returned, which is null until a match has been found once.
				CustomWorkbookViewCollection views = sheet.Sheets.CViews;
				for (int i = 0; i < views.Count; i++)
				{
					if (views[i].Guid.CompareTo(_Guid) == 0)
					{
						m_WorkbookView = views[i];
						break;
					}
				}
				return m_WorkbookView;
			}
		}

		//property
		internal int AutoFilterCount
		{
			get
			{
				// Reports 0 without creating an AutoFilter, unlike the AutoFilter getter, which
				// always creates one.
				if (m_AutoFilter == null)
					return 0;
				else
					return m_AutoFilter.Count;
			}
		}

		//collection
		internal AutoFilter AutoFilter
		{
			get
			{
				if (m_AutoFilter == null)
				{
					// Created with this view as owner, so the filter belongs to the custom view
					// rather than to the sheet alone.
					m_AutoFilter = new AutoFilter(sheet, this);

				}
				return m_AutoFilter;
			}
			set
			{
				m_AutoFilter = value;
			}
		}

		//collection
		internal PaneCollection Panes
		{
			get
			{
				// Created on the WorksheetView on first read. The setter can replace it, including
				// with null, which makes the next read create a new one.
				if (this.WorksheetView._Panes == null)
					this.WorksheetView._Panes = new PaneCollection(this.WorksheetView);
				return this.WorksheetView._Panes;
			}
			set
			{
				this.WorksheetView._Panes = value;
			}
		}

		//collection
		internal SelectionCollection Selections
		{
			get
			{
				if (this.WorksheetView._Selections == null)
				{
					this.WorksheetView._Selections = new SelectionCollection(this.WorksheetView);
				}
				return this.WorksheetView._Selections;
			}
			set
			{
				this.WorksheetView._Selections = value;
			}
		}


		//object
		internal PageSetup PageSetup
		{
			get
			{
				if (this.m_PageSetup == null)
				{
					// There is no setter, so the page setup comes from this lazy creation, with
					// this view as owner, unless the field is assigned directly.
					m_PageSetup = new PageSetup(sheet, this);
				}
				return m_PageSetup;
			}
		}

		//collection
		internal HorizontalPageBreakCollection HBreaks
		{
			get
			{
				if (m_hBreaks == null)
				{
					m_hBreaks = new HorizontalPageBreakCollection();
				}
				return m_hBreaks;
			}
			set
			{
				m_hBreaks = value;
			}
		}

		//collection
		internal VerticalPageBreakCollection VBreaks
		{
			get
			{
				if (m_vBreaks == null)
				{
					m_vBreaks = new VerticalPageBreakCollection();
				}
				return m_vBreaks;
			}
			set
			{
				m_vBreaks = value;
			}
		}

		//object
		internal Outline Outline
		{
			get
			{
				// Unlike the collections above, Outline is not created on demand and reads null
				// until it is assigned.
				return m_Outline;
			}
			set
			{
				m_Outline = value;
			}
		}

		//property
		public Guid Guid
		{
			get
			{
				return _Guid;
			}
		}

		//property
		public int FirstVisibleRow
		{
			get
			{
				return m_FirstVisibleRow;
			}
			set
			{
				m_FirstVisibleRow = value;
			}
		}

		//property
		public int FirstVisibleColumn
		{
			get
			{
				return m_FirstVisibleColumn;
			}
			set
			{
				// Columns are validated before they are stored. FirstVisibleRow's setter has no
				// such check.
				InternalHelper.CheckColumnIndex(value);
				m_FirstVisibleColumn = value;
			}
		}

		#region  Option

		//get or set the hidden rows flag
		internal bool IsHiddenRows
		{
			get
			{
				// Each flag in this region tests one bit with &. It sets the bit with |= or clears
				// it with &= ~mask, leaving the others intact. For example, Option 0x0009 with
				// IsHiddenRows set to false becomes 0x0008.
				return ((Option & 0x0001) != 0);
			}
			set
			{
				if (value == true)
				{
					this.Option |= 0x0001;
				}
				else
				{
					this.Option &= ~0x0001;
				}
			}
		}

		//get or set the hidden columns flag
		internal bool IsHiddenColumns
		{
			get
			{
				return ((Option & 0x0002) != 0);
			}
			set
			{
				if (value == true)
				{
					this.Option |= 0x0002;
				}
				else
				{
					this.Option &= ~0x0002;
				}
			}
		}

		//get or set the hiddencellsforfilter flag
		internal bool HiddenCellsForFilter
		{
			get
			{
				return ((Option & 0x0004) != 0);
			}
			set
			{
				if (value == true)
				{
					this.Option |= 0x0004;
				}
				else
				{
					this.Option &= ~0x0004;
				}
			}
		}

		//get or set the PageBreak Display flag
		internal bool ShowPageBreaks
		{
			get
			{
				return ((Option & 0x0008) != 0);
			}
			set
			{
				if (value == true)
				{
					this.Option |= 0x0008;
				}
				else
				{
					this.Option &= ~0x0008;
				}
			}
		}
		/// <summary>
		/// Uses bit 0x0020. Bits 0x0010 and 0x0040 are not read by any property here.
		/// </summary>
		internal bool ShowFilterIcon
		{
			get
			{
				return ((Option & 0x0020) != 0);
			}
			set
			{
				if (value == true)
				{
					this.Option |= 0x0020;
				}
				else
				{
					this.Option &= ~0x0020;
				}

			}
		}

		//get or set the  Filter   flag
		internal bool IsFilter
		{
			get
			{
				return ((Option & 0x0080) != 0);
			}
			set
			{
				if (value == true)
				{
					this.Option |= 0x0080;
				}
				else
				{
					this.Option &= ~0x0080;
				}
			}
		}

		//get or set the FilterUnique flag
		internal bool IsFilterUnique
		{
			get
			{
				return ((Option & 0x0100) != 0);
			}
			set
			{
				if (value == true)
				{
					this.Option |= 0x0100;
				}
				else
				{
					this.Option &= ~0x0100;
				}
			}
		}

		//get or set the HasPrintArea flag
		internal bool HasPrintArea
		{
			get
			{
				return ((Option & 0x0200) != 0);
			}
			set
			{
				if (value == true)
				{
					this.Option |= 0x0200;
				}
				else
				{
					this.Option &= ~0x0200;
				}
			}
		}

		//get or set the OnePrintArea flag
		internal bool OnePrintArea
		{
			get
			{
				return ((Option & 0x0400) != 0);
			}
			set
			{
				if (value == true)
				{
					this.Option |= 0x0400;
				}
				else
				{
					this.Option &= ~0x0400;
				}
			}
		}

		//Get or set the IsSplitV flag
		internal bool IsSplitV
		{
			get
			{
				return ((Option & 0x0800) != 0);
			}
			set
			{
				if (value == true)
				{
					this.Option |= 0x0800;
				}
				else
				{
					this.Option &= ~0x0800;
				}
			}
		}

		//Get or set the IsSplitH flag
		internal bool IsSplitH
		{
			get
			{
				return ((Option & 0x1000) != 0);
			}
			set
			{
				if (value == true)
				{
					this.Option |= 0x1000;
				}
				else
				{
					this.Option &= ~0x1000;
				}
			}
		}
		/// <summary>
		/// The default 0x00B6 is 0x80 | 0x20 | 0x10 | 0x04 | 0x02. So IsOutlineShown, DisplayZeros,
		/// IsRowColumnHeadersVisible and IsGridlinesVisible start true, and bit 0x0100 is clear, so
		/// IsKeptSplit also starts true. No property here reads bit 0x20.
		/// </summary>
		private ushort m_Window2Option = 0x00B6;

		internal ushort Window2Option
		{
			get { return this.m_Window2Option; }
			set { this.m_Window2Option = value; }
		}

		//get or set the ShowFormulas flag
		internal bool ShowFormulas
		{
			get
			{
				return ((m_Window2Option & 0x0001) != 0);
			}
			set
			{
				if (value == true)
				{
					this.m_Window2Option |= 0x0001;
				}
				else
				{
					// Clears with a 16-bit mask that has only the target bit off, rather than with
					// ~. The effect on the ushort is the same.
					this.m_Window2Option &= 0xFFFE;
				}
			}
		}

		//get or set the IsGridlinesVisible flag
		public bool IsGridlinesVisible
		{
			get
			{
				return ((m_Window2Option & 0x0002) != 0);
			}
			set
			{
				if (value == true)
				{
					this.m_Window2Option |= 0x0002;
				}
				else
				{
					this.m_Window2Option &= 0xFFFD;
				}
			}
		}

		//get or set the IsRowColumnHeadersVisible flag
		public bool IsRowColumnHeadersVisible
		{
			get
			{
				return ((m_Window2Option & 0x0004) != 0);
			}
			set
			{
				if (value == true)
				{
					this.m_Window2Option |= 0x0004;
				}
				else
				{
					this.m_Window2Option &= 0xFFFB;
				}
			}
		}

		//get or set the IsPaneFrozen flag
		internal bool IsPaneFrozen
		{
			get
			{
				return ((m_Window2Option & 0x0008) != 0);
			}
			set
			{
				if (value == true)
				{
					this.m_Window2Option |= 0x0008;
				}
				else
				{
					this.m_Window2Option &= 0xFFF7;
				}
			}
		}

		//get or set the IsKeptSplit flag
		internal bool IsKeptSplit
		{
			// Inverted flag: it reads true when bit 0x0100 is clear, so setting true clears the
			// bit and setting false sets it.
			get { return ((m_Window2Option & 0x0100) == 0); }
			set
			{
				if (value == true)
				{
					this.m_Window2Option &= 0xFEFF;
				}
				else
				{
					this.m_Window2Option |= 0x0100;
				}
			}
		}

		//get or set the DisplayZeros flag
		public bool DisplayZeros
		{
			get
			{
				return ((m_Window2Option & 0x0010) != 0);
			}
			set
			{
				if (value == true)
				{
					this.m_Window2Option |= 0x0010;
				}
				else
				{
					this.m_Window2Option &= 0xFFEF;
				}
			}
		}

		//get or set the DisplayRightToLeft flag
		public bool DisplayRightToLeft
		{
			get
			{
				return ((m_Window2Option & 0x0040) != 0);
			}
			set
			{
				if (value == true)
				{
					this.m_Window2Option |= 0x0040;
				}
				else
				{
					this.m_Window2Option &= 0xFFBF;
				}
			}
		}

		//Get or set the IsOutlineShown flag
		public bool IsOutlineShown
		{
			get
			{
				return ((m_Window2Option & 0x0080) != 0);
			}
			set
			{
				if (value == true)
				{
					this.m_Window2Option |= 0x0080;
				}
				else
				{
					this.m_Window2Option &= 0xFF7F;
				}
			}
		}

		//Get or Set the IsSelected flag
		public bool IsSelected
		{
			get
			{
				return ((m_Window2Option & 0x0200) != 0);
			}
			set
			{
				if (value == true)
				{
					// Setting true sets 0x0600, which also turns on the IsActive bit 0x0400.
					// Setting false clears only 0x0200.
					this.m_Window2Option |= 0x0600;
				}
				else
				{
					this.m_Window2Option &= 0xFDFF;
				}
			}
		}

		//Get or set IsActive flag
		internal bool IsActive
		{
			get
			{
				return ((m_Window2Option & 0x0400) != 0);
			}
			set
			{
				if (value == true)
				{
					// Setting true also sets the IsSelected bit. For example, from the default
					// 0x00B6, IsActive = true gives 0x06B6, and both flags then read true.
					this.m_Window2Option |= 0x0600;
				}
				else
				{
					this.m_Window2Option &= 0xFBFF;
				}
			}
		}
		#endregion

		//property mixed
		public int Zoom
		{
			get
			{
				return this.WorksheetView.Zoom;
			}
			set
			{
				this.WorksheetView.Zoom = value;
			}
		}

		//property
		public ViewType ViewType
		{
			get
			{
				return this.WorksheetView._ViewType;
			}
			set
			{
				this.WorksheetView._ViewType = value;
			}
		}

		/// <summary>
		/// Raw access to the stored byte, bypassing the mapping and range handling in
		/// VisibilityType.
		/// </summary>
		internal byte VisibilityOption
		{
			get
			{
				return m_VisibilityOption;
			}
			set
			{
				m_VisibilityOption = value;
			}
		}

		//property
		public VisibilityType VisibilityType
		{
			get
			{
				// Any stored byte other than 0, 1 or 2, which VisibilityOption can write, reads
				// back as Visible.
				switch ((int)m_VisibilityOption)
				{
					case 0:
						return VisibilityType.Visible;
					case 1:
						return VisibilityType.Hidden;
					case 2:
						return VisibilityType.VeryHidden;
					default:
						return VisibilityType.Visible;
				}
			}
			set
			{
				switch (value)
				{
					case VisibilityType.Visible:
						m_VisibilityOption = 0;
						break;
					case VisibilityType.Hidden:
						m_VisibilityOption = 1;
						break;
					case VisibilityType.VeryHidden:
						m_VisibilityOption = 2;
						break;
					// Unknown enum values leave the stored option unchanged.
					default:
						break;
				}
			}
		}

		public bool IsPageBreakPreview
		{
			get
			{
				return this.WorksheetView.IsPageBreakPreview;
			}
			set
			{
				this.WorksheetView.IsPageBreakPreview = value;
			}
		}

		public bool IsRulerVisible
		{
			get
			{
				return this.WorksheetView._IsRulerVisible;
			}
			set
			{
				this.WorksheetView._IsRulerVisible = value;
			}
		}


		//property: Gets and sets the tab color of the worksheet.
		public Color TabColor
		{
			get
			{
				// InnerAuto marks the automatic tab colour, reported as Color.Empty.
				if (TabInternalColor.InnerAuto)
				{
					return Color.Empty;
				}
				//the index 0-63 should be able to return the correct color
				return this.TabInternalColor.GetDisplayColor(sheet.Sheets.Workbook);
			}
			set
			{
				// An empty colour switches the tab back to automatic. Any other colour is stored
				// as RGB from its ARGB integer.
				if (PalColorUtil.IsEmpty(value))
				{
					this.TabInternalColor.InnerAuto=true;
				}
				else
				{
                    this.TabInternalColor.SetInnerColor(ColorType.RGB , value.ToArgb());
                }
			}
		}

		internal void SetTabColorIndex(int colorIndex)
		{
			// Index 64 and above is treated as automatic. Any lower index is stored as an indexed
			// palette colour.
			if(colorIndex>= 64)
			{
				TabInternalColor.InnerAuto =true;
			}
			else
			{
                this.TabInternalColor.SetInnerColor(ColorType.IndexedColor , colorIndex);
			}
		}
		
    internal int TabColorIndex
		{
			get
			{	
				// Reports 64 for the automatic colour, the same value that SetTabColorIndex maps
				// to automatic. Otherwise the palette index comes from GetColorPaletteIndex, and
				// its isUpdate output is ignored.
				if(TabInternalColor.InnerAuto)
				{
					return 64;
				}
				else
				{
					bool isUpdate = false;
                    int tabColorIndex = TabInternalColor.GetColorPaletteIndex(sheet.Sheets, 64, false, out isUpdate);
					return tabColorIndex;
				}
			}
		}


		internal Color GridlineColor
		{
			get
			{
				if(m_gridlineColorIndex >= 64)
					return Color.Empty;
				else
					return sheet.Sheets.Palette.GetColor(m_gridlineColorIndex);
			}
			set
			{
				// The colour must already be in the workbook palette. IndexOf returning -1 raises
				// a CellsException, and the stored index is then left unchanged.
				int val = sheet.Sheets.Palette.IndexOf(value);
				if (val == -1)
					throw new CellsException(ExceptionType.InvalidData,"This color is not in the palette. Please add it to palette first.");
				m_gridlineColorIndex =val;
			}
		}

		
		/// <summary>
		/// Raw index with no range check. A value of 64 or more makes GridlineColor read
		/// Color.Empty.
		/// </summary>
		internal int GridlineColorIndex
		{
			get
			{
				return m_gridlineColorIndex;
			}
			set
			{
				m_gridlineColorIndex=value;
			}
		}
	}

	//<summary>
	//A collection of the CustomSheetView objects. 
	//</summary>
	internal class CustomSheetViewCollection : CollectionBase<CustomSheetView>
	{
		//<summary>
		//Gets a CCustomSheetView object in the collection. parameter index while valid range within the index Array that that created this collection.
		//</summary>
		public new CustomSheetView this[int index]
		{
			get
			{
				return InnerList[index];
			}
		}

		/// <summary>
		/// Appends without checking for duplicates and returns the new entry's position, which is
		/// Count - 1 after the add.
		/// </summary>
		internal int Add(CustomSheetView cView)
		{
			this.InnerList.Add(cView);
			return this.InnerList.Count - 1;
		}
	}
}
