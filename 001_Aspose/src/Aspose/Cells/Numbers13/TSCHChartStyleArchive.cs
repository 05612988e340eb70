/*
 * Reads a chart style record from a protobuf stream. Read scans top-level tags and sends field 1
 * to ReadStyleArchive, which reads the length-prefixed nested style message into name, identifier,
 * parent, variation flag and stylesheet. Field 10000 goes to a new ChartStyleArchive. Other fields
 * are skipped by wire type, and both loops stop when ReadTag gives field 0.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    class TSCHChartStyleArchive
    {
        internal Numbers13Data numbers13Data;
        internal string name;
        internal string style_identifier;
        internal TSPReference parent;
        internal bool is_variation;
        internal TSPReference stylesheet;
        internal ChartStyleArchive _ChartStyleArchive;
        /// <summary>
        /// Both arguments are ignored; the fields are filled only by Read.
        /// </summary>
        internal TSCHChartStyleArchive(Numbers13Data data, Worksheet sheet)
        {

        }
        /// <summary>
        /// Expects the stream at the first tag of the message, since no length prefix is read here.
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
                    case 10000://chart_style_archive
                        _ChartStyleArchive = new ChartStyleArchive();
                        _ChartStyleArchive.Read(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }
        /// <summary>
        /// A repeated tag overwrites the earlier value, so the last name or reference in the stream
        /// wins.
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
