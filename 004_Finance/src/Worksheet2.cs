using System;

/// <summary>
/// Represents a single sheet of a workbook
/// </summary>
internal sealed class Worksheet2
{
	/// <summary>
	/// The sheet name
	/// </summary>
	private string name;

	/// <summary>
	/// Cell table of the sheet
	/// </summary>
	private Worksheet cells;

	/// <summary>
	/// Sheet collection holding this sheet
	/// </summary>
	private SheetCollection sheets;

	/// <summary>
	/// Index of this sheet within the collection
	/// </summary>
	private int index;

	/// <summary>
	/// Sheet visibility
	/// </summary>
	private EntryKind visibility = EntryKind.Visible;

	/// <summary>
	/// Sheet state: 0 visible, 1 hidden, 2 very hidden
	/// </summary>
	private byte state = 0;


	/// <summary>
	/// Flags of the sheet view options
	/// </summary>
	private ushort flags = 182;

	/// <summary>
	/// Zoom levels for the three view kinds
	/// </summary>
	private int[] zoomPercents = new int[3] { 100, 60, 100 };

	/// <summary>
	/// Base width of the sheet
	/// </summary>
	private int baseWidth = 64;

	private SheetPivot pivot;

	internal FieldList pageSetup;

	private int scrollTop;

	private int zoom;

	private ScaleMode viewKind;

	internal ColorStyle sheetView;

	private string displayNameOverride;

	/// <summary>
	/// Initializes a new instance of the sheet class
	/// </summary>
	internal Worksheet2(SharedStringTable resources, SheetCollection workbook)
	{
		// The index is the collection count at construction, so the sheet must be created before
		// it is added.
		this.index = workbook.Count;
		this.sheets = workbook;

		this.cells = new Worksheet(resources, this);

		this.name = string.Empty;
		this.sheetView = new ColorStyle(false);
		this.sheetView.SetAutomatic(true);
	}

	/// <summary>
	/// Initializes a new instance of the sheet class
	/// </summary>
	internal Worksheet2(SharedStringTable resources, SheetCollection workbook, string name)
	{
		this.index = workbook.Count;
		this.sheets = workbook;

		this.cells = new Worksheet(resources, this);

		this.name = name;
		this.sheetView = new ColorStyle(false);
		this.sheetView.SetAutomatic(true);
	}

	/// <summary>
	/// Gets the sheet collection
	/// </summary>
	internal SheetCollection Sheets()
	{
		return this.sheets;
	}

	/// <summary>
	/// Gets the workbook of the sheet collection
	/// </summary>		
	public DocumentSession CellCollection()
	{
		return this.sheets.GetWorkbook();
	}

	/// <summary>
	/// Gets the cell table of this sheet
	/// </summary>
	public Worksheet CellTable()
	{
		return this.cells;
	}

	/// <summary>
	/// Gets sheet visibility
	/// </summary>
	public EntryKind Visibility()
	{
		return this.visibility;
	}

	/// <summary>
	/// Sets sheet visibility
	/// </summary>
	public void Visibility(EntryKind value)
	{
		this.visibility = value;
	}

	/// <summary>
	/// Gets the sheet name
	/// </summary>
	public string Name()
	{
		return this.name;
	}

	/// <summary>
	/// Sets the sheet name
	/// </summary>
	/// <param name="value"></param>
	public void Name(string value)
	{
		// Null or empty names are silently ignored and the current name is kept.
		if (value == null || value == string.Empty)
			return;

		string name = this.ValidateName(value);
		this.name = name;
	}

	/// <summary>
	/// Validates the sheet name: max 31 chars, no reserved characters, unique
	/// </summary>
	/// <param name="value">input sheet name</param>
	/// <returns>valid sheet name</returns>
	internal string ValidateName(string value)
	{
		// if length >=32: invalid name, exception
		if (value.Length >= 32)
			throw new ProcessingException(ErrorCode.UnacceptableSheetName, "Sheet name is too long.");

		for (int i = 0; i < value.Length; i++)
		{
			switch (value[i])
			{
				case '*':
				case '/':
				case ':':
				case '?':
				case '[':
				case '\\':
				case ']':
					throw new ProcessingException(ErrorCode.UnacceptableSheetName, "Sheet name contains an invalid character.");
			}
		}

		//Check whether the sheet names are unique or not.
		if (value.ToUpper() != name.ToUpper())
		{
			for (int i = 0; i < sheets.Count; i++)
			{
				string oldName = sheets[i].Name();
				if (oldName.ToUpper() == value.ToUpper())
				{
					throw new ProcessingException(ErrorCode.UnacceptableSheetName, "Sheet name is already used.");
				}
			}
		}

		return value;
	}

