using Aspose.Font.Exceptions;
using Aspose.Font.Ttf;
using System;
using System.IO;

namespace Aspose.Font.TtfTables
{
    /// <summary>
    /// OS/2 table provides
    /// a number of metrics which are used by Windows to select and utilize the appropriate fonts for the user.
    /// </summary>
    /// <remarks>
    /// <see href ="https://www.microsoft.com/typography/otspec/os2.htm"/>
    /// </remarks>
    public class TtfOs2Table : TtfTableBase
    {
        /// <summary>
        /// Version of OS/2 table.
        /// </summary>
        private ushort version;
        /// <summary>
        /// Average character width
        /// </summary>
        private short xAvgCharWidth;
        /// <summary>
        /// WeightClass parameter
        /// </summary>
        private ushort usWeightClass;
        /// <summary>
        /// WidthClass parameter
        /// </summary>
        private ushort usWidthClass;
        /// <summary>
        /// Type flags
        /// </summary>
        private ushort fsType;
        /// <summary>
        /// Subscript horizontal font size
        /// </summary>
        private short ySubscriptXSize;
        /// <summary>
        /// Subscript vertical font size
        /// </summary>
        private short ySubscriptYSize;
        /// <summary>
        /// Subscript x offset
        /// </summary>
        private short ySubscriptXOffset;
        /// <summary>
        /// Subscript y offset
        /// </summary>
        private short ySubscriptYOffset;
        /// <summary>
        /// Superscript horizontal font size
        /// </summary>
        private short ySuperscriptXSize;
        /// <summary>
        /// Superscript vertical font size
        /// </summary>
        private short ySuperscriptYSize;
        /// <summary>
        /// Superscript x offset
        /// </summary>
        private short ySuperscriptXOffset;
        /// <summary>
        /// Superscript y offset
        /// </summary>
        private short ySuperscriptYOffset;
        /// <summary>
        /// Strikeout size
        /// </summary>
        private short yStrikeoutSize;
        /// <summary>
        /// Strikeout position
        /// </summary>
        private short yStrikeoutPosition;
        /// <summary>
        /// Font-family class and subclass
        /// </summary>
        private short sFamilyClass;
        /// <summary>
        /// 10 bytes series of number used to describe the visual characteristics of a given typeface
        /// </summary>
        private byte[] panose = new byte[10];
        /// <summary>
        /// Unicode Character Range
        /// </summary>
        private UInt32[] ulUnicodeRange = new UInt32[4];
        /// <summary>
        /// 4 character font vendor identification
        /// </summary>
        private byte[] achVendId = new byte[4];
        /// <summary>
        /// Font selection flags
        /// </summary>
        private ushort fsSelection;
        /// <summary>
        /// The minimum Unicode index in this font
        /// </summary>
        private ushort usFirstCharIndex;
        /// <summary>
        /// The maximum Unicode index in this font
        /// </summary>
        private ushort usLastCharIndex;
        /// <summary>
        /// Typographic ascender
        /// </summary>
        private short sTypoAscender;
        /// <summary>
        /// Typographic descender
        /// </summary>
        private short sTypoDescender;
        /// <summary>
        /// Typographic line spacing gap
        /// </summary>
        private short sTypoLineGap;
        /// <summary>
        /// Windows ascender
        /// </summary>
        private ushort usWinAscent;
        /// <summary>
        /// Windows descender
        /// </summary>
        private ushort usWinDescent;
        /// <summary>
        /// Code page character range.
        /// </summary>
        private UInt32[] ulCodePageRange = new UInt32[2];
        /// <summary>
        /// Height of the lowercase "x"
        /// </summary>
        private short sxHeight;
        /// <summary>
        /// Height of a capital letter
        /// </summary>
        private short sCapHeight;
        /// <summary>
        /// Default character
        /// </summary>
        private ushort usDefaultChar;
        /// <summary>
        /// Break character
        /// </summary>
        private ushort usBreakChar;
        /// <summary>
        /// Maximum context
        /// </summary>
        private ushort usMaxContext;
        /// <summary>
        /// Lower value for Optical point size
        /// </summary>
        private ushort usLowerOpticalPointSize;
        /// <summary>
        /// Upper value for Optical point size
        /// </summary>
        private ushort usUpperOpticalPointSize;

