/*
 * Reads a point message into X (field 1) and Y (field 2), each read as a float and widened to
 * double; a missing field leaves 0.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    internal class TSPPoint
    {
        internal double X;
        internal double Y;

        /// <summary>
        /// One shared instance whose coordinates are both 0.
        /// </summary>
        internal static TSPPoint Empty = new TSPPoint();

        internal TSPPoint()
        {
        }
        /// <summary>
        /// Unknown fields are skipped by wire type, so messages with extra fields still parse.
        /// </summary>
        internal static TSPPoint Read(ImpProtobuf impProtobuf)
        {
            TSPPoint tSPPoint = new TSPPoint();
            int limit = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag protoTag = impProtobuf.ReadTag();
                switch (protoTag.FieldIndex)
                {
                    case 0:
                        {
                            return tSPPoint;
                        }
                    case 1:
                        {
                            tSPPoint.X = impProtobuf.ReadFloat();
                            break;
                        }
                    case 2:
                        {
                            tSPPoint.Y = impProtobuf.ReadFloat();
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
