/*
 * Disposable byte and text sink that also reads single bytes, with synchronous writes for strings,
 * chars, bytes and arrays.
 */
using System;
using System.Threading.Tasks;

internal interface IByteSink: System.IDisposable, wem
{
	byte ReadByte();
	void Write(string value);
	void Write(byte value);
	void Write(byte[] buffer);
	void Write(char value);
	void Write(char[] buffer);
	/// <summary>
	/// Writes count bytes of buffer starting at offset.
	/// </summary>
	void Write(byte[] buffer, int offset, int count);
	System.Threading.Tasks.Task WriteAsync(string value);
	System.Threading.Tasks.Task WriteAsync(byte[] buffer);
	System.Threading.Tasks.Task WriteAsync(char[] buffer);
	System.Threading.Tasks.Task WriteAsync(byte[] buffer, int offset, int count);
}