        /// <summary>
        /// Builds a table for a font that has no OS/2 data of its own. The defaults describe
        /// version 3, and the metric defaults are in font units.
        /// </summary>
        internal TtfOs2Table(TtfTableRepository ttfTableRepository, Ttf.TtfFont ttfFont)
            : base(ttfTableRepository, ttfFont)
        {
            version = 3; //Version
            fsSelection = 0x0040;
            fsType = 8;
            sCapHeight = 0;
            sFamilyClass = 0;

            sTypoAscender = 1434;
            sTypoDescender = -410;
            sTypoLineGap = 205;

            sxHeight = 1024;
            usBreakChar = 32;
            usDefaultChar = 0;
            usFirstCharIndex = 32;
            usLastCharIndex = 64258;
            usMaxContext = 0;

            usWeightClass = 400;
            usWidthClass = 5;

            usWinAscent = 1716;
            usWinDescent = 418;

            xAvgCharWidth = 1072;
            yStrikeoutPosition = 530;
            yStrikeoutSize = 0x66;

            ySubscriptXOffset = 0;
            ySubscriptXSize = 1434;
            ySubscriptYOffset = 283;

            ySubscriptYSize = 1331;
            ySuperscriptXOffset = 0;
            ySuperscriptXSize = 1434;

            ySuperscriptYOffset = 977;
            ySuperscriptYSize = 1331;

            // Only the listed entries are set. The remaining range entries, the other panose bytes
            // and achVendId keep their array defaults of zero.
            ulCodePageRange[0] = 0x0000;
            ulCodePageRange[1] = 0x0000;
            ulUnicodeRange[0] = 0x00000000;
            ulUnicodeRange[1] = 0x00000000;
            // panose bytes 1 and 3 to 9 stay zero.
            panose[0] = 2;
            panose[2] = 5;
        }

        /// <summary>
        /// Creates a table that is filled later by Read from the stored record. Until then, every
        /// field holds its type default.
        /// </summary>
        internal TtfOs2Table(TableRecord3 record, UInt32 offset, UInt32 size, UInt32 checkSum)
            : base(record, offset, size, checkSum)
        {
        }

        /// <summary>
        /// Rescales the vertical, width, strikeout and script metrics in place. sTypoLineGap,
        /// sCapHeight, the character indices and the weight and width classes are not touched.
        /// Calling this twice scales twice, since the factor is rebuilt from the current ascender
        /// each time.
        /// </summary>
        internal void Scale(Int16 newUnitsPerEm)
        {
            // A zero ascender would make the scale factor a division by zero. In that case the
            // table is left unscaled and no value changes.
            if (sTypoAscender == 0)
                return;

            // The factor maps the current typographic ascender onto the new em size, so afterwards
            // sTypoAscender comes out at about newUnitsPerEm. For example, with the constructor
            // defaults and newUnitsPerEm = 1000 the scale is 1000 / 1434 ≈ 0.6974. That turns
            // sTypoDescender -410 into -285 and usWinAscent 1716 into 1196, because the casts
            // truncate toward zero rather than round.
            float scale = (float)newUnitsPerEm / sTypoAscender;
            sTypoAscender = (short)(sTypoAscender * scale);
            sTypoDescender = (short)(sTypoDescender * scale);
            sxHeight = (short)(sxHeight * scale);
            usWinAscent = (ushort)(usWinAscent * scale);
            usWinDescent = (ushort)(usWinDescent * scale);
            xAvgCharWidth = (short)(xAvgCharWidth * scale);
            yStrikeoutPosition = (short)(yStrikeoutPosition * scale);
            yStrikeoutSize = (short)(yStrikeoutSize * scale);

            ySubscriptXOffset = (short)(ySubscriptXOffset * scale);
            ySubscriptXSize = (short)(ySubscriptXSize * scale);
            ySubscriptYOffset = (short)(ySubscriptYOffset * scale);

            ySubscriptYSize = (short)(ySubscriptYSize * scale);
            ySuperscriptXOffset = (short)(ySuperscriptXOffset * scale);
            ySuperscriptXSize = (short)(ySuperscriptXSize * scale);

            ySuperscriptYOffset = (short)(ySuperscriptYOffset * scale);
            ySuperscriptYSize = (short)(ySuperscriptYSize * scale);
        }

        #region TTF Properties.

        /// <summary>
        /// Gets main tag for Os2Table.
        /// </summary>
        public static string Tag { get { return "OS/2"; } }

        /// <summary>
        /// Version of OS/2 table.
        /// </summary>
        public ushort Version { get { return version; } }

