/*
 * Holds two index and offset pairs, with 32-bit indexes and 64-bit offsets.
 */
using DraneZo;
using System;

internal class IndexOffsetPair
{
	public Int32 FirstIndex;

	public Int64 FirstOffset;
	public Int32 SecondIndex;

	public Int64 SecondOffset;
}
