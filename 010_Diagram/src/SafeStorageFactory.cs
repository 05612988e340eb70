using System;


/// <summary>
/// Creates byte storages, preferring a checked <see cref="SecureCharBuffer"/>
/// and falling back to a <see cref="ByteList"/>.
/// </summary>
internal static class SafeStorageFactory
{
	public static IByteStream Create()
	{
		// Falls back to a ByteList whenever the checked buffer cannot be created or fails its
		// self-test.
		return TryCreate() ?? new ByteList();
	}

	/// <summary>
	/// Tries to create a <see cref="SecureCharBuffer"/> that passes the usability check.
	/// Returns null if it cannot be used.
	/// </summary>
	private static IByteStream TryCreate()
	{
		SecureCharBuffer buffer = null;
		try
		{
			buffer = new SecureCharBuffer();
			if (IsUsable(buffer))
			{
				return buffer;
			}
			else
			{
				// A buffer that fails the test is disposed here because the caller never sees it.
				buffer.Dispose();
				return null;
			}
		}
		catch (Exception e) when (!IsCriticalError(e))
		{
			if (buffer != null)
			{
				buffer.Dispose();
			}
			return null;
		}
	}

	/// <summary>
	/// Check if an error is one of the special errors which indicate some serious
	/// problem (e.g. cancellation signals) and should not be handled.
	/// </summary>
	private static bool IsCriticalError(Exception error)
	{
		return error is System.Threading.ThreadAbortException
			|| error is System.Threading.ThreadInterruptedException;
	}

	/// <summary>
	/// Writes, reads back and clears a few bytes to check that the storage works.
	/// </summary>
	/// <param name="storage">a storage to check</param>
	/// <returns>true if the storage can be used</returns>
	private static bool IsUsable(IByteStream storage)
	{
		// Probes zero, a high-bit value and 0xFF so sign or truncation errors show up on
		// read-back.
		byte[] v = new byte[] { 0, (byte)0x82, (byte)0xFF };
		for (int k = 0; k < v.Length; k++)
		{
			byte value = v[k];
			storage.__nb32057748bfac16d761799eb(k, ref value);
		}
		// After three writes the position must equal 3, then each byte must read back unchanged
		// and clearing must return the position to 0.
		if (storage.GetPosition() != v.Length)
		{
			return false;
		}
		for (int k = 0; k < v.Length; k++)
		{
			byte r; storage.TryReadByte(k, out r);
			if (r != v[k])
			{
				return false;
			}
		}

		storage.__nb32057748bfac16d761799eb();
		if (storage.GetPosition() != 0)
		{
			return false;
		}

		return true;
	}
}
