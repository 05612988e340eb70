/*
 * Stream wrapper over native Brotli encoder or decoder state, chosen once by the constructor's
 * mode. In Compress mode Write passes data to WriteEncoded with the Process operation, and Flush
 * or Dispose sends an empty Flush or Finish call the same way. In Decompress mode the constructor
 * makes decoder state and a 65520-byte buffer. SetQuality and SetWindowBits check the mode before
 * touching the encoder. A dictionary from SetInput is copied into unmanaged memory that lives
 * until it is replaced or the stream is disposed. Dispose finishes the encoder, frees native state
 * and the dictionary, then closes the base stream unless leaveOpen was set.
 */
using System;
using System.Runtime.InteropServices;
using IO = System.IO;
internal sealed partial class CompressionStream6 : IO.Stream
{
	/// <summary>
	/// Unmanaged copy of the SetInput dictionary; zero when none is set.
	/// </summary>
	private nint dictionaryHandle = IntPtr.Zero;

	private IO.Stream baseStream;

	private IO.Compression.CompressionMode mode;

	private bool leaveOpen;

	private bool disposed;

	/// <summary>
	/// Only allocated in Decompress mode; null for compression.
	/// </summary>
	private byte[] buffer;

	private int bufferOffset;

	private int bufferCount;

	private BrotliNative.EncoderState encoderState;

	private BrotliNative.DecoderState decoderState;

	private BrotliNative.DecoderResult lastDecoderResult = BrotliNative.DecoderResult.NeedsMoreInput;

