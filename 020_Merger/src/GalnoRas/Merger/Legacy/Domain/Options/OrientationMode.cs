using System;

namespace GalnoRas.Merger.Legacy.Domain.Options
{
	/// <summary>
	/// Represents type of page orientation
	/// </summary>
	[Obsolete("This enum is obsolete and will be available till January 2020 (v20.1)")]
	public enum OrientationMode
	{
		/// <summary>
		/// Sets page orientation to vertical
		/// </summary>
		Portrait = 0,

		/// <summary>
		/// Sets page orientation to horizontal
		/// </summary>
		Landscape = 1
	}
}
