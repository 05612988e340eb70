/*
 * Three line spacing choices, none, single and double, numbered 0 to 2.
 */
using System;

namespace DraneZo.Internal.Html.Dom
{
	internal enum LineSpacing : int
	{
		No = 0,
		Single = 1,
		Double = 2,
	}
}
