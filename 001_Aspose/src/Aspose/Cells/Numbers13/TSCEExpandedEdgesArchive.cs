/*
 * Parses the expanded edges of a cell record: row and column values for edges without and with an
 * owner, plus an internal owner ID. All five are read as unsigned 32-bit values and stored as
 * read. Unknown fields are skipped by wire type, and field index 0 returns the object.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// .TSCEExpandedEdgesArchive
    /// </summary>
    /// <remarks/>
    internal class TSCEExpandedEdgesArchive
    {
        /// <remarks/>
        internal uint edge_without_owner_rows;

        /// <remarks/>
        internal uint edge_without_owner_columns;

        /// <remarks/>
        internal uint edge_with_owner_rows;

        /// <remarks/>
        internal uint edge_with_owner_columns;

        /// <remarks/>
        internal uint internal_owner_id_for_edge;

        /// <remarks/>
        internal static TSCEExpandedEdgesArchive Read(ImpProtobuf impProtobuf)
        {
            TSCEExpandedEdgesArchive edgesArchive = new TSCEExpandedEdgesArchive();
            // Consumes this message's length prefix.
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return edgesArchive;
                    case 1:
                        // Fields 1 and 2 cover edges without an owner, fields 3 and 4 cover edges
                        // with one, and field 5 is the owner ID.
                        edgesArchive.edge_without_owner_rows = impProtobuf.ReadUInt32();
                        break;
                    case 2:
                        edgesArchive.edge_without_owner_columns = impProtobuf.ReadUInt32();
                        break;
                    case 3:
                        edgesArchive.edge_with_owner_rows = impProtobuf.ReadUInt32();
                        break;
                    case 4:
                        edgesArchive.edge_with_owner_columns = impProtobuf.ReadUInt32();
                        break;
                    case 5:
                        // A repeated field overwrites the earlier value; a missing one stays 0.
                        edgesArchive.internal_owner_id_for_edge = impProtobuf.ReadUInt32();
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }

        public TSCEExpandedEdgesArchive()
        {
        }
    }
}
