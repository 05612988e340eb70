/*
 * Holds a worksheet's view options with preset defaults, and CopyFrom overwrites each of them from
 * another instance.
 */
using Aspose.Cells;

namespace Aspose.Cells
{
	internal sealed class WorksheetViewSettings
	{
		/// <summary>
		/// Visibility and IsHidden are separate fields, and nothing here keeps them consistent.
		/// </summary>
		internal VisibilityType Visibility = VisibilityType.Visible;

		internal int Left;

		internal int Top;

		internal int ColumnWidth = 9225;

		internal int RowHeight = 14940;

		internal int Padding = 120;

		internal int Spacing = 240;

		internal bool ShowGridlines = true;

		internal int ZoomScale = 600;

		internal bool IsHidden;

		internal bool ShowHeaders = true;

		internal bool ShowFormulas = true;

		/// <summary>
		/// Copies all twelve fields one by one. A null argument throws NullReferenceException, and
		/// any new field must be added here to be copied.
		/// </summary>
		internal void CopyFrom(WorksheetViewSettings other)
		{
			Visibility = other.Visibility;
			Left = other.Left;
			Top = other.Top;
			ColumnWidth = other.ColumnWidth;
			RowHeight = other.RowHeight;
			Padding = other.Padding;
			Spacing = other.Spacing;
			ShowGridlines = other.ShowGridlines;
			ZoomScale = other.ZoomScale;
			IsHidden = other.IsHidden;
			ShowHeaders = other.ShowHeaders;
			ShowFormulas = other.ShowFormulas;
		}
	}
}
