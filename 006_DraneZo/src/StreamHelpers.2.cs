using System;

internal static class StreamHelpers
{
	/// <summary>
	/// Disposes the buffer if it implements <see cref="IDisposable"/>.
	/// </summary>
	public static void DisposeIfNeeded(ICountable64 buffer)
	{
		if (buffer is IDisposable)
		{
			((IDisposable)buffer).Dispose();
		}
	}

	/// <summary>
	/// Validates that offset and count are within valid range for the buffer.
	/// </summary>
	/// <param name="buffer">The buffer to validate against.</param>
	/// <param name="offset">The zero-based byte offset in the buffer.</param>
	/// <param name="count">The number of bytes to read.</param>
	/// <exception cref="ArgumentOutOfRangeException">Thrown when offset or count is negative.</exception>
	/// <exception cref="ArgumentException">Thrown when offset + count exceeds buffer length.</exception>
	public static void ValidateRange(ICountable64 buffer, long offset, long count)
	{
		if (offset < 0L)
		{
			throw new ArgumentOutOfRangeException("offset", "Non-negative number required.");
		}
		if (count < 0L)
		{
			throw new ArgumentOutOfRangeException("count", "Non-negative number required.");
		}
		// A range ending exactly at the total is accepted: offset 6, count 4, total 10 passes;
		// offset 8, count 4 throws.
		if (offset + count > buffer.GetTotal())
		{
			throw new ArgumentException("Source array is not long enough to accommodate the specified index or the number of bytes to read.", StringTable.amnu(-293568622));
		}
	}

	/// <summary>
	/// Unwraps a wrapped buffer and returns its bytes, or null if it holds no bytes.
	/// </summary>
	public static byte[] Unwrap(ref IStreamBuffer buffer)
	{
		if (buffer is ValueWrapper)
		{
			// The caller's variable is replaced by the unwrapped value, even when null is returned
			// below; only one layer is removed.
			buffer = ((ValueWrapper)buffer).aqyr();
		}
		if (buffer is BytesValue)
		{
			return ((BytesValue)buffer).gdiz();
		}
		return null;
	}

	/// <summary>
	/// Unwraps a wrapped buffer and returns its integers, or null if it holds no integers.
	/// </summary>
	public static int[] Unwrap(ref SymbolBuffer buffer)
	{
		if (buffer is TagWrapper)
		{
			// As with the byte overload, the caller's reference is replaced and only one layer is
			// removed.
			buffer = ((TagWrapper)buffer).cchw();
		}
		if (buffer is IntsValue)
		{
			return ((IntsValue)buffer).dctw();
		}
		return null;
	}
}
