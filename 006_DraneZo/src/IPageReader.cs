/*
 * Disposable block reader and writer with position, length, seek, rewind, close and end-of-stream
 * checks.
 */
using System;

internal interface IPageReader : IDisposable
{
	int GetPosition();

	int GetLength();

	ILayoutSettingsProvider GetSettings();

	int ReadBlock(byte[] buffer);

	void WriteBlock(byte[] buffer);

	void Close();

	void Seek();

	void Rewind();

	bool IsEndOfStream();
}
