/*
 * Parses a range reference inside a dependency record: an internal owner ID (field 1) and a range
 * coordinate (field 2). TSCEFormulaArchive.GetBinaryFormula reads this range's corners to set
 * relative offsets.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// .TSCEInternalRangeReferenceArchive
    /// </summary>
    /// <remarks/>
    internal class TSCEInternalRangeReferenceArchive
    {
        /// <remarks/>
        internal uint owner_id;

        /// <remarks/>
        internal TSCERangeCoordinateArchive range;

        /// <remarks/>
        internal static TSCEInternalRangeReferenceArchive Read(ImpProtobuf impProtobuf)
        {
            TSCEInternalRangeReferenceArchive referenceArchive = new TSCEInternalRangeReferenceArchive();
            // Consumes the length prefix before the fields.
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return referenceArchive;
                    case 1:
                        referenceArchive.owner_id = impProtobuf.ReadUInt32();
                        break;
                    case 2:
                        // The coordinate reader consumes its own nested message. A repeated field
                        // 2 replaces the earlier range, and a missing one leaves range null.
                        referenceArchive.range = TSCERangeCoordinateArchive.Read(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }

        public TSCEInternalRangeReferenceArchive()
        {
        }
    }
}
