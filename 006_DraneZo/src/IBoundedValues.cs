/*
 * Range source that exposes a range builder and an array of double values.
 */
using DraneZo;
using System.Runtime.CompilerServices;


#pragma warning disable 1591

internal interface IBoundedValues : IRangeSource
{
	IContentBuilder2 GetRange();
	double[] GetValues();
}

#pragma warning restore 1591
