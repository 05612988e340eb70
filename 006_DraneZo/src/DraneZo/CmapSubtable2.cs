/*
 * Holds one character-map subtable's platform and encoding ids, its CharacterMapOptions table and
 * a language value, and gives derived types do-nothing virtual hooks for reading, writing, range
 * visits, lookups and glyph indexes. How a character is encoded depends on the id pair: platform 3
 * with encoding 4 goes through code page 1257, and any other pair yields the char's two raw bytes.
 */
using System;
using System.Text;

namespace DraneZo
{
	internal class CmapSubtable2
	{
		private ushort platformId;

		private ushort encodingId;

		private readonly CharacterMapOptions table;

		private readonly ushort language;

		/// <summary>
		/// Protected, so only derived types construct it; with this overload the platform and
		/// encoding ids stay 0 until set.
		/// </summary>
		protected CmapSubtable2(CharacterMapOptions table, ushort language)
		{
			this.table = table;
			this.language = language;
		}

		protected CmapSubtable2(ushort platformId, ushort encodingId, CharacterMapOptions table, ushort language) : this(table, language)
		{
			this.platformId = platformId;
			this.encodingId = encodingId;
		}

		internal CharacterMapOptions GetTable()
		{
			return this.table;
		}

		internal ushort GetPlatformId()
		{
			return this.platformId;
		}

		internal void SetPlatformId(ushort value)
		{
			this.platformId = value;
		}

		internal ushort GetEncodingId()
		{
			return this.encodingId;
		}

		internal void SetEncodingId(ushort value)
		{
			this.encodingId = value;
		}

		internal ushort GetLanguage()
		{
			return this.language;
		}

		/// <summary>
		/// The base hooks do nothing, Lookup returns null and GetGlyphIndex returns 0, so a type
		/// that doesn't override them reports no mapping.
		/// </summary>
		internal virtual void Visit(BigEndianReader2 reader)
		{
		}

		internal virtual void Visit(SettingsWriter writer)
		{
		}

		internal virtual void VisitRange(ushort start, ushort end)
		{
		}

		internal virtual CharacterMapResult Lookup(CharacterMapFilter filter)
		{
			return null;
		}

		internal bool IsNotWindowsUnicode()
		{
			// True for every id pair except platform 3 with encoding 4, the same pair EncodeChar
			// singles out.
			return this.platformId != 3 || this.encodingId != 4;
		}

		internal byte[] EncodeChar(char value)
		{
			if (this.platformId == 3 && this.encodingId == 4)
			{
				Encoding encoding = Encoding.GetEncoding(1257);
				byte[] bytes = Encoding.Unicode.GetBytes(new char[]
				{
					value
				});
				// Encoding.Convert sends characters the code page can't hold through that
				// encoding's fallback, so the result may be a replacement byte.
				return Encoding.Convert(Encoding.Unicode, encoding, bytes);
			}
			// Two bytes in machine byte order, e.g. 'A' (0x41) gives 41 00 on a little-endian
			// machine.
			return BitConverter.GetBytes((short)value);
		}

		public virtual int GetGlyphIndex(char value)
		{
			return 0;
		}
	}
}
