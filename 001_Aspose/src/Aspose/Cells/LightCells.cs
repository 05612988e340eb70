/*
 * Lets the LightCells save path write cells that come from a LightCellsDataProvider instead of
 * from rows held in memory. LightCellsExpData decides which sheets the provider receives through
 * StartSheet and whether new strings must be pooled. It also builds one CellsDataWrapperLightCells
 * per accepted sheet. Two string pools and two style pools sit on top of the workbook's existing
 * string table and XF collection. The Gather variants append new entries after the existing ones,
 * while the NoGather variants reuse one buffer object or one style slot. LightRowsData and
 * LightRowData hold a single row with a single cell, and LightSaveCell writes style and value
 * changes straight into that cell's data.
 */
using Aspose.Cells.Converter;
using Aspose.Cells.CellsSs;
using Aspose.Cells.OpenXML;
using Aspose.Cells.FormulaModel;
using System.Collections;

namespace Aspose.Cells
{
	/// <summary>
	/// Per-export state shared by the pools, the cell wrapper and LightSaveCell: the workbook's
	/// sheets, the provider, the highest sheet index served and the string-gathering flags.
	/// </summary>
	internal class LightCellsExpData
	{
		/// <summary>
		/// Set again by each GetDataWrapper call, so it reflects the memory setting of the sheet
		/// most recently handed to the provider.
		/// </summary>
		private bool _gatherSstAlways;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		internal readonly GlobalExpData _globalExpData;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		internal readonly WorksheetCollection _worksheets;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		internal readonly LightCellsDataProvider _provider;

		/// <summary>
		/// Highest sheet index GetDataWrapper will serve. With 5 sheets it is 4 when
		/// IsLicensedApi(-1) returns true and 3 otherwise; with 0 or 1 sheet it is 0.
		/// </summary>
		protected readonly int _maxSheetIndex;

		/// <summary>
		/// Lets a caller force pooling of new strings whatever the provider or memory setting says.
		/// </summary>
		private bool _forceGatherSst = false;

		internal bool ForceGatherString
		{
			get
			{
				return this._forceGatherSst;
			}
			set
			{
				this._forceGatherSst = value;
			}
		}

		/// <summary>
		/// The provider's IsGatherString is called on every read, so a change in its answer takes
		/// effect immediately.
		/// </summary>
		internal bool IsGatherString
		{
			get
			{
				return this._gatherSstAlways || this._forceGatherSst || this._provider.IsGatherString();
			}
		}

		internal LightCellsExpData(GlobalExpData globalExpData, LightCellsDataProvider provider)
		{
			this._globalExpData = globalExpData;
			this._worksheets = globalExpData.Workbook.Worksheets;
			this._provider = provider;
			// A single-sheet workbook always keeps index 0; with two or more sheets the last index
			// is dropped unless IsLicensedApi(-1) returns true.
			if (this._worksheets.Count < 2)
			{
				this._maxSheetIndex = 0;
			}
			else if (AccessCacheBook.IsLicensedApi(-1))
			{
				this._maxSheetIndex = this._worksheets.Count - 1;
			}
			else
			{
				this._maxSheetIndex = this._worksheets.Count - 2;
			}
		}

		/// <summary>
		/// Hook that StylePoolGather calls when an XF index past the known range first appears; the
		/// base class ignores it.
		/// </summary>
		internal virtual void OnAddExtraStyle(Style style, int xf)
		{
		}

		/// <summary>
		/// Returns null when the sheet lies past _maxSheetIndex or the provider declines it. The ||
		/// short-circuits, so StartSheet is never called for a sheet past the cap.
		/// </summary>
		internal ICellsDataWrapper GetDataWrapper(Worksheet sheet)
		{
			int i = sheet.Index;
			if (i > this._maxSheetIndex || !this._provider.StartSheet(i))
			{
				return null;
			}
			// Must run before the wrapper is used, because IsGatherString reads this flag for
			// every string the sheet adds.
			this._gatherSstAlways = (sheet.Cells.MemorySetting == MemorySetting.MemoryPreference);
			return new CellsDataWrapperLightCells(sheet, this._provider, this);
		}
	}

	/// <summary>
	/// OpenXML flavour that keeps the DataExpWhole, so extra styles found during streaming reach
	/// the styles it writes.
	/// </summary>
	internal class LightCellsExpDataOpenXML : LightCellsExpData
	{
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private DataExpWhole _expWhole;

		internal LightCellsExpDataOpenXML(DataExpWhole expWhole, LightCellsDataProvider provider) : base(expWhole.globalExpData, provider)
		{
			this._expWhole = expWhole;
		}

		internal override void OnAddExtraStyle(Style style, int xf)
		{
			// Registers the new XF with StylesInfo so that the cell's xf index resolves in the
			// written styles.
			this._expWhole.StylesInfo.AddXFStyle(style, xf);
		}
	}

	/// <summary>
	/// String pool for gathering mode: the workbook's table is read through, and new strings get
	/// indices starting at its unique count.
	/// </summary>
	internal class StringPoolGather : Aspose.Cells.LightStringPool, IStringPool
	{
		private LightCellsExpData _expData;

		/// <summary>
		/// The workbook's own string table; every index below _staticStringPoolSize is served by
		/// it.
		/// </summary>
		private StringPool _staticStringPool;

		private int _staticStringPoolSize;

		/// <summary>
		/// Strings added during export; the entry at list position p has sst _staticStringPoolSize
		/// + p.
		/// </summary>
		private ArrayList _alExtraString;

		/// <summary>
		/// Maps a plain string value to its absolute sst for deduplication. It is filled only while
		/// IsGatherString is true.
		/// </summary>
		private Hashtable _hmExtraString = new Hashtable();

