/*
 * Write-only, non-seekable wrapper whose base Write copies bytes straight to the wrapped stream;
 * subclasses override Write to transform the data first. Length and Position read through to the
 * wrapped stream, while reads, seeks, single-byte writes and length or position changes throw
 * InvalidOperationException.
 */
namespace App.Streams.Filters
{
	using System;
	using System.IO;

	internal class PassThroughStream : Stream
	{
		protected readonly Stream baseStream;

		internal PassThroughStream(Stream stream)
		{
			this.baseStream = stream;
		}

		/// <summary>
		/// Flush and Close do nothing, so closing the wrapper leaves the wrapped stream open and
		/// unflushed; whoever owns that stream must close it.
		/// </summary>
		public override void Flush()
		{
		}

		public override void Close()
		{
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new InvalidOperationException();
		}

		public override void SetLength(long value)
		{
			throw new InvalidOperationException();
		}

		public override int ReadByte()
		{
			throw new InvalidOperationException();
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			throw new InvalidOperationException();
		}

		public override void WriteByte(byte value)
		{
			throw new InvalidOperationException();
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			this.baseStream.Write(buffer, offset, count);
		}

		public override bool CanRead
		{
			get
			{
				return false;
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
				return true;
			}
		}

		public override long Length
		{
			get
			{
				return this.baseStream.Length;
			}
		}

		public override long Position
		{
			get
			{
				return this.baseStream.Position;
			}
			set
			{
				throw new InvalidOperationException();
			}
		}
	}
}
