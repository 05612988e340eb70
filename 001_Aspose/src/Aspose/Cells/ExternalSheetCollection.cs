/*
 * Holds an ordered list of sheet references, each a supbook index with a first and last sheet,
 * where a list position serves as a reference index. Lookups match entries by supbook and sheet
 * bounds and can append missing ones, including special entries whose bounds are the error marker
 * (0xFFFF) or the global marker (0xFFFE). When sheets of a supbook are inserted, removed, moved or
 * renumbered, the entries' bounds are adjusted in place, and ToDataList flattens the list into
 * triples.
 */
using System;
using System.Collections;

namespace Aspose.Cells
{
	/// <summary>
	/// ExternalSheet collection class.
	/// </summary>
	/// <remarks>Contains all EXTERNSHEET information of a book, provides operating methods.</remarks>
	internal class ExternalSheetCollection : System.Collections.CollectionBase
	{
		/// <summary>
		/// Stable partition that brings entries of internalSupbook to the front in their original
		/// order. For example, [A, I1, B, I2] becomes [I1, A, B, I2] and then [I1, I2, A, B]. After
		/// the insert, index i holds an element already visited, so the loop can simply move on.
		/// </summary>
		internal void MoveInternalToHeader(int internalSupbook)
		{
			int pos = 0;
			for (int i = 0; i < Count; i++)
			{
				ExternalSheet eSheet = (ExternalSheet)InnerList[i];
				if (eSheet.SupbookIndex == internalSupbook)
				{
					if (i - pos > 0)
					{
						InnerList.RemoveAt(i);
						InnerList.Insert(pos, eSheet);
					}
					pos++;
				}
			}
		}
		/// <summary>
		/// Appends three boxed ushort values per entry: supbook, first sheet, last sheet.
		/// </summary>
		internal void ToDataList(ArrayList list)
		{
			for (int i = 0; i < Count; i++)
			{
				ExternalSheet eSheet = (ExternalSheet)InnerList[i];
				list.Add(eSheet.SupbookIndex);
				list.Add(eSheet.FirstSheet);
				list.Add(eSheet.LastSheet);
			}
		}
		/// <summary>
		/// Returns null for an out-of-range index instead of throwing; several lookups below depend
		/// on this.
		/// </summary>
		public ExternalSheet this[int index]
		{
			get
			{
				if (index < 0 ||  index >= InnerList.Count)
				{
					return null;
				}
				return (ExternalSheet)InnerList[index];
			}
		}

		/// <summary>
		/// Searches from the end, so the last equal entry is returned.
		/// </summary>
		internal int FindIndex(ExternalSheet es)
		{
			for (int i = InnerList.Count - 1; i > -1; i--)
			{
				if (es.Equals((ExternalSheet)InnerList[i])) 
				{
					return i;
				}
			}
			return -1;
		}
		/// <summary>
		/// Replaces the contents with new entries that copy the source's fields, so the two
		/// collections share no entry objects.
		/// </summary>
		internal void Copy(ExternalSheetCollection source)
		{
			InnerList.Clear();
			for (int i = 0; i < source.Count; i++)
			{
				ExternalSheet sourceExSheet = source[i];
				ExternalSheet externalSheet = new ExternalSheet(
					sourceExSheet.SupbookIndex,
					sourceExSheet.FirstSheet,
					sourceExSheet.LastSheet);
				InnerList.Add(externalSheet);
			}
		}


		/// <summary>
		/// Add a worksheet to EXTERNSHEET collection.
		/// </summary>
		/// <param name="supbookIndex"></param>
		/// <param name="firstIndex"></param>
		/// <param name="lastIndex"></param>
		/// <returns></returns>
		internal int AddWorksheet(ushort supbookIndex, ushort firstIndex, ushort lastIndex)
		{
			// Returns the first entry with the same supbook and bounds, or appends one and returns
			// its index.
			for (int i = 0; i < Count; i++)
			{
				ExternalSheet refSheet = (ExternalSheet) InnerList[i];
				if (refSheet.SupbookIndex == supbookIndex &&
					refSheet.FirstSheet == firstIndex &&
					refSheet.LastSheet == lastIndex)
					return i;
			}
			ExternalSheet newExSheet = new ExternalSheet(supbookIndex, firstIndex, lastIndex);
			InnerList.Add(newExSheet);
			return InnerList.Count - 1;
		}

		/// <summary>
		/// Add a worksheet to EXTERNSHEET collection.
		/// </summary>
		internal int AddREF(int supbookIndex, int firstIndex, int lastIndex)
		{
			// Always appends, even when an equal entry exists, and returns the new index.
			ExternalSheet refSheet = new ExternalSheet(supbookIndex, firstIndex, lastIndex);
			InnerList.Add(refSheet);
			return Count-1;
		}