		/// <summary>
		/// True when every sheet of type Worksheet uses MemoryPreference; other sheet types are
		/// ignored, and a workbook with no worksheets gives true.
		/// </summary>
		private bool _gatherSstAlways;

		/// <summary>
		/// References added beyond the static table; added to the static table's TotalStringNumber.
		/// </summary>
		private uint _strRefCount = 0u;

		/// <summary>
		/// Based on the reference counter, not on the list length.
		/// </summary>
		internal bool HasExtraString
		{
			get
			{
				return this._strRefCount != 0u;
			}
		}

		internal StringPoolGather(LightCellsExpData expData)
		{
			this._alExtraString = new ArrayList();
			this._expData = expData;
			// The size is read once here, and each sst at or above it is routed to the extra list.
			this._staticStringPool = (StringPool)expData._globalExpData.Workbook.Worksheets.StringTable;
			this._staticStringPoolSize = this._staticStringPool.UniqueCount;
			bool gatherAlways = true;
			foreach (Worksheet sheet in expData._worksheets)
			{
				if (sheet.Type == SheetType.Worksheet && sheet.Cells.MemorySetting != MemorySetting.MemoryPreference)
				{
					gatherAlways = false;
				}
			}
			this._gatherSstAlways = gatherAlways;
		}

		/// <summary>
		/// This pool cannot be cloned; any attempt throws InvalidData.
		/// </summary>
		public IStringPool GetCopy()
		{
			throw new CellsException(ExceptionType.InvalidData, "Invalid data model(clone string pool)");
		}

		/// <summary>
		/// With a static size of 10, sst 12 reads _alExtraString[2].
		/// </summary>
		public RefString GetBySST(int sst)
		{
			if (sst < this._staticStringPoolSize)
			{
				return this._staticStringPool.GetBySST(sst);
			}
			return (RefString)this._alExtraString[sst - this._staticStringPoolSize];
		}

		public string GetString(int sst)
		{
			if (sst < this._staticStringPoolSize)
			{
				return this._staticStringPool.GetString(sst);
			}
			return ((RefString)this._alExtraString[sst - this._staticStringPoolSize]).Value;
		}

		/// <summary>
		/// The static table is searched first. The hash stores absolute sst values, so the static
		/// size is subtracted to reach the list position.
		/// </summary>
		public RefString CheckRefString(string value)
		{
			RefString refString;
			if ((refString = this._staticStringPool.CheckRefString(value)) != null)
			{
				return refString;
			}
			object idxObj = this._hmExtraString[value];
			if (idxObj != null)
			{
				return (RefString)this._alExtraString[(int)idxObj - this._staticStringPoolSize];
			}
			return null;
		}

		/// <summary>
		/// Rich text is never matched here, so each rich value is appended by AddRefString and
		/// merged later in OnCellSave.
		/// </summary>
		public RefString CheckRefString(RefString refString)
		{
			if (refString.IsRichText)
			{
				return null;
			}
			return this.CheckRefString(refString.Value);
		}

