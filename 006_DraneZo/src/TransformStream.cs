/*
 * Wraps another stream and passes its bytes through a cipher: reads decrypt what the inner stream
 * returns, and writes encrypt before forwarding. The access value fixes one direction for each
 * instance. The other direction, seeking, length and position all throw, and Flush does nothing.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;

internal sealed class TransformStream : Stream
{
	private StreamCipher cipher;

	private Stream inner;

	private StreamAccess access;

	public TransformStream( Stream stream, StreamCipher streamCipher, StreamAccess streamAccess )
	{
		cipher = streamCipher;
		inner = stream;
		access = streamAccess;
	}

	public override int Read( byte[] buffer, int offset, int count )
	{
		if (access == StreamAccess.cqgn)
		{
			throw new System.NotImplementedException();
		}

		// Reads into a scratch buffer and decrypts only the num bytes actually read, then copies
		// them into buffer at offset; num is 0 at the end of the inner stream.
		var array = new byte[count];
		var num = inner.Read(array, 0, count);
		var array2 = cipher.Decrypt(array, num);

		for (var i = 0; i < num; i++)
		{
			buffer[offset + i] = array2[i];
		}

		return num;
	}

	public override void Write( byte[] buffer, int offset, int count )
	{
		if (access == StreamAccess.cqgm)
		{
			throw new System.NotImplementedException();
		}

		if (count == 0)
		{
			return;
		}

		byte[] array;

		// A nonzero offset is copied into a new array, so the cipher always sees the data starting
		// at index 0.
		if (offset != 0)
		{
			array = new byte[count];

			for (var i = 0; i < count; i++)
			{
				array[i] = buffer[offset + i];
			}
		}
		else
		{
			array = buffer;
		}

		var array2 = cipher.Encrypt(array, count);

		// The whole encrypted array is written, so the number of bytes written may differ from
		// count.
		inner.Write(array2, 0, array2.Length);
	}

	public async override Task<int> ReadAsync( byte[] buffer, int offset, int count, CancellationToken cancellationToken )
	{
		if (access == StreamAccess.cqgn)
		{
			throw new System.NotImplementedException();
		}

		// Same flow as Read, awaiting the inner read without resuming on the captured context.
		var array = new byte[count];
		var num = await inner.ReadAsync(array, 0, count).ConfigureAwait(false);
		var array2 = cipher.Decrypt(array, num);

		for (var i = 0; i < num; i++)
		{
			buffer[offset + i] = array2[i];
		}

		return num;
	}

	public override Task WriteAsync( byte[] buffer, int offset, int count, CancellationToken cancellationToken )
	{
		if (access == StreamAccess.cqgm)
		{
			throw new System.NotImplementedException();
		}

		if (count == 0)
		{
			return Task.CompletedTask;
		}

		byte[] array;

		if (offset != 0)
		{
			array = new byte[count];

			for (var i = 0; i < count; i++)
			{
				array[i] = buffer[offset + i];
			}
		}
		else
		{
			array = buffer;
		}

		var array2 = cipher.Encrypt(array, count);

		// The cancellation token is passed on to the inner write.
		return inner.WriteAsync(array2, 0, array2.Length, cancellationToken);
	}

	public override bool CanRead => access == StreamAccess.cqgm;

	public override bool CanSeek => false;

	public override bool CanWrite => access == StreamAccess.cqgn;

	public override void Flush()
	{
	}

	public override long Length => throw new System.NotImplementedException();

	public override long Position
	{
		get
		{
			throw new System.NotImplementedException();
		}
		set
		{
			throw new System.NotImplementedException();
		}
	}

	public override long Seek( long offset, SeekOrigin origin )
	{
		throw new System.NotImplementedException();
	}

	public override void SetLength( long value )
	{
		throw new System.NotImplementedException();
	}
}