	/// <summary>
	/// Sets the sheet name from a string value
	/// </summary>
	internal void SetNameUnchecked(string value)
	{
		name = value;
	}

	/// <summary>
	/// Sets the sheet name from an indice, indices are as follows using
	/// note that -1 is the base name "Sheet" and all others are "Sheet(n)", e.g.
	/// "Sheet", "Sheet(1)", Sheet(2)" for a call to AddSheet, AddSheet, AddSheet
	/// </summary>
	/// <param name="indice">Representation of the name to set</param>
	internal void MakeUniqueName(ref int indice)
	{
		// set sheet value
		string name;
		int temp = indice;
		// -1 gives "Sheet" and n gives "Sheet(n)". A taken name moves on to the next index, so
		// from -1 the next try is "Sheet(0)".
		if (temp == -1)
		{
			name = "Sheet";
		}
		else
		{
			name = string.Concat("Sheet(", indice.ToString(), ")");
		}

		// check if the name is different from old name
		if (name != this.name)
		{
			// if the name is taken try the next indice
			for (int i = 0; i < sheets.Count; i++)
			{

				// This comparison is case-insensitive, like ValidateName, so "sheet" also
				// blocks "Sheet".
				if (sheets[i].Name().ToUpper() == name.ToUpper())
				{
					indice = indice + 1;
					MakeUniqueName(ref indice);
					return;
				}
			}

			this.name = name;
		}
	}

	internal bool IsSelected()
	{
		return (this.flags & 0x0001) != (ushort)0x0000;
	}

	internal void IsSelected(bool value)
	{
		if (value == true)
			this.flags = (ushort)(this.flags | 0x0001);
		else
			this.flags = (ushort)(this.flags & ~0x0001);
	}

	public bool IsLocked()
	{
		return (this.flags & 0x0002) != (ushort)0x0000;
	}

	public void IsLocked(bool value)
	{
		if (value == true)
			this.flags = (ushort)(this.flags | 0x0002);
		else
			this.flags = (ushort)(this.flags & ~0x0002);
	}

	public bool IsProtected()
	{
		return (this.flags & 0x0004) != (ushort)0x0000;
	}

	public void IsProtected(bool value)
	{
		if (value)
			this.flags = (ushort)(this.flags | 0x0004);
		else
			this.flags = (ushort)(this.flags & ~0x0004);
	}

	public bool ShowGridlines()
	{
		return (this.flags & 0x0010) != (ushort)0x0000;
	}

	public void ShowGridlines(bool value)
	{
		if (value)
			this.flags = (ushort)(this.flags | 0x0010);
		else
			this.flags = (ushort)(this.flags & ~0x0010);
	}

	public bool IsRightToLeft()
	{
		return (this.flags & 0x0040) != (ushort)0x0000;
	}

	public void IsRightToLeft(bool value)
	{
		if (value)
			this.flags = (ushort)(this.flags | 0x0040);
		else
			this.flags = (ushort)(this.flags & ~0x0040);
	}

	public bool ShowFormulas()
	{
		return (this.flags & 0x0080) != (ushort)0x0000;
	}

	public void ShowFormulas(bool value)
	{
		if (value)
			this.flags = (ushort)(this.flags | 0x0080);
		else
			this.flags = (ushort)(this.flags & ~0x0080);
	}

	public bool IsTabSelected()
	{
		return (this.flags & 0x0200) != (ushort)0x0000;
	}

	public void IsTabSelected(bool value)
	{
		// Setting this writes both 0x0200 and 0x0400, and clearing it removes both.
		if (value)
			this.flags = (ushort)(this.flags | 0x0600);
		else
			this.flags = (ushort)(this.flags & ~0x0600);
	}

	internal int Index()
	{
		return index;
	}

	internal void Index(int value)
	{
		index = value;
	}
	
	/// <summary>
	/// Gets the cache of the cell table
	/// </summary>
	public SpanCollection Workbook()
	{
		return this.cells.GetCache();
	}

	public bool IsVisible()
	{
		if (this.state == 0)
		{
			return true;
		}
		return false;
	}

