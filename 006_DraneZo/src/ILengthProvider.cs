/*
 * Reports an item count as a 32-bit value and a total length as a 64-bit value, so the total can
 * go beyond the range of the count.
 */
using System;

internal interface ILengthProvider
{
	Int32 GetCount();
	Int64 GetTotalLength();
}