        /// <summary>
        /// The Average Character Width parameter specifies the arithmetic average
        /// of the escapement (width) of all non-zero width glyphs in the font. If
        /// your character frequency data indicates that a set of Latin text is
        /// 40% 'e', 20% 'o', 10% 't', 10% 'a', and 20% 'n', you could determine (using
        /// measurements from your font) your expected average width as:
        ///     .4 * width(e) + .2 * width(o) + .1 * width(t) + .1 * width(a) + .2 * width(n).
        /// This measurement represents the weighted average of a representative
        /// sample of Latin text.
        /// </summary>
        public Int16 XAvgCharWidth { get { return xAvgCharWidth; } }

        /// <summary>
        /// Indicates the visual weight (degree of blackness or thickness of
        /// strokes) of the characters in the font. Values from 1 to 1000 are valid.
        /// </summary>
        public ushort USWeightClass { get { return usWeightClass; } }

        /// <summary>
        /// None of the internal setters below check ranges. A value written here goes into the
        /// serialized table as it is.
        /// </summary>
        internal void SetUsWeightClass(ushort value) { usWeightClass = value; }

        /// <summary>
        /// Indicates a relative change from the normal aspect ratio (width to height
        /// ratio) as specified by a font designer for the glyphs in a font.
        /// Specify 0 for the normal (medium) aspect ratio.
        /// Values 1 through 4 are variations of the normal aspect ratio in which the
        /// width of glyphs has been decreased in ratio to the height of the glyphs.
        /// Values 6 through 9 represent variations in which the width of the glyphs
        /// has been increased with respect to the height. The slope of the aspect
        /// change does not need to be linear, but aspect should increase with
        /// each numeric increase. OS/2 substitutes 1 (Ultra Condensed) with a
        /// 5 (normal). By default, Apple substitutes 1 (Ultra-Condensed) with 3 (Condensed).
        ///
        /// 1 = Ultra-condensed 2 = Extra-condensed   3 = Condensed   4 = Semi-condensed
        /// 5 = Medium (normal) 6 = Semi-expanded     7 = Expanded    8 = Extra-expanded
        /// 9 = Ultra-expanded
        /// </summary>
        public ushort USWidthClass { get { return usWidthClass; } }

        internal void SetUsWidthClass(ushort value) { usWidthClass = value; }

        /// <summary>
        /// Set bits are used to indicate font embedding licensing rights.
        /// </summary>
        public ushort FSType { get { return fsType; } }

        internal void SetFsType(ushort value) { fsType = value; }

        /// <summary>
        /// Horizontal size of subscripts
        /// </summary>
        public Int16 YSubscriptXSize { get { return ySubscriptXSize; } }

        /// <summary>
        /// Vertical size of subscripts
        /// </summary>
        public Int16 YSubscriptYSize { get { return ySubscriptYSize; } }

        /// <summary>
        /// Horizontal offset for subscripts
        /// </summary>
        public Int16 YSubscriptXOffset { get { return ySubscriptXOffset; } }

        /// <summary>
        /// Vertical offset for subscripts
        /// </summary>
        public Int16 YSubscriptYOffset { get { return ySubscriptYOffset; } }

        /// <summary>
        /// Horizontal size of superscripts
        /// </summary>
        public Int16 YSuperscriptXSize { get { return ySuperscriptXSize; } }

        /// <summary>
        /// Vertical size of superscripts
        /// </summary>
        public Int16 YSuperscriptYSize { get { return ySuperscriptYSize; } }

        /// <summary>
        /// Horizontal offset for superscripts
        /// </summary>
        public Int16 YSuperscriptXOffset { get { return ySuperscriptXOffset; } }

        /// <summary>
        /// Vertical offset for superscripts
        /// </summary>
        public Int16 YSuperscriptYOffset { get { return ySuperscriptYOffset; } }

        /// <summary>
        /// Width of the strikeout stroke
        /// </summary>
        public Int16 YStrikeoutSize { get { return yStrikeoutSize; } }

        /// <summary>
        /// Position of the strikeout stroke relative to the baseline
        /// </summary>
        public Int16 YStrikeoutPosition { get { return yStrikeoutPosition; } }

        /// <summary>
        /// This parameter is a classification of font-family design.
        /// The font class is a number, while font subclass is a different number,
        /// and they need to be divided into the high bits and low bits, high bits
        /// are the font class, the low bits is the font subclass.
        /// <see href ="http://www.microsoft.com/typography/otspec/ibmfc.htm"/>
        /// </summary>
        public Int16 SFamilyClass { get { return sFamilyClass; } }

