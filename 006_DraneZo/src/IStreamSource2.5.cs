/*
 * Stream-like source with a filter state, a binary payload, position, length, scale, seeking and
 * close.
 */
using System.IO;

internal interface IStreamSource2
{
	IFilterState GetState();

	IBinaryPayload GetPayload();

	bool CanRead();

	long GetPosition();

	long GetLength();

	double GetScale();

	bool CanSeek();

	/// <summary>
	/// Seek takes a SeekOrigin, as Stream.Seek does.
	/// </summary>
	void Seek(long offset, SeekOrigin origin);

	void Close();
}
