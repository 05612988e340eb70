/*
 * Reads a TrueType font's name table to build a FontDefinition that holds full names (name ID 4)
 * and PostScript names (name ID 6), each keyed by language ID, marked as TTF and tied to the
 * source's file definition. Load wraps unexpected errors as aoy, passes FontException through
 * unchanged, and in non-strict mode turns an early end of stream into a return of the current
 * definition.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Font;
using Aspose.Font.Exceptions;
using Aspose.Font.MultiLanguageString;
using Aspose.Font.Sources;
using Aspose.Font.TtfTables;

internal sealed class FontDefinitionLoader : FontLoaderBase2
{
	/// <summary>
	/// Reads name records from a buffer filled in a single read; each record is six big-endian
	/// 16-bit words: platform, encoding, language, name ID, length and offset.
	/// </summary>
	private sealed class NameRecordReader
	{
		public ushort PlatformId;

		public ushort EncodingId;

		public ushort LanguageId;

		public ushort NameId;

		public int Length;

		public int Offset;

		private BinaryFontReader reader;

		private byte[] buffer;

		private int position;

		public NameRecordReader(BinaryFontReader fontReader)
		{
			reader = fontReader;
		}

		public void LoadBuffer(int nameRecordsCount)
		{
			// Six 16-bit words make 12 bytes per record, so for example 5 records load 60 bytes.
			int num = 12 * nameRecordsCount;
			buffer = new byte[num];
			reader.ReadBytesInto(num, buffer, 0);
			// The position is reset so the first ReadRecord starts at the first record of the new
			// buffer.
			position = 0;
		}

		public void ReadRecord()
		{
			PlatformId = (ushort)ReadWord();
			EncodingId = (ushort)ReadWord();
			LanguageId = (ushort)ReadWord();
			NameId = (ushort)ReadWord();
			Length = ReadWord();
			Offset = ReadWord();
		}

		private int ReadWord()
		{
			// Big-endian: bytes 1 and 2 give 1 * 256 + 2 = 258. Results lie between 0 and 65535,
			// so they fit in an int without becoming negative.
			int result = (buffer[position] << 8) + buffer[position + 1];
			position += 2;
			return result;
		}
	}

	private StreamSource fontSource;

	private FontDefinition fontDefinition;

	public FontDefinition Load(StreamSource source)
	{
		try
		{
			fontSource = source;
			Prepare();
			ReadNames();
			return fontDefinition;
		}
		catch (EndOfStreamException innerException)
		{
			// When the stream ends early and parsing is not strict, the exception is swallowed and
			// the field is returned as it stands, which is null unless a ReadNames call on this
			// instance has completed.
			if (FontEnvironment.Current.Strictness == FontEnvironment.ParsingStrictness.Strict)
			{
				throw new aoy("The font file does not contain a font descriptor.", innerException);
			}
		}
		catch (FontException)
		{
			// FontException is rethrown unchanged so that it is not wrapped in aoy by the general
			// handler below.
			throw;
		}
		catch (Exception innerException2)
		{
			throw new aoy("The font file does not contain a font descriptor.", innerException2);
		}
		return fontDefinition;
	}

	private void Prepare()
	{
	}

	private void ReadNames()
	{
		using BinaryFontReader fontReader = new BinaryFontReader(fontSource);
		TtfTableRepository repository = TtfTableRepository.nkx();
		fontReader.SeekTo(fontSource.Offset);
		repository.nkz(fontReader.ReadTableHeader());
		Dictionary<ushort, string> dictionary = new Dictionary<ushort, string>();
		Dictionary<ushort, string> dictionary2 = new Dictionary<ushort, string>();
		NameRecordReader recordReader = new NameRecordReader(fontReader);
		for (int i = 0; i < repository.nky().cza(); i++)
		{
			// Each pass reads one 16-byte table record: a 4-byte tag, a 32-bit checksum that is
			// skipped, then the table's offset and length.
			string text = fontReader.ReadAscii(4);
			fontReader.ReadUInt32();
			uint num = fontReader.ReadUInt32();
			uint num2 = fontReader.ReadUInt32();
			// The tag is lowercased and trimmed before the comparison, so a padded tag still
			// matches; a name table of zero length is skipped.
			if (!(text.ToLower().Trim() == TtfNameTable.Tag) || num2 == 0)
			{
				continue;
			}
			// The table offset is absolute within the file; once the reader seeks there it has
			// left the table directory, and the loop stops after this table.
			fontReader.SeekTo(num);
			// Skips the format field; the next two words are the record count and the offset of
			// string storage relative to the table start.
			fontReader.ReadUInt16();
			ushort count = fontReader.ReadUInt16();
			ushort num3 = fontReader.ReadUInt16();
			// All count records are loaded in one read; the string reads that follow move the
			// shared reader, and ReadNameString puts its position back.
			recordReader.LoadBuffer(count);
			for (int j = 0; j < count; j++)
			{
				recordReader.ReadRecord();
				if (recordReader.NameId == 4)
				{
					string text2 = ReadNameString(fontReader, num, recordReader.PlatformId, recordReader.LanguageId, recordReader.EncodingId, num3, recordReader.Offset, recordReader.Length);
					// The first non-empty string for each language is kept; later records with the
					// same language are ignored, and records from another platform come back empty
					// and are dropped.
					if (!string.IsNullOrEmpty(text2) && !dictionary.ContainsKey(recordReader.LanguageId))
					{
						dictionary.Add(recordReader.LanguageId, text2);
					}
				}
				else if (recordReader.NameId == 6)
				{
					string text3 = ReadNameString(fontReader, num, recordReader.PlatformId, recordReader.LanguageId, recordReader.EncodingId, num3, recordReader.Offset, recordReader.Length);
					if (!string.IsNullOrEmpty(text3) && !dictionary2.ContainsKey(recordReader.LanguageId))
					{
						dictionary2.Add(recordReader.LanguageId, text3);
					}
				}
			}
			// Only the first name table that matches is read.
			break;
		}
		MultiLanguageString multiLanguageString = new MultiLanguageString();
		MultiLanguageString multiLanguageString2 = new MultiLanguageString();
		foreach (ushort key in dictionary.Keys)
		{
			multiLanguageString.AddLanguageString(dictionary[key], key);
		}
		foreach (ushort key2 in dictionary2.Keys)
		{
			multiLanguageString2.AddLanguageString(dictionary2[key2], key2);
		}
		// If no name table was found, both multi-language strings stay empty, but a definition is
		// still built.
		fontDefinition = new FontDefinition(multiLanguageString, multiLanguageString2, FontType.TTF, new FontFileDefinition(fontSource));
	}

	/// <summary>
	/// Returns an empty string for any record whose platform differs from the environment's current
	/// platform ID. Otherwise it reads stLen bytes at table offset plus storage offset plus record
	/// offset, then restores the reader's position; for example, a table at 1000 with storage at
	/// 200 and a record offset of 30 is read from 1230.
	/// </summary>
	private static string ReadNameString(BinaryFontReader fontReader, uint offset, ushort platform, ushort languageId, ushort encodingId, ushort storageOffset, int stOffset, int stLen)
	{
		string result = string.Empty;
		if (platform != FontEnvironment.Current.CurrentPlatformId)
		{
			return result;
		}
		long position = fontReader.GetPosition();
		string value = "unicode";
		// Platforms 0 and 3 use "unicode"; platform 2 uses "ascii" for encoding 0, and every other
		// platform or encoding keeps the "unicode" default.
		if (platform == 0)
		{
			value = "unicode";
		}
		else if (platform == 3)
		{
			value = "unicode";
		}
		else if (platform == 2)
		{
			switch (encodingId)
			{
			case 0:
				value = "ascii";
				break;
			case 1:
				value = "unicode";
				break;
			case 2:
				value = "unicode";
				break;
			}
		}
		fontReader.SeekTo(offset + storageOffset + stOffset);
		result = fontReader.ReadStringRaw(stLen, value, true);
		fontReader.SeekTo(position);
		return result;
	}
}
