/*
 * Holds one entry of a sparse reference array, an index paired with a reference, and fills both
 * from a length-prefixed protobuf message. Read loops over tags, stops at field index 0, and skips
 * fields it does not handle by their wire type.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    /**
	Protobuf message: TSP.SparseReferenceArray.Entry
	*/
    internal class TSPSparseReferenceArrayEntry
    {
        internal uint index;
        internal TSPReference reference = null;

        /**
		Protobuf message: TSP.SparseReferenceArray.Entry
		*/
        internal void Read(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    // A tag with field index 0 ends the entry. Fields missing from the wire keep
                    // their defaults, 0 and null.
                    case 0: return;
                    // uint32: index
                    case 1: this.index = impProtobuf.ReadUInt32(); break;
                    // TSP.Reference: reference
                    case 2: this.reference = TSPReference.Read(impProtobuf); break;
                    default: impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }
    }
}
