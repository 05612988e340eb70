/*
 * Reads kerning pairs from a font table into a TtfFontMetrics object, and can copy them from
 * another table of the same type. ReadTable walks the subtables from the table's offset, keeping
 * the pairs of format-0 subtables and skipping other formats by their stored length. CopyFrom
 * replaces this table's pairs with copies of another's.
 */
using System.Collections.Generic;
using Aspose.Font.Glyphs;
using Aspose.Font.Ttf;
using Aspose.Font.TtfTables;

internal sealed class MetricsSource : TtfTableBase
{
	private TtfFontMetrics _metrics;

	internal MetricsSource(TtfTableRepository repository, TtfFont font) : base(repository, font)
	{
		_metrics = new TtfFontMetrics(GetOwnerFont().GetMetricsInfo());
	}

	public static string GetTableTag()
	{
		return StringDecoder.GetString(1905205356);
	}

	public TtfFontMetrics GetFontMetrics()
	{
		EnsureLoaded();
		// The live field is returned, not a copy, so changes made through it affect this table.
		return _metrics;
	}

	internal override void ReadHeader(BinaryFontReader reader)
	{
		base.ReadHeader(reader);
	}

	internal override void ReadTable(BinaryFontReader reader)
	{
		base.ReadTable(reader);
		// A new metrics object is built on each read, so reading again does not add the same pairs
		// twice.
		_metrics = new TtfFontMetrics(GetOwnerFont().GetMetricsInfo());
		reader.SeekTo(Offset);
		reader.ReadUInt16();
		int i, j;
		ushort subtableCount = reader.ReadUInt16();
		for (i = 0; i < subtableCount; i++)
		{
			reader.ReadUInt16();
			ushort length = reader.ReadUInt16();
			// The format is the high byte of the coverage word; for example 0x0001 gives 0 and
			// 0x0201 gives 2.
			int format = (reader.ReadUInt16() & 0xFF00) >> 8;
			if (format == 0)
			{
				ushort pairCount = reader.ReadUInt16();
				reader.ReadUInt16();
				reader.ReadUInt16();
				reader.ReadUInt16();
				for (j = 0; j < pairCount; j++)
				{
					ushort left = reader.ReadUInt16();
					ushort right = reader.ReadUInt16();
					short value = reader.ReadShort();
					_metrics.AddKerningValue(new GlyphUInt32Id(left), new GlyphUInt32Id(right), value);
				}
			}
			else
			{
				// Other formats are skipped using the subtable length, which counts the six header
				// bytes already read.
				reader.SeekTo(reader.GetPosition() + length - 6);
			}
		}
	}

	internal override void CopyFrom(TtfTableBase source)
	{
		// A null source leaves the pairs unchanged; a source of another table type throws, with
		// this table's tag in the message.
		if (source == null)
			return;

		MetricsSource other = source as MetricsSource;
		if (other == null)
			throw ExceptionFactory.CreateException(typeof(FontDataException),
				MessageFormatter.CreateFormatted(ErrorDescriptors.ErrorDescriptor05.GetTag(),
					ErrorDescriptors.ErrorDescriptor05.GetText(), new object[] { GetTableTag() }));

		NestedGlyphMap target = _metrics.KerningPairs;
		NestedGlyphMap sourceMap = other.GetFontMetrics().KerningPairs;
		// Clearing first makes this a replacement rather than a merge. Each inner dictionary is
		// rebuilt so the two tables don't share it, but the KerningEntry values are carried over
		// as they are.
		target.Clear();
		Dictionary<int, KerningEntry> entries, copy;
		foreach (int key in sourceMap.Keys)
		{
			entries = sourceMap[key];
			copy = new Dictionary<int, KerningEntry>();
			foreach (int innerKey in entries.Keys)
			{
				copy.Add(innerKey, entries[innerKey]);
			}
			target.Add(key, copy);
		}
	}
}
