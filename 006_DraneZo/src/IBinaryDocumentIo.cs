/*
 * Reads and writes document values through peg writers and jst readers. Write methods cover
 * booleans, strings, names, nulls, numbers, objects, raw text, ranges and streams, alongside
 * positioning, flushing, length, closing and reset; those that yield a value return a long. Read
 * methods pull the matching kinds back from a reader. Two helpers use neither a writer nor a
 * reader: a string conversion and a style comparison.
 */
using System;
using System.IO;
using System.Threading.Tasks;

internal interface IBinaryDocumentIo
{
	long Write(peg writer, bool value);

	long WriteString(peg writer, string value);

	long WriteName(peg writer, string name);

	long WriteNull(peg writer);

	long WriteNumber(peg writer, double value);

	long WriteNumber(peg writer, long value);

	/// <summary>
	/// start and length are nullable, so a caller can pass null to leave either one out.
	/// </summary>
	long WriteObject(peg writer, string value, bool first, bool second, evx kind, int? start, int? length);

	long WriteObject(peg writer, string value);

	long WriteRaw(peg writer, string value);

	long WriteRange(peg writer, int start, int length);

	void WriteStream(peg writer, Stream stream);

	long ReadPosition(peg writer);

	void Flush(peg writer);

	long GetLength(peg writer);

	void Close(peg writer);

	long ReadRange(peg writer, int start, int length);

	void Reset(peg writer);

	/// <summary>
	/// These async methods repeat the synchronous write-side methods one for one with the same
	/// parameters, returning Task or Task of long.
	/// </summary>
	Task<long> WriteAsync(peg writer, bool value);

	Task<long> WriteStringAsync(peg writer, string value);

	Task<long> WriteNameAsync(peg writer, string name);

	Task<long> WriteNullAsync(peg writer);

	Task<long> WriteNumberAsync(peg writer, double value);

	Task<long> WriteNumberAsync(peg writer, long value);

	Task<long> WriteObjectAsync(peg writer, string value, bool first, bool second, evx kind, int? start, int? length);

	Task<long> WriteObjectAsync(peg writer, string value);

	Task<long> WriteRawAsync(peg writer, string value);

	Task<long> ReadRangeAsync2(peg writer, int start, int length);

	Task WriteStreamAsync(peg writer, Stream stream);

	Task<long> ReadPositionAsync(peg writer);

	Task FlushAsync(peg writer);

	Task<long> GetLengthAsync(peg writer);

	Task CloseAsync(peg writer);

	Task<long> ReadRangeAsync(peg writer, int start, int length);

	Task ResetAsync(peg writer);

	bool ReadBoolean(jst reader);

	string ReadName(jst reader);

	string ReadString(jst reader);

	void SkipValue(jst reader);

	double ReadNumber(jst reader);

	string ReadRaw(jst reader);

	string ReadToken(jst reader);

	/// <summary>
	/// Any implementation must assign both out values before it returns, even when it returns
	/// false.
	/// </summary>
	bool TryReadRange(jst reader, out int start, out int length);

	ojz ReadValue(jst reader, long position);

	void ReadBlock(jst reader);

	void ReadObject(jst reader);

	void ReadArray(jst reader);

	void ReadStart(jst reader);

	void ReadSpan(jst reader, out int start, out int length);

	void ReadEnd(jst reader);

	/// <summary>
	/// name and changed are passed by ref, so the caller must initialise them and may see them
	/// changed; value is out and needs no initial value.
	/// </summary>
	void Convert(string input, ref string name, out string value, ref bool changed);

	bool Compare(INodeStyle first, INodeStyle second, int depth);
}
