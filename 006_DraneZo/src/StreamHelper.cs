/*
 * Static helpers for buffer streams: they dispose a stream when it is disposable, check an offset
 * and count against its length, and reach the raw array behind a wrapped buffer.
 */
using System;

internal static class StreamHelper
{
	public static void DisposeIfDisposable(IBufferStream stream)
	{
		if (stream is IDisposable disposable)
		{
			disposable.Dispose();
		}
	}

	public static void ValidateRange(IBufferStream stream, long offset, long count)
	{
		if (offset < 0L)
		{
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580339425), StringDecoder2.GetString(1580339450));
		}
		if (count < 0L)
		{
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580339389), StringDecoder2.GetString(1580339382));
		}
		// Offset 4 with count 8 on a stream of length 10 exceeds the end and throws, while a range
		// ending exactly at the length passes.
		if (offset + count > stream.LongCount())
		{
			throw new ArgumentException(StringDecoder2.GetString(1580340055), StringDecoder2.GetString(1580340030));
		}
	}

	public static byte[] GetBytes(ref IBinaryBuffer buffer)
	{
		// The ref argument is replaced by the unwrapped buffer, so the caller sees the inner
		// buffer even when null is returned.
		if (buffer is MemoryBuffer)
		{
			buffer = ((MemoryBuffer)buffer).GetBuffer();
		}
		if (!(buffer is BinaryBuffer))
		{
			return null;
		}
		return ((BinaryBuffer)buffer).GetData();
	}

	public static int[] GetInt32Array(ref IIndexedValues values)
	{
		// As with GetBytes, the caller's reference becomes the inner storage before the type
		// check.
		if (values is LargeArray)
		{
			values = ((LargeArray)values).GetStorage();
		}
		if (!(values is Int32Buffer))
		{
			return null;
		}
		return ((Int32Buffer)values).GetValues();
	}
}