		/// <summary>
		/// Remove a sheet from all EXTERNSHEET of this book.
		/// </summary>
		/// <param name="sheetIndex"></param>
		/// <param name="internalSupbook"></param>
		internal void RemoveSheet(ushort sheetIndex, int internalSupbook)
		{
			// For entries of the internal supbook, a removed sheet inside a range shrinks the
			// range by one; a single-sheet entry becomes the error marker instead. For example,
			// 2–4 with sheet 3 removed becomes 2–3.
			for (int i = 0; i < Count; i++)
			{
				ExternalSheet extSheet = (ExternalSheet)InnerList[i];
				if (extSheet.SupbookIndex == internalSupbook)
				{
					if (sheetIndex >= extSheet.FirstSheet && sheetIndex <= extSheet.LastSheet)
					{
						if (extSheet.FirstSheet == extSheet.LastSheet)
						{
							extSheet.FirstSheet = ExternalSheet.ErrorSheetIndex;
							extSheet.LastSheet = ExternalSheet.ErrorSheetIndex;
						}
						else
							extSheet.LastSheet--;
					}
					else if (sheetIndex < extSheet.FirstSheet
						&& sheetIndex < extSheet.LastSheet
						&& extSheet.FirstSheet < ExternalSheet.GlobalSheetIndex && extSheet.LastSheet < ExternalSheet.GlobalSheetIndex)
					{
						// Ranges wholly after the removed sheet shift down, so 5–6 with sheet 2
						// removed becomes 4–5. Entries holding a marker are left alone.
						extSheet.FirstSheet--;
						extSheet.LastSheet--;
					}
				}
			}
		}

		internal void InsertSheet(int supbook, int index, int count)
		{
			for (int i = 0; i < Count; i++)
			{
				ExternalSheet extSheet = (ExternalSheet)InnerList[i];
				if (extSheet.SupbookIndex == supbook)
				{
					// Bounds from index up to, but not including, count move up by one. For
					// example, with index 1 and count 3, the range 1–2 becomes 2–3. Bounds of
					// count or more stay as they are.
					if (extSheet.FirstSheet < count && extSheet.FirstSheet >= index)
						extSheet.FirstSheet++;
					if (extSheet.LastSheet < count && extSheet.LastSheet >= index)
						extSheet.LastSheet++;
				}
			}
			// Appends a new single-sheet entry for the inserted sheet.
			ExternalSheet newExSheet = new ExternalSheet((ushort)supbook, (ushort)index, (ushort)index);
			InnerList.Add(newExSheet);
		}

		/// <summary>
		/// Notifies that the worksheet of the internal book has been moved.
		/// </summary>
		/// <param name="internalSupbook"></param>
		/// <param name="movedSheetIndex"></param>
		/// <param name="destSheetIndex"></param>
		internal void MoveSheet(int internalSupbook, int movedSheetIndex, int destSheetIndex)
		{
			// Adjusts entries of the internal supbook after one sheet moves from movedSheetIndex
			// to destSheetIndex, shifting each bound by at most one or setting it to
			// destSheetIndex. For example, the range 2–3 with sheet 5 moved to 1 becomes 3–4.
			for (int i = 0; i < Count; i++)
			{
				ExternalSheet exSheet = (ExternalSheet)InnerList[i];
				if (exSheet.SupbookIndex == internalSupbook)
				{
					if (movedSheetIndex == exSheet.FirstSheet)
					{
						if (movedSheetIndex == exSheet.LastSheet)
						{
							exSheet.FirstSheet = (ushort)destSheetIndex;
							exSheet.LastSheet = (ushort)destSheetIndex;
						}
						else if (destSheetIndex >= exSheet.LastSheet)
						{
							exSheet.LastSheet--;
						}
						else
						{
							exSheet.FirstSheet = (ushort)destSheetIndex;
						}
					}
					else if (movedSheetIndex < exSheet.FirstSheet)
					{
						if (destSheetIndex >= exSheet.FirstSheet)
						{
							exSheet.FirstSheet--;
							if (destSheetIndex >= exSheet.LastSheet)
							{
								exSheet.LastSheet--;
							}
						}
					}
					else if (movedSheetIndex < exSheet.LastSheet)
					{
						if (destSheetIndex >= exSheet.LastSheet)
						{
							exSheet.LastSheet--;
						}
						else if(destSheetIndex <= exSheet.FirstSheet)
						{
							exSheet.FirstSheet++;
						}

					}
					else if (movedSheetIndex == exSheet.LastSheet)
					{
						if (destSheetIndex <= exSheet.FirstSheet)
						{
							exSheet.FirstSheet++;
						}
						else
							exSheet.LastSheet = (ushort)destSheetIndex;
					}
					else // movedSheetIndex > exSheet.LastSheet
					{
						if (destSheetIndex <= exSheet.LastSheet)
						{
							exSheet.LastSheet++;
							if (destSheetIndex <= exSheet.FirstSheet)
							{
								exSheet.FirstSheet++;
							}
						}

					}
				}
			}
		}

