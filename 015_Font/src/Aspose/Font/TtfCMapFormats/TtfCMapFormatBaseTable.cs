/*
 * Base class for cmap subtables: it holds the parent cmap table and the platform and encoding
 * identifiers, and provides do-nothing or empty defaults for reading, serializing, editing
 * mappings and looking up glyphs. Each format class overrides the members it supports, so a base
 * instance maps every code to 0 and reports no codes.
 */
namespace Aspose.Font.TtfCMapFormats
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    using Aspose.Font.Ttf;
    using Aspose.Font.TtfTables;

    /// <summary>
    /// CMapping subtable base class.
    /// Defines basic methods and properties for
    /// CMapping subtables classes.
    /// </summary>
    public class TtfCMapFormatBaseTable
    {
        /// <summary>
        /// Parent CMAP.
        /// </summary>
        private TtfCMapTable parentTable;

        /// <summary>
        /// Initializes a new instance of the <see cref="TtfCMapFormatBaseTable" /> class.
        /// </summary>
        /// <param name="parentTable">Parent table.</param>
        internal TtfCMapFormatBaseTable(TtfCMapTable parentTable)
        {
            // The parent table is what GetCMapTable returns; the format classes call it, for
            // example, to ask whether the font is non-symbol.
            this.parentTable = parentTable;
        }

        /// <summary>
        /// The one-argument constructor leaves both identifiers at 0; this one sets them after the
        /// parent is stored.
        /// </summary>
        internal TtfCMapFormatBaseTable(ushort platformID, ushort platformSpecificID, TtfCMapTable parentTable)
            : this(parentTable)
        {
            this.PlatformId = platformID;
            this.PlatformSpecificId = platformSpecificID;
        }

        internal TtfCMapTable GetCMapTable()
        {
            return this.parentTable;
        }

        /// <summary>
        /// Gets platform ID.
        /// The type of platform.
        /// </summary>
        public ushort PlatformId { get; private set; }

        internal void SetPlatformId(ushort value)
        {
            this.PlatformId = value;
        }

        /// <summary>
        /// Gets platform specific id.
        /// Platform-specific encoding identifier.
        /// </summary>
        public ushort PlatformSpecificId { get; private set; }

        internal void SetPlatformSpecificId(ushort value)
        {
            this.PlatformSpecificId = value;
        }

        internal virtual void ReadData(BinaryFontReader ttfReader)
        {
        }

        internal virtual void Serialize(out byte[] data, out uint length)
        {
            data = new byte[0];
            length = 0;
        }

        /// <summary>
        /// False only for platform 3 with specific ID 4; any other pair gives true.
        /// </summary>
        internal bool IsNotWindowsUcs4()
        {
            return (this.PlatformId != 3) || (this.PlatformSpecificId != 4);
        }

        /// <summary>
        /// For platform 3 with specific ID 4, the character's UTF-16 bytes are converted to the
        /// encoding named by the decoded string. Any other pair returns the character's two bytes
        /// in the machine's byte order, as BitConverter produces them.
        /// </summary>
        internal byte[] EncodeChar(char character)
        {
            if ((this.PlatformId == 3) && (this.PlatformSpecificId == 4))
            {
                Encoding ucs4encooding = Encoding.GetEncoding(StringDecoder.GetString(1905195002));
                byte[] b = Encoding.Unicode.GetBytes(new char[] { character });
                return Encoding.Convert(Encoding.Unicode, ucs4encooding, b);
            }

            return BitConverter.GetBytes((short)character);
        }

        internal virtual void AddCodeMapping(uint charCode, uint glyphIndex)
        {
        }

        internal virtual void RemoveCode(uint charCode)
        {
        }

        /// <summary>
        /// Default lookup: every code maps to glyph 0.
        /// </summary>
        public virtual uint GetGlyphIndex(uint charCode)
        {
            return 0;
        }

        public virtual List<uint> GetAllCodes()
        {
            return new List<uint>();
        }

        internal virtual void MapAllCodes()
        {
        }

        internal virtual void SetOwner(TtfCMapTable.SubtableEntry table)
        {
        }
    }
}