        /// <summary>
        /// 10 bytes series of number used to describe the visual characteristics
        /// of a given typeface.
        /// </summary>
        public byte[] Panose { get { return panose; } }

        /// <summary>
        /// Stores the caller's array by reference and does not check its length.
        /// </summary>
        internal void SetPanose(byte[] value) { panose = value; }

        /// <summary>
        /// Unicode Character Range
        /// </summary>
        public UInt32[] ULUnicodeRange { get { return ulUnicodeRange; } }

        /// <summary>
        /// Rejects any array that is not exactly four elements long, because Serialize always
        /// writes indices 0 to 3. The array is stored by reference, so later changes made by the
        /// caller change this table.
        /// </summary>
        internal void SetUlUnicodeRange(UInt32[] value)
        {
            if (value.Length != 4)
                throw new FontAgrumentException("The argument have to be a Uint32[4] array");

            ulUnicodeRange = value;
        }

        /// <summary>
        /// Four-character identifier of the vendor.
        /// </summary>
        public byte[] AchVendId { get { return achVendId; } }

        /// <summary>
        /// This parameter is a bit field that contains information concerning the
        /// nature of the font patterns, should the font be subjected to any
        /// of the Windows or Macintosh font mapping schemes.
        /// </summary>
        public ushort FSSelection { get { return fsSelection; } }

        internal void SetFsSelection(ushort value) { fsSelection = value; }

        /// <summary>
        /// The minimum Unicode index in this font.
        /// </summary>
        public ushort USFirstCharIndex { get { return usFirstCharIndex; } }

        /// <summary>
        /// The maximum Unicode index in this font.
        /// </summary>
        public ushort USLastCharIndex { get { return usLastCharIndex; } }

        /// <summary>
        /// The typographic ascender for this font.
        /// </summary>
        public Int16 STypoAscender { get { return sTypoAscender; } }

        internal void SetSTypoAscender(Int16 value) { sTypoAscender = value; }

        /// <summary>
        /// The typographic descender for this font.
        /// </summary>
        public Int16 STypoDescender { get { return sTypoDescender; } }

        internal void SetSTypoDescender(Int16 value) { sTypoDescender = value; }

        /// <summary>
        /// The typographic line gap for this font.
        /// </summary>
        public Int16 STypoLineGap { get { return sTypoLineGap; } }

        /// <summary>
        /// The ascender metric for Windows. usWinAscent should be computed as
        /// the yMax for all characters in the Windows "ANSI" character set.
        /// </summary>
        public ushort USWinAscent { get { return usWinAscent; } }

        internal void SetUsWinAscent(ushort value) { usWinAscent = value; }

        /// <summary>
        /// The descender metric for Windows. it should be computed as the -yMin for
        /// all characters in the Windows "ANSI" character set.
        /// </summary>
        public ushort USWinDescent { get { return usWinDescent; } }

        internal void SetUsWinDescent(ushort value) { usWinDescent = value; }

        /// <summary>
        /// Code page character range.
        /// </summary>
        public UInt32[] ULCodePageRange { get { return ulCodePageRange; } }

        /// <summary>
        /// This parameter specifies the distance between the baseline and the top
        /// of the lowercase "x".
        /// </summary>
        public Int16 SXHeight { get { return sxHeight; } }

        internal void SetSxHeight(Int16 value) { sxHeight = value; }

        /// <summary>
        /// This parameter specifies the distance between the baseline and the top
        /// of a capital letter.
        /// </summary>
        public Int16 SCapHeight { get { return sCapHeight; } }

        internal void SetSCapHeight(Int16 value) { sCapHeight = value; }

        /// <summary>
        /// Default character.
        /// </summary>
        public ushort USDefaultChar { get { return usDefaultChar; } }

        /// <summary>
        /// Break character.
        /// </summary>
        public ushort USBreakChar { get { return usBreakChar; } }

        /// <summary>
        /// Maximum context.
        /// </summary>
        public ushort USMaxContext { get { return usMaxContext; } }

        /// <summary>
        /// Lowest size at which the font looks optimized for printing.
        /// </summary>
        public ushort USLowerOpticalPointSize { get { return usLowerOpticalPointSize; } }

