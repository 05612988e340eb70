/// <summary>
/// String object that may be hex encoded, offering raw, escaped and decoded forms, per-character
/// checks and a replaceable text encoding.
/// </summary>
internal interface IBookmarkItem : IPdfObject
{
	bool IsHex();

	void IsHex(bool value);

	string Value();

	string GetEscapedValue();

	string DecodedHexValue();

	char CharAt(int index);

	bool IsSpaceAt(int index);

	tkk TextEncoding();

	void SetTextEncoding(tkk encoding);

	int ByteLength();

	IBitmaskProvider Source();

	void ClearEncoding();

	string RawValue();

	void Value(string value);

	string ToString();
}
