/*
 * Character reader offering peek, read and current-character access, previous and next peeks,
 * position with line and column numbers, lookups and searches keyed by TextBuffer3, text
 * appending, and dictionary views of its contents.
 */
using System.Collections.Generic;

internal interface ITextReader
{
	int Length();

	char PeekChar();

	char ReadChar();

	char CurrentChar();

	int Lookup(TextBuffer3 buffer);

	int Lookup(Dictionary<TextBuffer3, object> buffers);

	int Position();

	int IndexOf(TextBuffer3 buffer);

	int IndexOfAny(Dictionary<TextBuffer3, object> buffers);

	char PeekNext();

	char PeekPrevious();

	int LineNumber();

	int ColumnNumber();

	void Append(string text);

	Dictionary<string, object> ToDictionary();

	IDictionary<TextBuffer3, object> ToMap();

	char CharAt(int index);

	int Remaining();
}
