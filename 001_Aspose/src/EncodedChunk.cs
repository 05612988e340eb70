/*
 * Holds a set of encoder tables: three byte arrays with their counts, a block size, a chunk count
 * and an ITextEncoder, all fixed by the private constructor. Public getters pass each array
 * through ArrayCopier.Copy, whereas the internal Source methods return the stored arrays
 * themselves. A nested settings type carries defaults and validates a configured bit limit.
 */
using System;

internal sealed class EncodedChunk
{
	/// <summary>
	/// Defaults: minimum length 3, a window of 1 &lt;&lt; 12 = 4096, one chunk, TypeFixed and 19
	/// codes, with all three arrays starting empty.
	/// </summary>
	public sealed class EncoderSettings
	{
		private static readonly int DefaultMinLength = 3;

		private static readonly int DefaultWindowBits = 12;

		private static readonly int DefaultChunkCount = 1;

		private static readonly int DefaultType = EncodedChunk.TypeFixed;

		private static readonly int DefaultCodeCount = EncodedChunk.CodeCountNineteen;

		private readonly int type;

		private readonly int maxBits;

		private byte[] codeBytes = Array.Empty<byte>();

		private byte[] offsetBytes = Array.Empty<byte>();

		private byte[] extraBytes = Array.Empty<byte>();

		private int minLength = DefaultMinLength;

		private int windowSize = 1 << DefaultWindowBits;

		private int chunkCount = DefaultChunkCount;

		private int codeCount = DefaultCodeCount;

		private ITextEncoder encoder = TextCodec.TextEncoderB;

		public EncoderSettings() : this(DefaultType)
		{
		}

		public EncoderSettings(int type)
		{
			this.type = type;
			// maxBits is read through CipherModes.GetInt with 24 as its second argument and must
			// fall in 3 to 30; anything else throws InvalidOperationException naming the setting.
			maxBits = CipherModes.GetInt(CipherModes.SettingName, 24);
			if (maxBits < 3 || maxBits > 30)
			{
				throw new InvalidOperationException(CipherModes.SettingName + StringTable.GetString(-301848383));
			}
		}
	}

	public static readonly int TypeStored = 0;

	public static readonly int TypeFixed = 1;

	public static readonly int TypeDynamic = 2;

	public static readonly int CodeCountSixteen = 16;

	public static readonly int CodeCountNineteen = 19;

	private readonly int blockSize;

	private readonly byte[] codeBytes;

	private readonly byte[] offsetBytes;

	private readonly byte[] extraBytes;

	private readonly int codeCount;

	private readonly int offsetCount;

	private readonly int extraCount;

	private readonly int chunkCount;

	private readonly ITextEncoder tree;

	private EncodedChunk(int blockSize, byte[] codeBytes, byte[] offsetBytes, byte[] extraBytes, int codeCount, int offsetCount, int extraCount, int chunkCount, ITextEncoder tree)
	{
		this.blockSize = blockSize;
		this.codeBytes = codeBytes;
		this.offsetBytes = offsetBytes;
		this.extraBytes = extraBytes;
		this.codeCount = codeCount;
		this.offsetCount = offsetCount;
		this.extraCount = extraCount;
		this.chunkCount = chunkCount;
		this.tree = tree;
	}

	public ITextEncoder GetTree()
	{
		return tree;
	}

	public byte[] GetCodeBytes()
	{
		return ArrayCopier.Copy(codeBytes);
	}

	public byte[] GetOffsetBytes()
	{
		return ArrayCopier.Copy(offsetBytes);
	}

	public byte[] GetExtraBytes()
	{
		return ArrayCopier.Copy(extraBytes);
	}

	public int GetCodeCount()
	{
		return codeCount;
	}

	public int GetExtraCount()
	{
		return extraCount;
	}

	public int GetOffsetCount()
	{
		return offsetCount;
	}

	public int GetBlockSize()
	{
		return blockSize;
	}

	public int GetChunkCount()
	{
		return chunkCount;
	}

	public void ReleaseBuffers()
	{
		// Each stored array goes to ArrayCopier.Clear; the Source methods return these same array
		// objects, so their callers share the result.
		ArrayCopier.Clear(codeBytes);
		ArrayCopier.Clear(offsetBytes);
		ArrayCopier.Clear(extraBytes);
	}

	internal byte[] ExtraBytesSource()
	{
		return extraBytes;
	}

	internal byte[] CodeBytesSource()
	{
		return codeBytes;
	}

	internal byte[] OffsetBytesSource()
	{
		return offsetBytes;
	}
}
