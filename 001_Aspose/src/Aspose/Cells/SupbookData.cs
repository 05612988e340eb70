/*
 * Represents one external book reference held by a workbook: its kind, its location string in an
 * encoded form, the sheet names it exposes, the external names defined in it, and cached cell
 * values for each sheet. Cell reads go to a live LinkedWorkbook when one is attached; otherwise
 * they go to the ExternalSheetDataSet caches, whose positions line up with the sheet name array.
 * Locations come in through SetURL, SetUrl07 or the workbook constructor, and EncodeURL turns them
 * into a leading character 1 followed by path markers. UnEncodeURL, GetUrl07 and GetUncodedFullURL
 * turn them back, and GetUncodedFullURL also resolves relative forms against the owning workbook's
 * path. For DDE and OLE links the same field holds a program id and a file name joined by
 * character 3.
 */
using System;
using System.IO;
using System.Collections;
using Aspose.Cells.CellsSs;
using System.Text;

namespace Aspose.Cells
{
	/// <summary>
	/// 代表扩展簿对象。
	/// </summary>
	internal class SupbookData
	{
		/// <summary>
		/// Kind of reference; it decides how URL, GetUrl07 and the linked-data helpers read
		/// m_encodedURL, and which of the Is* properties is true.
		/// </summary>
		private SupbookType type;
		/// <summary>
		/// When set, GetCellData and both GetCellDataEnumerator overloads read this workbook's
		/// sheets and ignore m_DataSets entirely; FindLinkedWorkbook falls back to it when no
		/// calculation-option data source matches.
		/// </summary>
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember()]
		internal Workbook LinkedWorkbook;
		/// <summary>
		/// ExternName entries owned by this object; positions in this list are the indexes returned
		/// by AddMacroName, CheckExNameExist and FindExternName.
		/// </summary>
		private ArrayList externNameList;
		/// <summary>
		/// Sheet names of the referenced book; index i here lines up with index i of m_DataSets,
		/// and every lookup on it ignores case. It may stay null until AddSheet, AddLinkedSheets,
		/// SetURL, Equals or Copy fills it.
		/// </summary>
		private string[] sheetNamesList;
		/// <summary>
		/// Cached cell values per sheet, stored as ExternalSheetDataSet items or null slots;
		/// GetDataSet pads and fills it lazily.
		/// </summary>
		private ArrayList m_DataSets;
		/// <summary>
		/// Encoded location (see EncodeURL), or for DDE and OLE links a program id and a file name
		/// separated by character 3.
		/// </summary>
		internal string m_encodedURL;
		internal string m_OriginalURL;
		/// <summary>
		/// Relationship type of the external link part; SetUrl07 and Copy replace it, IsPathMissing
		/// compares against it, and GetUrl07 may override it from the encoded directory flag.
		/// </summary>
		internal string relType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLinkPath";
		internal string AbsoluteUrl;

		/// <summary>
		/// 构造SupbookData对象。
		/// </summary>
		internal SupbookData()
		{

			// Leaves type at its default value, and leaves sheet names, data sets and the URL
			// null.
			this.externNameList = new ArrayList();
		}

		/// <summary>
		/// 构造Supbook对象。
		/// </summary>
		internal SupbookData(SupbookType type)
		{
			this.type = type;
			this.externNameList = new ArrayList();
		}


		internal SupbookData(Workbook sourceWorkbook)
		{

			// Builds a reference to an in-memory workbook with one sheet name and one empty data
			// set per worksheet, so both lists start at the same length.
			this.type = SupbookType.External;

			sheetNamesList = new string[sourceWorkbook.Worksheets.Count];
			this.m_DataSets = new ArrayList(sourceWorkbook.Worksheets.Count);
			for (int i = 0; i < sheetNamesList.Length; i++)
			{
				this.sheetNamesList[i] = sourceWorkbook.Worksheets[i].Name;
				ExternalSheetDataSet d = new ExternalSheetDataSet();
				this.m_DataSets.Add(d);
			}
			string fileName = sourceWorkbook.FileName;
			// An unsaved workbook has no file name, so a fixed default name is encoded instead;
			// EncodeURL with no flag and isMiss true stores such a backslash-free name as plain
			// text.
			if (string.IsNullOrEmpty(fileName))
			{
				fileName = "Book1.xlsx";
			}
			this.EncodedURL = EncodeURL(fileName, EncodedFlag.None);
			this.externNameList = new ArrayList();
		}

		// / <summary>
		// / 获取Supbook对象类型。
		// / </summary>
		internal SupbookType Type
		{
			get { return this.type; }
			set { type = value; }
		}

