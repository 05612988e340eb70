/*
 * Turns Numbers style messages read from protobuf streams into Aspose Cells Style objects. Read
 * creates a fresh Style for the workbook and dispatches on the message type to one reader. Each
 * reader loops over tags, sets the Style properties for the fields it maps, recurses into nested
 * archives and skips the rest. References to paragraph styles are resolved through
 * Numbers13Data.CreateProtobuf and read by a new StyleArchive, from which only font name, size,
 * bold and italic are copied. Colors are decoded by ReadTSPColor from RGB, CMYK or gray components
 * into System.Drawing.Color.
 */
using System;
using System.Drawing;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    class StyleArchive
    {
        [CXXRawPointerMember]
        private Numbers13Data _Numbers13Data;
        /// <summary>
        /// Set only by field 10 of a cell style archive; it is not read anywhere in this class.
        /// </summary>
        private UInt32 override_count;

        /// <summary>
        /// These values match the color-model enum in field 1 of a color message and select the
        /// conversion in ReadTSPColor.
        /// </summary>
        private const Int32 RGB = 1;
        private const Int32 CMYK = 2;
        private const Int32 GRAY_GAMMA_22 = 3;

        internal StyleArchive(Numbers13Data numbersData)
        {
            _Numbers13Data = numbersData;
            override_count = 0;
        }

        /// <summary>
        /// Each call returns a new Style; list and column style messages are not parsed and come
        /// back with default settings.
        /// </summary>
        internal Style Read(ImpProtobuf impProtobuf, NumbersMessageType numbersMessageType)
        {
            Style style = new Style(_Numbers13Data._workbook.Worksheets);
            switch (numbersMessageType)
            {
                case NumbersMessageType.TSTCellStyleArchive:
                    ReadTSTCellStyleArchive(style, impProtobuf, false);
                    break;
                case NumbersMessageType.TSWPParagraphStyleArchive:
                    ReadTSWPParagraphStyleArchive(style, impProtobuf, false);
                    break;
                case NumbersMessageType.TSWPCharacterStyleArchive:
                    ReadCharacterStyleArchive(style, impProtobuf, false);
                    break;
                case NumbersMessageType.TSWPShapeStyleArchive:
                    ReadTSWPShapeStyleArchive(style, impProtobuf, false);
                    break;
                case NumbersMessageType.TSWPListStyleArchive:
                    break;
                case NumbersMessageType.TSWPColumnStyleArchive:
                    break;
            }
            return style;
        }

        /// <summary>
        /// When len is true the message is embedded in a parent, so its length prefix is consumed
        /// first; a tag with field index 0 ends the loop, and this pattern repeats in every reader
        /// below.
        /// </summary>
        private void ReadTSWPShapeStyleArchive(Style style, ImpProtobuf impProtobuf, bool len)
        {
            if (len)
            {
                impProtobuf.ReadLength();
            }

            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        ReadTSDShapeStyleArchive(style, impProtobuf, true);
                        break;
                    case 10:
                        // Read only to move the stream past the value; the result is kept in a
                        // local and not stored.
                        UInt32 override_count = impProtobuf.ReadUInt32();
                        break;
                    case 11:
                        ReadTSWPShapeStylePropertiesArchive(style, impProtobuf, true);
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                }
            }
        }

        private void ReadTSDShapeStyleArchive(Style style, ImpProtobuf impProtobuf, bool len)
        {
            if (len)
            {
                impProtobuf.ReadLength();
            }

            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        ReadTSSStyleArchive(style, impProtobuf, true);
                        break;
                    case 10:
                        UInt32 override_count = impProtobuf.ReadUInt32();
                        break;
                    case 11:
                        ReadTSDShapeStylePropertiesArchive(style, impProtobuf, true);
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                }
            }
        }

        /// <summary>
        /// Only field 1 changes the style, mapped to ShrinkToFit; fields 2, 7, 8 and 11 are read
        /// just to consume them.
        /// </summary>
        private void ReadTSWPShapeStylePropertiesArchive(Style style, ImpProtobuf impProtobuf, bool len)
        {
            if (len)
                impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        Boolean flowtext = impProtobuf.ReadBool();
                        style.ShrinkToFit = flowtext;
                        break;
                    case 2:
                        Int32 outset = impProtobuf.ReadEnum();
                        break;
                    case 7:
                        UInt32 space_before = impProtobuf.ReadUInt32();
                        break;
                    case 8:
                        Boolean avoid_protection = impProtobuf.ReadBool();
                        break;
                    case 10:
                        TSPReference tspref = TSPReference.Read(impProtobuf);
                        // The referenced paragraph style is loaded as its own protobuf; when
                        // CreateProtobuf returns null, the reference is ignored and the style
                        // stays as it is.
                        ImpProtobuf tmpImp = _Numbers13Data.CreateProtobuf(tspref.identifier, NumbersMessageType.TSWPParagraphStyleArchive, _Numbers13Data._curComponentInfo, false);
                        if (tmpImp != null)
                        {
                            StyleArchive saArchive = new StyleArchive(_Numbers13Data);
                            Style tmpStyle = saArchive.Read(tmpImp, NumbersMessageType.TSWPParagraphStyleArchive);
                            // Only these four font properties are taken over from the referenced
                            // style; its color, underline and alignment are not copied.
                            style.Font.Name = tmpStyle.Font.Name;
                            style.Font.Size = tmpStyle.Font.Size;
                            style.Font.IsBold = tmpStyle.Font.IsBold;
                            style.Font.IsItalic = tmpStyle.Font.IsItalic;
                        }

                        break;
                    case 11:
                        Boolean grid_align = impProtobuf.ReadBool();
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                }
            }
        }

        /// <summary>
        /// Base style archive shared by cell, paragraph and shape styles; identifier, name, hidden
        /// and the second reference are consumed but not used.
        /// </summary>
        private void ReadTSSStyleArchive(Style style, ImpProtobuf impProtobuf, bool len)
        {
            if (len)
            {
                impProtobuf.ReadLength();
            }

            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        String identifier = impProtobuf.ReadString();
                        break;
                    case 2:
                        String name = impProtobuf.ReadString();
                        break;
                    case 3:
                        // Field 3 points to a parent paragraph style, and reading it goes through
                        // ReadTSWPParagraphStyleArchive again, so a chain of parents is followed
                        // recursively.
                        TSPReference tspref = TSPReference.Read(impProtobuf);
                        ImpProtobuf tmpImp = _Numbers13Data.CreateProtobuf(tspref.identifier, NumbersMessageType.TSWPParagraphStyleArchive, _Numbers13Data._curComponentInfo, false);
                        if (tmpImp != null)
                        {
                            StyleArchive saArchive = new StyleArchive(_Numbers13Data);
                            Style tmpStyle = saArchive.Read(tmpImp, NumbersMessageType.TSWPParagraphStyleArchive);
                            style.Font.Name = tmpStyle.Font.Name;
                            style.Font.Size = tmpStyle.Font.Size;
                            style.Font.IsBold = tmpStyle.Font.IsBold;
                            style.Font.IsItalic = tmpStyle.Font.IsItalic;
                        }

                        break;
                    case 4:
                        Boolean hidden = impProtobuf.ReadBool();
                        break;
                    case 5:
                        TSPReference xref = TSPReference.Read(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                }
            }
        }

        /// <summary>
        /// Only the fill is applied; stroke and opacity are parsed and then dropped.
        /// </summary>
        private void ReadTSDShapeStylePropertiesArchive(Style style, ImpProtobuf impProtobuf, bool len)
        {
            if (len)
            {
                impProtobuf.ReadLength();
            }
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        ReadTSDFillArchive(impProtobuf, style, true);
                        break;
                    case 2:
                        TSDStrokeArchive stroke_archive = TSDStrokeArchive.Read(impProtobuf);
                        break;
                    case 3:
                        Single opacity = impProtobuf.ReadFloat();
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                }
            }
        }

        /// <summary>
        /// Character style messages carry their properties in field 11; all other fields are
        /// skipped.
        /// </summary>
        private void ReadCharacterStyleArchive(Style style, ImpProtobuf impProtobuf, bool len)
        {
            if (len)
            {
                impProtobuf.ReadLength();
            }

            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    case 11:
                        ReadTSWPCharacterStylePropertiesArchive(style, impProtobuf, true);
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                }
            }
        }

        /// <summary>
        /// Fields are applied in stream order, so when field 1 (the base style with its inherited
        /// font) comes before field 11, the style's own character properties overwrite the
        /// inherited font values.
        /// </summary>
        internal void ReadTSWPParagraphStyleArchive(Style style, ImpProtobuf impProtobuf, bool len)
        {
            if (len)
            {
                impProtobuf.ReadLength();
            }

            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    case 11:
                        ReadTSWPCharacterStylePropertiesArchive(style, impProtobuf, true);
                        break;
                    case 12:
                        ReadTSWPParagraphStylePropertiesArchive(style, impProtobuf, true);
                        break;
                    case 1:
                        ReadTSSStyleArchive(style, impProtobuf, true);
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                }
            }
        }

        private void ReadTSWPCharacterStylePropertiesArchive(Style style, ImpProtobuf impProtobuf, bool len)
        {
            if (len)
            {
                impProtobuf.ReadLength();
            }
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        style.Font.IsBold = impProtobuf.ReadBool();
                        break;
                    case 2:
                        style.Font.IsItalic = impProtobuf.ReadBool();
                        break;
                    case 3:
                        Single fontSize = impProtobuf.ReadFloat();
                        // Sizes outside the range above 0 up to 409 are ignored, so 0, negative
                        // values and 500 leave the font size unchanged; 12.5 is kept with its
                        // fraction through DoubleSize.
                        if (fontSize > 0 && fontSize <= 409)
                        {
                            style.Font.DoubleSize = fontSize;
                        }
                        break;
                    case 5:
                        String name = impProtobuf.ReadString();
                        // The name is cut at the first '-', so "Name-Bold" becomes "Name"; a name
                        // starting with '-' has index 0 and is kept whole.
                        Int32 index = name.IndexOf('-');
                        if (index > 0)
                        {
                            name = name.Substring(0, index);
                        }

                        style.Font.Name = name;
                        break;
                    case 7:
                        style.Font.Color = ReadTSPColor(impProtobuf);
                        break;
                    case 10:
                        // These helpers map the raw enum value and set the matching property on
                        // the style directly.
                        NumbersEnumHelper.ToCellStyleSuperscriptType(style, impProtobuf.ReadEnum());
                        break;
                    case 11:
                        NumbersEnumHelper.ToCellStyleUnderlineType(style, impProtobuf.ReadEnum());
                        break;
                    case 12:
                        NumbersEnumHelper.ToCellStyleStrikethruType(style, impProtobuf.ReadEnum());
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                }
            }
        }

        private void ReadTSWPParagraphStylePropertiesArchive(Style style, ImpProtobuf impProtobuf, bool len)
        {
            if (len)
            {
                impProtobuf.ReadLength();
            }

            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        NumbersEnumHelper.ToCellStyleTextAlignmentType(style, impProtobuf.ReadEnum());
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                }
            }
        }

        /// <summary>
        /// Cell style layout: field 1 is the base style, field 10 the override count and field 11
        /// the cell properties.
        /// </summary>
        internal void ReadTSTCellStyleArchive(Style style, ImpProtobuf impProtobuf, bool len)
        {
            if (len)
            {
                impProtobuf.ReadLength();
            }

            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    case 11:
                        ReadTstCellStylePropertiesArchive(style, impProtobuf, true);
                        break;
                    case 1:
                        ReadTSSStyleArchive(style, impProtobuf, true);
                        break;
                    case 10:
                        override_count = impProtobuf.ReadUInt32();
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                }
            }
        }

        internal void ReadTstCellStylePropertiesArchive(Style style, ImpProtobuf impProtobuf, bool len)
        {
            if (len)
            {
                impProtobuf.ReadLength();
            }

            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        ReadTSDFillArchive(impProtobuf, style, true);
                        break;
                    case 3:
                        style.IsTextWrapped = impProtobuf.ReadBool();
                        break;
                    case 8:
                        // Values 0, 1 and 2 map to top, center and bottom; any other value leaves
                        // the vertical alignment unchanged.
                        Int32 vertical_alignment = impProtobuf.ReadInt32();
                        switch (vertical_alignment)
                        {
                            case 0:
                                style.VerticalAlignment = TextAlignmentType.Top;
                                break;
                            case 1:
                                style.VerticalAlignment = TextAlignmentType.Center;
                                break;
                            case 2:
                                style.VerticalAlignment = TextAlignmentType.Bottom;
                                break;
                        }
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                }
            }
        }

        /// <summary>
        /// A fill with a color in field 1 becomes a solid pattern in that foreground color; a fill
        /// without field 1 leaves the background as it was.
        /// </summary>
        internal void ReadTSDFillArchive(ImpProtobuf impProtobuf, Style Style, bool len)
        {
            if (len)
            {
                impProtobuf.ReadLength();
            }

            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        Style.pattern = BackgroundType.Solid;
                        Style.ForegroundColor = ReadTSPColor(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                }
            }
        }

        /// <summary>
        /// Until fields say otherwise, the color is RGB with all channels at 0 and alpha 1, so an
        /// empty color message gives opaque black.
        /// </summary>
        internal static Color ReadTSPColor(ImpProtobuf impProtobuf)
        {
            Int32 serialized_model = 1;
            Int32 wp_model = 1;
            double c = 0;
            double m = 0;
            double y = 0;
            double k = 0;
            double w = 0;
            double r = 0;
            double g = 0;
            double b = 0;
            double a = 1;

            // Color messages are always embedded, so the length prefix is consumed unconditionally
            // here.
            Int32 tmpLen = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        // The conversion is chosen only when the message ends, so the model field
                        // may arrive before or after the components.
                        switch (serialized_model)
                        {
                            case RGB:
                                return ToRGB(a, r, g, b);
                            case CMYK:
                                return CMYK2RGB(c, m, y, k);
                            case GRAY_GAMMA_22:
                                // Gray uses its single white component for all three channels and
                                // keeps the alpha.
                                return ToRGB(a, w, w, w);
                            default:
                                // An unknown model value yields Color.Empty rather than an
                                // exception.
                                return Color.Empty;
                        }
                    case 1:
                        serialized_model = impProtobuf.ReadEnum();  //COLORSPACE
                        break;
                    case 3:
                        r = impProtobuf.ReadFloat();
                        break;
                    case 4:
                        g = impProtobuf.ReadFloat();
                        break;
                    case 5:
                        b = impProtobuf.ReadFloat();
                        break;
                    case 12:
                        // The text color model is read to consume it but does not affect the
                        // result.
                        wp_model = impProtobuf.ReadEnum();  //WP_COLORMODEL
                        break;
                    case 6:
                        a = impProtobuf.ReadFloat();
                        break;
                    case 7:
                        c = impProtobuf.ReadFloat();
                        break;
                    case 8:
                        m = impProtobuf.ReadFloat();
                        break;
                    case 9:
                        y = impProtobuf.ReadFloat();
                        break;
                    case 10:
                        k = impProtobuf.ReadFloat();
                        break;
                    case 11:
                        w = impProtobuf.ReadFloat();
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                }
            }
        }

        /// <summary>
        /// Components are expected in 0 to 1 and scaled by 255 with truncation, so 0.5 becomes 127;
        /// values that scale outside 0 to 255 make Color.FromArgb throw.
        /// </summary>
        internal static Color ToRGB(double a, double r, double g, double b)
        {
            return Color.FromArgb((int)(a * 255), (int)(r * 255), (int)(g * 255), (int)(b * 255));
        }

        /// <summary>
        /// Convert.ToInt32 rounds to the nearest integer, ties to even, and alpha is fixed at 255.
        /// Example: c 0, m 0.5, y 1, k 0.2 gives r 204, g 102, b 0.
        /// </summary>
        internal static Color CMYK2RGB(double c, double m, double y, double k)
        {
            Int32 r = Convert.ToInt32((1 - c) * (1 - k) * 255);
            Int32 g = Convert.ToInt32((1 - m) * (1 - k) * 255);
            Int32 b = Convert.ToInt32((1 - y) * (1 - k) * 255);
            return Color.FromArgb(r, g, b);
        }
    }
}
