/*
 * Passes reads and writes through to a BitBuffer after checking the array arguments, and maps
 * failures onto the buffer's error codes. Most failures are first reported with
 * source.HandleFailure, then rethrown or wrapped as a ShortCodeException with code 80. When
 * endOnCloseAlert is set, a read that fails with code 20 ends the stream by returning -1 instead.
 */
using System;
using System.IO;
using System.Net.Sockets;

internal sealed class ExceptionMappingStream : DataChannel, IBufferReader, IBufferWriter, IValidator
{
	private readonly BitBuffer source;
	/// <summary>
	/// When true, a read that fails with error code 20 returns -1 instead of throwing; writes
	/// ignore this flag.
	/// </summary>
	private readonly bool endOnCloseAlert;

	internal ExceptionMappingStream(BitBuffer source, bool endOnCloseAlert)
	{
		this.source = source;
		this.endOnCloseAlert = endOnCloseAlert;
	}

	public int Available()
	{
		return source.Available();
	}

	public int Capacity()
	{
		return source.Capacity();
	}

	public int ReadInto(byte[] data, int offset, int count, int waitMillis)
	{
		return ReadCore(data, offset, count, waitMillis, null);
	}

	public int ReadCore(byte[] data, int offset, int count, int waitMillis, CallbackHandler callback)
	{
		if (data == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301650591));
		}
		// Offset must point at an existing element, so an empty array is rejected even with count
		// zero; count may run to the end, so length 10 with offset 4 allows up to 6.
		if (offset < 0 || offset >= data.Length)
		{
			throw new ArgumentException(StringTable.GetString(-301650594) + offset.ToString(), StringTable.GetString(-301650617));
		}
		if (count < 0 || count > data.Length - offset)
		{
			throw new ArgumentException(StringTable.GetString(-301653316) + count.ToString(), StringTable.GetString(-301653339));
		}
		// A wait of zero is accepted; only negative waits are rejected.
		if (waitMillis < 0)
		{
			throw new ArgumentException(StringTable.GetString(-301986183), StringTable.GetString(-301653358));
		}
		try
		{
			return source.ReadData(data, offset, count, waitMillis, callback);
		}
		catch (ByteRangeCode)
		{
			throw;
		}
		catch (ShortCodeException ex)
		{
			if (endOnCloseAlert && ex.GetErrorCode() == 20)
			{
				return -1;
			}
			source.HandleFailure(ex.GetErrorCode());
			throw;
		}
		catch (DataIOException2)
		{
			throw;
		}
		catch (SocketException ex)
		{
			// Socket errors that BinaryHelper3.ShouldRethrow selects propagate as they are,
			// without HandleFailure; the others report 80 and are wrapped.
			if (BinaryHelper3.ShouldRethrow(ex))
			{
				throw;
			}
			source.HandleFailure(80);
			throw new ShortCodeException(80, ex);
		}
		catch (IOException)
		{
			source.HandleFailure(80);
			throw;
		}
		catch (Exception ex)
		{
			source.HandleFailure(80);
			throw new ShortCodeException(80, ex);
		}
	}

	/// <summary>
	/// Same checks and exception mapping as the overload above, but with no wait argument to
	/// validate.
	/// </summary>
	public int ReadCore(byte[] data, int offset, int count, CallbackHandler callback)
	{
		if (data == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301653361));
		}
		if (offset < 0 || offset >= data.Length)
		{
			throw new ArgumentException(StringTable.GetString(-301650594) + offset.ToString(), StringTable.GetString(-301653372));
		}
		if (count < 0 || count > data.Length - offset)
		{
			throw new ArgumentException(StringTable.GetString(-301653316) + count.ToString(), StringTable.GetString(-301653263));
		}
		try
		{
			return source.ReadData(data, offset, count, callback);
		}
		catch (ByteRangeCode)
		{
			throw;
		}
		catch (ShortCodeException ex)
		{
			if (endOnCloseAlert && ex.GetErrorCode() == 20)
			{
				return -1;
			}
			source.HandleFailure(ex.GetErrorCode());
			throw;
		}
		catch (DataIOException2)
		{
			throw;
		}
		catch (SocketException ex)
		{
			if (BinaryHelper3.ShouldRethrow(ex))
			{
				throw;
			}
			source.HandleFailure(80);
			throw new ShortCodeException(80, ex);
		}
		catch (IOException)
		{
			source.HandleFailure(80);
			throw;
		}
		catch (Exception ex)
		{
			source.HandleFailure(80);
			throw new ShortCodeException(80, ex);
		}
	}

	public void WriteFrom(byte[] data, int offset, int count)
	{
		if (data == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301653266));
		}
		if (offset < 0 || offset >= data.Length)
		{
			throw new ArgumentException(StringTable.GetString(-301650594) + offset.ToString(), StringTable.GetString(-301653285));
		}
		if (count < 0 || count > data.Length - offset)
		{
			throw new ArgumentException(StringTable.GetString(-301653316) + count.ToString(), StringTable.GetString(-301653296));
		}
		try
		{
			source.WriteFrom(data, offset, count);
		}
		catch (ShortCodeException ex)
		{
			source.HandleFailure(ex.GetErrorCode());
			throw;
		}
		catch (DataIOException2)
		{
			throw;
		}
		catch (SocketException ex)
		{
			if (BinaryHelper3.ShouldRethrow(ex))
			{
				throw;
			}
			source.HandleFailure(80);
			throw new ShortCodeException(80, ex);
		}
		catch (IOException)
		{
			source.HandleFailure(80);
			throw;
		}
		catch (Exception ex)
		{
			source.HandleFailure(80);
			throw new ShortCodeException(80, ex);
		}
	}

	public void Validate()
	{
		source.Validate();
	}
}