	public unsafe CompressionStream6(IO.Stream stream, IO.Compression.CompressionMode mode, bool leaveOpen) {
		if (stream == null) {
			throw new ArgumentNullException(StringDecoder2.GetString(1579563572));
		}
		// Only the two defined modes pass, so an integer cast to CompressionMode is rejected here.
		if (IO.Compression.CompressionMode.Compress != mode && mode != IO.Compression.CompressionMode.Decompress) {
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579563721));
		}
		this.baseStream = stream;
		this.mode = mode;
		this.leaveOpen = leaveOpen;
		switch (this.mode) {
		case IO.Compression.CompressionMode.Compress:
		{
			if (!this.baseStream.CanWrite) {
				throw new ArgumentException(StringDecoder2.GetString(1579563760), StringDecoder2.GetString(1579563692));
			}
			this.encoderState = BrotliNative.CreateEncoderInstance(null, null, null);
			// New encoders start at quality 1; SetQuality can change it later, within 0 to 11.
			this.SetQuality(1);
			return;
		}
		case IO.Compression.CompressionMode.Decompress:
		{
			if (!this.baseStream.CanRead) {
				throw new ArgumentException(StringDecoder2.GetString(1579563714), StringDecoder2.GetString(1579563775));
			}
			this.decoderState = BrotliNative.CreateDecoderState();
			BrotliNative.InitializeDecoder(ref this.decoderState);
			this.buffer = new byte[65520];
			return;
		}
		}
	}

	public void SetQuality(int level) {
		if (this.mode != IO.Compression.CompressionMode.Compress) {
			throw new InvalidOperationException(StringDecoder2.GetString(1579563681));
		}
		if (level < 0 || level > 11) {
			// Inclusive range 0 to 11; the range is checked before disposal, so a bad level is
			// reported first.
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579550037), StringDecoder2.GetString(1579550062) + 0.ToString() + StringDecoder2.GetString(1580698598) + 11.ToString());
		}
		this.EnsureNotDisposed();
		BrotliNative.SetEncoderParameter(ref this.encoderState, BrotliNative.EncoderParameter.Quality, (uint)level);
	}

	public unsafe void SetInput(byte[] dictionary) {
		if (dictionary == null) {
			throw new ArgumentNullException(StringDecoder2.GetString(1579549953));
		}
		this.EnsureNotDisposed();
		// Any earlier dictionary is freed first, so repeated calls do not leak. The new copy stays
		// in a field rather than being freed after the call because the native state is given it
		// by pointer.
		if (this.dictionaryHandle != IntPtr.Zero) {
			Marshal.FreeHGlobal(this.dictionaryHandle);
		}
		this.dictionaryHandle = Marshal.AllocHGlobal(dictionary.Length);
		Marshal.Copy(dictionary, 0, this.dictionaryHandle, dictionary.Length);
		// Unlike the other setters, this works in both modes and routes to encoder or decoder.
		if (this.mode == IO.Compression.CompressionMode.Compress) {
			BrotliNative.SetEncoderDictionary(ref this.encoderState, (BrotliNative.SizeT)dictionary.Length, (byte*)this.dictionaryHandle);
			return;
		}
		BrotliNative.SetDecoderDictionary(ref this.decoderState, (BrotliNative.SizeT)dictionary.Length, (byte*)this.dictionaryHandle);
	}

	public void SetWindowBits(int windowBits) {
		if (this.mode != IO.Compression.CompressionMode.Compress) {
			throw new InvalidOperationException(StringDecoder2.GetString(1579549978));
		}
		// Window bits must lie in 10 to 24 inclusive.
		if (windowBits < 10 || windowBits > 24) {
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579550159), StringDecoder2.GetString(1579550144) + 10.ToString() + StringDecoder2.GetString(1580698598) + 24.ToString());
		}
		this.EnsureNotDisposed();
		BrotliNative.SetEncoderParameter(ref this.encoderState, BrotliNative.EncoderParameter.WindowBits, (uint)windowBits);
	}

	protected override void Dispose(bool disposing) {
		if (!this.disposed) {
			// Finishing runs while the base stream is still open so the final encoded output can
			// be written; FlushEncoder does nothing when decompressing or already finished. The
			// disposed flag stops the native state being destroyed twice.
			this.FlushEncoder(true);
			if (this.mode == IO.Compression.CompressionMode.Compress) {
				BrotliNative.DestroyEncoder(ref this.encoderState);
			} else {
				BrotliNative.DestroyDecoder(ref this.decoderState);
			}
			if (this.dictionaryHandle != IntPtr.Zero) {
				Marshal.FreeHGlobal(this.dictionaryHandle);
				this.dictionaryHandle = IntPtr.Zero;
			}
			this.disposed = true;
		}
		// Nulling baseStream makes a second Dispose skip this and makes EnsureNotDisposed throw
		// afterwards.
		if (disposing && !this.leaveOpen) {
			if (this.baseStream != null) {
				this.baseStream.Dispose();
				this.baseStream = null;
			}
		}
		base.Dispose(disposing);
	}

	public override void Flush() {
		this.EnsureNotDisposed();
		this.FlushEncoder(false);
	}

	private void FlushEncoder(bool finish) {
		if (this.mode != IO.Compression.CompressionMode.Compress) {
			return;
		}
		// An encoder that is already finished is left alone, so Flush after Finish or a repeated
		// Dispose sends nothing more.
		if (BrotliNative.IsEncoderFinished(ref this.encoderState)) {
			return;
		}
		BrotliNative.EncoderOperation operation = (finish ? BrotliNative.EncoderOperation.Finish : BrotliNative.EncoderOperation.Flush);
		this.WriteEncoded(Array.Empty<byte>(), 0, 0, operation);
	}

	public override long Seek(long offset, IO.SeekOrigin origin) => throw new NotSupportedException();

	public override void SetLength(long value) => throw new NotSupportedException();

	private void CheckBufferArguments(byte[] buffer, int offset, int count) {
		if (buffer == null) {
			throw new ArgumentNullException(StringDecoder2.GetString(1579550199));
		}
		if (offset < 0) {
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579550088));
		}
		if (count < 0) {
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579550109));
		}
		// Written as a subtraction so that a large offset plus count cannot overflow int.
		if (buffer.Length - offset < count) {
			throw new ArgumentException(StringDecoder2.GetString(1579550102));
		}
	}

	public override void Write(byte[] buffer, int offset, int count) {
		if (this.mode != IO.Compression.CompressionMode.Compress) {
			throw new InvalidOperationException(StringDecoder2.GetString(1579549836));
		}
		this.EnsureNotDisposed();
		this.CheckBufferArguments(buffer, offset, count);
		this.WriteEncoded(buffer, offset, count, BrotliNative.EncoderOperation.Process);
	}

	public override bool CanRead => this.baseStream != null && this.mode == IO.Compression.CompressionMode.Decompress && this.baseStream.CanRead;

	public override bool CanSeek => false;

	public override bool CanWrite => this.baseStream != null && this.mode == IO.Compression.CompressionMode.Compress && this.baseStream.CanWrite;

	public override long Length => throw new NotSupportedException();

	public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

	private void EnsureNotDisposed() {
		// A null base stream means it was disposed here; with leaveOpen it stays set, and the
		// disposed flag catches that case.
		if (this.baseStream == null) {
			throw new ObjectDisposedException(null, StringDecoder2.GetString(1579549885));
		}
		if (this.disposed) {
			throw new ObjectDisposedException(null);
		}
	}
}
