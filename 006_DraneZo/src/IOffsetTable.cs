/*
 * Returns a list of 64-bit offsets.
 */
using System.Collections.Generic;

internal interface IOffsetTable
{
	List<long> GetOffsets();
}
