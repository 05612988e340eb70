/*
 * Holds one fixed-layout font table of 16-bit values and loads it lazily: each getter calls Load
 * before returning its field. LoadFrom fills the fields in file order. Serialize writes the same
 * layout back when the record owns its source and otherwise defers to the base block. CopyFrom
 * takes every field from another record of this type.
 */
using System;
using System.IO;

internal sealed class MetricsRecord2 : DataBlock7
{
	private PackedRatio extraBytes = new PackedRatio();

	private short version;

	private short revision;

	private short ascent;

	private short descent;

	private short lineGap;

	private short advanceWidthMax;

	private short minLeftBearing;

	private short minRightBearing;

	private short maxExtent;

	private short caretSlopeRise;

	private short numberOfHMetrics;

	private ushort extraFlags;

	internal MetricsRecord2(ComponentRegistry3 registry, OpenTypeFont font)
		: base(registry, font)
	{
	}

	internal MetricsRecord2(FallbackChainNode node, uint tag, uint offset, uint length)
		: base(node, tag, offset, length)
	{
	}

	public static string GetTypeDescription()
	{
		return StringDecoder2.GetString(1580595030);
	}

	public PackedRatio GetExtraBytes()
	{
		Load();
		return extraBytes;
	}

	public short GetVersion()
	{
		Load();
		return version;
	}

	public short GetRevision()
	{
		Load();
		return revision;
	}

	public short GetAscent()
	{
		Load();
		return ascent;
	}

	public short GetDescent()
	{
		Load();
		return descent;
	}

	public short GetLineGap()
	{
		Load();
		return lineGap;
	}

	public short GetAdvanceWidthMax()
	{
		Load();
		return advanceWidthMax;
	}

	public short GetMinLeftBearing()
	{
		Load();
		return minLeftBearing;
	}

	public short GetMinRightBearing()
	{
		Load();
		return minRightBearing;
	}

	public short GetMaxExtent()
	{
		Load();
		return maxExtent;
	}

	public short GetCaretSlopeRise()
	{
		Load();
		return caretSlopeRise;
	}

	public short GetNumberOfHMetrics()
	{
		Load();
		return numberOfHMetrics;
	}

	public ushort GetExtraFlags()
	{
		Load();
		return extraFlags;
	}

	internal override void Initialize(BigEndianReader reader)
	{
		base.Initialize(reader);
	}

	internal override void LoadFrom(BigEndianReader reader)
	{
		base.LoadFrom(reader);
		reader.Seek(GetLength());
		// Layout read here: 4 packed bytes, ten signed 16-bit fields, four 16-bit values that are
		// read and discarded, numberOfHMetrics, then an unsigned 16-bit flags value, 36 bytes in
		// all.
		extraBytes.SetEncoded(reader.ReadBytes(4));
		version = reader.ReadInt16();
		revision = reader.ReadInt16();
		ascent = reader.ReadInt16();
		descent = reader.ReadInt16();
		lineGap = reader.ReadInt16();
		advanceWidthMax = reader.ReadInt16();
		minLeftBearing = reader.ReadInt16();
		minRightBearing = reader.ReadInt16();
		maxExtent = reader.ReadInt16();
		caretSlopeRise = reader.ReadInt16();
		// These four slots are skipped on read and written back as zeros by Serialize, so their
		// original contents are not kept.
		reader.ReadInt16();
		reader.ReadInt16();
		reader.ReadInt16();
		reader.ReadInt16();
		numberOfHMetrics = reader.ReadInt16();
		extraFlags = reader.ReadUInt16();
	}

	internal override void Serialize(out byte[] data, out uint length, out uint checksum)
	{
		// Only a record that owns its source is re-encoded from its fields; otherwise the base
		// class produces the bytes.
		if (GetOwnsSource())
		{
			MemoryStream stream = new MemoryStream();
			try
			{
				FontWriter3 writer = new FontWriter3(stream, true);
				try
				{
					// The write order must match LoadFrom exactly, because the next load reads the
					// fields back at the same offsets.
					writer.WriteBytes(extraBytes.GetEncoded());
					writer.WriteInt16(version);
					writer.WriteInt16(revision);
					writer.WriteInt16(ascent);
					writer.WriteInt16(descent);
					writer.WriteInt16(lineGap);
					writer.WriteInt16(advanceWidthMax);
					writer.WriteInt16(minLeftBearing);
					writer.WriteInt16(minRightBearing);
					writer.WriteInt16(maxExtent);
					writer.WriteInt16(caretSlopeRise);
					writer.WriteInt16(0);
					writer.WriteInt16(0);
					writer.WriteInt16(0);
					writer.WriteInt16(0);
					writer.WriteInt16(numberOfHMetrics);
					writer.WriteUInt16(extraFlags);
					// FinishWrite runs before the finally blocks dispose the writer and stream,
					// and the return then skips the base call below.
					FinishWrite(writer, stream, out data, out length, out checksum);
					return;
				}
				finally
				{
					((IDisposable)writer).Dispose();
				}
			}
			finally
			{
				((IDisposable)stream).Dispose();
			}
		}
		base.Serialize(out data, out length, out checksum);
	}

	internal override void CopyFrom(DataBlock7 other)
	{
		// A null source leaves this record unchanged.
		if (other == null)
		{
			return;
		}
		MetricsRecord2 source = other as MetricsRecord2;
		if (source == null)
		{
			// Any other block type is refused with error 3005, whose message names this table's
			// type description.
			throw ExceptionHelper2.CreateException(typeof(CipherException), ErrorInfo5.Create(ErrorCodes.Error3005.GetCode(), ErrorCodes.Error3005.GetMessage(), new object[] { GetTypeDescription() }));
		}
		// Only this value goes through a getter, which runs Load on the source; the remaining
		// fields are read straight from the source's fields.
		extraBytes = source.GetExtraBytes();
		version = source.version;
		revision = source.revision;
		ascent = source.ascent;
		descent = source.descent;
		lineGap = source.lineGap;
		advanceWidthMax = source.advanceWidthMax;
		minLeftBearing = source.minLeftBearing;
		minRightBearing = source.minRightBearing;
		maxExtent = source.maxExtent;
		caretSlopeRise = source.caretSlopeRise;
		numberOfHMetrics = source.numberOfHMetrics;
		extraFlags = source.extraFlags;
	}
}
