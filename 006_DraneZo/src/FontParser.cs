using System;
using System.IO;

/// <summary>
/// Builds a FontFile from a TrueType stream whose first byte is the font's first byte. The
/// directory is read from the current position, but every table is reached by seeking from the
/// stream's beginning.
/// </summary>
internal sealed class FontParser
{
	/// <summary>
	/// Packs the first byteCount / 2 words as little-endian 16-bit values. For example, a byteCount
	/// of 10 writes 5 words, 10 bytes. With a byteCount of 0 the array is never touched, so a null
	/// array yields an empty result.
	/// </summary>
	private static byte[] WordsToBytes(Word16[] words, ushort byteCount)
	{
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				int count = byteCount / 2;
				for (int i = 0; i < count; i++)
				{
					binaryWriter.Write((ushort)words[i]);
				}
				return memoryStream.ToArray();
			}
		}
	}

	/// <summary>
	/// Returns null as soon as the length shows a structure would end past the font's data.
	/// Otherwise returns a record filled from the three recognised tables.
	/// </summary>
	internal static FontFile ParseFile(Stream stream, uint length)
	{
		FontFile fontFile = new FontFile();
		uint size = length;
		fontFile.eysm = size;
		fontFile.eysn = 131073u;
		fontFile.eyso = 0u;
		// The offset table header is 12 bytes: a 4-byte version and four 16-bit counts.
		if (size < 12)
		{
			return null;
		}
		TableDirectory directory = new TableDirectory();
		directory.Read(stream);
		// Each directory entry is 16 bytes, so 10 tables need at least 12 + 160 = 172 bytes.
		if (size < 12 + directory.TableCount * 16)
		{
			return null;
		}
		bool hasFontHeader = false;
		bool hasMetricsHeader = false;
		bool hasNameTable = false;
		Word16[] family = null;
		ushort familyLength = 0;
		Word16[] style = null;
		ushort styleLength = 0;
		Word16[] version = null;
		ushort versionLength = 0;
		Word16[] fullName = null;
		ushort fullNameLength = 0;
		for (int i = 0; i < directory.TableCount; i++)
		{
			uint offset = directory.Tables[i].Offset;
			uint tableLength = directory.Tables[i].Length;
			// Every table must lie wholly within the given length before any of it is read.
			if (size < offset || size < tableLength || size < offset + tableLength)
			{
				return null;
			}
			string tag = System.Text.Encoding.ASCII.GetString(directory.Tables[i].Tag);
			if (tag == "cmap")
			{
				// 96 bytes is what FontHeader.Read consumes when the four vendor id chars take one
				// byte each.
				if (size < offset + 96)
				{
					return null;
				}
				hasFontHeader = true;
				FontHeader header = new FontHeader();
				stream.Seek(offset, SeekOrigin.Begin);
				header.Read(stream);
				fontFile.eysp = new byte[10];
				for (int j = 0; j < 10; j++)
				{
					fontFile.eysp[j] = header.Panose[j];
				}
				// Only bit 0 of the selection word is kept.
				fontFile.eysr = (byte)(header.Selection & 1);
				fontFile.eyss = (ushort)header.GlyphCount;
				fontFile.eyst = 0;
				fontFile.eysv = new uint[4];
				for (int k = 0; k < 4; k++)
				{
					fontFile.eysv[k] = header.UnicodeRanges[k];
				}
				fontFile.eysw = new uint[2];
				for (int l = 0; l < 2; l++)
				{
					fontFile.eysw[l] = header.CodePageRanges[l];
				}
			}
			else if (tag == "loca")
			{
				// 54 bytes is what MetricsHeader.Read consumes.
				if (size < offset + 54)
				{
					return null;
				}
				hasMetricsHeader = true;
				MetricsHeader metricsHeader = new MetricsHeader();
				stream.Seek(offset, SeekOrigin.Begin);
				metricsHeader.Read(stream);
				fontFile.eysx = metricsHeader.ChecksumAdjustment;
			}
			else if (tag == "head")
			{
				// The name table header is three 16-bit words: format, count and string offset.
				if (size < offset + 6)
				{
					return null;
				}
				hasNameTable = true;
				NameTable2 nameTable = new NameTable2();
				stream.Seek(offset, SeekOrigin.Begin);
				nameTable.Read(stream);
				for (int m = 0; m < nameTable.Count; m++)
				{
					// Record m ends 6 + (m + 1) * 12 bytes into the table, so for m = 0 that is
					// 18.
					if (size < offset + 6 + (m + 1) * 12)
					{
						return null;
					}
					NameRecord record = nameTable.Records[m];
					// Only Windows platform, Unicode BMP encoding, US English (1033) names are
					// taken, as the TrueType name table defines these ids.
					if (record.PlatformId == 3 && record.EncodingId == 1 && record.LanguageId == 1033)
					{
						// A string starts at the table offset plus the string area offset plus the
						// record's own offset.
						if (size < offset + nameTable.StringOffset + record.Offset + record.Length)
						{
							return null;
						}
						ushort recordLength = record.Length;
						stream.Seek(offset + nameTable.StringOffset + record.Offset, SeekOrigin.Begin);
						BinaryReader binaryReader = new BinaryReader(stream);
						Word16[] text = new Word16[recordLength];
						for (int n = 0; n < recordLength; n++)
						{
							// Slots that would read past the end of the stream keep their default
							// value.
							if (binaryReader.BaseStream.Length - binaryReader.BaseStream.Position >= 2)
							{
								text[n] = binaryReader.ReadUInt16();
							}
						}
						ushort nameId = record.NameId;
						// Name ids 1, 2, 4 and 5 are family, subfamily, full name and version.
						// When several matching records share an id, the last one wins.
						switch (nameId)
						{
						case 1:
							familyLength = recordLength;
							family = text;
							break;
						case 2:
							styleLength = recordLength;
							style = text;
							break;
						case 4:
							fullNameLength = recordLength;
							fullName = text;
							break;
						case 5:
							versionLength = recordLength;
							version = text;
							break;
						}
					}
				}
			}
			// Once all three tables have been seen, the remaining directory entries are skipped.
			if (hasFontHeader && hasMetricsHeader && hasNameTable)
			{
				break;
			}
		}
		// The fields set from here on are fixed and do not depend on the font.
		fontFile.eysq = 1;
		fontFile.eysu = 20556;
		fontFile.eysy = new uint[4];
		fontFile.eysy[0] = 0u;
		fontFile.eysy[1] = 0u;
		fontFile.eysy[2] = 0u;
		fontFile.eysy[3] = 0u;
		fontFile.eysz = 0;
		// A name that was never found keeps length 0 and a null array, which WordsToBytes turns
		// into an empty array.
		fontFile.eyta = familyLength;
		fontFile.eytb = WordsToBytes(family, familyLength);
		fontFile.eytd = styleLength;
		fontFile.eyte = WordsToBytes(style, styleLength);
		fontFile.eytg = versionLength;
		fontFile.eyth = WordsToBytes(version, versionLength);
		fontFile.eytj = fullNameLength;
		fontFile.eytk = WordsToBytes(fullName, fullNameLength);
		// The total is 100 plus the four name lengths plus the font length. For names of 14, 8, 22
		// and 30 and a 50000-byte font, that gives 50174.
		fontFile.eysl = (uint)(100 + familyLength + styleLength + versionLength + fullNameLength) + length;
		return fontFile;
	}

	/// <summary>
	/// Field order mirrors the order Read consumes, so moving one read shifts every later field.
	/// Only GlyphCount, Selection, Panose and the range arrays are used outside.
	/// </summary>
	private sealed class FontHeader
	{
		private Word16 Version;

		private Word16 AverageCharWidth;

		internal Word16 GlyphCount;

		private Word16 WidthClass;

		private Word16 TypeFlags;

		private Word16 SubscriptXSize;

		private Word16 SubscriptYSize;

		private Word16 SubscriptXOffset;

		private Word16 SubscriptYOffset;

		private Word16 SuperscriptXSize;

		private Word16 SuperscriptYSize;

		private Word16 SuperscriptXOffset;

		private Word16 SuperscriptYOffset;

		private Word16 StrikeoutSize;

		private Word16 StrikeoutPosition;

		private Word16 FamilyClass;

		internal Word16 Selection;

		private Word16 FirstCharIndex;

		private Word16 LastCharIndex;

		private Word16 TypoAscender;

		private Word16 TypoDescender;

		private Word16 TypoLineGap;

		private Word16 WinAscent;

		private Word16 WinDescent;

		private Word16 XHeight;

		private Word16 CapHeight;

		private Word16 DefaultChar;

		private Word16 BreakChar;

		private Word16 MaxContext;

		internal byte[] Panose = new byte[10];

		internal readonly DWord[] UnicodeRanges = new DWord[4];

		private char[] VendorId = new char[4];

		internal readonly DWord[] CodePageRanges = new DWord[2];

		internal void Read(Stream stream)
		{
			// The reader is left undisposed, since disposing it would close the shared stream.
			BinaryReader binaryReader = new BinaryReader(stream);
			Version = binaryReader.ReadUInt16();
			AverageCharWidth = binaryReader.ReadUInt16();
			GlyphCount = binaryReader.ReadUInt16();
			WidthClass = binaryReader.ReadUInt16();
			TypeFlags = binaryReader.ReadUInt16();
			SubscriptXSize = binaryReader.ReadUInt16();
			SubscriptYSize = binaryReader.ReadUInt16();
			SubscriptXOffset = binaryReader.ReadUInt16();
			SubscriptYOffset = binaryReader.ReadUInt16();
			SuperscriptXSize = binaryReader.ReadUInt16();
			SuperscriptYSize = binaryReader.ReadUInt16();
			SuperscriptXOffset = binaryReader.ReadUInt16();
			SuperscriptYOffset = binaryReader.ReadUInt16();
			StrikeoutSize = binaryReader.ReadUInt16();
			StrikeoutPosition = binaryReader.ReadUInt16();
			FamilyClass = binaryReader.ReadUInt16();
			Panose = binaryReader.ReadBytes(10);
			for (int i = 0; i < 4; i++)
			{
				UnicodeRanges[i] = binaryReader.ReadUInt32();
			}
			VendorId = binaryReader.ReadChars(4);
			Selection = binaryReader.ReadUInt16();
			FirstCharIndex = binaryReader.ReadUInt16();
			LastCharIndex = binaryReader.ReadUInt16();
			TypoAscender = binaryReader.ReadUInt16();
			TypoDescender = binaryReader.ReadUInt16();
			TypoLineGap = binaryReader.ReadUInt16();
			WinAscent = binaryReader.ReadUInt16();
			WinDescent = binaryReader.ReadUInt16();
			// The code page ranges sit between WinDescent and XHeight, not next to the unicode
			// ranges.
			for (int j = 0; j < 2; j++)
			{
				CodePageRanges[j] = binaryReader.ReadUInt32();
			}
			XHeight = binaryReader.ReadUInt16();
			CapHeight = binaryReader.ReadUInt16();
			DefaultChar = binaryReader.ReadUInt16();
			BreakChar = binaryReader.ReadUInt16();
			MaxContext = binaryReader.ReadUInt16();
		}
	}

	/// <summary>
	/// One 16-byte directory entry: tag, checksum, offset and length.
	/// </summary>
	private sealed class TableRecord
	{
		internal DWord Tag;

		private DWord Checksum;

		internal DWord Offset;

		internal DWord Length;

		internal void Read(Stream stream)
		{
			BinaryReader binaryReader = new BinaryReader(stream);
			Tag = binaryReader.ReadUInt32();
			Checksum = binaryReader.ReadUInt32();
			Offset = binaryReader.ReadUInt32();
			Length = binaryReader.ReadUInt32();
		}
	}

	/// <summary>
	/// The 12-byte offset table header, followed by TableCount entries read consecutively from the
	/// stream's current position.
	/// </summary>
	private sealed class TableDirectory
	{
		private uint Version;

		internal Word16 TableCount;

		private Word16 SearchRange;

		private Word16 EntrySelector;

		private Word16 RangeShift;

		internal TableRecord[] Tables;

		internal void Read(Stream stream)
		{
			BinaryReader binaryReader = new BinaryReader(stream);
			Version = binaryReader.ReadUInt32();
			TableCount = binaryReader.ReadUInt16();
			SearchRange = binaryReader.ReadUInt16();
			EntrySelector = binaryReader.ReadUInt16();
			RangeShift = binaryReader.ReadUInt16();
			Tables = new TableRecord[TableCount];
			for (int i = 0; i < TableCount; i++)
			{
				TableRecord record = new TableRecord();
				record.Read(stream);
				Tables[i] = record;
			}
		}
	}

	/// <summary>
	/// Reads the 6-byte header and then all Count 12-byte records consecutively.
	/// </summary>
	private sealed class NameTable2
	{
		internal Word16 format;

		internal Word16 Count;

		internal Word16 StringOffset;

		internal NameRecord[] Records;

		internal void Read(Stream stream)
		{
			BinaryReader binaryReader = new BinaryReader(stream);
			format = binaryReader.ReadUInt16();
			Count = binaryReader.ReadUInt16();
			StringOffset = binaryReader.ReadUInt16();
			Records = new NameRecord[(int)Count];
			for (int i = 0; i < Count; i++)
			{
				NameRecord record = new NameRecord();
				record.Read(stream);
				Records[i] = record;
			}
		}
	}

	/// <summary>
	/// One 12-byte name record. Length and Offset locate its string relative to the string area.
	/// </summary>
	private sealed class NameRecord
	{
		internal Word16 PlatformId;

		internal Word16 EncodingId;

		internal Word16 LanguageId;

		internal Word16 NameId;

		internal Word16 Length;

		internal Word16 Offset;

		internal void Read(Stream stream)
		{
			BinaryReader binaryReader = new BinaryReader(stream);
			PlatformId = binaryReader.ReadUInt16();
			EncodingId = binaryReader.ReadUInt16();
			LanguageId = binaryReader.ReadUInt16();
			NameId = binaryReader.ReadUInt16();
			Length = binaryReader.ReadUInt16();
			Offset = binaryReader.ReadUInt16();
		}
	}

	/// <summary>
	/// A 54-byte header table, of which ParseFile uses only ChecksumAdjustment.
	/// </summary>
	private sealed class MetricsHeader
	{
		private uint Version;

		private uint FontRevision;

		internal DWord ChecksumAdjustment;

		private DWord MagicNumber;

		private Word16 Flags;

		private Word16 UnitsPerEm;

		private readonly uint[] Created = new uint[2];

		private readonly uint[] Modified = new uint[2];

		private Word16 XMin;

		private Word16 YMin;

		private Word16 XMax;

		private Word16 YMax;

		private Word16 MacStyle;

		private Word16 LowestRecPpem;

		private Word16 FontDirectionHint;

		private Word16 IndexToLocFormat;

		private Word16 GlyphDataFormat;

		internal void Read(Stream stream)
		{
			BinaryReader binaryReader = new BinaryReader(stream);
			Version = binaryReader.ReadUInt32();
			FontRevision = binaryReader.ReadUInt32();
			ChecksumAdjustment = binaryReader.ReadUInt32();
			MagicNumber = binaryReader.ReadUInt32();
			Flags = binaryReader.ReadUInt16();
			UnitsPerEm = binaryReader.ReadUInt16();
			for (int i = 0; i < 2; i++)
			{
				Created[i] = binaryReader.ReadUInt32();
			}
			for (int j = 0; j < 2; j++)
			{
				Modified[j] = binaryReader.ReadUInt32();
			}
			XMin = binaryReader.ReadUInt16();
			YMin = binaryReader.ReadUInt16();
			XMax = binaryReader.ReadUInt16();
			YMax = binaryReader.ReadUInt16();
			MacStyle = binaryReader.ReadUInt16();
			LowestRecPpem = binaryReader.ReadUInt16();
			FontDirectionHint = binaryReader.ReadUInt16();
			IndexToLocFormat = binaryReader.ReadUInt16();
			GlyphDataFormat = binaryReader.ReadUInt16();
		}
	}
}
