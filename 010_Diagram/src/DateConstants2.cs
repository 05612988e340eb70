/*
 * Shared static values: two-character CJK arrays for an era name and the morning and afternoon
 * markers, pre-boxed booleans and numbers, unit scale factors, and four fixed reference dates.
 */
using System;

internal sealed class DateConstants2
{
	internal static readonly char[] HeiseiChars = new char[] {'平', '成'};

	internal static readonly char[] AmChars = new char[] {'上', '午'};

	internal static readonly char[] PmChars = new char[] {'下', '午'};

	/// <summary>
	/// Callers that need an object-typed true, false, 0, 0.0, 1.0 or -1 can reuse these boxes
	/// instead of boxing again.
	/// </summary>
	internal static object BoxedTrue = (object)true;

	internal static object BoxedFalse = (object)false;

	internal static object BoxedZero = (object)0;

	internal static object BoxedZeroDouble = (object)0.0;

	internal static object BoxedOneDouble = (object)1.0;

	internal static object BoxedMinusOne = (object)(-1);

	internal static double EmuPerPoint = 12700.0;

	internal static int AngleUnitsPerDegree = 60000;

	internal static int PercentScale = 100000;

	internal static readonly System.DateTime Epoch1900 = new System.DateTime(1900, 3, 1);

	internal static readonly System.DateTime Epoch1904 = new System.DateTime(1904, 1, 1);

	internal static readonly System.DateTime Epoch1899Dec30 = new System.DateTime(1899, 12, 30);

	internal static readonly System.DateTime Epoch1899Dec31 = new System.DateTime(1899, 12, 31);
}
