/*
 * Indexes CharMapEntry values by character, with length, clone, append, slicing and a per-index
 * character list.
 */
using System.Collections.Generic;

internal interface ICharMap
{
	CharMapEntry this[char c]
	{
		get;
	}

	int GetLength();

	CharMapEntry Clone();

	CharMapEntry Append(char c);

	CharMapEntry Slice(int start);

	IList<char> GetChars(int index);
}
