using System.IO;

/// <summary>
/// Write-only stream that collects all data in memory and copies it to the target stream when closed.
/// </summary>
internal sealed class BufferedStreamWriter : StreamWrapper
{
	/// <summary>
	/// When null, written data stays in memory and is dropped on Close.
	/// </summary>
	private readonly Stream target;

	public BufferedStreamWriter()
		: base(new MemoryStream())
	{
	}

	public BufferedStreamWriter(Stream target)
		: this()
	{
		this.target = target;
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		inner.Write(buffer, offset, count);
	}

	public override bool CanRead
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
			return true;
		}
	}

	/// <summary>
	/// Data reaches the target only here, in 16384-byte chunks, and the target is closed as well,
	/// so it must not be used afterwards.
	/// </summary>
	public override void Close()
	{
		if (target != null && inner.CanSeek && inner.CanRead)
		{
			inner.Seek(0, SeekOrigin.Begin);
			byte[] buffer = new byte[16384];
			int read;
			while ((read = inner.Read(buffer, 0, buffer.Length)) > 0)
			{
				target.Write(buffer, 0, read);
			}
			target.Flush();
			target.Close();
		}

		inner.Close();
		base.Close();
	}
}
