/// <summary>
/// Wraps a DeflateEngine, created with the Deflate stream format, behind the System.IO.Stream
/// contract. Read, write and flush calls pass straight to the engine, while Seek, SetLength, Length
/// and setting Position throw NotSupportedException. A disposed flag makes most members throw
/// ObjectDisposedException after disposal; Close and Dispose both go through DisposeCore, which
/// closes the engine once. Engine settings are exposed as get/set pairs, and static helpers pass
/// data to engine routines together with this adapter's type.
/// </summary>
internal sealed class DeflateStreamAdapter : System.IO.Stream, System.IDisposable
{
	/// <summary>
	/// The format is fixed to StreamFormat.Deflate; the caller chooses the mode, the level and the
	/// open flag, which go to the engine unchanged.
	/// </summary>
	public DeflateStreamAdapter(System.IO.Stream stream, CompressionMode3 mode, CompressionLevel algorithm, bool open)
	{
		this.inner = new DeflateEngine(stream, mode, algorithm, StreamFormat.Deflate, open);
	}

	/// <summary>
	/// Unlike the setter, this getter does not check the disposed flag.
	/// </summary>
	public StreamInfo GetTransform()
	{
		DeflateStreamAdapter adapter = this;
		return adapter.inner.gryt;
	}

	public void SetTransform(StreamInfo value)
	{
		if (this.disposed)
		{
			throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254158));
		}
		this.inner.gryt = value;
	}

	public int GetBufferSize()
	{
		DeflateStreamAdapter adapter = this;
		return adapter.inner.gryz;
	}

	/// <summary>
	/// The size can change only while the engine's gryy member is still null, and it must be at
	/// least 128. For example, 64 throws CompressionException2 with 64 formatted into the message,
	/// while 128 is accepted.
	/// </summary>
	public void SetBufferSize(int size)
	{
		if (this.disposed)
		{
			throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254158));
		}
		if (this.inner.gryy != null)
		{
			throw new CompressionException2(StringDecoder2.GetString(1580254170));
		}
		if (size < 128)
		{
			throw new CompressionException2(string.Format(StringDecoder2.GetString(1580254093), size));
		}
		this.inner.gryz = size;
	}

	public PaddingMode GetKeyMode()
	{
		DeflateStreamAdapter adapter = this;
		return adapter.inner.grzc;
	}

	public void SetKeyMode(PaddingMode value)
	{
		if (this.disposed)
		{
			throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254158));
		}
		this.inner.grzc = value;
	}

	/// <summary>
	/// Both offsets are read from the engine's gryr counters without a disposed check.
	/// </summary>
	public long GetStartOffset()
	{
		DeflateStreamAdapter adapter = this;
		return adapter.inner.gryr.cefr;
	}

	public long GetEndOffset()
	{
		DeflateStreamAdapter adapter = this;
		return adapter.inner.gryr.cefv;
	}

	/// <summary>
	/// Close and Dispose do the same work, so calling either one, or both, leaves the adapter in
	/// the same state.
	/// </summary>
	public override void Close()
	{
		this.DisposeCore(true);
		System.GC.SuppressFinalize(this);
	}

	/// <summary>
	/// A second call sees the flag already set and does nothing. The engine is closed only when
	/// disposing is true and inner is non-null, but the flag is set in either case.
	/// </summary>
	protected void DisposeCore(bool disposing)
	{
		if (!this.disposed)
		{
			if (disposing && this.inner != null)
			{
				this.inner.Close();
			}
			this.disposed = true;
		}
	}

	/// <summary>
	/// After disposal this throws instead of returning false; before that, the answer comes from
	/// the engine's grzb stream.
	/// </summary>
	public override bool CanRead
	{
		get
		{
			DeflateStreamAdapter adapter = this;
			if (adapter.disposed)
			{
				throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254158));
			}
			return adapter.inner.grzb.CanRead;
		}
	}

	public override bool CanSeek
	{
		get
		{
			return false;
		}
	}

	public override bool CanWrite
	{
		get
		{
			DeflateStreamAdapter adapter = this;
			if (adapter.disposed)
			{
				throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254158));
			}
			return adapter.inner.grzb.CanWrite;
		}
	}

	public override void Flush()
	{
		DeflateStreamAdapter adapter = this;
		if (adapter.disposed)
		{
			throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254158));
		}
		adapter.inner.Flush();
	}

	public override long Length
	{
		get
		{
			throw new System.NotSupportedException();
		}
	}

	/// <summary>
	/// The getter returns the end offset while the engine writes and the start offset while it
	/// reads. In any other engine state it returns 0.
	/// </summary>
	public override long Position
	{
		get
		{
			DeflateStreamAdapter adapter = this;
			if (adapter.inner.grys == DeflateEngine.EngineState.Writer)
			{
				return adapter.inner.gryr.cefv;
			}
			if (adapter.inner.grys == DeflateEngine.EngineState.Reader)
			{
				return adapter.inner.gryr.cefr;
			}
			return 0L;
		}
		set
		{
			throw new System.NotSupportedException();
		}
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		DeflateStreamAdapter adapter = this;
		if (adapter.disposed)
		{
			throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254158));
		}
		return adapter.inner.Read(buffer, offset, count);
	}

	public override System.Threading.Tasks.Task<int> ReadAsync(byte[] buffer, int offset, int count, System.Threading.CancellationToken cancellationToken)
	{
		DeflateStreamAdapter adapter = this;
		if (adapter.disposed)
		{
			throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254158));
		}
		return adapter.inner.ReadAsync(buffer, offset, count, cancellationToken);
	}

	public override long Seek(long offset, System.IO.SeekOrigin origin)
	{
		throw new System.NotSupportedException();
	}

	public override void SetLength(long value)
	{
		throw new System.NotSupportedException();
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		DeflateStreamAdapter adapter = this;
		if (adapter.disposed)
		{
			throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254158));
		}
		adapter.inner.Write(buffer, offset, count);
	}

	public override System.Threading.Tasks.Task WriteAsync(byte[] buffer, int offset, int count, System.Threading.CancellationToken cancellationToken)
	{
		DeflateStreamAdapter adapter = this;
		if (adapter.disposed)
		{
			throw new System.ObjectDisposedException(StringDecoder2.GetString(1580254158));
		}
		return adapter.inner.WriteAsync(buffer, offset, count, cancellationToken);
	}

	/// <summary>
	/// These static helpers use no instance state; each passes its input and this adapter's type to
	/// the matching engine routine.
	/// </summary>
	public static byte[] GetBytesFromString(string path)
	{
		return DeflateEngine.grzr(path, typeof(DeflateStreamAdapter));
	}

	public static byte[] TransformBytes(byte[] data)
	{
		return DeflateEngine.grzt(data, typeof(DeflateStreamAdapter));
	}

	public static string GetStringFromBytes(byte[] data)
	{
		return DeflateEngine.grzs(data, typeof(DeflateStreamAdapter));
	}

	public static byte[] UnwrapBytes(byte[] data)
	{
		return DeflateEngine.grzu(data, typeof(DeflateStreamAdapter));
	}

	public void Dispose()
	{
		this.DisposeCore(true);
		System.GC.SuppressFinalize(this);
	}

	internal DeflateEngine inner;

	private bool disposed;
}
