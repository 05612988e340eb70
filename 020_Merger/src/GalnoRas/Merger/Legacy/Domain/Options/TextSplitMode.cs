using System;

namespace GalnoRas.Merger.Legacy.Domain.Options
{
	/// <summary>
	/// Represents text split mode
	/// </summary>
	[Obsolete("This class is obsolete and will be available till January 2020 (v20.1)")]
	public enum TextSplitMode
	{
		/// <summary>
		/// Text will be separated by lines
		/// </summary>
		Lines = 0,

		/// <summary>
		/// Text will be separated by interval
		/// </summary>
		Interval = 1
	}
}