		/// <summary>
		/// Searches from the end for an exact supbook and range match. If none is found and add is
		/// true, it appends the entry and returns its index; otherwise it returns -1.
		/// </summary>
		internal int FindIndex(int searchedSupbookIndex,
			int startIndex, int endIndex, bool add)
		{
			for (int i = Count-1; i>-1; i--)
			{
				ExternalSheet sheet = (ExternalSheet) InnerList[i];
				if (sheet.SupbookIndex == searchedSupbookIndex
					&& startIndex == sheet.FirstSheet
					&& endIndex == sheet.LastSheet)
				{
					return i;
				}
			}
			if (add)
			{
				//Add Item
				ExternalSheet newSheetItem = new ExternalSheet(searchedSupbookIndex, startIndex, endIndex);
				InnerList.Add(newSheetItem);
				return Count - 1;
			}
			return -1;
		}
		internal int FindIndex(int searchedSupbookIndex, int sheetIndex)
		{
			// A sheet index of -1 resolves to this supbook's error entry, which is created if
			// missing.
			if (sheetIndex == -1)//This worksheet has been deleted.
				return FindErrorRef(searchedSupbookIndex, true);
			// Only single-sheet entries match, and the first one from the front is returned.
			for (int i = 0; i < Count; i++)
			{
				ExternalSheet sheet = (ExternalSheet) InnerList[i];
				if (sheet.SupbookIndex == searchedSupbookIndex
					&& sheetIndex == sheet.FirstSheet
					&& sheetIndex == sheet.LastSheet)
				{
					return i;
				}
			}
			return -1;
		}
		/// <summary>
		/// Returns the indices of all single-sheet entries for the sheet, with -1 treated as the
		/// error marker. If there are none, an error entry is appended for the marker case;
		/// otherwise the result is {-1}.
		/// </summary>
		internal int[] FindAllIndex(int searchedSupbookIndex, int sheetIndex)
		{
			if (sheetIndex == -1)
				sheetIndex = ExternalSheet.ErrorSheetIndex;
			ArrayList arlist = new ArrayList();
			for (int i = 0; i < Count; i++)
			{
				ExternalSheet sheet = (ExternalSheet) InnerList[i];
				if (sheet.SupbookIndex == searchedSupbookIndex)
				{
					if(sheetIndex == sheet.FirstSheet 
						&& sheetIndex == sheet.LastSheet)
					{
						arlist.Add(i);

					}
				}
			}
			if (arlist.Count!=0)
			{
				int[] arr = new int[arlist.Count];
				for (int i = 0; i < arr.Length; i++)
				{
					arr[i] = (int)arlist[i];
				}
				return arr;
			}
			else
			{
				if (sheetIndex == ExternalSheet.ErrorSheetIndex)
				{
					//Add REF
					ExternalSheet sheet = new ExternalSheet(searchedSupbookIndex, sheetIndex, sheetIndex);
					// ArrayList.Add returns the position of the added item, which is the new
					// reference index.
					return new int[] { InnerList.Add(sheet) };
				}
				else
					return new int[] { -1 };
			}
		}

		/// <summary>
		/// Searches from the end for this supbook's error entry and appends one when create is set;
		/// otherwise it returns -1.
		/// </summary>
		internal int FindErrorRef(int supbookIndex, bool create)
		{
			for (int i = Count - 1; i > -1; i--)
			{
				ExternalSheet refSheet = (ExternalSheet)InnerList[i];
				if (refSheet.SupbookIndex == supbookIndex &&
					refSheet.FirstSheet == ExternalSheet.ErrorSheetIndex &&
					refSheet.LastSheet == ExternalSheet.ErrorSheetIndex)
				{
					return i;
				}
			}
			if (create)
			{
				return InnerList.Add(new ExternalSheet(supbookIndex, ExternalSheet.ErrorSheetIndex, ExternalSheet.ErrorSheetIndex));
			}
			else
				return -1;
		}
		/// <summary>
		/// Same as FindErrorRef, but for the global marker.
		/// </summary>
		internal int FindGlobalRef(int supbookIndex, bool create)
		{
			for (int i = Count - 1; i > -1; i--)
			{
				ExternalSheet refSheet = (ExternalSheet)InnerList[i];
				if (refSheet.SupbookIndex == supbookIndex &&
					refSheet.FirstSheet == ExternalSheet.GlobalSheetIndex &&
					refSheet.LastSheet == ExternalSheet.GlobalSheetIndex)
				{
					return i;
				}
			}
			if (create)
			{
				return InnerList.Add(new ExternalSheet(supbookIndex, ExternalSheet.GlobalSheetIndex, ExternalSheet.GlobalSheetIndex));
			}
			else
				return -1;
		}

