/*
 * Builds a record for a revision custom view: syh is set to 412, and the 30-byte payload holds the
 * revision record's bytes followed by 16 bytes from the view's chjp.
 */
using System;

namespace Aspose.Cells
{
	internal sealed class RevisionCustomViewKey : RecordBase
	{
		[FieldFlag]
		private Workbook workbook;

		[FieldFlag]
		private Aspose.Cells.Revisions.RevisionCustomView customView;

		internal RevisionCustomViewKey(Aspose.Cells.Revisions.RevisionCustomView view, Workbook book)
		{
			workbook = book;
			customView = view;
			syh = 412;
			BuildData();
		}

		private void BuildData()
		{
			syg = new byte[30];
			RevisionRecord record = new RevisionRecord(customView);
			int offset = record.WriteTo(syg);
			// The 16 bytes start where the revision record stopped, so that record must fit in 14
			// bytes or the copy throws.
			Array.Copy(customView.chjp, 0, syg, offset, 16);
		}
	}
}
