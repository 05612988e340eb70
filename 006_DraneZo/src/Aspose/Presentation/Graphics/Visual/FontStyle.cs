/*
 * Text style bit flags that combine bitwise: Bold | Italic gives 3, and Regular is zero.
 */
using System;

namespace Aspose.Presentation.Graphics.Visual
{
	[Flags]
	internal enum FontStyle : int
	{
		Regular = 0,
		Bold = 1,
		Italic = 2,
		Underline = 4,
		Strikeout = 8,
	}
}
