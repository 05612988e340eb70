/*
 * Reads a table info message into an instance that only Read can create, since the constructor is
 * private. Field 1 fills a drawable archive through ReadDrawableArchive, and field 2 fills the
 * reference to the table model. No length prefix is read, so the stream is read from its start
 * until a tag with field index 0. Read does not set curComponentInfo or sheet.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// Protobuf message: TST.TableInfoArchive
    /// </summary>
    internal class TSTTableInfoArchive
    {
        internal TspComponentInfo curComponentInfo;
        internal TSPReference tableModel;
        internal TSDDrawableArchive drawableArchive;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal Worksheet sheet;
        TSTTableInfoArchive()
        {
            
        }
        /// <summary>
        /// 将一个 TSTTableInfoArchive 消息从 impProtobuf 中读出并返回实例
        /// Protobuf message: TST.TableInfoArchive
        /// </summary>
        internal static TSTTableInfoArchive Read(ImpProtobuf impProtobuf)
        {
            TSTTableInfoArchive pageInfo = new TSTTableInfoArchive();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0: return pageInfo;

                    // TSD.DrawableArchive super = 1[default = nil];
                    case 1:
                        // A repeated field 1 replaces the drawable with a newly read one.
                        pageInfo.drawableArchive = new TSDDrawableArchive();
                        pageInfo.drawableArchive.ReadDrawableArchive(impProtobuf);
                        break;

                    // TSP.Reference tableModel = 2[default = nil];
                    case 2: pageInfo.tableModel = TSPReference.Read(impProtobuf); break;
                    default: impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }
    }
}