        /// <summary>
        /// Highest size at which the font looks optimized for printing.
        /// </summary>
        public ushort USUpperOpticalPointSize { get { return usUpperOpticalPointSize; } }

        #endregion

        /// <summary>
        /// A zero fsType yields default-constructed flags rather than flags built from the value
        /// zero.
        /// </summary>
        public LicenseFlags GetLicenseFlags()
        {
            if (fsType != 0)
                return new LicenseFlags(fsType);

            return new LicenseFlags();
        }

        internal void SetUsFirstCharIndex(ushort usFirstCharIndex)
        {
            this.usFirstCharIndex = usFirstCharIndex;
        }

        internal void SetUsLastCharIndex(ushort usLastCharIndex)
        {
            this.usLastCharIndex = usLastCharIndex;
        }

        internal void SetCapHeightRaw(short sCapHeight)
        {
            this.sCapHeight = sCapHeight;
        }

        internal void SetUsBreakChar(ushort usBreakChar)
        {
            this.usBreakChar = usBreakChar;
        }

        internal void SetXAvgCharWidth(short xAvgCharWidth)
        {
            this.xAvgCharWidth = xAvgCharWidth;
        }

        internal void SetUsMaxContext(ushort usMaxContext)
        {
            this.usMaxContext = usMaxContext;
        }

        internal void SetUsLowerOpticalPointSize(ushort usLowerOpticalPointSize)
        {
            this.usLowerOpticalPointSize = usLowerOpticalPointSize;
        }

        internal void SetUsUpperOpticalPointSize(ushort usUpperOpticalPointSize)
        {
            this.usUpperOpticalPointSize = usUpperOpticalPointSize;
        }

        /// <summary>
        /// Copies every field from another OS/2 table into this one. A null source leaves this
        /// table unchanged. A table of any other type raises FontDataException, with the OS/2 tag
        /// in the message.
        /// </summary>
        internal override void CopyFrom(TtfTableBase source)
        {
            TtfOs2Table destination = null;

            if (source == null)
                return;

            // The cast result is tested as well as assigned. A non-OS/2 source therefore never
            // reaches the field copies below.
            if ((source as TtfOs2Table) is TtfOs2Table)
                destination = (source as TtfOs2Table);
            else
                throw ExceptionFactory.CreateException(typeof(FontDataException),
                    MessageFormatter.Create(ErrorDescriptors.ErrorDescriptor05.GetCode(), ErrorDescriptors.ErrorDescriptor05.GetMessage(), new object[] { Tag }));

            // The version is copied along with the fields, so Serialize later writes the same set
            // of optional fields as the source carried.
            this.version = destination.version;
            this.xAvgCharWidth = destination.xAvgCharWidth;
            this.usWeightClass = destination.usWeightClass;
            this.usWidthClass = destination.usWidthClass;
            this.fsType = destination.fsType;
            this.ySubscriptXSize = destination.ySubscriptXSize;
            this.ySubscriptYSize = destination.ySubscriptYSize;
            this.ySubscriptXOffset = destination.ySubscriptXOffset;
            this.ySubscriptYOffset = destination.ySubscriptYOffset;
            this.ySuperscriptXSize = destination.ySuperscriptXSize;
            this.ySuperscriptYSize = destination.ySuperscriptYSize;
            this.ySuperscriptXOffset = destination.ySuperscriptXOffset;
            this.ySuperscriptYOffset = destination.ySuperscriptYOffset;
            this.yStrikeoutSize = destination.yStrikeoutSize;
            this.yStrikeoutPosition = destination.yStrikeoutPosition;
            this.sFamilyClass = destination.sFamilyClass;
            // The panose bytes are copied element by element into this table's own array rather
            // than sharing the source array. This needs this.panose to be at least as long as the
            // source array.
            destination.panose.CopyTo(this.panose, 0);
            // Unicode and code page ranges are copied element by element, so later edits to the
            // source table do not show up here.
            this.ulUnicodeRange[0] = destination.ulUnicodeRange[0];
            this.ulUnicodeRange[1] = destination.ulUnicodeRange[1];
            this.ulUnicodeRange[2] = destination.ulUnicodeRange[2];
            this.ulUnicodeRange[3] = destination.ulUnicodeRange[3];
            // The vendor id is copied into this table's own four-byte array, with the same length
            // requirement as panose.
            destination.achVendId.CopyTo(this.achVendId, 0);
            this.fsSelection = destination.fsSelection;
            this.usFirstCharIndex = destination.usFirstCharIndex;
            this.usLastCharIndex = destination.usLastCharIndex;
            this.sTypoAscender = destination.sTypoAscender;
            this.sTypoDescender = destination.sTypoDescender;
            this.sTypoLineGap = destination.sTypoLineGap;
            this.usWinAscent = destination.usWinAscent;
            this.usWinDescent = destination.usWinDescent;
            this.ulCodePageRange[0] = destination.ulCodePageRange[0];
            this.ulCodePageRange[1] = destination.ulCodePageRange[1];
            this.sxHeight = destination.sxHeight;
            this.sCapHeight = destination.sCapHeight;
            this.usDefaultChar = destination.usDefaultChar;
            this.usBreakChar = destination.usBreakChar;
            this.usMaxContext = destination.usMaxContext;
            this.usLowerOpticalPointSize = destination.usLowerOpticalPointSize;
            this.usUpperOpticalPointSize = destination.usUpperOpticalPointSize;
        }

