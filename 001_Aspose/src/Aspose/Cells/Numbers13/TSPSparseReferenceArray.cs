/*
 * Reads a sparse reference array whose field 1 gives the entry count and whose field 2 entries
 * fill the array in order. Field 1 allocates the array and puts a fresh
 * TSPSparseReferenceArrayEntry in every slot; each field 2 message is then read into the next
 * slot.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    internal class TSPSparseReferenceArray
    {
        internal uint count;
        internal TSPSparseReferenceArrayEntry[] entries;
        internal TSPSparseReferenceArray()
        {
        }
        internal void Read(ImpProtobuf impProtobuf)
        {
            int limit = impProtobuf.ReadLength();
            int nEntries = 0;
            while (true)
            {
                ProtobufTag protoTag = impProtobuf.ReadTag();
                switch (protoTag.FieldIndex)
                {
                    case 0:
                        {
                            return;
                        }
                    case 1:
                        {
                            // A second count field replaces the array while nEntries keeps
                            // counting, so the slots before nEntries in the new array stay unread.
                            this.count = (uint)impProtobuf.ReadUInt32();
                            this.entries = new TSPSparseReferenceArrayEntry[(int)this.count];
                            for (int i = 0; i < this.count; i++)
                            {
                                this.entries[i] = new TSPSparseReferenceArrayEntry();
                            }
                            break;
                        }
                    case 2:
                        {
                            // Entries that arrive before the count, or beyond it, are skipped
                            // rather than stored; with count 2, a third field 2 entry is skipped.
                            if (this.entries == null || nEntries >= this.entries.Length)
                            {
                                impProtobuf.SkipField(protoTag.WireType);
                                break;
                            }
                            this.entries[nEntries].Read(impProtobuf);
                            nEntries++;
                            break;
                        }
                    default:
                        {
                            impProtobuf.SkipField(protoTag.WireType);
                            break;
                        }
                }
            }
        }
    }
}
