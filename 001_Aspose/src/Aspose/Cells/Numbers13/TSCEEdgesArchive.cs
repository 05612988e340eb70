/*
 * Parses the packed edges of a cell record: two packed edge values, an owner UUID and an internal
 * owner ID. Each field number fills one member. Unknown fields are skipped by wire type, and field
 * index 0 returns the object.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    ///<summary>
    ///.TSCEEdgesArchive
    ///</summary>
    internal class TSCEEdgesArchive
    {
        /// <remarks/>
        internal uint packed_edge_without_owner;

        /// <remarks/>
        internal uint packed_edge_with_owner;

        /// <remarks/>
        internal TSPCFUUIDArchive owner_id_for_edge;

        /// <remarks/>
        internal uint internal_owner_id_for_edge;

        /// <remarks/>
        internal static TSCEEdgesArchive Read(ImpProtobuf impProtobuf)
        {
            TSCEEdgesArchive edgesArchive = new TSCEEdgesArchive();
            // Consumes the length prefix of this nested message.
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return edgesArchive;
                    case 1:
                        // Packed values are stored exactly as read; no unpacking happens here.
                        edgesArchive.packed_edge_without_owner = impProtobuf.ReadUInt32();
                        break;
                    case 2:
                        edgesArchive.packed_edge_with_owner = impProtobuf.ReadUInt32();
                        break;
                    case 3:
                        edgesArchive.owner_id_for_edge = TSPCFUUIDArchive.Read(impProtobuf);
                        break;
                    case 4:
                        // A repeated field overwrites the earlier value; absent fields stay 0 or
                        // null.
                        edgesArchive.internal_owner_id_for_edge = impProtobuf.ReadUInt32();
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }

        public TSCEEdgesArchive()
        {
        }
    }
}