		/// <summary>
		/// Called once a rich value knows its font. It finds an earlier, equal rich entry that is a
		/// different object, and the value takes over that entry's index. If the value is the last
		/// appended entry, it is removed first, so no duplicate stays in the list. Example: with a
		/// static size of 10, A at 10 and an equal B at 11, B is removed and B.Index becomes 10.
		/// </summary>
		public void OnCellSave(RichTextGather value)
		{
			foreach (object obj in this._alExtraString)
			{
				if (((RefString)obj).IsRichText && value != obj)
				{
					// RichTextGather.Equals may copy a font from one side to the other when only
					// one side has it.
					if (value.Equals((RichTextGather)obj))
					{
						if (value.Index == this._staticStringPoolSize + this._alExtraString.Count - 1)
						{
							this._alExtraString.RemoveAt(value.Index - this._staticStringPoolSize);
						}
						value.Index = ((RichTextGather)obj).Index;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Rich text is always wrapped in a new RichTextGather, counted and appended at the end. A
		/// plain string that is already known copies the existing entry's index into the caller's
		/// object and returns that entry; otherwise AddSimple decides whether it is pooled.
		/// </summary>
		public RefString AddRefString(RefString refString)
		{
			if (refString.IsRichText)
			{
				this._strRefCount += 1u;
				RichTextGather ret = new RichTextGather((RichText)refString);
				ret.Index = this._staticStringPoolSize + this._alExtraString.Count;
				this._alExtraString.Add(ret);
				return ret;
			}
			RefString simple;
			if ((simple = this.CheckRefString(refString.Value)) != null)
			{
				refString.Index = simple.Index;
				return simple;
			}
			this.AddSimple(refString);
			return refString;
		}

		public void AddReadRefString(RefString val)
		{
		}

		/// <summary>
		/// A known string only adds a reference. An unknown one becomes a new RefString that
		/// AddSimple pools or marks inline.
		/// </summary>
		public RefString AddString(string inputString)
		{
			RefString simple;
			if ((simple = this.CheckRefString(inputString)) != null)
			{
				this._strRefCount += 1u;
				return simple;
			}
			simple = new RefString(inputString, 1);
			this.AddSimple(simple);
			return simple;
		}

		/// <summary>
		/// Callers reach this only after CheckRefString returned null, so Hashtable.Add does not
		/// meet an existing key here.
		/// </summary>
		private void AddSimple(RefString res)
		{
			// In always-gather mode every new string is appended and counted. It is hashed only if
			// IsGatherString is also true, so without the hash equal strings may get separate
			// entries.
			if (this._gatherSstAlways)
			{
				this._strRefCount += 1u;
				res.Index = this._staticStringPoolSize + this._alExtraString.Count;
				this._alExtraString.Add(res);
				if (this._expData.IsGatherString)
				{
					this._hmExtraString.Add(res.Value, res.Index);
				}
			}
			else if (this._expData.IsGatherString)
			{
				this._strRefCount += 1u;
				res.Index = this._staticStringPoolSize + this._alExtraString.Count;
				this._alExtraString.Add(res);
				this._hmExtraString.Add(res.Value, res.Index);
			}
			else
			{
				// Index -1 marks a string that is kept out of the pool.
				res.Index = -1;
			}
		}

		public int CeilingSST
		{
			get
			{
				return this._staticStringPoolSize + this._alExtraString.Count;
			}
		}

		public uint TotalStringNumber
		{
			get
			{
				return this._staticStringPool.TotalStringNumber + this._strRefCount;
			}
		}

		public int UniqueCount
		{
			get
			{
				return this._staticStringPoolSize + this._alExtraString.Count;
			}
		}

		public bool IsBuiltIn
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Indices inside the static range are released in the workbook table; any other index,
		/// including -1, lowers the extra reference count.
		/// </summary>
		public void RemoveString(RefString refString)
		{
			if (refString.Index > -1 && refString.Index < this._staticStringPoolSize)
			{
				this._staticStringPool.RemoveString(refString);
				return;
			}
			this._strRefCount -= 1u;
		}

		public void RemoveString(int sst)
		{
			if (sst > -1 && sst < this._staticStringPoolSize)
			{
				this._staticStringPool.RemoveString(sst);
				return;
			}
			this._strRefCount -= 1u;
		}
	}

	/// <summary>
	/// String pool for non-gathering mode: plain strings are not pooled but passed through one
	/// reusable buffer, and only rich text gets indices past the static table.
	/// </summary>
	internal class StringPoolNoGather : Aspose.Cells.LightStringPool, IStringPool
	{
		private StringPool _staticStringPool;

		private int _staticStringPoolSize;

		/// <summary>
		/// Shared object returned by AddString. Each call overwrites it, so a returned reference
		/// holds its value only until the next add.
		/// </summary>
		private RefString _valBuffer;

		/// <summary>
		/// Holds only RichTextGather entries, since AddRefString appends nothing else and
		/// OnCellSave casts every entry to that type.
		/// </summary>
		private ArrayList _alExtraString = new ArrayList();

		internal StringPoolNoGather(GlobalExpData globalExpData)
		{
			this._staticStringPool = (StringPool)globalExpData.Workbook.Worksheets.StringTable;
			this._staticStringPoolSize = this._staticStringPool.UniqueCount;
			this._valBuffer = new RefString("", 1);
			this._valBuffer.Index = -1;
		}

		public IStringPool GetCopy()
		{
			throw new CellsException(ExceptionType.InvalidData, "Invalid data model(clone string pool)");
		}

		/// <summary>
		/// An sst inside the static range reads the workbook table, then the rich-text list; an sst
		/// past both returns the shared buffer.
		/// </summary>
		public RefString GetBySST(int sst)
		{
			if (sst > -1 && sst < this._staticStringPoolSize)
			{
				return this._staticStringPool.GetBySST(sst);
			}
			sst -= this._staticStringPoolSize;
			if (sst < this._alExtraString.Count)
			{
				return (RefString)this._alExtraString[sst];
			}
			return this._valBuffer;
		}

		public string GetString(int sst)
		{
			if (sst > -1 && sst < this._staticStringPoolSize)
			{
				return this._staticStringPool.GetString(sst);
			}
			sst -= this._staticStringPoolSize;
			if (sst < this._alExtraString.Count)
			{
				return ((RefString)this._alExtraString[sst]).Value;
			}
			return this._valBuffer.Value;
		}

		public RefString CheckRefString(string value)
		{
			RefString staticRef;
			if ((staticRef = this._staticStringPool.CheckRefString(value)) != null)
			{
				return staticRef;
			}
			return null;
		}

		/// <summary>
		/// A plain string that is not in the static table is loaded into the buffer through
		/// AddString, so only rich text can give null.
		/// </summary>
		public RefString CheckRefString(RefString refString)
		{
			RefString staticRef;
			if ((staticRef = this._staticStringPool.CheckRefString(refString)) != null)
			{
				return staticRef;
			}
			if (!refString.IsRichText)
			{
				return this.AddString(refString.Value);
			}
			return null;
		}

		/// <summary>
		/// Same merge as the gathering pool, comparing only with other rich entries, which is all
		/// this list holds.
		/// </summary>
		public void OnCellSave(RichTextGather value)
		{
			foreach (object obj in this._alExtraString)
			{
				if (value != obj && value.Equals((RichTextGather)obj))
				{
					if (value.Index == this._staticStringPoolSize + this._alExtraString.Count - 1)
					{
						this._alExtraString.RemoveAt(value.Index - this._staticStringPoolSize);
					}
					value.Index = ((RichTextGather)obj).Index;
					break;
				}
			}
		}

		/// <summary>
		/// A plain string only loads the buffer, and the caller's own object is returned. Rich text
		/// is appended, and the buffer mirrors the input's value and index.
		/// </summary>
		public RefString AddRefString(RefString refString)
		{
			if (!refString.IsRichText)
			{
				this.AddString(refString.Value);
				return refString;
			}
			RichTextGather richRef = new RichTextGather((RichText)refString);
			richRef.Index = this._staticStringPoolSize + this._alExtraString.Count;
			this._alExtraString.Add(richRef);
			this._valBuffer.Value = refString.Value;
			this._valBuffer.Index = refString.Index;
			return richRef;
		}

		public void AddReadRefString(RefString val)
		{
		}

		/// <summary>
		/// The index is reset to -1 so that the value is written inline rather than as a table
		/// reference.
		/// </summary>
		public RefString AddString(string inputString)
		{
			this._valBuffer.Index = -1;
			this._valBuffer.Value = inputString;
			return this._valBuffer;
		}

		public int CeilingSST
		{
			get
			{
				return this._staticStringPoolSize + this._alExtraString.Count;
			}
		}

		/// <summary>
		/// Counts only the appended rich entries on top of the workbook table.
		/// </summary>
		public uint TotalStringNumber
		{
			get
			{
				return this._staticStringPool.TotalStringNumber + (uint)this._alExtraString.Count;
			}
		}

		public int UniqueCount
		{
			get
			{
				return this._staticStringPoolSize + this._alExtraString.Count;
			}
		}

		public bool IsBuiltIn
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Only strings from the static table are tracked, so other indices are ignored.
		/// </summary>
		public void RemoveString(RefString refString)
		{
			if (refString.Index > -1 && refString.Index < this._staticStringPoolSize)
			{
				this._staticStringPool.RemoveString(refString);
			}
		}

		public void RemoveString(int sst)
		{
			if (sst > -1 && sst < this._staticStringPoolSize)
			{
				this._staticStringPool.RemoveString(sst);
			}
		}
	}

	/// <summary>
	/// Style pool for gathering mode. It delegates lookups to the workbook's XF collection and
	/// tracks the highest XF index handed out, so each newly created XF is registered exactly once.
	/// </summary>
	internal class StylePoolGather : IStylePool
	{
		private LightCellsExpData _expData;

		private XfCollection _staticStylePool;

		private int _staticStylePoolSize;

		/// <summary>
		/// Starts at size - 1, so the first index at or past the original count counts as new.
		/// </summary>
		private int _ceilingXF;

		/// <summary>
		/// The original XF count once any XF past it has been handed out; otherwise -1.
		/// </summary>
		internal int CleanUpThreshhold
		{
			get
			{
				if (this._ceilingXF > this._staticStylePoolSize)
				{
					return this._staticStylePoolSize;
				}
				return -1;
			}
		}

		public int CeilingXF
		{
			get
			{
				return this._staticStylePool.Count;
			}
		}

		public bool IsBuiltIn
		{
			get
			{
				return false;
			}
		}

		internal StylePoolGather(LightCellsExpData expData)
		{
			this._expData = expData;
			this._staticStylePool = (XfCollection)expData._globalExpData.Workbook.Worksheets.StylePool;
			this._staticStylePoolSize = this._staticStylePool.Count;
			this._ceilingXF = this._staticStylePoolSize - 1;
		}

		public Style GetRefStyle(int xfIndex)
		{
			return this._staticStylePool.GetRefStyle(xfIndex);
		}

		public void SetRefStyle(int xfIndex, Style style)
		{
			this._staticStylePool.SetRefStyle(xfIndex, style);
		}

		public Style GetNamedStyle(string name)
		{
			return this._staticStylePool.GetNamedStyle(name);
		}

		public int FindNamedStyle(string name)
		{
			return this._staticStylePool.FindNamedStyle(name);
		}

		public int GetBuiltInStyle(int builtInId)
		{
			return this._staticStylePool.GetBuiltInStyle(builtInId);
		}

		/// <summary>
		/// Example: with 20 original XFs, _ceilingXF starts at 19. A lookup that yields 20 raises
		/// the ceiling to 20 and registers that XF, and a later lookup that yields 20 again skips
		/// registration. Indices at or past MAX_STYLE_COUNT throw a Limitation error.
		/// </summary>
		public int FindXFIndex(Style style)
		{
			int xfIndex = this._staticStylePool.FindXFIndex(style);
			if (xfIndex > this._ceilingXF)
			{
				if (xfIndex >= this._expData._globalExpData.MAX_STYLE_COUNT)
				{
					throw new CellsException(ExceptionType.Limitation, "You have used too many different styles.");
				}
				this._ceilingXF = xfIndex;
				// The stored style is reloaded, so the font and number-format fixes below apply to
				// the pool's copy, not to the caller's object.
				style = this._staticStylePool.GetRefStyle(xfIndex);
				Font styleFont = style.GetInternalFont();
				if (styleFont != null)
				{
					this._expData._worksheets.Fonts.FindFont(styleFont);
				}
				// A style with number 0 and a non-empty custom format gets the format id
				// FindFormat returns for that format string.
				if (style.Number == 0)
				{
					string format = style.GetInternalCustom();
					if (!string.IsNullOrEmpty(format))
					{
						style.SetInternalNumber(this._expData._worksheets.FindFormat(format));
					}
				}
				this._expData.OnAddExtraStyle(style, xfIndex);
			}
			return xfIndex;
		}

		public int FindXFIndex(Style style, CopyOptions options)
		{
			return this.FindXFIndex(style);
		}

		public int FindNamedStyleWithoutReplace(Style style, bool clone, CopyOptions options)
		{
			return -1;
		}
	}

	/// <summary>
	/// Style pool for non-gathering mode: new styles are not added to the collection but placed in
	/// one slot at index _staticStylePoolSize.
	/// </summary>
	internal class StylePoolNoGather : IStylePool
	{
		private XfCollection _staticStylePool;

		private int _staticStylePoolSize;

		/// <summary>
		/// Style last placed in the slot by FindXFIndex or SetRefStyle.
		/// </summary>
		private Style _style;

		public int CeilingXF
		{
			get
			{
				// One more than the original count, so that the slot index lies inside the range.
				return this._staticStylePoolSize + 1;
			}
		}

		public bool IsBuiltIn
		{
			get
			{
				return false;
			}
		}

		internal StylePoolNoGather(GlobalExpData globalExpData)
		{
			this._staticStylePool = (XfCollection)globalExpData.Workbook.Worksheets.StylePool;
			this._staticStylePoolSize = this._staticStylePool.Count;
		}

		/// <summary>
		/// The slot index returns the slot style and in-range indices read the collection; any
		/// other index falls back to entry 15.
		/// </summary>
		public Style GetRefStyle(int xfIndex)
		{
			if (xfIndex == this._staticStylePoolSize)
			{
				return this._style;
			}
			if (xfIndex > -1 && xfIndex < this._staticStylePoolSize)
			{
				return this._staticStylePool[xfIndex];
			}
			return this._staticStylePool[15];
		}

		/// <summary>
		/// Writing to the slot index replaces the slot style; lower indices are forwarded to the
		/// collection.
		/// </summary>
		public void SetRefStyle(int xfIndex, Style style)
		{
			if (xfIndex == this._staticStylePoolSize)
			{
				this._style = style;
			}
			if (xfIndex < this._staticStylePoolSize)
			{
				this._staticStylePool.SetRefStyle(xfIndex, style);
			}
		}

		public Style GetNamedStyle(string name)
		{
			return this._staticStylePool.GetNamedStyle(name);
		}

		public int FindNamedStyle(string name)
		{
			return this._staticStylePool.FindNamedStyle(name);
		}

		public int GetBuiltInStyle(int builtInId)
		{
			return this._staticStylePool.GetBuiltInStyle(builtInId);
		}

		/// <summary>
		/// Every style maps to the same slot index, which holds the last style passed in until the
		/// next call.
		/// </summary>
		public int FindXFIndex(Style style)
		{
			this._style = style;
			return this._staticStylePoolSize;
		}

		public int FindXFIndex(Style style, CopyOptions options)
		{
			return this.FindXFIndex(style);
		}

		public int FindNamedStyleWithoutReplace(Style style, bool clone, CopyOptions options)
		{
			return -1;
		}
	}

	/// <summary>
	/// Row holding exactly one cell at position 0; the position and id arguments of the row API are
	/// ignored.
	/// </summary>
	internal class LightRowData : AbstractRow
	{
		/// <summary>
		/// The only cell. Inserts and updates copy into it, and readers receive this live object.
		/// </summary>
		private readonly CellData m_CellData = new CellData();

		internal RowProperties RowProperties = new RowProperties();

		internal CellData CellData
		{
			get
			{
				return this.m_CellData;
			}
		}

		public override int Count
		{
			get
			{
				return 1;
			}
		}

		public override bool HasCellDataObject
		{
			get
			{
				return true;
			}
		}

		public override int Capacity
		{
			get
			{
				return 1;
			}
		}

		public override int RowIndex
		{
			get
			{
				return this.RowProperties.RowIndex;
			}
		}

		public override int RowXfIndex
		{
			get
			{
				return this.RowProperties.XfIndex;
			}
			set
			{
				this.RowProperties.XfIndex = value;
			}
		}

		public override int RowRawHeight
		{
			get
			{
				return this.RowProperties.RawHeight;
			}
			set
			{
				this.RowProperties.RawHeight = (short)value;
			}
		}

		public override bool HasPooledString
		{
			get
			{
				return false;
			}
		}

		public override bool HasPooledFormula
		{
			get
			{
				return false;
			}
		}

		internal void Shift(int offset)
		{
			this.RowProperties.RowIndex += offset;
		}

		/// <summary>
		/// Returns the single cell's column for any position.
		/// </summary>
		public override int GetIdByPosition(int position)
		{
			return this.m_CellData.Column;
		}

		public override int GetPosition(int id)
		{
			return 0;
		}

		public override int GetPosition(int id, int rawPos)
		{
			return 0;
		}

		public override int GetPosition(int id, int lowPos, int highPos)
		{
			return 0;
		}

		public override bool IsValidPosition(int pos)
		{
			return pos == 0;
		}

		public override int SyncPosition(int id, int rawPos)
		{
			return 0;
		}

		public override int GetSequencePosition(int sn)
		{
			return 0;
		}

		public override int GetPositionSequence(int position)
		{
			return 0;
		}

		public override int GetAdjacentPosition(int position, bool reversed)
		{
			return -1;
		}

		public override IPositionEnumerator GetPositionEnumerator()
		{
			return new SinglePositionEnumerator(0, -2);
		}

		public override IPositionEnumerator GetPositionEnumeratorBetweenPosition(int startPosition, int endPosition, bool reversed)
		{
			return new SinglePositionEnumerator(0, reversed ? -1 : -2);
		}

		public override void Clear(int initCapacity)
		{
		}

		public override void EnsureCapacity(int count)
		{
		}

		public override void Remove(int position, int count)
		{
		}

		public override int RemoveBetweenPosition(int startPosition, int endPosition)
		{
			return 0;
		}

		/// <summary>
		/// Counts the one cell when the range starts at or before position 0; the end is ignored.
		/// </summary>
		public override int GetCountBetweenPosition(int startPosition, int endPosition)
		{
			return (startPosition > 0) ? 0 : 1;
		}

		/// <summary>
		/// Moves the single cell's column by the offset; the sum is cast to short.
		/// </summary>
		public override void ShiftIdFromPosition(int position, int offset)
		{
			if (position <= 0)
			{
				this.m_CellData.Column = (short)(this.m_CellData.Column + offset);
			}
		}

		/// <summary>
		/// Ignores the buffer the caller passes in and returns the live cell, so callers must not
		/// keep it past the next change.
		/// </summary>
		public override CellData ValueToCellData(int position, CellData celldata)
		{
			return this.m_CellData;
		}

		public override CellData ToCellData(int position, CellData celldata, int fields)
		{
			return this.m_CellData;
		}

		public override RowProperties ToRowProperties(RowProperties rowProps, int fields)
		{
			return this.RowProperties;
		}

		public override bool Trim(int limit, int expandSize)
		{
			return false;
		}

		public override void SyncData(int rowDataPos)
		{
		}

		public override void SyncData()
		{
		}

		public override int Sync()
		{
			return 0;
		}

		/// <summary>
		/// Copying a cell onto itself is skipped.
		/// </summary>
		public override void UpdateCellData(int position, CellData celldata, int fields)
		{
			if (celldata != this.m_CellData)
			{
				this.m_CellData.Copy(celldata, fields);
			}
		}

		public override int InsertCell(int position, CellData celldata)
		{
			this.m_CellData.Copy(celldata);
			return 0;
		}

		/// <summary>
		/// Only cellsdata[offset] is kept; count is ignored.
		/// </summary>
		public override int InsertCells(int position, CellData[] cellsdata, int offset, int count)
		{
			this.m_CellData.Copy(cellsdata[offset]);
			return 0;
		}

		/// <summary>
		/// A negative srcPosition is resolved to the source's first position. If the source has
		/// none (-1), the cell stays unchanged. Field mask 7 is passed to ToCellData, and a copy
		/// happens only when the source returned a different object.
		/// </summary>
		public override int InsertCells(int position, AbstractRow rowData, int srcPosition, int count, int shareMode)
		{
			if (srcPosition < 0)
			{
				srcPosition = rowData.GetAdjacentPosition(-1, false);
			}
			if (srcPosition > -1)
			{
				CellData cd = rowData.ToCellData(srcPosition, this.m_CellData, 7);
				if (cd != this.m_CellData)
				{
					this.m_CellData.Copy(cd);
				}
			}
			return 0;
		}

		public override int GetXfIndexByPosition(int position)
		{
			return this.m_CellData.XfIndex;
		}

		public override void UpdateXfIndexByPosition(int position, int xf)
		{
			this.m_CellData.XfIndex = xf;
		}

		public override RawCellValueType GetTypeByPosition(int position)
		{
			return this.m_CellData.RawType;
		}

		public override object GetValueByPosition(int position)
		{
			return this.m_CellData.Value;
		}

		/// <summary>
		/// Copies with field mask 4; copying from itself is skipped.
		/// </summary>
		public override void UpdateValueByPosition(int position, CellData celldata)
		{
			if (celldata != this.m_CellData)
			{
				this.m_CellData.Copy(celldata, 4);
			}
		}

		/// <summary>
		/// Meta values store VM one-based, so VM 3 yields index 2. Types without a pooled index
		/// yield -1.
		/// </summary>
		public override int GetValueIndexByPosition(int position)
		{
			switch (this.m_CellData.RawType)
			{
			case RawCellValueType.String:
				return ((RefString)this.m_CellData.Value).Index;
			case RawCellValueType.Formula:
				return ((FormulaCell)this.m_CellData.Value).Index;
			case RawCellValueType.Meta:
				return ((CellRichValue)this.m_CellData.Value).VM - 1;
			default:
				return -1;
			}
		}

		/// <summary>
		/// Inverse of GetValueIndexByPosition: index 2 is stored as VM 3. Other types are left
		/// unchanged.
		/// </summary>
		public override void UpdateValueIndexByPosition(int position, int indexValue)
		{
			switch (this.m_CellData.RawType)
			{
			case RawCellValueType.String:
				((RefString)this.m_CellData.Value).Index = indexValue;
				break;
			case RawCellValueType.Formula:
				((FormulaCell)this.m_CellData.Value).Index = indexValue;
				break;
			case RawCellValueType.Meta:
				((CellRichValue)this.m_CellData.Value).VM = indexValue + 1;
				break;
			}
		}

		/// <summary>
		/// Option 0 is the common byte; every other index maps to the extended byte.
		/// </summary>
		public override byte GetRowOption(int optionIndex)
		{
			switch (optionIndex)
			{
			case 0:
				return this.RowProperties.OptionCommon;
			default:
				return this.RowProperties.OptionExt;
			}
		}

		public override void SetRowOption(int optionIndex, byte option)
		{
			switch (optionIndex)
			{
			case 0:
				this.RowProperties.OptionCommon = option;
				break;
			default:
				this.RowProperties.OptionExt = option;
				break;
			}
		}

		public override bool TrimSequentially(int limit, int expandCount)
		{
			return false;
		}

		/// <summary>
		/// Copying the properties onto themselves is skipped.
		/// </summary>
		public override void UpdateRowProperties(RowProperties rowProps, int fields)
		{
			if (rowProps != this.RowProperties)
			{
				this.RowProperties.Copy(rowProps, fields);
			}
		}

		/// <summary>
		/// No cache is kept; GetRowByCachedData ignores its argument and returns the one row.
		/// </summary>
		public override object GetCacheData()
		{
			return null;
		}
	}

	/// <summary>
	/// Row collection holding exactly one LightRowData at position 0.
	/// </summary>
	internal class LightRowsData : AbstractRowCollection
	{
		private LightRowData m_RowData = new LightRowData();

		public override int Count
		{
			get
			{
				return 1;
			}
		}

		public override int ExpandRowCount
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public override int InitCellCount
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public override int Capacity
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Returns a new empty collection rather than a copy of the current row.
		/// </summary>
		public override ICellsDataCollection GetCopy(Cells cells)
		{
			return new LightRowsData();
		}

		public override int GetIdByPosition(int position)
		{
			return this.m_RowData.RowIndex;
		}

		public override int GetPosition(int id)
		{
			return 0;
		}

		public override int GetPosition(int id, int rawPos)
		{
			return 0;
		}

		public override int GetPosition(int id, int lowPos, int highPos)
		{
			return 0;
		}

		public override bool IsValidPosition(int pos)
		{
			return pos == 0;
		}

		public override int SyncPosition(int id, int rawPos)
		{
			return 0;
		}

		public override int GetSequencePosition(int sn)
		{
			return 0;
		}

		public override int GetPositionSequence(int position)
		{
			return 0;
		}

		public override int GetAdjacentPosition(int position, bool reversed)
		{
			return -1;
		}

		public override IPositionEnumerator GetPositionEnumerator()
		{
			return new SinglePositionEnumerator(0, -2);
		}

		public override IPositionEnumerator GetPositionEnumeratorBetweenPosition(int startPosition, int endPosition, bool reversed)
		{
			return new SinglePositionEnumerator(0, reversed ? -1 : -2);
		}

		public override void Clear(int initCapacity)
		{
		}

		public override void EnsureCapacity(int count)
		{
		}

		public override void Remove(int position, int count)
		{
		}

		public override int RemoveBetweenPosition(int startPosition, int endPosition)
		{
			return 0;
		}

		public override int GetCountBetweenPosition(int startPosition, int endPosition)
		{
			return (startPosition > 0) ? 0 : 1;
		}

		/// <summary>
		/// Only position 0 exists, so any position at or before it shifts the single row's index.
		/// </summary>
		public override void ShiftIdFromPosition(int position, int offset)
		{
			if (position <= 0)
			{
				this.m_RowData.Shift(offset);
			}
		}

		public override bool Trim(int limit, int expandSize)
		{
			return false;
		}

		/// <summary>
		/// The properties are copied into the one row; the position and capacity are ignored.
		/// </summary>
		public override int InsertRow(int position, RowProperties rowProps, int initCellCapacity)
		{
			this.m_RowData.RowProperties.Copy(rowProps);
			return 0;
		}

		public override int InsertRows(int position, RowProperties[] rowsProps, int initCellCapacity)
		{
			// Only the first entry of rowsProps is used.
			this.m_RowData.RowProperties.Copy(rowsProps[0]);
			return 0;
		}

		/// <summary>
		/// Field mask 15 is passed to ToRowProperties. With shareMode 2 or 4, the source's
		/// properties object is adopted by reference; otherwise its fields are copied. The cells
		/// follow through InsertCells with srcPosition -1, which selects the source's first cell.
		/// </summary>
		public override int InsertRow(int position, AbstractRow row, int shareMode)
		{
			RowProperties rowProps = row.ToRowProperties(this.m_RowData.RowProperties, 15);
			if (rowProps != this.m_RowData.RowProperties)
			{
				if (shareMode == 2 || shareMode == 4)
				{
					this.m_RowData.RowProperties = rowProps;
				}
				else
				{
					this.m_RowData.RowProperties.Copy(rowProps);
				}
			}
			this.m_RowData.InsertCells(position, row, -1, row.Count, shareMode);
			return 0;
		}

		/// <summary>
		/// At most one row is taken, the source's first when srcPosition is negative; count is
		/// ignored.
		/// </summary>
		public override int InsertRows(int position, AbstractRowCollection rows, int srcPosition, int count, int shareMode)
		{
			if (srcPosition < 0)
			{
				srcPosition = rows.GetAdjacentPosition(-1, false);
			}
			if (srcPosition > -1)
			{
				return this.InsertRow(position, rows.GetRowByPosition(srcPosition, true), shareMode);
			}
			return 0;
		}

		public override AbstractRow GetRowByPosition(int position, bool withCellData)
		{
			return this.m_RowData;
		}

		public override AbstractRow GetRowByCachedData(object cacheData)
		{
			return this.m_RowData;
		}

		public override void TrimAll(int rowLimit, int rowExpand, int cellLimit, int cellExpand)
		{
		}

		/// <summary>
		/// Returns the row's own properties object; the rowProps buffer passed in is not filled.
		/// </summary>
		public override RowProperties ToRowProperties(int position, RowProperties rowProps, int fields)
		{
			if (rowProps != this.m_RowData.RowProperties)
			{
				this.m_RowData.ToRowProperties(rowProps, fields);
				return this.m_RowData.RowProperties;
			}
			return rowProps;
		}

		public override void UpdateRowProperties(int position, RowProperties rowProps, int fields)
		{
			this.m_RowData.UpdateRowProperties(rowProps, fields);
		}

		public override int GetRowXfIndex(int position)
		{
			return this.m_RowData.RowXfIndex;
		}

		public override void SetRowXfIndex(int position, int xfIndex)
		{
			this.m_RowData.RowXfIndex = xfIndex;
		}

		public override byte GetRowOption(int position, int optionIndex)
		{
			return this.m_RowData.GetRowOption(optionIndex);
		}

		public override void SetRowOption(int position, int optionIndex, byte optValue)
		{
			this.m_RowData.SetRowOption(optionIndex, optValue);
		}

		public override int GetRowRawHeight(int position)
		{
			return this.m_RowData.RowRawHeight;
		}

		public override void SetRowRawHeight(int position, int rawHeight)
		{
			this.m_RowData.RowRawHeight = rawHeight;
		}
	}

	/// <summary>
	/// Cell used during LightCells saving. It writes values and styles straight into its CellData,
	/// and its sync methods do nothing.
	/// </summary>
	internal class LightSaveCell : Cell
	{
		private LightCellsExpData _gatheredData;

		/// <summary>
		/// One string object reused for every string assigned to this cell. Its index is -1, so it
		/// is not a table reference.
		/// </summary>
		private RefString _strVal;

		internal LightSaveCell(Row row, LightCellsExpData gatheredData, int pos, CellData data) : base(row, pos, data, false)
		{
			this._gatheredData = gatheredData;
			this._strVal = new RefString("", 1);
			this._strVal.Index = -1;
		}

		internal override void Sync()
		{
		}

		internal override void SyncDataWithStyle()
		{
		}

		/// <summary>
		/// Puts the shared _strVal into cd, so two CellData objects filled this way see the same,
		/// latest string.
		/// </summary>
		internal override void ToStringData(string stringValue, CellData cd)
		{
			this._strVal.Value = stringValue;
			cd.RawType = RawCellValueType.String;
			cd.Value = this._strVal;
		}

		internal override void UpdateStringValue(string stringValue)
		{
			this._strVal.Value = stringValue;
			this.CellData.RawType = RawCellValueType.String;
			this.CellData.Value = this._strVal;
		}

		/// <summary>
		/// deRefer is ignored; no string or formula references are released.
		/// </summary>
		internal override void UpdateValue(RawCellValueType type, object value, bool deRefer)
		{
			this.CellData.RawType = type;
			this.CellData.Value = value;
		}

		internal override void UpdateData(CellData dataNew, int flag, bool deRefer)
		{
			if (dataNew != this.CellData)
			{
				this.CellData.Copy(dataNew, flag);
			}
		}

		internal override void UpdateXFIndex(int xf)
		{
			this.CellData.XfIndex = xf;
		}

		internal void ToDefault(int column)
		{
			this.CellData.ToDefault(column);
		}

		/// <summary>
		/// A null style sets XFIndexRead to -1; otherwise the workbook style pool maps the style to
		/// an XF index.
		/// </summary>
		internal override void InnerSetStyle(Style style, bool updateBorders)
		{
			if (style == null)
			{
				this.XFIndexRead = -1;
				return;
			}
			this.CellData.XfIndex = this._gatheredData._worksheets.StylePool.FindXFIndex(style);
		}

		/// <summary>
		/// Resolves the XF from the cell, then the row, then the column, and falls back to 15.
		/// Example: cell -1 and row 15 with column XF 22 give 22; with a column XF of -1 the result
		/// is 15. The result is a new Style, so edits to it do not touch the pool.
		/// </summary>
		internal override Style InnerGetStyle(bool checkBorders)
		{
			Style st = new Style(this._gatheredData._worksheets);
			int xfIndex = this.CellData.XfIndex;
			if (xfIndex < 0)
			{
				xfIndex = Aspose.Cells.Row.GetRowXfIndex(this.RowObj.RowData);
				if (xfIndex == 15)
				{
					xfIndex = this.InCells.ColumnStyleAccessor.GetColumnXF(this.CellData.Column);
					if (xfIndex < 0)
					{
						xfIndex = 15;
					}
				}
			}
			st.InnerCopy(this._gatheredData._worksheets.StylePool.GetRefStyle(xfIndex), null);
			return st;
		}

		internal override void ClearValue()
		{
			this.CellData.RawType = RawCellValueType.Null;
			this.CellData.Value = null;
		}

		internal override void SetFormula(FormulaCell formula)
		{
			this.CellData.RawType = RawCellValueType.Formula;
			this.CellData.Value = formula;
		}

		/// <summary>
		/// Multi-cell array, shared and table formulas are rejected; a 1×1 range passes.
		/// </summary>
		internal override void CheckApplicableRangeFormula(int rowCount, int colCount)
		{
			if (rowCount > 1 || colCount > 1)
			{
				throw new CellsException(ExceptionType.Limitation, "Array formula, Shared formula and Table formula for multiple cells are not allowed for LightCells mode.");
			}
		}

		/// <summary>
		/// Dynamic array formulas are always rejected in this mode.
		/// </summary>
		internal override void CheckApplicableDynamicArrayFormula()
		{
			throw new CellsException(ExceptionType.Limitation, "Dynamic array formulas are not allowed for LightCells mode");
		}
	}

	/// <summary>
	/// Rich text entry that string pools can merge once the font it is saved with is known.
	/// </summary>
	internal class RichTextGather : RichText
	{
		/// <summary>
		/// Font the value is saved with, set by OnCellSave; BuildRuns returns null until it is set.
		/// </summary>
		internal Font _font;

		internal RichTextGather(RichText orig)
		{
			this.Value = orig.Value;
			this.Count = orig.Count;
			this.formatRuns = orig.formatRuns;
			this.m_CharsList = orig.m_CharsList;
		}

		/// <summary>
		/// The font must be stored before the pool call, because the merge compares fonts. The cast
		/// requires the pool to be a LightStringPool.
		/// </summary>
		internal override void OnCellSave(Font font, IStringPool stringPool)
		{
			this._font = font;
			((LightStringPool)stringPool).OnCellSave(this);
		}

		/// <summary>
		/// Without a font, or with a negative font index, no run data is built.
		/// </summary>
		internal override byte[] BuildRuns(WorksheetCollection sheets)
		{
			if (this._font == null || this._font.FontIndex < 0)
			{
				return null;
			}
			return this.BuildRuns(this._font, sheets);
		}

		/// <summary>
		/// Base rich-text equality is checked first. If only one side has a font, the other side
		/// takes that font and the two count as equal, so this comparison can change both objects.
		/// </summary>
		internal bool Equals(RichTextGather a)
		{
			if (!base.Equals(a))
			{
				return false;
			}
			if (this._font == null)
			{
				this._font = a._font;
				return true;
			}
			if (a._font == null)
			{
				a._font = this._font;
				return true;
			}
			return this._font.Equals(a._font);
		}
	}
}
