/*
 * Indexed list contract that converts between int and uint, returns uint lists by index, and sets
 * values at a uint index through int, uint, char and long overloads.
 */
using System.Collections.Generic;

internal interface IIndexedList2 : IObjectIndex
{
	int ConvertToInt(uint value);

	uint ConvertToUnsigned(int value);

	List<uint> GetValues(int index);

	void SetValue(uint index, int value);

	void SetValue(uint index, uint value);

	void SetValue(uint index, char value);

	void SetValue(uint index, long value);
}
