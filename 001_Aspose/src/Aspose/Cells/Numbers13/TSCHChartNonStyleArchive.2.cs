/*
 * Parses two chart series style records from a protobuf stream into plain fields. Each class's
 * Read walks the top-level message tag by tag. Field 1 goes to a private ReadStyleArchive, which
 * fills the shared style fields (name, identifier, parent, variation flag, stylesheet) from a
 * nested message. Field 10000 goes to a separate nested archive reader, and the non-style class
 * also takes three booleans from fields 10001 to 10003. Unknown fields are skipped by wire type so
 * reading continues past them, and every loop ends when ReadTag reports field index 0.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// Every field keeps its default (null or false) until its tag appears, and a repeated tag
    /// overwrites the earlier value, so the last occurrence wins.
    /// </summary>
    class TSCHChartSeriesNonStyleArchive
    {
        internal Numbers13Data numbers13Data;
        internal string name;
        internal string style_identifier;
        internal TSPReference parent;
        internal bool is_variation;
        internal TSPReference stylesheet;
        internal bool series_supports_custom_number_format;
        internal bool series_supports_custom_date_format;
        internal bool series_supports_callout_lines;
        internal ChartSeriesNonStyleArchive _ChartSeriesNonStyleArchive;
        /// <summary>
        /// Neither argument is kept by this constructor; all state comes from Read.
        /// </summary>
        internal TSCHChartSeriesNonStyleArchive(Numbers13Data data, Worksheet sheet)
        {

        }
        /// <summary>
        /// Reads the enclosing message from its first tag with no length prefix, unlike
        /// ReadStyleArchive, so the stream must already be positioned at the first tag of the
        /// series archive.
        /// </summary>
        internal void Read(ImpProtobuf impProtobuf)
        {
            ProtobufTag protobufTag;
            while (true)
            {
                protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0: return;
                    case 1://style_archive
                        ReadStyleArchive(impProtobuf);
                        break;
                    // Each occurrence of field 10000 replaces any earlier nested archive with a
                    // fresh one.
                    case 10000://ChartSeriesNonStyleArchive
                        _ChartSeriesNonStyleArchive = new ChartSeriesNonStyleArchive();
                        _ChartSeriesNonStyleArchive.Read(impProtobuf);
                        break;
                    case 10001:
                        series_supports_custom_number_format = impProtobuf.ReadBool();
                        break;
                    case 10002:
                        series_supports_custom_date_format = impProtobuf.ReadBool();
                        break;
                    case 10003:
                        series_supports_callout_lines = impProtobuf.ReadBool();
                        break;
                    // Unrecognised fields are skipped according to their wire type so that the
                    // next ReadTag starts on a real tag.
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }
        /// <summary>
        /// Parses the nested style message carried in field 1: a length prefix comes first, then
        /// tags until field 0. Fields 3 and 5 are references read through TSPReference.Read.
        /// </summary>
        void ReadStyleArchive(ImpProtobuf impProtobuf)
        {
            // The length value only moves the reader past the prefix; the loop itself stops on
            // field 0 rather than by counting bytes.
            int length = impProtobuf.ReadLength();
            ProtobufTag protobufTag;
            while (true)
            {
                protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0: return;
                    case 1://name
                        name = impProtobuf.ReadString();
                        break;
                    case 2:
                        style_identifier = impProtobuf.ReadString();
                        break;
                    case 3:
                        parent = TSPReference.Read(impProtobuf);
                        break;
                    case 4:
                        is_variation = impProtobuf.ReadBool();
                        break;
                    case 5://stylesheet
                        stylesheet = TSPReference.Read(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Same layout as the non-style series class, but its only extra field is 10000, read into a
    /// ChartSeriesStyleArchive.
    /// </summary>
    class TSCHChartSeriesStyleArchive
    {
        internal Numbers13Data numbers13Data;
        internal string name;
        internal string style_identifier;
        internal TSPReference parent;
        internal bool is_variation;
        internal TSPReference stylesheet;
        internal ChartSeriesStyleArchive _ChartSeriesStyleArchive;
        internal TSCHChartSeriesStyleArchive(Numbers13Data data, Worksheet sheet)
        {

        }
        internal void Read(ImpProtobuf impProtobuf)
        {
            ProtobufTag protobufTag;
            while (true)
            {
                protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0: return;
                    case 1://style_archive
                        ReadStyleArchive(impProtobuf);
                        break;
                    case 10000://chart_series_style_archive
                        _ChartSeriesStyleArchive = new ChartSeriesStyleArchive();
                        _ChartSeriesStyleArchive.Read(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }
        /// <summary>
        /// Matches the style reader of the non-style series class field for field, so a change to
        /// the shared style fields has to be made in both.
        /// </summary>
        void ReadStyleArchive(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            ProtobufTag protobufTag;
            while (true)
            {
                protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0: return;
                    case 1://name
                        name = impProtobuf.ReadString();
                        break;
                    case 2:
                        style_identifier = impProtobuf.ReadString();
                        break;
                    case 3:
                        parent = TSPReference.Read(impProtobuf);
                        break;
                    case 4:
                        is_variation = impProtobuf.ReadBool();
                        break;
                    case 5://stylesheet
                        stylesheet = TSPReference.Read(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }
    }
}
