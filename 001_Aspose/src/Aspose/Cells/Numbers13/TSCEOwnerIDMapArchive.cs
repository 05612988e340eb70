/*
 * Holds the owner-ID map: a list of entries pairing an internal owner ID with an owner UUID, plus
 * one unregistered internal ID. Read appends to the list made in the constructor, so reading twice
 * into one instance accumulates entries.
 */
using Aspose.Cells.Protobufs;
using Aspose.Cells.Rendering;
using System.Collections.Generic;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// .TSCEOwnerIDMapArchive
    /// </summary>
    /// <remarks/>
    internal class TSCEOwnerIDMapArchive
    {
        /// <remarks/>
        internal List<TSCEOwnerIDMapArchiveOwnerIDMapArchiveEntry> map_entries;

        /// <remarks/>
        internal uint unregistered_internal_owner_id;

        internal TSCEOwnerIDMapArchive()
        {
            this.map_entries = new List<TSCEOwnerIDMapArchiveOwnerIDMapArchiveEntry>();
        }

        /// <remarks/>
        internal void Read(ImpProtobuf impProtobuf)
        {
            // Consumes the map's length prefix.
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        // Entries are kept in stream order, and duplicates are not merged.
                        this.map_entries.Add(TSCEOwnerIDMapArchiveOwnerIDMapArchiveEntry.Read(impProtobuf));
                        break;
                    case 2:
                        // A missing field 2 leaves this ID at 0.
                        this.unregistered_internal_owner_id = impProtobuf.ReadUInt32();
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }
    }
}
