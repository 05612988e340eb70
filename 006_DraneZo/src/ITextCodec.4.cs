/*
 * Text codec contract that encodes and decodes byte data by mode and name, keeps key-value
 * entries, reads and writes stream text, formats ranges, and hashes stream content with a named
 * algorithm.
 */
using System.IO;

internal interface ITextCodec
{
	CodecInfo GetCodecInfo();

	string Encode(byte[] data, EncodingMode mode, string name);

	string Decode(byte[] data, EncodingMode mode, string name);

	bool TryLookup(string key, ref string value);

	void SetEntry(string key, string value);

	string ReadText(Stream stream, string encoding);

	void WriteText(Stream stream, string text);

	string FormatRange(int start, int end);

	string ComputeHash(Stream stream, string algorithm);

	string GetName();
}
