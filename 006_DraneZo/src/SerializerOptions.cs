/*
 * Holds six settings: a block size, a maximum size, a buffer size, and header, checksum and flush
 * flags. The setters are private, so a changed instance can only be made by building a new one
 * through a With* method. The parameterless constructor, used for Default, gives block size 2,
 * maximum int.MaxValue, buffer 1024 and all flags off. The six-argument constructor checks its
 * numbers and throws ArgumentOutOfRangeException when they fail.
 */
using System;

internal sealed class SerializerOptions
{
	public static readonly SerializerOptions Default = new SerializerOptions();

	private int blockSize;

	private int maxSize;

	private bool useHeader;

	private bool useChecksum;

	private int bufferSize;

	private bool flushOnWrite;

	public SerializerOptions()
	{
		SetBlockSize(2);
		SetMaxSize(int.MaxValue);
		SetUseHeader(false);
		SetBufferSize(1024);
		SetFlushOnWrite(false);
	}

	/// <summary>
	/// Block size must be from 2 to 9, the maximum must be more than twice the block size, and the
	/// buffer must be at least 0. With block size 3, a maximum of 6 throws and 7 passes.
	/// </summary>
	public SerializerOptions(int minBandHeight, int maxBandHeightMultiple, bool alternateUpSolid, int savedMemoryLimit, bool useTwoStepProcessing, bool debugUseOldTriangles)
	{
		SetBlockSize(2);
		SetMaxSize(int.MaxValue);
		SetUseHeader(false);
		SetBufferSize(1024);
		if (minBandHeight < 2 || minBandHeight > 9)
		{
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579474129), StringDecoder2.GetString(1579474154));
		}
		if (maxBandHeightMultiple <= minBandHeight * 2)
		{
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579474070), StringDecoder2.GetString(1579474091));
		}
		if (savedMemoryLimit < 0)
		{
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579474774), StringDecoder2.GetString(1579474795));
		}
		SetBlockSize(minBandHeight);
		SetMaxSize(maxBandHeightMultiple);
		SetUseHeader(alternateUpSolid);
		SetBufferSize(savedMemoryLimit);
		SetUseChecksum(useTwoStepProcessing);
		SetFlushOnWrite(false);
		SetFlushOnWrite(debugUseOldTriangles);
	}

	internal int GetBlockSize()
	{
		return blockSize;
	}

	private void SetBlockSize(int value)
	{
		blockSize = value;
	}

	internal int GetMaxSize()
	{
		return maxSize;
	}

	private void SetMaxSize(int value)
	{
		maxSize = value;
	}

	internal bool GetUseHeader()
	{
		return useHeader;
	}

	private void SetUseHeader(bool value)
	{
		useHeader = value;
	}

	internal bool GetUseChecksum()
	{
		return useChecksum;
	}

	private void SetUseChecksum(bool value)
	{
		useChecksum = value;
	}

	internal int GetBufferSize()
	{
		return bufferSize;
	}

	private void SetBufferSize(int value)
	{
		bufferSize = value;
	}

	internal bool GetFlushOnWrite()
	{
		return flushOnWrite;
	}

	private void SetFlushOnWrite(bool value)
	{
		flushOnWrite = value;
	}

	/// <summary>
	/// Each With* passes the current values, with one changed, into the checking constructor. So
	/// Default.WithMaxSize(4) throws, since 4 is not above 2*2. Only WithFlushOnWrite passes true
	/// for the flush flag; the others pass false.
	/// </summary>
	public SerializerOptions WithBlockSize(int value)
	{
		return new SerializerOptions(value, GetMaxSize(), GetUseHeader(), GetBufferSize(), GetUseChecksum(), debugUseOldTriangles: false);
	}

	public SerializerOptions WithMaxSize(int value)
	{
		return new SerializerOptions(GetBlockSize(), value, GetUseHeader(), GetBufferSize(), GetUseChecksum(), debugUseOldTriangles: false);
	}

	public SerializerOptions WithBufferSize(int value)
	{
		return new SerializerOptions(GetBlockSize(), GetMaxSize(), GetUseHeader(), value, GetUseChecksum(), debugUseOldTriangles: false);
	}

	public SerializerOptions WithHeader()
	{
		return new SerializerOptions(GetBlockSize(), GetMaxSize(), alternateUpSolid: true, GetBufferSize(), GetUseChecksum(), debugUseOldTriangles: false);
	}

	public SerializerOptions WithChecksum()
	{
		return new SerializerOptions(GetBlockSize(), GetMaxSize(), GetUseHeader(), GetBufferSize(), useTwoStepProcessing: true, debugUseOldTriangles: false);
	}

	public SerializerOptions WithFlushOnWrite()
	{
		return new SerializerOptions(GetBlockSize(), GetMaxSize(), GetUseHeader(), GetBufferSize(), GetUseChecksum(), debugUseOldTriangles: true);
	}
}
