/*
 * Holds a width and a height and reads them from a size message, fields 1 and 2, as floats widened
 * to double.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    internal class TSPSize
    {
        internal double Width;
        internal double Height;
        internal TSPSize(double w, double h)
        {
            Width = w;
            Height = h;
        }
        internal static TSPSize Read(ImpProtobuf impProtobuf)
        {
            // Starting at 0 by 0 means a message without one of the fields yields 0 for that
            // dimension.
            TSPSize tSPSize = new TSPSize(0, 0);
            int limit = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag protoTag = impProtobuf.ReadTag();
                switch (protoTag.FieldIndex)
                {
                    case 0:
                        {
                            return tSPSize;
                        }
                    case 1:
                        {
                            tSPSize.Width = (double)impProtobuf.ReadFloat();
                            break;
                        }
                    case 2:
                        {
                            tSPSize.Height = (double)impProtobuf.ReadFloat();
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