        internal void LoadFromHhea()
        {
            // Takes only the vertical metrics from the horizontal header. The typographic and
            // Windows values are set from the same three numbers, so they agree after this call.
            TtfHheaTable metrics = TtfTables.HheaTable;
            sTypoAscender = metrics.Ascent;
            sTypoDescender = metrics.Descent;
            sTypoLineGap = metrics.LineGap;

            // The signed hhea ascent is cast straight to unsigned here.
            usWinAscent = (UInt16)metrics.Ascent;

            // hhea stores the descent as a negative value below the baseline, while usWinDescent
            // is unsigned. Negating it first gives a positive distance, for example -410 becomes
            // 410.
            usWinDescent = (UInt16)(-metrics.Descent);
        }

        /// <summary>
        /// Field order and the version thresholds here must match Serialize exactly. Otherwise a
        /// table that is read and then rewritten will shift every later field.
        /// </summary>
        internal override void Read(BinaryFontReader reader)
        {
            // Seeking to the table's own offset makes the read independent of where the shared
            // reader was left by other tables.
            reader.SeekTo(Offset);

            version = reader.ReadUInt16();
            // version is unsigned, so this block runs for every version. The fields up to
            // usWinDescent are always read.
            if (version >= 0)
            {
                xAvgCharWidth = reader.ReadInt16();
                usWeightClass = reader.ReadUInt16();
                usWidthClass = reader.ReadUInt16();
                fsType = reader.ReadUInt16();
                ySubscriptXSize = reader.ReadInt16();
                ySubscriptYSize = reader.ReadInt16();
                ySubscriptXOffset = reader.ReadInt16();
                ySubscriptYOffset = reader.ReadInt16();
                ySuperscriptXSize = reader.ReadInt16();
                ySuperscriptYSize = reader.ReadInt16();
                ySuperscriptXOffset = reader.ReadInt16();
                ySuperscriptYOffset = reader.ReadInt16();
                yStrikeoutSize = reader.ReadInt16();
                yStrikeoutPosition = reader.ReadInt16();
                sFamilyClass = reader.ReadInt16();
                reader.ReadBytesInto(10, panose, 0);
                ulUnicodeRange[0] = reader.ReadUInt32();
                ulUnicodeRange[1] = reader.ReadUInt32();
                ulUnicodeRange[2] = reader.ReadUInt32();
                ulUnicodeRange[3] = reader.ReadUInt32();
                reader.ReadBytesInto(4, achVendId, 0);
                fsSelection = reader.ReadUInt16();
                usFirstCharIndex = reader.ReadUInt16();
                usLastCharIndex = reader.ReadUInt16();
                sTypoAscender = reader.ReadInt16();
                sTypoDescender = reader.ReadInt16();
                sTypoLineGap = reader.ReadInt16();
                usWinAscent = reader.ReadUInt16();
                usWinDescent = reader.ReadUInt16();
            }
            // Version 0 tables end before the code page ranges. Zeroing them keeps values from the
            // constructor or an earlier read from surviving into a version 0 table.
            if (version >= 1)
            {
                ulCodePageRange[0] = reader.ReadUInt32();
                ulCodePageRange[1] = reader.ReadUInt32();
            }
            else
            {
                ulCodePageRange[0] = 0;
                ulCodePageRange[1] = 0;
            }
            // In version 0 and 1 tables, sxHeight, sCapHeight, usDefaultChar, usBreakChar and
            // usMaxContext are not read. They keep whatever values the object already held.
            if (version >= 2)
            {
                sxHeight = reader.ReadInt16();
                sCapHeight = reader.ReadInt16();
                usDefaultChar = reader.ReadUInt16();
                usBreakChar = reader.ReadUInt16();
                usMaxContext = reader.ReadUInt16();
            }
            // Versions 2 to 4 stop after usMaxContext. Only version 5 and later carry the optical
            // point size pair, and for earlier versions the pair keeps its prior values.
            if (version >= 5)
            {
                usLowerOpticalPointSize = reader.ReadUInt16();
                usUpperOpticalPointSize = reader.ReadUInt16();
            }

            // The base read runs only after all OS/2 fields have been consumed.
            base.Read(reader);
        }

