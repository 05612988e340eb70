using System;

namespace GalnoRas.Merger.Legacy.Domain
{
	/// <summary>
	/// Represents merging order
	/// </summary>
	[Obsolete("This enum is obsolete and will be available till January 2020 (v20.1)")]
	public enum Order
	{
		/// <summary>
		/// Should be joined by rows first
		/// </summary>
		JoinByRowsFirst = 0,

		/// <summary>
		/// Should be joined by columns first
		/// </summary>
		JoinByColumnFirst = 1
	}
}