		/// <summary>
		/// True when the book has exactly one sheet whose name starts the encoded URL and is
		/// followed by a dot or by the end of the string. For sheet "Book1" and URL "Book1.xlsx"
		/// the character at index 5 is '.', so it returns true; "Book12.xlsx" gives '2' and returns
		/// false.
		/// </summary>
		internal bool HideSheetNameInViewFormula
		{
			get
			{
				if (Type == SupbookType.External
					&& sheetNamesList != null && sheetNamesList.Length == 1 && m_encodedURL != null)
				{
					string name = sheetNamesList[0];
					if (m_encodedURL.StartsWith(name))
					{
						if (m_encodedURL.Length > name.Length)
						{
							return m_encodedURL[name.Length] == '.';
						}
						else
							return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Enumerates a whole sheet, either the live sheet's cells from row 0, column 0 to row
		/// 1048575, column 16383, or else the cached data set. Returns null for a sheet that is not
		/// a worksheet, an index beyond m_DataSets, a null slot, or a data set without data.
		/// </summary>
		internal CellDataEnumerator GetCellDataEnumerator(int sheetIndex)
		{
			if (LinkedWorkbook != null)
			{
				Worksheet sheet = LinkedWorkbook.Worksheets[sheetIndex];
				if (sheet.Type == SheetType.Worksheet)
				{
					return new CellDataEnumeratorLinked(CellArea.CreateCellArea(0, 0, 1048575, 16383), sheet.Cells, true);
				}
			}
			else if (m_DataSets != null && sheetIndex < m_DataSets.Count)
			{
				ExternalSheetDataSet sheet = (ExternalSheetDataSet)m_DataSets[sheetIndex];
				if (sheet != null && sheet.HasData)
				{
					return new CellDataEnumeratorDataSet(sheet, true);
				}
			}
			return null;
		}

		/// <summary>
		/// Chooses its source the same way as the overload above but limits it to the given
		/// rectangle; the bounds are passed through without checks here.
		/// </summary>
		internal CellDataEnumerator GetCellDataEnumerator(int sheetIndex, int startRow, int startCol, int endRow, int endCol)
		{
			if (this.LinkedWorkbook != null)
			{
				Worksheet sheet = this.LinkedWorkbook.Worksheets[sheetIndex];
				if (sheet.Type == SheetType.Worksheet)
				{
					return new CellDataEnumeratorLinked(CellArea.CreateCellArea(startRow, startCol, endRow, endCol), sheet.Cells, true);
				}
			}
			else if (m_DataSets != null && sheetIndex < m_DataSets.Count)
			{
				ExternalSheetDataSet sheet = (ExternalSheetDataSet)m_DataSets[sheetIndex];
				if (sheet != null && sheet.HasData)
				{
					return new CellDataEnumeratorDataSet(sheet, startRow, startCol, endRow, endCol, true);
				}
			}
			return null;
		}

		/// <summary>
		/// Reads one cell from the live sheet through its row accessor, or else from the cached
		/// data set. Unlike the enumerators, the cached path does not require HasData, so the data
		/// set's own GetCell decides what an empty sheet yields. Returns null when neither source
		/// applies.
		/// </summary>
		internal CellData GetCellData(int sheetIndex, int row, int col)
		{
			if (this.LinkedWorkbook != null)
			{
				Worksheet sheet = this.LinkedWorkbook.Worksheets[sheetIndex];
				if (sheet.Type == SheetType.Worksheet)
				{
					CellData data = new CellData(col);
					return sheet.Cells.Rows.CellsAccessor.ToCellData(row, data, CellSaveType.SaveAsLoaded);
				}
			}
			else if (m_DataSets != null && sheetIndex < m_DataSets.Count)
			{
				ExternalSheetDataSet sheet = (ExternalSheetDataSet)m_DataSets[sheetIndex];
				if (sheet != null)
				{
					return sheet.GetCell(row, col);
				}
			}
			return null;
		}

		/// <summary>
		/// 获取/设置Supbook对象外部名称数组。
		/// </summary>
		internal ArrayList ExternNameList
		{
			get { return this.externNameList; }
			set { this.externNameList = value; }
		}




		/// <summary>
		/// 更新被名称引用的外部链接单元格顺序。
		/// 当获取的名称被使用时，该方法自动被调用。
		/// </summary>
		/// <param name="wbOwner">使用者簿，包含被“删除”前的SupbooKCollection</param>
		/// <param name="wbLink">引用簿，NameCollection包含引用信息</param>
		internal void UpdateNameRefersTo(Workbook wbOwner, Workbook wbLink)
		{
			// With no recorded external names there is nothing to rebind, and the formula visitor
			// is never built.
			if (this.externNameList.Count < 1) return;

			WorksheetCollection wsc = wbLink.Worksheets;
			// This object's index in the owner's supbook collection is computed once; names owned
			// by a different SupbookData look up their own index inside the loop.
			int index = this.FindSupbookIndex(wbOwner.Worksheets.SupbookList);

			NameCollection names = wsc.m_Names;

			FormulaModel.FormulaTokenVisitor ts = null;
			FormulaModel.FormulaSimpleInfo info = null;

			foreach (object o in this.externNameList)
			{
				ExternName en = (ExternName)o;
				string s = en.Name;
				// SheetIndex is one-based and 0 marks a workbook-level name, so a sheet-scoped
				// name is looked up as "SheetName!Name" using the sheet at SheetIndex - 1. For
				// SheetIndex 2 and name "Rate", with a second sheet called "Data", the key is
				// "Data!Rate".
				if (en.SheetIndex != 0)
				{
					s = wsc[en.SheetIndex - 1].Name + "!" + s;
				}
				Aspose.Cells.Name name = names[s];
				// Only names that exist in the linked workbook and whose stored formula is valid
				// there are rebound; every other name gets an error formula.
				if (name != null && !name.Props.InvalidFormula(wsc))
				{


					// The visitor and the info object are created on first use and reused for
					// every later name, each time reset to that name's binary formula.
					if (ts == null)
					{
						ts = wbLink.CreateFormulaTokenVisitor();
						info = new FormulaModel.FormulaSimpleInfo(wsc);
					}

					ts.ResetFormula(name.Props.BinaryFormula, 0, -1);


					en.SetRefersTo(((object)en.SupbookData == (object)this ? index : en.SupbookData.FindSupbookIndex(wbOwner.Worksheets.SupbookList)), ts, info, info);
				}
				else
				{
					// Stores the error value 0x17 as the name's formula; the flag is true when the
					// linked workbook is not in 2007 processing.
					en.Props.SetErrorBinary(0x17, !wbLink.Is2007Process);
				}
			}
		}
		/// <summary>
		/// Matches by reference and scans from the end, so if the same object appears twice the
		/// higher index is returned; returns -1 when it is absent.
		/// </summary>
		internal int FindSupbookIndex(SupbookCollection sc)
		{
			for (int i = sc.Count - 1; i > -1; i--)
			{
				if (sc[i] == this)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// 添加名称,该方法暂时用于添加宏名称.
		/// </summary>
		/// <param name="sheets">工作表集合。</param>
		/// <param name="functionName">名称。</param>
		/// <returns>名称在列表中的索引。</returns>
		internal int AddMacroName(WorksheetCollection sheets, string functionName)
		{
			int result = -1;
			bool exist = false;
			// The comparison ignores case through ToUpper, so adding "MyMacro" after "MYMACRO"
			// returns the existing index and adds no duplicate.
			for (int i = 0; i < this.ExternNameList.Count; i++)
			{
				ExternName en = (ExternName)this.ExternNameList[i];
				if (en.Name.ToUpper() == functionName.ToUpper())
				{
					result = i;
					exist = true;
					break;
				}
			}

			if (!exist)
			{
				// A new entry takes this object as its owner and is appended, so its index is the
				// last position.
				ExternName externName = new ExternName(this);
				externName.Props.Name = functionName;
				this.ExternNameList.Add(externName);
				result = this.ExternNameList.Count - 1;
			}

			return result;
		}

		/// <summary>
		///  Append name to SheetNames list
		/// </summary>
		/// <param name="sheetName">name</param>
		/// <returns>Return the index of the added name in list</returns>
		internal int AddSheet(string sheetName)
		{
			// Each call allocates an array one slot longer and copies the old names; duplicates
			// are not checked here, unlike in AddLinkedSheets.
			if (this.sheetNamesList == null)
			{
				sheetNamesList = new string[] { sheetName };
				return 0;
			}
			else
			{
				string[] names = new string[sheetNamesList.Length + 1];

				Array.Copy(sheetNamesList, 0, names, 0, sheetNamesList.Length);
				names[names.Length - 1] = sheetName;
				sheetNamesList = names;
				return names.Length - 1;
			}
		}

		/// <summary>
		/// With no names yet, copies every sheet name of the linked workbook in order; otherwise
		/// appends only names not already present, ignoring case.
		/// </summary>
		internal void AddLinkedSheets(Workbook linkedWorkbook)
		{
			if (this.sheetNamesList == null || this.sheetNamesList.Length < 1)
			{
				this.sheetNamesList = new string[linkedWorkbook.Worksheets.Count];
				for (int i = this.sheetNamesList.Length - 1; i > -1; i--)
				{
					this.sheetNamesList[i] = linkedWorkbook.Worksheets[i].Name;
				}
			}
			else
			{
				// cou is both the count of names kept so far and the next free slot, and the inner
				// loop checks all of them, so names repeated within the linked workbook are also
				// added once. Example: existing ["Sheet1"] and linked sheets "sheet1" and "Data"
				// give an array of 3; "sheet1" is skipped, "Data" goes to slot 1, cou ends at 2,
				// and the list is trimmed to ["Sheet1", "Data"].
				int cou = this.sheetNamesList.Length;
				string[] newSheetNameList = new string[cou + linkedWorkbook.Worksheets.Count];
				System.Array.Copy(this.sheetNamesList, 0, newSheetNameList, 0, cou);
				foreach (Worksheet sheet in linkedWorkbook.Worksheets)
				{
					string name = sheet.Name;
					bool sign = true;
					for (int i = cou - 1; i > -1; i--)
					{
						if (Aspose.Cells.Internal.Porting.PalString.EqualsIgnoreCase(newSheetNameList[i], name))
						{
							sign = false;
							break;
						}
					}
					if (sign)
					{
						newSheetNameList[cou++] = name;
					}
				}
				if (cou == newSheetNameList.Length)
				{
					this.sheetNamesList = newSheetNameList;
				}
				else
				{
					// No new name was added, so the existing array is kept.
					if (cou == this.sheetNamesList.Length) return;
					this.sheetNamesList = new string[cou];
					System.Array.Copy(newSheetNameList, 0, this.sheetNamesList, 0, cou);
				}
			}
		}

		/// <summary>
		/// 获取/设置扩展簿对象关联的工作簿名称数组。
		/// </summary>
		internal string[] SheetNamesList
		{
			get
			{
				return sheetNamesList;
			}
			set
			{
				sheetNamesList = value;
			}
		}

		/// <summary>
		/// 读取工作簿名称。
		/// </summary>
		/// <param name="sheetName">工作簿名称。</param>
		/// <returns>索引值。</returns>
		internal int GetSheetIndex(string sheetName)
		{
			// Linear search that ignores case; the first match wins, and it returns -1 for a null
			// list, an empty list or no match.
			if (sheetNamesList == null || sheetNamesList.Length == 0)
			{
				return -1;
			}
			for (int i = 0; i < sheetNamesList.Length; i++)
			{
				if (Aspose.Cells.Internal.Porting.PalString.EqualsIgnoreCase(this.sheetNamesList[i], sheetName))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// 比较扩展簿对象。
		/// </summary>
		/// <param name="source">外部扩展簿对象。</param>
		internal bool Equals(SupbookData source)
		{
			// Both objects must have the same type and non-null encoded URLs; two references
			// without URLs never match.
			if (!(type == source.type && this.m_encodedURL != null && source.m_encodedURL != null))
			{
				return false;
			}
			bool b = false;
			if (m_encodedURL == source.m_encodedURL)
			{
				b = true;
			}
			else
			{
				// Different encodings still match when one decoded URL ends with the other, so
				// "C:\dir\Book.xlsx" matches "Book.xlsx".
				string url = this.URL;
				string url2 = source.URL;
				if (url.EndsWith(url2)
					|| url2.EndsWith(url))
				{
					b = true;
				}
			}
			if (b)
			{
				// Side effect: an object without sheet names takes the source's array by reference
				// and counts as equal; when only the source lacks names, the match also stands.
				if (sheetNamesList == null)
				{
					sheetNamesList = source.sheetNamesList;
				}
				else if (source.sheetNamesList != null)
				{
					// When both lists are present they must have the same length and the same
					// names in the same order, ignoring case.
					if (sheetNamesList.Length == source.sheetNamesList.Length)
					{
						for (int i = 0; i < source.sheetNamesList.Length; i++)
						{
							if (!Aspose.Cells.Internal.Porting.PalString.EqualsIgnoreCase(sheetNamesList[i],
								source.sheetNamesList[i]))
							{
								b = false;
								break;
							}
						}
					}
					else
					{
						b = false;
					}
				}
			}
			return b;
		}

		internal ArrayList GetDataSets()
		{
			return this.m_DataSets;
		}

		internal void SetDataSets(ArrayList dataSets)
		{
			this.m_DataSets = dataSets;
		}

		/// <summary>
		/// Never returns null: grows the list with null slots up to the index and creates the data
		/// set on first access. For index 3 on an empty list, four nulls are added and slot 3 is
		/// then filled.
		/// </summary>
		internal ExternalSheetDataSet GetDataSet(int index)
		{
			if (m_DataSets == null)
			{
				m_DataSets = new ArrayList();
			}

			if (index >= m_DataSets.Count)
			{
				for (int i = m_DataSets.Count; i < index + 1; i++)
				{
					m_DataSets.Add(null);
				}
			}
			ExternalSheetDataSet result = (ExternalSheetDataSet)m_DataSets[index];
			if (result == null)
			{
				result = new ExternalSheetDataSet();
				m_DataSets[index] = result;
			}

			return result;
		}

		/// <summary>
		/// Read-only counterpart of GetDataSet: the list never grows, and it returns null for
		/// out-of-range indexes or empty slots.
		/// </summary>
		internal ExternalSheetDataSet GetDataSetOrNull(int index)
		{
			if (m_DataSets == null) return null;
			if (index < 0 || index >= m_DataSets.Count) return null;
			return (ExternalSheetDataSet)m_DataSets[index];
		}

		/// <summary>
		/// Maps a sheet name, ignoring case, to its position in sheetNamesList and then to the data
		/// set at that position; notNull decides whether a missing set is created. Returns null
		/// when the name is unknown or the list is null.
		/// </summary>
		internal ExternalSheetDataSet GetDataSet(string sheetName, bool notNull)
		{
			if (sheetNamesList != null)
			{
				for (int i = 0; i < sheetNamesList.Length; i++)
				{
					if (Aspose.Cells.Internal.Porting.PalString.EqualsIgnoreCase(sheetNamesList[i], sheetName))
					{
						if (notNull)
						{
							return this.GetDataSet(i);
						}
						else
						{
							return this.GetDataSetOrNull(i);
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// 检查外部名称存在性。
		/// </summary>
		/// <param name="n">外部名称。</param>
		/// <param name="i">外部名称索引。</param>
		internal int CheckExNameExist(ExternName n, int i)
		{
			// Returns the index of an entry with the same name (compared with case) that is on n's
			// sheet or is workbook-level; a workbook-level match is claimed by overwriting its
			// SheetIndex with n's. Returns -1 when nothing matches.
			if (externNameList == null)
			{
				return -1;
			}

			// Position i is tried first as a hint, then the whole list is scanned, which may visit
			// i again.
			if (i < externNameList.Count)
			{
				ExternName en = (ExternName)externNameList[i];
				if (en.Name == n.Name)
				{
					if (en.SheetIndex == 0)
					{
						en.SheetIndex = n.SheetIndex;
						return i;
					}
					else
					{
						if (en.SheetIndex == n.SheetIndex)
						{
							return i;
						}
					}
				}
			}
			for (int j = 0; j < externNameList.Count; j++)
			{
				ExternName en = (ExternName)externNameList[j];
				if (en.Name == n.Name)
				{
					if (en.SheetIndex == 0)
					{
						en.SheetIndex = n.SheetIndex;
						return j;
					}
					else
					{
						if (en.SheetIndex == n.SheetIndex)
						{
							return j;
						}
					}
				}
			}

			return -1;
		}
		internal bool IsInternal
		{
			get
			{
				return this.type == SupbookType.Internal;
			}
		}
		internal bool IsAddIn
		{
			get
			{
				return this.type == SupbookType.AddIn;
			}
		}
		internal bool IsExternalRef
		{
			get
			{
				return this.type == SupbookType.External;
			}
		}
		/// <summary>
		/// External references count unless their relationship marks the path as missing and the
		/// decoded URL is blank; DDE links also count, and other types do not.
		/// </summary>
		internal bool IsExternalLink
		{
			get
			{
				if (this.type == SupbookType.External)
				{
					if (IsPathMissing)
					{
						return !string.IsNullOrEmpty(URL.Trim());
					}
					return true;
				}
				else
					return this.type == SupbookType.DDELink;
			}
		}
		/// <summary>
		/// Searches ignoring case, from the last entry to the first. An esSheet of 0xfffe maps to
		/// 0, the SheetIndex of workbook-level entries; any other value is shifted up by one to
		/// match the one-based SheetIndex.
		/// </summary>
		internal int FindExternName(string text, int esSheet, bool global)
		{
			if (externNameList != null && externNameList.Count > 0)
			{
				text = text.ToUpper();
				if (esSheet == 0xfffe) esSheet = 0;
				else esSheet++;
				int global_name_index = -1;
				// With global set, an entry on the requested sheet returns at once, and the
				// highest-positioned workbook-level entry with the name is kept as a fallback;
				// after that, only exact sheet matches are checked. Example: for [Rate@0, Rate@2],
				// esSheet 1 becomes 2 and index 1 returns; esSheet 4 becomes 5 and returns 0 with
				// global set, -1 without.
				for (int i = externNameList.Count - 1; i > -1; i--)
				{
					ExternName en = (ExternName)externNameList[i];
					//名称相同的情况下：先判断Global--->再判断指定SheetName
					if (global)
					{
						//已经找到Global
						if (global_name_index > -1)
						{
							//都不为Global
							if (en.SheetIndex == esSheet && en.Name.ToUpper() == text)
							{
								return i;
							}
						}
						else if (en.Name.ToUpper() == text)
						{
							if (en.SheetIndex == esSheet)
							{
								return i;
							}
							else if (en.SheetIndex == 0)
							{
								global_name_index = i;
							}
						}
					}
					else if (en.SheetIndex == esSheet && en.Name.ToUpper() == text)
					{
						return i;
					}
				}
				return global_name_index;
			}
			return -1;
		}
		/// <summary>
		/// Copies location, type and relationship, and deep-copies sheet names, external names and
		/// cached data sets; LinkedWorkbook and AbsoluteUrl are left untouched. A null source list,
		/// or an empty external name list, leaves this object's own list in place.
		/// </summary>
		internal void Copy(SupbookData source, CopyOptions options)
		{
			this.relType = source.relType;
			this.m_OriginalURL = source.m_OriginalURL;
			this.type = source.type;
			this.m_encodedURL = source.m_encodedURL;
			if (source.sheetNamesList != null)
			{
				this.sheetNamesList = new string[source.sheetNamesList.Length];
				for (int i = 0; i < source.sheetNamesList.Length; i++)
				{
					this.sheetNamesList[i] = source.sheetNamesList[i];
				}
			}
			if (source.externNameList != null && source.externNameList.Count > 0)
			{
				this.externNameList = new ArrayList();
				for (int i = 0; i < source.externNameList.Count; i++)
				{
					ExternName en = (ExternName)source.externNameList[i];
					// Each copy is created with this object as its owner, so the copied names
					// point at the new reference, not the source.
					ExternName newExternName = new ExternName(this);
					newExternName.Copy(en, options);
					this.externNameList.Add(newExternName);
				}
			}
			if (source.m_DataSets != null)
			{
				this.m_DataSets = new ArrayList();
				for (int i = 0; i < source.m_DataSets.Count; i++)
				{
					ExternalSheetDataSet d = (ExternalSheetDataSet)source.m_DataSets[i];
					// Null slots are kept so that positions still line up with sheetNamesList.
					if (d == null)
					{
						this.m_DataSets.Add(null);
					}
					else
					{
						ExternalSheetDataSet dd = new ExternalSheetDataSet();
						dd.Copy(d);
						this.m_DataSets.Add(dd);
					}
				}
			}
		}

		/// <summary>
		/// Replaces only the external names, reowning each copy to this object as Copy does; an
		/// empty or null source leaves the current list.
		/// </summary>
		internal void CopyExternalNames(SupbookData source, CopyOptions options)
		{
			if (source.externNameList != null && source.externNameList.Count > 0)
			{
				this.externNameList = new ArrayList();
				for (int i = 0; i < source.externNameList.Count; i++)
				{
					ExternName en = (ExternName)source.externNameList[i];
					ExternName newExternName = new ExternName(this);
					newExternName.Copy(en, options);
					this.externNameList.Add(newExternName);
				}
			}
		}


		internal string EncodedURL
		{
			get
			{
				return this.m_encodedURL;
			}
			set
			{
				this.m_encodedURL = value;
			}
		}

		/// <summary>
		/// Prefers the text stored by SetURL or SetUrl07; otherwise decodes, returning null rather
		/// than an empty string when nothing is encoded.
		/// </summary>
		internal string GetOriginalURL()
		{
			if (m_OriginalURL != null)
			{
				return m_OriginalURL;
			}
			else if (m_encodedURL == null || m_encodedURL == "")
				return null;
			else
				return UnEncodeURL(m_encodedURL);
		}


		/// <summary>
		/// Always decodes m_encodedURL and ignores m_OriginalURL.
		/// </summary>
		internal string GetUncodedURL()
		{
			if (m_encodedURL == null || m_encodedURL == "")
				return null;
			else
				return UnEncodeURL(m_encodedURL);
		}

		/// <summary>
		/// Turns an encoded URL into a usable path. A first character of 0 or 2 yields an empty
		/// string. Any other first character except 1 marks plain text, which is prefixed with the
		/// workbook's location unless isMiss is set. A leading 1 starts marker decoding, after
		/// which the marker right after it decides how the result is rooted against
		/// workbook.FilePath or AbsolutePath.
		/// </summary>
		[Aspose.Cells.Internal.Porting.JavaThrows(false)]
		internal static string GetUncodedFullURL(string m_encodedURL, Workbook workbook, bool isMiss)
		{
			if (m_encodedURL == null || m_encodedURL == "") return null;
			string url = m_encodedURL;

			StringBuilder sb = new StringBuilder();
			char[] chars = url.ToCharArray();

			{
				switch (((int)chars[0]))
				{
					case 0://StartupDir: xlExternalLinkPath/xlStartup
					case 2://LibDir://xlExternalLinkPath/xlLibrary 
						{
							return "";

						}
					case 1:
						break;
					default:
						if (!isMiss)
						{
							AppendHeader(workbook, sb);
						}
						sb.Append(url);
						return sb.ToString();
				}

				// Markers are decoded as in UnEncodeURL, except that SameVolume adds nothing, an
				// AbsPath marker after position 1 is copied as a character, and the startup,
				// library and alternate-startup markers insert the configured CellsHelper paths
				// when they are set.
				for (int i = 1; i < chars.Length; i++)
				{

					switch (((int)chars[i]))
					{
						case 1://Volume
							{
								if (chars[i + 1] == '@')
								{
									i++;
									sb.Append(@"\\");
								}
								else
								{
									sb.Append(chars[i + 1]);
									i++;
									sb.Append(":\\");
								}
							}
							break;
						case 2://SameVolume
							break;
						case 3://DownDir:
							sb.Append(@"\");
							break;
						case 4://UpDir:
							sb.Append(@"../");
							break;
						case 5://AbsPath
							if (i == 1) return m_encodedURL.Substring(i + 2);
							sb.Append(chars[i]);
							break;
						case 6://StartupDir
							if (CellsHelper.StartupPath != null)
							{
								sb.Append(CellsHelper.StartupPath);
							}
							break;
						case 7://LibDir
							{
								if (CellsHelper.LibraryPath != null)
								{
									sb.Append(CellsHelper.LibraryPath);
								}
							}
							break;
						case 8://xlAlternateStartup
							if (CellsHelper.AltStartPath != null)
							{
								sb.Append(CellsHelper.AltStartPath);
							}
							break;
						default:
							sb.Append(chars[i]);
							break;
					}
				}

				// For relative forms, FilePath is tried first and kept only if the combined file
				// exists; AbsolutePath, given a trailing separator, is used without an existence
				// check.
				string path = workbook.FilePath;
				string spath = workbook.AbsolutePath;
				string ss = null;
				{
					switch (((int)chars[1]))
					{
						case 1://Volume
						case 5://AbsPath
						case 6://EncodedFlag.StartupDir:							
						case 7://LibDir 
						case 8://AltStartupDir
							return sb.ToString();
						// A path from the volume root is put under the root of the workbook's
						// paths, or under C:\ when the workbook has neither. Example:
						// "\dir\a.xlsx" decodes here to "dir\a.xlsx", and a root of "C:\" gives
						// "C:\dir\a.xlsx".
						case 2://SameVolume
							{
								if (string.IsNullOrEmpty(path) && string.IsNullOrEmpty(spath))
								{
									return "C:\\" + sb.ToString();
								}
								else
								{
									path = GetPathRoot(path);
									spath = GetPathRoot(spath);
								}
							}
							break;
						// With a DownDir marker right after the leading 1, the backslash it
						// produced is removed before the text is appended to the workbook path.
						case 3://DownDir:
							{
								if (string.IsNullOrEmpty(path) && string.IsNullOrEmpty(spath))
								{
									return sb.ToString();
								}
								//文件同级目录下的相关文件，如“[Aspose.Cells.REF.xlsx]Sheet1!a1”
								sb.Remove(0, 1);

							}
							break;
						// Parent-relative path: GetUpPath replaces the leading "../" with the
						// folder of FilePath, which is used only if that file exists, and
						// otherwise with AbsolutePath.
						case 4://UpDir:
							{
								if (string.IsNullOrEmpty(path) && string.IsNullOrEmpty(spath))
								{
									return sb.ToString();
								}
								//文件上一级目录下的相关文件，如“[../Aspose.Cells.REF.xlsx]Sheet1!a1”
								if (!string.IsNullOrEmpty(path))
								{
									ss = GetUpPath(path, sb);
									if (File.Exists(ss))
									{
										return ss;
									}
								}
								if (!string.IsNullOrEmpty(spath))
								{
									if (spath[spath.Length - 1] != '\\'
											&& spath[spath.Length - 1] != '/'
											) spath = spath + '\\';
									return GetUpPath(spath, sb);
								}
								return (ss == null ? sb.ToString() : ss);

							}
						default:
							{
								if (string.IsNullOrEmpty(path) && string.IsNullOrEmpty(spath))
								{
									return sb.ToString();
								}
							}
							break;
					}


					// Reached by the SameVolume, DownDir and plain-name cases that break out of
					// the switch.
					if (!string.IsNullOrEmpty(path))
					{
						ss = CombineUrn(path, sb);
						if (Aspose.Cells.Internal.Porting.PalPathUtil.Exists(ss))
						{
							return ss;
						}
					}


					if (!string.IsNullOrEmpty(spath))
					{
						if (spath[spath.Length - 1] != '\\'
								&& spath[spath.Length - 1] != '/'
								) spath = spath + '\\';
						return CombineUrn(spath, sb);
					}
					return (ss == null ? sb.ToString() : ss);
				}
			}
		}

		/// <summary>
		/// Concatenates a base path and the decoded text. For a UNC base whose drive colon lies
		/// after the first backslash from index 3 on, such as "\\srv\C:\dir\", the tail from that
		/// backslash ("\C:\dir\") is compared with the text; when the text already contains it, the
		/// base is cut to "\\srv\" so the folder is not repeated.
		/// </summary>
		private static string CombineUrn(string filePath, StringBuilder sb)
		{
			string s = sb.ToString();

			if (filePath.StartsWith(@"\\"))
			{
				//ignore drive letter in path
				int rootpos = filePath.IndexOf(':');
				int probe = filePath.IndexOf('\\', 3);
				if ((rootpos != -1) && (probe != -1) && (rootpos > probe))
				{
					//drive letter is in subpath, check subpath duplication
					string partToCheck = filePath.Substring(probe);//remove drive letter
					if ((s.IndexOf(partToCheck) != -1))
					{
						filePath = filePath.Substring(0, probe + 1);
					}
				}
			}
			return filePath + s;
		}

		/// <summary>
		/// Returns the root of the path with a trailing backslash added when missing; an empty root
		/// stays empty and a null path gives null.
		/// </summary>
		private static string GetPathRoot(string filePath)
		{
			if (filePath == null) return null;
			StringBuilder ret = new StringBuilder();
			ret.Append(Aspose.Cells.Internal.Porting.PalPathUtil.GetPathRoot(filePath));
			if (ret.Length > 0 && ret[ret.Length - 1] != '\\')
			{
				ret.Append('\\');
			}
			return ret.ToString();
		}

		/// <summary>
		/// Cuts the file name after the last backslash (a path that already ends in one is kept)
		/// and appends the decoded text minus its first three characters, the "../" written for
		/// UpDir. For "C:\dir\Book.xlsx" and "../Ref.xlsx" the result is "C:\dir\Ref.xlsx".
		/// </summary>
		private static string GetUpPath(string filePath, StringBuilder sb)
		{
			//已经设定了文件名，需要转换到文件所在的父目录
			int i = filePath.LastIndexOf('\\');
			if (i != -1 && i != filePath.Length - 1)
			{
				filePath = filePath.Substring(0, i + 1);
			}
			return filePath + sb.ToString(3, sb.Length - 3);
		}

		/// <summary>
		/// Prefixes a plain name with the collection's AbsPath, plus '/' when it lacks a trailing
		/// separator, or else with FilePath as it is; adds nothing when both are null.
		/// </summary>
		private static void AppendHeader(Workbook workbook, StringBuilder sb)
		{
			if (workbook.Worksheets.AbsPath != null)
			{
				string ss = workbook.Worksheets.AbsPath;
				sb.Append(ss);
				if (ss.Length > 0 && ss[ss.Length - 1] != '\\'
						&& ss[ss.Length - 1] != '/') sb.Append('/');
			}
			else if (workbook.FilePath != null)
			{
				sb.Append(workbook.FilePath);
			}
		}

		/// <summary>
		/// Depends only on relType, which the shown code changes in SetUrl07 and Copy.
		/// </summary>
		internal bool IsPathMissing
		{
			get
			{
				return this.relType == "http://schemas.microsoft.com/office/2006/relationships/xlExternalLinkPath/xlPathMissing";
			}
		}

		internal string GetUncodedFullURL(Workbook workbook)
		{
			return GetUncodedFullURL(this.m_encodedURL, workbook, IsPathMissing);
		}

		/// <summary>
		/// Splits a DDE or OLE link into its program id and file name.
		/// </summary>
		internal string[] GetLinkedData()
		{
			return this.m_encodedURL.Split('\x0003');

		}

		/// <summary>
		/// Stores progId, then character 3, then fileName; GetLinkedData, URL and GetUrl07 split on
		/// that character and read the file name at position 1.
		/// </summary>
		internal void SetLinkedData(string progId, string fileName)
		{
			this.m_encodedURL = progId + '\x0003' + fileName;
		}

		internal void Get2007LinkedData(out string progId, out string fileName)
		{
			progId = fileName = "";
			if (this.type == SupbookType.DDELink || this.type == SupbookType.OLELink)
			{
				string[] d = this.m_encodedURL.Split('\x0003');
				progId = d[0];
				fileName = d[1];
				if (fileName != null && fileName.Length > 2)
				{
					if (fileName[1] == ':')
					{
						fileName = "file:///" + fileName;
					}
					else if (fileName[0] == '\\' && fileName[1] == '\\')
					{
						fileName = "file:///" + fileName;
					}
				}
			}

		}

		internal void Set2007LinkedData(string progId, string fileName)
		{
			if (fileName.StartsWith("file:///"))
			{
				fileName = fileName.Substring(8);
			}
			this.m_encodedURL = progId + '\x0003' + fileName;
		}

		internal void SetURL(string url, string[] sheetNamesList, EncodedFlag flag)
		{
			if (url.StartsWith("file:///"))
			{
				m_OriginalURL = url.Substring(8);
			}
			else
			{
				m_OriginalURL = url;
			}
			m_encodedURL = EncodeURL(url, flag);
			this.sheetNamesList = sheetNamesList;
		}

		/// <summary>
		/// DDE and OLE links return the file name part after character 3; every other type decodes
		/// m_encodedURL, which gives "" when it is null or empty.
		/// </summary>
		internal string URL
		{
			get
			{
				if (this.type == SupbookType.DDELink || this.type == SupbookType.OLELink)
				{
					string[] d = this.m_encodedURL.Split('\x0003');
					return d[1];
				}
				else
					return UnEncodeURL(this.m_encodedURL);
			}
		}

		/// <summary>
		/// Gets url and relationship
		/// </summary>
		/// <returns>string[] url,relationship</returns>
		internal string[] GetUrl07()
		{
			string url = this.m_OriginalURL;
			if (this.type == SupbookType.DDELink || this.type == SupbookType.OLELink)
			{
				string[] m_path = this.m_encodedURL.Split('\x0003');
				url = m_path[1];
			}
			else if (string.IsNullOrEmpty(url) && !string.IsNullOrEmpty(this.m_encodedURL))
			{
				url = UnEncodeURL(this.m_encodedURL);
			}
			if (url != null && url.Length > 2)
			{
				if (url[1] == ':')
				{
					url = "file:///" + url;
				}
				else if (url[0] == '\\' && url[1] == '\\')
				{
					url = "file:///" + url;
				}
			}
			string relation = this.relType;

			// An encoded startup, alternate-startup or library marker right after the leading 1
			// overrides relType with the matching relationship, mirroring the mapping in SetUrl07.
			if (!string.IsNullOrEmpty(this.m_encodedURL) && this.m_encodedURL.Length > 2)
			{
				if (this.m_encodedURL[0] == 1)
				{
					switch ((EncodedFlag)this.m_encodedURL[1])
					{
						case EncodedFlag.StartupDir:
							relation = "http://schemas.microsoft.com/office/2006/relationships/xlExternalLinkPath/xlStartup";
							break;
						case EncodedFlag.AltStartupDir:
							relation = "http://schemas.microsoft.com/office/2006/relationships/xlExternalLinkPath/xlAlternateStartup";
							break;
						case EncodedFlag.LibDir:
							relation = "http://schemas.microsoft.com/office/2006/relationships/xlExternalLinkPath/xlLibrary";
							break;
					}
				}
			}


			return new string[] { url, relation };
		}

		/// <summary>
		/// Inverse of GetUrl07: the relationship picks a directory flag or marks the path as
		/// missing. Every other relationship passes isMiss false to EncodeURL, so a bare file name
		/// is stored as character 1 plus the name instead of as plain text.
		/// </summary>
		internal void SetUrl07(string value, string relType)
		{
			this.relType = relType;
			string url = value;
			if (url.StartsWith("file:///"))
			{
				url = url.Substring(8);
			}
			m_OriginalURL = url;
			EncodedFlag flag = EncodedFlag.None;
			bool isMiss = false;
			switch (relType)
			{
				case "http://schemas.microsoft.com/office/2006/relationships/xlExternalLinkPath/xlLibrary":
					flag = EncodedFlag.LibDir;
					break;
				case "http://schemas.microsoft.com/office/2006/relationships/xlExternalLinkPath/xlStartup":
					flag = EncodedFlag.StartupDir;
					break;
				case "http://schemas.microsoft.com/office/2006/relationships/xlExternalLinkPath/xlAlternateStartup":
					flag = EncodedFlag.AltStartupDir;
					break;
				case "http://schemas.microsoft.com/office/2006/relationships/xlExternalLinkPath/xlPathMissing":
					isMiss = true;
					break;
			}
			m_encodedURL = EncodeURL(url, flag, isMiss);
		}



		/// <summary>
		/// Workbooks supplied in the calculation options win when one matches this reference's
		/// resolved path; otherwise returns the attached LinkedWorkbook, which may be null.
		/// </summary>
		internal Workbook FindLinkedWorkbook(FormulaModel.FormulaCalcRelInfo relInfo)
		{
			if (relInfo.Cache.CalcOptions.InnerLinkedDataSources != null)
			{
				int index = this.FindLinkedDataSource(relInfo.Cache.Workbook, relInfo.Cache.CalcOptions.InnerLinkedDataSources);
				if (index > -1)
				{
					return relInfo.Cache.CalcOptions.InnerLinkedDataSources[index];
				}
			}
			return LinkedWorkbook;
		}

		/// <summary>
		/// Only External references are matched; the full URL is resolved against wb and its
		/// separators are normalised before comparison.
		/// </summary>
		internal int FindLinkedDataSource(Workbook wb, Workbook[] externalWorkbooks)
		{
			if (this.type != SupbookType.External) return -1;
			return FindLinkedDataSource(StandardizePath(this.GetUncodedFullURL(wb)), externalWorkbooks);
		}

		/// <summary>
		/// Rewrites both separator characters to the platform's, so "C:/a\b.xlsx" becomes
		/// "C:\a\b.xlsx" where the separator is a backslash.
		/// </summary>
		internal static string StandardizePath(string fullUrl)
		{
			if (Path.DirectorySeparatorChar == '\\') return fullUrl.Replace('/', '\\');
			else if (Path.DirectorySeparatorChar == '/') return fullUrl.Replace('\\', '/');
			else
			{
				return fullUrl.Replace('\\', Path.DirectorySeparatorChar)
					.Replace('/', Path.DirectorySeparatorChar);
			}
		}


		/// <summary>
		/// Searches from the last workbook back, so later entries win. An empty URL matches the
		/// last workbook without a file name. Otherwise, unnamed workbooks are skipped, and a
		/// workbook matches when its normalised FileName, or its normalised full path from
		/// Path.GetFullPath, equals the URL ignoring case.
		/// </summary>
		[Aspose.Cells.Internal.Porting.JavaThrows(false)]
		internal static int FindLinkedDataSource(string standardizedUrl, Workbook[] externalWorkbooks)
		{
			if (string.IsNullOrEmpty(standardizedUrl))
			{
				for (int i = externalWorkbooks.Length - 1; i > -1; i--)
				{
					if (string.IsNullOrEmpty(externalWorkbooks[i].FileName))
					{
						return i;
					}
				}
				return -1;
			}
			int index = externalWorkbooks.Length - 1;
			while (index > -1)
			{
				string fn = externalWorkbooks[index].FileName;
				if (string.IsNullOrEmpty(fn))
				{
					index--;
					continue;
				}
				else
				{
					fn = StandardizePath(fn);
					if (Aspose.Cells.Internal.Porting.PalString.EqualsIgnoreCase(fn, standardizedUrl)
						|| Aspose.Cells.Internal.Porting.PalString.EqualsIgnoreCase(StandardizePath(Path.GetFullPath(fn)), standardizedUrl))
					{
						return index;
					}
				}
				index--;
			}
			return -1;
		}

		/// <summary>
		/// 编码URL.
		/// </summary>
		internal static string EncodeURL(string url, EncodedFlag flag)
		{
			// Defaults isMiss to true, so a bare name with no flag stays plain text.
			return EncodeURL(url, flag, true);
		}

		internal static bool IsHref(string url)
		{
			if (url.Length < 6)
			{
				return false;
			}
			char[] cs = url.ToCharArray();

			switch (cs[0])
			{
				case 'h':
					if (cs[1] == 't' && cs[2] == 't' && cs[3] == 'p')
					{
						if (cs[4] == ':')
						{
							return true;
						}
						if (cs[4] == 's' && cs[5] == ':')
						{
							return true;
						}
					}
					return false;
				case 'f':
					if (cs[1] == 't' && cs[2] == 'p' && cs[3] == ':')
					{
						return true;
					}
					return false;
				case 'w':
					if (cs[1] == 'w' && cs[2] == 'w' && cs[3] == '.')
					{
						return true;
					}
					return false;
				default:
					return false;
			}
		}
		/// <summary>
		/// 编码URL.
		/// </summary>
		/// <remarks>
		/// 根据Excel文件编码格式，在原有地址前添加数字标记符。
		/// </remarks>
		internal static string EncodeURL(string url, EncodedFlag flag, bool isMiss)
		{
			if (url.StartsWith("file:///"))
			{
				url = url.Substring(8);
			}
			StringBuilder sb = new StringBuilder();

			string url0 = url;
			if (IsHref(url))
			{
				sb.Append((char)1);
				sb.Append((char)EncodedFlag.AbsPath);
				sb.Append('\\');
				sb.Append(url0);
				return sb.ToString();
			}
			// From here on, forward slashes are handled as backslashes.
			url = url.Replace('/', '\\');
			if (flag == EncodedFlag.None && url.IndexOf('\\') == -1)
			{
				if (isMiss)
				{
					if (url.StartsWith("www."))//special case.
					{
						sb.Append((char)1);
						sb.Append((char)EncodedFlag.AbsPath);
						sb.Append('\\');
						sb.Append(url0);
						return sb.ToString();
					}
					return url;
				}
				return '\x0001' + url;
			}

			char[] cs = url.ToCharArray();
			sb.Append((char)1);

			int si = 0;
			bool vol = false;//已经确认了Volume
			// The start of the path picks one marker. "\\" gives Volume plus '@' for a UNC server,
			// a single "\" gives SameVolume, ".." gives UpDir and skips "..\", and a drive such as
			// "C:" gives Volume plus the letter and skips "C:\".
			if (cs.Length >= 2)
			{
				if (cs[0] == '\\')
				{
					if (cs[1] == '\\')//anotherVol
					{
						//appendVol
						vol = true;
						sb.Append(ConvertEnodeFlag(EncodedFlag.Volume));
						sb.Append('@');
						si = 2;
					}
					else
					{
						//sameVol
						sb.Append(ConvertEnodeFlag(EncodedFlag.SameVolume));
						si = 1;
					}
				}
				else if (cs[0] == '.' && cs[1] == '.')
				{
					//appendUpwardDir
					sb.Append(ConvertEnodeFlag(EncodedFlag.UpDir));
					si = 3;
				}
				else if (cs[1] == ':')
				{
					//appendVol
					vol = true;
					sb.Append(ConvertEnodeFlag(EncodedFlag.Volume));
					sb.Append(cs[0]);
					si = 3;
				}
			}

			// A startup, alternate-startup or library flag is added only to paths without a
			// volume, and is placed directly after the leading 1 even when a SameVolume or UpDir
			// marker is already there.
			if (!vol)
			{
				if (flag == EncodedFlag.StartupDir
						|| flag == EncodedFlag.AltStartupDir
						|| flag == EncodedFlag.LibDir
						)
				{
					if (sb.Length < 2)//first
					{
						sb.Append(ConvertEnodeFlag(flag));
					}
					else
					{
						sb.Insert(1, ConvertEnodeFlag(flag));
					}

				}
			}


			// Each remaining backslash becomes a DownDir marker, so "C:\dir\b.xlsx" encodes as 1,
			// Volume, 'C', "dir", DownDir, "b.xlsx".
			for (; si < cs.Length; si++)
			{
				if (cs[si] == '\\')//DownDir
				{
					sb.Append(ConvertEnodeFlag(EncodedFlag.DownDir));
				}
				else
				{
					sb.Append(cs[si]);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// 解码URL。
		/// </summary>
		internal static string UnEncodeURL(string url)
		{
			// Returns "" for null or empty input and for a first character of 0 or 2, and returns
			// the input unchanged for any other first character except 1; only a leading 1 starts
			// marker decoding.
			if (url == null || url == "")
				return "";
			StringBuilder sb = new StringBuilder();
			char[] chars = url.ToCharArray();

			{
				switch (((int)chars[0]))
				{
					case 0://StartupDir: xlExternalLinkPath/xlStartup
					case 2://LibDir://xlExternalLinkPath/xlLibrary 
						{
							return "";

						}
					case 1:
						break;
					default:
						return url;
				}

				for (int i = 1; i < chars.Length; i++)
				{
					int code = (int)chars[i];

					switch (code)
					{
						// A Volume marker reads the next character: '@' gives "\\" for a UNC path,
						// and anything else is a drive letter followed by ":\". A Volume marker at
						// the very end is copied as it is.
						case 1://Volume
							{
								if (i + 1 < chars.Length)
								{
									if (chars[i + 1] == '@')
									{
										i++;
										sb.Append(@"\\");
									}
									else
									{
										sb.Append(chars[i + 1]);
										i++;
										sb.Append(":\\");
									}
								}
								else
								{
									sb.Append(chars[i]);
								}
							}
							break;
						case 2://SameVolume
							sb.Append(@"\");
							break;
						case 3://DownDir:
							sb.Append(@"\");
							break;
						case 4://UpDir:
							sb.Append(@"../");
							break;
						// Skips the marker and the backslash that EncodeURL placed after it, so
						// web addresses come back as written.
						case 5://AbsPath
							i++;
							break;
						// Directory flags add no text here; GetUncodedFullURL is the variant that
						// expands them into configured paths.
						case 6://StartupDir
						case 7://LibDir
						case 8://xlAlternateStartup
							break;
						default:
							sb.Append(chars[i]);
							break;
					}
				}
				return sb.ToString();
			}
		}

		/// <summary>
		/// Casts the enum value to the character stored in the encoded string.
		/// </summary>
		internal static char ConvertEnodeFlag(EncodedFlag flag)
		{
			return (char)flag;
		}
	}
}
