/*
 * Describes a span of sheets in the workbook or in an external link, and answers whether the span
 * falls outside the existing sheets, covers one given sheet, or equals another span.
 */
using Aspose.Cells;

internal sealed class ArrayCellInfo
{
	internal ushort BookIndex;

	internal ushort FirstSheet;

	internal ushort LastSheet;

	internal ArrayCellInfo(int bookIndex, int firstSheet, int lastSheet)
	{
		BookIndex = (ushort)bookIndex;
		FirstSheet = (ushort)firstSheet;
		LastSheet = (ushort)lastSheet;
	}

	internal bool IsWholeWorkbook()
	{
		if (FirstSheet == LastSheet)
		{
			return LastSheet == 65535;
		}
		return false;
	}

	internal bool IsOutOfSheets(WorksheetCollection sheets)
	{
		// The value 65535 in either bound counts as outside, while a first sheet of 65534 is
		// accepted without further checks.
		if (FirstSheet == 65535 || LastSheet == 65535)
		{
			return true;
		}
		if (FirstSheet == 65534)
		{
			return false;
		}
		int num = BookIndex;
		if (num != sheets.GetSelfLinkIndex())
		{
			// A link index past the external link list is outside; a non-internal link is measured
			// against its own sheet names.
			if (num >= sheets.GetExternalLinks().Count)
			{
				return true;
			}
			ExternalLink link = sheets.GetExternalLinks()[num];
			if (sheets.GetExternalLinks()[num].GetSourceKind() != AddInKind.Internal)
			{
				if (link.GetSheetNames() != null && FirstSheet < link.GetSheetNames().Length)
				{
					return LastSheet >= link.GetSheetNames().Length;
				}
				return true;
			}
		}
		// Internal spans use the workbook's count: with 3 sheets, first 1 and last 3 gives true
		// since 3 >= 3.
		if (FirstSheet < sheets.Count)
		{
			return LastSheet >= sheets.Count;
		}
		return true;
	}

	public bool IsSameRange(ArrayCellInfo other)
	{
		if ((object)other != this)
		{
			return BookIndex == other.BookIndex && FirstSheet == other.FirstSheet && LastSheet == other.LastSheet;
		}
		return true;
	}

	public bool IsOnSheet(Worksheet sheet)
	{
		if (BookIndex != sheet.worksheets.GetSelfLinkIndex() && !sheet.worksheets.GetExternalLinks()[BookIndex].IsInternal())
		{
			return false;
		}
		return FirstSheet == LastSheet && FirstSheet == sheet.Index;
	}
}