	public void IsVisible(bool value)
	{
		if (this.IsVisible() == value)
			return;

		if (value)
		{
			this.state = 0;
			// Making the sheet visible also selects it through the collection.
			sheets.SelectSheet(this.SheetIndex());
		}
		else
		{
			int indice = -1;
			// The next visible sheet after this one is preferred. Otherwise the nearest visible
			// sheet before it is used, and if there is none the call throws, because at least one
			// sheet must stay visible.
			for (int i = this.SheetIndex() + 1; i < sheets.Count; i++)
			{
				if (sheets[i].IsVisible())
				{
					indice = i;
					break;
				}
			}

			if (indice == -1)
			{
				for (int i = this.SheetIndex() - 1; i >= 0; i--)
				{
					if (sheets[i].IsVisible())
					{
						indice = i;
						break;
					}
				}
			}

			if (indice == -1)
			{
				throw new ProcessingException(ErrorCode.InternalError, "No other visible sheet.");
			}

			// Hide this sheet and move the active and first visible sheet to the found one.
			this.state = 1;
			this.IsTabSelected(false);

			if (sheets.GetActiveIndex() == this.SheetIndex())
				sheets.SetActiveIndexValue(indice);

			if (sheets.GetFirstVisible() == this.SheetIndex())
				sheets.SetFirstVisible(indice);
		}
	}

	internal bool IsVeryHidden()
	{
		return state == 2;
	}

	internal SheetPivot Pivot()
	{
		return this.pivot;
	}

	internal void Pivot(SheetPivot value)
	{
		this.pivot = value;
	}

	public int SheetIndex()
	{
		return this.index;
	}
	
	/// <summary>
	/// Gets the page setup data
	/// </summary>
	public FieldList PageSetup()
	{
		if (this.pageSetup == null)
			this.pageSetup = new FieldList(this);
		return this.pageSetup;
	}

	public int ScrollTop()
	{
		return this.scrollTop;
	}


	public void ScrollTop(int value)
	{
		this.scrollTop = value;
	}

	public int Zoom()
	{
		return this.zoom;
	}


	public void Zoom(int value)
	{
		// The zoom is range-checked with the column index check.
		NumericText.CheckColumnIndex(value);
		this.zoom = value;
	}

	/// <summary>
	/// Gets the zoom levels of the view kinds
	/// </summary>
	internal int[] ZoomPercents()
	{
		return this.zoomPercents;
	}

	/// <summary>
	/// Sets the zoom levels of the view kinds
	/// </summary>
	internal void ZoomPercents(int[] value)
	{
		this.zoomPercents = value;
	}

	/// <summary>
	/// Gets zoom scale of the current view kind
	/// </summary>
	public int ZoomPercent()
	{
		switch (this.viewKind)
		{
			case ScaleMode.PageLayout:
				return zoomPercents[0];

			case ScaleMode.Normal:
				return zoomPercents[1];

			case ScaleMode.PageBreak:
				return zoomPercents[2];

			default:
				// Any other view kind reads as 100 and ignores the stored levels.
				return 100;
		}
	}

	/// <summary>
	/// Sets zoom scale of the current view kind
	/// </summary>
	public void ZoomPercent(int value)
	{
		// Values outside 10 to 400 are ignored silently rather than rejected.
		if (value < 10 || value > 400)
			return;
		switch (this.viewKind)
		{
			case ScaleMode.PageLayout:
				this.zoomPercents[0] = value;
				break;

			case ScaleMode.Normal:
				this.zoomPercents[1] = value;
				break;

			case ScaleMode.PageBreak:
				this.zoomPercents[2] = value;
				break;

		}
	}

	/// <summary>
	/// Gets the sheet view kind
	/// </summary>
	public ScaleMode ViewKind()
	{
		return this.viewKind;
	}

	/// <summary>
	/// Sets the sheet view kind
	/// </summary>
	public void ViewKind(ScaleMode value)
	{
		this.viewKind = value;
	}

	/// <summary>
	/// Gets the base width
	/// </summary>
	internal int BaseWidth()
	{
		return this.baseWidth;
	}

	/// <summary>
	/// Sets the base width
	/// </summary>
	internal void BaseWidth(int value)
	{
		this.baseWidth = value;
	}
			
	/// <summary>
	/// Gets the display name, or the sheet name if none is set
	/// </summary>
	public string DisplayName()
	{
		if (this.displayNameOverride == null || this.displayNameOverride == string.Empty)
			return this.name;
		return this.displayNameOverride;
	}

	/// <summary>
	/// Sets the display name
	/// </summary>
	/// <param name="value"></param>
	internal void DisplayNameOverride(string value)
	{
		this.displayNameOverride = value;
	}

	/// <summary>
	/// Gets the display name
	/// </summary>
	internal string DisplayNameOverride()
	{
		return this.displayNameOverride;
	}

	/// <summary>
	/// Returns the sheet name
	/// </summary>
	public override string ToString()
	{
		return string.Format("{0}", this.Name());
	}
}
