/*
 * Writes integers to an IByteStream most significant byte first, and builds writers chosen by an
 * algorithm identifier. CreateWriter and CreateWriterFor both pass an identifier and a size to
 * CreateSizedWriter. CreateSizedWriter gets a base writer from CreateBaseWriter, then wraps it in
 * a LengthLimitedWriter in the cases its condition selects.
 */
using System;

internal static class BigEndianWriters
{
	internal sealed class LengthLimitedWriter : IByteStream
	{
		private readonly IByteStream inner;

		private readonly int length;

		internal LengthLimitedWriter(IByteStream writer, int size)
		{
			inner = writer;
			length = size;
		}
	}

	/// <summary>
	/// Each shift moves the next byte into the low eight bits, and the byte cast keeps only those
	/// bits, so 0x01020304 is written as 01 02 03 04.
	/// </summary>
	public static void WriteInt32(int value, IByteStream stream)
	{
		stream.WriteByte((byte)(value >> 24));
		stream.WriteByte((byte)(value >> 16));
		stream.WriteByte((byte)(value >> 8));
		stream.WriteByte((byte)value);
	}

	public static void WriteInt16(short value, IByteStream stream)
	{
		stream.WriteByte((byte)(value >> 8));
		stream.WriteByte((byte)value);
	}

	public static void WriteBytes(byte[] data, IByteStream stream)
	{
		stream.WriteBytes(data, 0, data.Length);
	}

	public static void WriteBytesRange(byte[] data, int offset, int count, IByteStream stream)
	{
		stream.WriteBytes(data, offset, count);
	}

	/// <summary>
	/// Depth shifted left by rank equals depth times two to the rank: depth 3 with rank 2 gives 12.
	/// A null pair throws before any read.
	/// </summary>
	public static int GetEncodedSize(SourceTargetPair pair)
	{
		if (pair == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301613941));
		}
		FormatPreset preset = pair.GetSource();
		return preset.GetDepth() << preset.GetRank();
	}

	internal static IByteStream CreateWriter(AlgorithmId algorithm)
	{
		return CreateSizedWriter(algorithm.aicc(), algorithm.aibx());
	}

	internal static IByteStream CreateWriterFor(FormatPreset preset)
	{
		return CreateSizedWriter(preset.GetFamily(), preset.GetDepth());
	}

	private static IByteStream CreateSizedWriter(ObjectIdentifier algorithm, int size)
	{
		IByteStream writer = CreateBaseWriter(algorithm);
		// The base writer is wrapped when the identifier matches bmnk, or when its Position()
		// differs from the requested size; otherwise it is returned as it is.
		if (BinaryKeyProvider.bmnk.IsSameAs(algorithm) || writer.Position() != size)
		{
			return new LengthLimitedWriter(writer, size);
		}
		return writer;
	}

	private static IByteStream CreateBaseWriter(ObjectIdentifier algorithm)
	{
		if (BinaryKeyProvider.bmmt.IsSameAs(algorithm))
		{
			return BinaryHelper.kyy(BinaryKeyProvider.bmmt);
		}
		if (BinaryKeyProvider.bmnk.IsSameAs(algorithm))
		{
			return BinaryHelper.kyy(BinaryKeyProvider.bmne);
		}
		// Any identifier other than bmmt or bmnk throws, with the identifier appended to the
		// message.
		throw new EvaluationException2(StringTable.xjd(-301613952) + algorithm);
	}
}
