/*
 * Carries the buffer state shared between a caller and a zlib-style codec. The caller sets the
 * input and output buffers, offsets and remaining counts, then an encoder (DeflateManager) or a
 * decoder (ParseContext) advances those counters and the running totals. Starting a decoder throws
 * while an encoder is set, and starting an encoder throws while a decoder is set. Use runs as an
 * initialise call, then repeated EncodeBuffer or ReadBuffer calls with a flush type, then
 * EndEncode or EndRead. The constructor that takes a flavor runs the matching initialiser and
 * turns a nonzero status into an exception.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[Guid("ebc25cf6-9120-4283-b972-0e5520d0000D")]
[ClassInterface(ClassInterfaceType.AutoDispatch)]
[ComVisible(true)]
internal sealed class CompressionStream2
{
	public byte[] inputBuffer;

	public int inputOffset;

	public int inputRemaining;

	public long totalIn;

	public byte[] outputBuffer;

	public int outputOffset;

	public int outputRemaining;

	public long totalOut;

	public string errorMessage;

	internal DeflateManager encoder;

	internal ParseContext decoder;

	/// <summary>
	/// Running Adler-32, updated in ReadInputBytes only while the encoder wants header bytes.
	/// GetChecksum returns it reinterpreted as a signed int.
	/// </summary>
	internal uint checksum;

	public EncodeContext context;

	public FlushKind flushMode = FlushKind.Default;

	/// <summary>
	/// For the decoder this value serves as window bits, because ReadWithLevelAndFlag stores its
	/// windowBits argument here. The encoder passes it to Initialize as the level.
	/// </summary>
	public int compressionLevel = 15;

	public CompressionStream2()
	{
	}

	public CompressionStream2(StreamFlavor d)
	{
		if (d == StreamFlavor.Compress)
		{
			int num = BeginEncode();
			if (num != 0)
			{
				throw new DiagramException5(StringTable.GetString2(-231391255));
			}
		}
		else
		{
			if (d != StreamFlavor.Decompress)
			{
				throw new DiagramException5(StringTable.GetString2(-231391325));
			}
			int num2 = ReadWithCurrentLevel();
			if (num2 != 0)
			{
				throw new DiagramException5(StringTable.GetString2(-231391290));
			}
		}
	}

	public int GetChecksum()
	{
		return (int)checksum;
	}

	public int ReadWithCurrentLevel()
	{
		return SetLevelAndRead(compressionLevel);
	}

	public int ReadWithFlushFlag(bool expectHeader)
	{
		return ReadWithLevelAndFlag(compressionLevel, expectHeader);
	}

	public int SetLevelAndRead(int windowBits)
	{
		compressionLevel = windowBits;
		return ReadWithLevelAndFlag(windowBits, true);
	}

	/// <summary>
	/// The header flag goes to the ParseContext constructor. A new decoder replaces any earlier one
	/// without calling End on it.
	/// </summary>
	public int ReadWithLevelAndFlag(int windowBits, bool expectHeader)
	{
		compressionLevel = windowBits;
		if (encoder != null)
		{
			throw new DiagramException5(StringTable.GetString2(-231391357));
		}
		decoder = new ParseContext(expectHeader);
		return decoder.Initialize(this, windowBits);
	}

	public int ReadBuffer(FlushType flush)
	{
		if (decoder == null)
		{
			throw new DiagramException5(StringTable.GetString2(-231391663));
		}
		return decoder.Inflate(flush);
	}

	public int EndRead()
	{
		if (decoder == null)
		{
			throw new DiagramException5(StringTable.GetString2(-231391663));
		}
		int result = decoder.End();
		decoder = null;
		return result;
	}

	public int ReadRemaining()
	{
		if (decoder == null)
		{
			throw new DiagramException5(StringTable.GetString2(-231391663));
		}
		return decoder.Sync();
	}

	public int BeginEncode()
	{
		return InitializeEncoder(true);
	}

	public int SetFlushAndBegin(FlushKind mode)
	{
		flushMode = mode;
		return InitializeEncoder(true);
	}

	public int SetFlushAndBeginWithFlag(FlushKind mode, bool wantHeader)
	{
		flushMode = mode;
		return InitializeEncoder(wantHeader);
	}

	public int SetFlushLevelAndBegin(FlushKind mode, int level)
	{
		flushMode = mode;
		compressionLevel = level;
		return InitializeEncoder(true);
	}

	public int SetFlushLevelFlagAndBegin(FlushKind mode, int level, bool wantHeader)
	{
		flushMode = mode;
		compressionLevel = level;
		return InitializeEncoder(wantHeader);
	}

	private int InitializeEncoder(bool wantHeader)
	{
		if (decoder != null)
		{
			throw new DiagramException5(StringTable.GetString2(-231391687));
		}
		encoder = new DeflateManager();
		encoder.SetWantHeader(wantHeader);
		return encoder.Initialize(this, flushMode, compressionLevel, context);
	}

	public int EncodeBuffer(FlushType flush)
	{
		if (encoder == null)
		{
			throw new DiagramException5(StringTable.GetString2(-231391537));
		}
		return encoder.Deflate(flush);
	}

	/// <summary>
	/// Only drops the encoder and always reports 0, whereas EndRead returns the decoder's own End
	/// status.
	/// </summary>
	public int EndEncode()
	{
		if (encoder == null)
		{
			throw new DiagramException5(StringTable.GetString2(-231391537));
		}
		encoder = null;
		return 0;
	}

	public void FinishEncode()
	{
		if (encoder == null)
		{
			throw new DiagramException5(StringTable.GetString2(-231391537));
		}
		encoder.Finish();
	}

	public int EncodeWithContext(FlushKind mode, EncodeContext encodeContext)
	{
		if (encoder == null)
		{
			throw new DiagramException5(StringTable.GetString2(-231391537));
		}
		return encoder.SetParameters(mode, encodeContext);
	}

	/// <summary>
	/// Routes a preset dictionary to whichever side is active, checking the decoder first, and
	/// throws when neither has been started.
	/// </summary>
	public int ProcessBytes(byte[] b)
	{
		if (decoder != null)
		{
			return decoder.SetDictionary(b);
		}
		if (encoder != null)
		{
			return encoder.SetDictionary(b);
		}
		throw new DiagramException5(StringTable.GetString2(-231391529));
	}

	/// <summary>
	/// Moves as many pending encoder bytes as fit in the output window. For example, with 100
	/// pending and 40 output slots, 40 are copied and 60 stay pending at pendingOffset + 40. Once
	/// pendingCount reaches 0, pendingOffset resets to 0.
	/// </summary>
	internal void CopyPendingOutput()
	{
		int num = encoder.pendingCount;
		if (num > outputRemaining)
		{
			num = outputRemaining;
		}
		if (num != 0)
		{
			// Range check made before Array.Copy, so a bad window raises the library exception,
			// reporting the pending length and count.
			if (encoder.pending.Length <= encoder.pendingOffset || outputBuffer.Length <= outputOffset || encoder.pending.Length < encoder.pendingOffset + num || outputBuffer.Length < outputOffset + num)
			{
				throw new DiagramException5(string.Format(StringTable.GetString2(-231391566), encoder.pending.Length, encoder.pendingCount));
			}
			Array.Copy(encoder.pending, encoder.pendingOffset, outputBuffer, outputOffset, num);
			outputOffset += num;
			encoder.pendingOffset += num;
			totalOut += num;
			outputRemaining -= num;
			encoder.pendingCount -= num;
			if (encoder.pendingCount == 0)
			{
				encoder.pendingOffset = 0;
			}
		}
	}

	/// <summary>
	/// Takes up to count bytes from the caller's input window into buffer and returns how many were
	/// taken. A return of 0 means the input is exhausted or count was 0. The checksum covers
	/// exactly those bytes, read before inputOffset moves.
	/// </summary>
	internal int ReadInputBytes(byte[] buffer, int offset, int count)
	{
		int val = inputRemaining;
		if (val > count)
		{
			val = count;
		}
		if (val == 0)
		{
			return 0;
		}
		inputRemaining -= val;
		if (encoder.WantsHeaderBytes())
		{
			checksum = Adler32.ComputeAdler32(checksum, inputBuffer, inputOffset, val);
		}
		Array.Copy(inputBuffer, inputOffset, buffer, offset, val);
		inputOffset += val;
		totalIn += val;
		return val;
	}
}
