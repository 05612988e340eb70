/*
 * Character scanner with position, current, next and neighbouring peeks, lookup by a single key or
 * a key dictionary, line and column numbers, appendable text, and named and keyed value maps.
 */
#pragma warning disable 1591
internal interface IScanner
{
	int GetPosition();
	char PeekChar();
	char NextChar();
	char CurrentChar();
	int Find(ScanKey key);
	int Find(System.Collections.Generic.Dictionary<ScanKey, object> keys);
	int GetCount();
	int Locate(ScanKey key);
	int Locate(System.Collections.Generic.Dictionary<ScanKey, object> keys);
	char PeekNextChar();
	char PeekPreviousChar();
	int GetLineNumber();
	int GetColumnNumber();
	void AppendText(string text);
	System.Collections.Generic.Dictionary<string, object> GetNamedValues();
	System.Collections.Generic.IDictionary<ScanKey, object> GetKeyedValues();
	char CharAt(int index);
	int GetLength();
}
