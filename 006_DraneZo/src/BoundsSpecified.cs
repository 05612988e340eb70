/*
 * Byte-sized flags saying which bounds a caller gives; Location, Size and All are unions of the
 * single bits.
 */
using System;
using System.Drawing;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Versioning;
using System.Security;
using Microsoft.Win32.SafeHandles;

[Flags]
internal enum BoundsSpecified : byte
{
	None = 0,
	XAxis = 1,
	YAxis = 2,
	/// <summary>
	/// Location is XAxis | YAxis, so 1 | 2 = 3.
	/// </summary>
	Location = 3,
	Width = 4,
	Height = 8,
	Size = 0xC,
	/// <summary>
	/// All is 0xF, the union of all four single bits: 1 | 2 | 4 | 8.
	/// </summary>
	All = 0xF
}
