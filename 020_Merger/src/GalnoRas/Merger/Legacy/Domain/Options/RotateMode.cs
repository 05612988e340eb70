using System;

namespace GalnoRas.Merger.Legacy.Domain.Options
{
	/// <summary>
	/// Represents type of page rotation
	/// </summary>
	[Obsolete("This class is obsolete and will be available till January 2020 (v20.1)")]
	public enum RotateMode
	{
		/// <summary>
		/// Rotates page for 90º
		/// </summary>
		Rotate90 = 90,

		/// <summary>
		/// Rotates page for 180º
		/// </summary>
		Rotate180 = 180,

		/// <summary>
		/// Rotates page for 270º
		/// </summary>
		Rotate270 = 270
	}
}
