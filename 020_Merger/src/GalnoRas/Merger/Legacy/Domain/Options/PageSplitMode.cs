using System;

namespace GalnoRas.Merger.Legacy.Domain.Options
{
	/// <summary>
	/// Represents options to split pages
	/// </summary>
	[Obsolete("This enum is obsolete and will be available till January 2020 (v20.1)")]
	public enum PageSplitMode
	{
		/// <summary>
		/// Split by selected pages
		/// </summary>
		Pages = 0,

		/// <summary>
		/// Split by interval
		/// </summary>
		Interval = 1
	}
}
