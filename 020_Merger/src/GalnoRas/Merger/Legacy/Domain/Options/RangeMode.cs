using System;

namespace GalnoRas.Merger.Legacy.Domain.Options
{
	/// <summary>
	/// Represents range mode
	/// </summary>
	[Obsolete("This enum is obsolete and will be available till January 2020 (v20.1)")]
	public enum RangeMode
	{
		/// <summary>
		/// All pages will be selected
		/// </summary>
		AllPages = 0,

		/// <summary>
		/// Odd pages will be selected
		/// </summary>
		OddPages = 1,

		/// <summary>
		/// Even pages will be selected
		/// </summary>
		EvenPages = 2
	}
}