		/// <summary>
		/// Returns -1 when refIndex is out of range.
		/// </summary>
		internal int FindSupbook(int refIndex)
		{
			ExternalSheet refSheet = this[refIndex];
			if(refSheet != null)
			{
				return refSheet.SupbookIndex;
			}
			return -1;
		}
		internal bool IsSameWorksheet(int refIndex, Worksheet sheet)
		{
			ExternalSheet refSheet = this[refIndex];
			if(refSheet != null)
			{
				// True only for a single-sheet entry on the internal supbook that points at the
				// given sheet.
				return refSheet.SupbookIndex == sheet.Sheets.InternalSupbook
					&& refSheet.FirstSheet == sheet.Index && refSheet.FirstSheet == refSheet.LastSheet;
			}
			return false;
		}
		/// <summary>
		/// Returns the first sheet only when the entry belongs to the given supbook; otherwise it
		/// returns -1.
		/// </summary>
		internal int FindSheet(int refIndex, int supbook)
		{
			ExternalSheet es = this[refIndex];
			if(es != null && es.SupbookIndex == supbook)
			{
				return es.FirstSheet;
			}
			return -1;
		}
		/// <summary>
		/// refIndex must be in range, because the indexer returns null otherwise.
		/// </summary>
		internal int FindSheet(int refIndex)
		{
			return this[refIndex].FirstSheet;
		}

		/// <summary>
		/// Renumbers the sheets of one supbook through a table from old index to new index; indices
		/// not in the table are kept. For a range, each bound is mapped separately, and if either
		/// bound maps to the error marker, the whole entry becomes the error marker.
		/// </summary>
		internal void ChangeSheetIndex(int searchedSupbookIndex, Hashtable indexes)
		{
			for (int i = 0; i < Count; i++)
			{
				ExternalSheet sheet = (ExternalSheet) InnerList[i];
				if (sheet.SupbookIndex == searchedSupbookIndex)
				{
					if(sheet.FirstSheet == sheet.LastSheet)
					{
						int index = sheet.FirstSheet;
						object newindex = indexes[index];
						if(newindex != null)
						{
							index = (int)newindex;
							sheet.FirstSheet = (ushort)index;
							sheet.LastSheet = sheet.FirstSheet;
						}
					}
					else
					{
						int index = sheet.FirstSheet;
						object newindex2 = indexes[index];
						if(newindex2 != null)
						{
							index = (int)newindex2;
							sheet.FirstSheet = (ushort)index;
							if(index == ExternalSheet.ErrorSheetIndex)
							{
								sheet.LastSheet = ExternalSheet.ErrorSheetIndex;
								continue;
							}
						}
						index = sheet.LastSheet;
						newindex2 = indexes[index];
						if(newindex2 != null)
						{
							index = (int)newindex2;
							sheet.LastSheet = (ushort)index;
							if(index == ExternalSheet.ErrorSheetIndex)
							{
								sheet.FirstSheet = ExternalSheet.ErrorSheetIndex;
							}
						}
						// Mapping can reverse a range: with 1→4 and 3→2, the range 1–3 becomes 4–2
						// and is swapped to 2–4.
						if(sheet.LastSheet < sheet.FirstSheet)
						{
							//Swap.
							index = sheet.LastSheet;
							sheet.LastSheet = sheet.FirstSheet;
							sheet.FirstSheet = (ushort)index;
						}
					}
				}
			}
		}
		

		/// <summary>
		/// Returns the sheet only for a single-sheet entry on the internal supbook, and -1
		/// otherwise. refIndex must be in range.
		/// </summary>
		internal int FindInternalSheet(WorksheetCollection sheets, int refIndex)
		{
			ExternalSheet refSheet = this[refIndex];
			if(sheets.InternalSupbook != refSheet.SupbookIndex)
			{
				return -1;
			}
			if(refSheet.FirstSheet == refSheet.LastSheet)
			{
				return refSheet.FirstSheet;
			}

			return -1;
		}
		
	}
}
