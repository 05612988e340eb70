/*
 * Shared constants: Chinese morning and afternoon markers, boxed true, false, integer zero and
 * double zero, and factors of 12700 EMU per point, 60000 per degree and 100000 per percent.
 */
using System;

/// <summary>
/// Shared constant values
/// </summary>
internal sealed class OfficeConstants
{
	internal static readonly char[] AmMarker = new char[] { '上', '午' };
	internal static readonly char[] PmMarker = new char[] { '下', '午' };

	internal static Object TrueValue = true;
	internal static Object FalseValue = false;
	internal static Object ZeroValue = (int)0;
	internal static Object ZeroDouble = 0.0;

	internal static double EmuPerPoint = 12700;
	internal static int DegreeUnit = 60000;
	internal static int PercentUnit = 100000;
}
