/*
 * Reads a data entry of a Numbers package, keeping its identifier (field 1), preferred file name
 * (field 3) and file name (field 4). TspPackageMetadata stores the result in numbersData.DataInfos
 * under the identifier.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    internal class TspDataInfo
    {
        internal int identifier;
        internal string preferred_file_name;
        internal string file_name;
        internal static TspDataInfo ReadDataInfo(ImpProtobuf impProtobuf)
        {
            TspDataInfo tspDataInfo = new TspDataInfo();
            int limit = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag protoTag = impProtobuf.ReadTag();
                switch (protoTag.FieldIndex)
                {
                    case 0:
                        {
                            return tspDataInfo;
                        }
                    case 1:
                        {
                            // The 64-bit identifier is narrowed to int by the cast.
                            tspDataInfo.identifier = (int)impProtobuf.ReadInt64();
                            break;
                        }
                    case 3:
                        {
                            tspDataInfo.preferred_file_name = impProtobuf.ReadString();
                            break;
                        }
                    case 4:
                        {
                            tspDataInfo.file_name = impProtobuf.ReadString();
                            break;
                        }

                    // These listed fields, 2 among them, fall through to the same skip as unknown
                    // fields, so only fields 1, 3 and 4 are kept.
                    case 2:
                    case 5:
                    case 7:
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                    case 14:
                    case 15:
                    case 16:
                    case 17:
                    case 99:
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