        /// <summary>
        /// Produces the table bytes. The same version gates as in Read decide which trailing fields
        /// are written, so the output length follows the version value.
        /// </summary>
        internal override void Serialize(out Byte[] buffer, out UInt32 storedLength, out UInt32 length)
        {
            // Only a modified table is rebuilt from the fields. An unmodified one goes through the
            // base serializer instead.
            if (IsModified())
            {
                // Always true for an unsigned version, so every modified table takes the rebuild
                // path.
                if (version >= 0)
                {
                    using (MemoryStream streamSrc = new MemoryStream())
                    {
                        using (BigEndianWriter stream = new BigEndianWriter(streamSrc, true))
                        {
                            stream.WriteUInt16(version);
                            stream.WriteInt16(xAvgCharWidth);
                            stream.WriteUInt16(usWeightClass);
                            stream.WriteUInt16(usWidthClass);
                            stream.WriteUInt16(fsType);
                            stream.WriteInt16(ySubscriptXSize);
                            stream.WriteInt16(ySubscriptYSize);
                            stream.WriteInt16(ySubscriptXOffset);
                            stream.WriteInt16(ySubscriptYOffset);
                            stream.WriteInt16(ySuperscriptXSize);
                            stream.WriteInt16(ySuperscriptYSize);
                            stream.WriteInt16(ySuperscriptXOffset);
                            stream.WriteInt16(ySuperscriptYOffset);
                            stream.WriteInt16(yStrikeoutSize);
                            stream.WriteInt16(yStrikeoutPosition);
                            stream.WriteInt16(sFamilyClass);
                            // The number of bytes written follows the array's length. SetPanose
                            // does not check the length, so a value that is not 10 bytes long
                            // changes the position of every later field.
                            stream.WriteBytes(panose);
                            stream.WriteUInt32Copy(ulUnicodeRange[0]);
                            stream.WriteUInt32Copy(ulUnicodeRange[1]);
                            stream.WriteUInt32Copy(ulUnicodeRange[2]);
                            stream.WriteUInt32Copy(ulUnicodeRange[3]);
                            // As with panose, the byte count written is the length of achVendId.
                            stream.WriteBytes(achVendId);
                            stream.WriteUInt16(fsSelection);
                            stream.WriteUInt16(usFirstCharIndex);
                            stream.WriteUInt16(usLastCharIndex);
                            stream.WriteInt16(sTypoAscender);
                            stream.WriteInt16(sTypoDescender);
                            stream.WriteInt16(sTypoLineGap);
                            stream.WriteUInt16(usWinAscent);
                            stream.WriteUInt16(usWinDescent);
                            if (version >= 1)
                            {
                                stream.WriteUInt32Copy(ulCodePageRange[0]);
                                stream.WriteUInt32Copy(ulCodePageRange[1]);
                            }
                            if (version >= 2)
                            {
                                stream.WriteInt16(sxHeight);
                                stream.WriteInt16(sCapHeight);
                                stream.WriteUInt16(usDefaultChar);
                                stream.WriteUInt16(usBreakChar);
                                stream.WriteUInt16(usMaxContext);
                            }
                            if (version >= 5)
                            {
                                stream.WriteUInt16(usLowerOpticalPointSize);
                                stream.WriteUInt16(usUpperOpticalPointSize);
                            }
                            // The writer was built over streamSrc, and the buffer and lengths are
                            // produced from both before either is disposed.
                            this.SetContentAndLength(stream, streamSrc, out buffer, out storedLength, out length);
                        }
                    }
                    return;
                }
            }
            // Reached both for unmodified tables and after the early return is skipped.
            base.Serialize(out buffer, out storedLength, out length);
        }
    }
}
