/*
 * Pairs a name string with an IOffsetRange value.
 */
using DraneZo;


#pragma warning disable 1591

internal interface INamedValue2
{
	IOffsetRange GetValue();
	string GetName();
}

#pragma warning restore 1591
