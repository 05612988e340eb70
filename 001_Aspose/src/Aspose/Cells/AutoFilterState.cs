/*
 * Holds an auto-filter's active flag, index range and two strings, together with the AutoFilter it
 * owns; the constructor links that filter back to this state and sets its initial range.
 */
namespace Aspose.Cells
{
	internal sealed class AutoFilterState
	{
		internal bool active;

		internal int firstIndex;

		internal int lastIndex;

		internal string reference;

		internal string caption;

		internal AutoFilter filter;

		internal AutoFilterState(Worksheet sheet)
		{
			filter = new AutoFilter(sheet, this);
			filter.SetRange(StringTable.Get(-301352294L), false);
		}

		public AutoFilter GetFilter()
		{
			return filter;
		}

		internal void CopyFrom(AutoFilterState source, CopyOptions options)
		{
			active = source.active;
			firstIndex = source.firstIndex;
			lastIndex = source.lastIndex;
			reference = source.reference;
			caption = source.caption;
			// Plain fields are copied by assignment, while the owned filter copies itself using
			// the given options.
			filter.Copy(source.filter, options);
		}
	}
}
