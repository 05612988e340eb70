using System;

namespace Aspose.Cells
{
	/// <summary>
	/// External sheet class.
	/// </summary>
	/// <remarks>Each book can contain an unlimited number of EXTERNSHEET, and each EXTERNSHEET can refer 
	/// to a different supbook.</remarks>
	internal class ExternalSheet
	{
		internal const int GlobalSheetIndex = 0xfffe;
		internal const int ErrorSheetIndex = 0xffff;

		/// <summary>
		/// All three values are kept as ushort, so the constructor's ints are truncated to 16 bits.
		/// </summary>
		internal ushort SupbookIndex;
		internal ushort FirstSheet;
		internal ushort LastSheet;

		internal ExternalSheet(int supbookIndex, int firstSheet, int lastSheet)
		{
			SupbookIndex = (ushort)supbookIndex;
			FirstSheet = (ushort)firstSheet;
			LastSheet = (ushort)lastSheet;
		}

		internal bool IsError
		{
			get
			{
				// Only an entry with both ends set to ErrorSheetIndex counts here. IsErrorSheet
				// accepts either end.
				return FirstSheet == LastSheet && LastSheet == ErrorSheetIndex;
			}
		}
		
		internal bool IsErrorSheet(WorksheetCollection Worksheets)
		{
			//All the conditions, describe the reference sheet is invalid.
			if (FirstSheet == ErrorSheetIndex || LastSheet == ErrorSheetIndex)
				//Bad sheet.
				return true;

			int supbook = SupbookIndex;
			if(supbook != Worksheets.InternalSupbook)
			{
				if (supbook >= Worksheets.SupbookList.Count)
					return true;//Bad supbook.

				SupbookData supData = Worksheets.SupbookList[supbook];
				if (Worksheets.SupbookList[supbook].Type != SupbookType.Internal)
				{
					// For linked books only LastSheet is checked against the sheet names, and a
					// workbook-level reference always passes.
					int sheetIndex = LastSheet;
					if (sheetIndex != GlobalSheetIndex
						&&
						(supData.SheetNamesList == null || sheetIndex < 0 || sheetIndex >= supData.SheetNamesList.Length))
						//Bad sheet.
						return true;
				}
			}
			return false;
		}
		public bool Equals(ExternalSheet es)
		{
			return es == this || (SupbookIndex == es.SupbookIndex && FirstSheet == es.FirstSheet && LastSheet == es.LastSheet);
		}
		public bool IsSheetRef(Worksheet sheet)
		{
			// Only a reference to exactly one sheet of this workbook matches.
			if(SupbookIndex != sheet.Sheets.InternalSupbook && !sheet.Sheets.SupbookList[SupbookIndex].IsInternal)
				return false;
			return (FirstSheet == LastSheet && FirstSheet == sheet.Index);
		}
	}
}
