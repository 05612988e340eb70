/*
 * Writes one font resource and maps text characters to the font's codes through charMapper.
 * MapCharacters feeds each code to a formatter and reports characters that got no usable code.
 * Write then emits the font dictionary, then the settings writer, then an encoding stream. The
 * settings depth and the encoding entries both come from the table charMapper.weg() holds when
 * Write runs, so characters mapped afterwards are not in what was written.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Text;

internal sealed class FontDescriptorWriter : FontBase
{
	private readonly PageSettingsWriter settingsWriter;
	private readonly MaskEncoder encoder;
	private readonly CharMapper charMapper;
	/// <summary>
	/// The third CharMapper argument is true only when rsc() is false and the conformance level is
	/// Pdf15. 'A' goes through the same wef call that MapCharacters uses, before any caller text
	/// does.
	/// </summary>
	public FontDescriptorWriter(BlockContext context, FontStyle style, FontFace face, BlockKind kind) : base(context, style, face, kind)
	{
		settingsWriter = new PageSettingsWriter(context, this);
		encoder = new MaskEncoder(context);
		charMapper = new CharMapper(face, context.sxj().rsc(), !context.sxj().rsc() && context.sxj().rrz() == PdfConformance.Pdf15);
		charMapper.wef('A');
	}

	/// <summary>
	/// Codes of zero or more go to the formatter, and codes of zero or less set the result. A code
	/// of 0 therefore does both. For example, codes 5 and -1 write only 5 and return true. An empty
	/// string writes nothing and returns false.
	/// </summary>
	internal bool MapCharacters(string text, NumberFormatter formatter)
	{
		bool hasMissing = false;

		for (int index = 0; index < text.Length; index++)
		{
			char character = text[index];
			int code = charMapper.wef(character);
			if (code >= 0)
			{
				formatter.jds(code);
			}
			if (code <= 0)
			{
				hasMissing = true;
			}
		}
		return hasMissing;
	}

	public override void __n81be15f7fbbe698ea9a4b626(Stream stream)
	{
		charMapper.wef(stream, false, sheet.sxj().rsc());
	}

	/// <summary>
	/// Adds a code[width] pair only for characters whose em-scaled width differs from defaultWidth.
	/// With default 500 and widths 600 and 250 for codes 5 and 9, the result is "[5[600]9[250]]".
	/// If every width matches the default, the result is "[]".
	/// </summary>
	internal string BuildCharMapString(int defaultWidth)
	{
		StringBuilder builder = new StringBuilder();
		builder.Append('[');
		for (int index = 0; index < charMapper.weg().GetCount(); index++)
		{
			int width;
			char character = (char)charMapper.weg().GetKeyAt(index);
			int code = (int)charMapper.weg().GetValueAt(index);
			DimensionBox box = metrics.seh().ryk(character);
			width = ScaleToEm(box.Third());
			if (width != defaultWidth)
			{
				builder.Append(ValueFormatter.FormatIntInvariant(code));
				builder.Append('[');
				builder.Append(ValueFormatter.FormatIntInvariant(width));
				builder.Append(']');
			}
		}
		builder.Append(']');
		return builder.ToString();
	}

	/// <summary>
	/// The dictionary refers to the settings writer and encoder by their index keys before either
	/// one writes its own content.
	/// </summary>
	public override void Write(StringTableWriter writer)
	{
		WriteFontDictionary(writer);
		settingsWriter.SetDepth(charMapper.weg().GetCount());
		settingsWriter.Write(writer);
		WriteEncodingStream(writer);
	}

	/// <summary>
	/// "F" followed by each character of the formatted index shifted up by 17, which turns digits
	/// '0' to '9' into 'A' to 'J'. If the index formats as "12", the name is "FBC".
	/// </summary>
	protected override string BuildName()
	{
		StringBuilder builder = new StringBuilder();
		builder.Append('F');
		string digits = GetIndex().ToString(StringTable.GetString2(-231344311));
		int index;
		for (index = 0; index < digits.Length; index++)
		{
			builder.Append((char)(digits[index] + 17));
		}
		return builder.ToString();
	}

	private void WriteFontDictionary(StringTableWriter writer)
	{
		writer.AddEntry((SectionNode)this);
		writer.mow();
		writer.mov(StringTable.GetString2(-231352829), StringTable.GetString2(-231352354));
		writer.mov(StringTable.GetString2(-231352604), StringTable.GetString2(-231344291));
		writer.mov(StringTable.GetString2(-231344302), StringTable.GetString2(-231344350));
		writer.mov(StringTable.GetString2(-231353727), string.Format(StringTable.GetString2(-231352366), displayName));
		writer.mov(StringTable.GetString2(-231344372), string.Format(StringTable.GetString2(-231418874), settingsWriter.GetIndexKey()));
		writer.mov(StringTable.GetString2(-231344357), encoder.GetIndexKey());
		writer.mox();
		writer.WriteEnd();
	}

	private void WriteEncodingStream(StringTableWriter writer)
	{
		encoder.mbw(StringTable.GetString2(-231344156));
		encoder.mbw(StringTable.GetString2(-231344161));
		encoder.mbw(StringTable.GetString2(-231344213));
		encoder.mbw(StringTable.GetString2(-231344197));
		encoder.mbw(StringTable.GetString2(-231344256));
		encoder.mbw(StringTable.GetString2(-231344533));
		encoder.mbw(StringTable.GetString2(-231344527));
		encoder.mbw(StringTable.GetString2(-231344547));
		encoder.mbw(StringTable.GetString2(-231344558));
		encoder.mbw(StringTable.GetString2(-231344630));
		encoder.mbw(StringTable.GetString2(-231344624));
		encoder.mbw(StringTable.GetString2(-231344396));
		encoder.mbw(StringTable.GetString2(-231344441));
		WriteCharRanges();
		encoder.mbw(StringTable.GetString2(-231344465));
		encoder.mbw(StringTable.GetString2(-231344451));
		encoder.mbw(StringTable.GetString2(-231344791));
		encoder.mbw(StringTable.GetString2(-231344791));
		encoder.Write(writer);
	}

	/// <summary>
	/// Writes the entry count, then one line per code giving the code and its character, between
	/// fixed prologue and epilogue lines.
	/// </summary>
	private void WriteCharRanges()
	{
		SortedObjectList codes = BuildCodeMap();
		encoder.mbv(StringTable.GetString2(-231344797), ValueFormatter.FormatIntInvariant(codes.GetCount()));
		for (int index = 0; index < codes.GetCount(); index++)
		{
			int key = codes.GetKeyAt(index);
			int value = (int)codes.GetValueAt(index);
			encoder.mbv(StringTable.GetString2(-231344823), ValueFormatter.FormatIntStyleFive(key), ValueFormatter.FormatIntStyleFive(value));
		}
		encoder.mbw(StringTable.GetString2(-231344806));
	}

	/// <summary>
	/// Inverts charMapper's character-to-code table so that the result is keyed by code.
	/// </summary>
	private SortedObjectList BuildCodeMap()
	{
		SortedObjectList map = new SortedObjectList();
		for (int index = 0; index < charMapper.weg().GetCount(); index++)
		{
			int character = charMapper.weg().GetKeyAt(index);
			int code = (int)charMapper.weg().GetValueAt(index);
			map[code] = character;
		}
		return map;
	}
}
