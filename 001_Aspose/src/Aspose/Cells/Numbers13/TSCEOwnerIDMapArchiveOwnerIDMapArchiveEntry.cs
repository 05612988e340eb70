/*
 * Parses one owner-ID map entry, pairing an internal owner ID with an owner UUID. The constructor
 * is private, so Read is the only way to make an entry. Read consumes the entry's length prefix,
 * reads tags until field index 0, and skips unknown fields by wire type.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// .TSCEOwnerIDMapArchive.OwnerIDMapArchiveEntry
    /// </summary>
    /// <remarks/>
    internal class TSCEOwnerIDMapArchiveOwnerIDMapArchiveEntry
    {
        /// <remarks/>
        internal uint internal_owner_id;

        /// <remarks/>
        internal TSPCFUUIDArchive owner_id;

        private TSCEOwnerIDMapArchiveOwnerIDMapArchiveEntry()
        {
        }

        /// <remarks/>
        internal static TSCEOwnerIDMapArchiveOwnerIDMapArchiveEntry Read(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            // The entry is created after the length prefix is consumed, so it exists even when the
            // message has no fields, with ID 0 and a null UUID.
            TSCEOwnerIDMapArchiveOwnerIDMapArchiveEntry archiveOwnerIdMapArchiveEntry = new TSCEOwnerIDMapArchiveOwnerIDMapArchiveEntry();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return archiveOwnerIdMapArchiveEntry;
                    case 1:
                        archiveOwnerIdMapArchiveEntry.internal_owner_id = impProtobuf.ReadUInt32();
                        break;
                    case 2:
                        archiveOwnerIdMapArchiveEntry.owner_id = TSPCFUUIDArchive.Read(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }
    }
}
