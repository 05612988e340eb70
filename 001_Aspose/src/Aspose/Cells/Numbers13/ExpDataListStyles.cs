/*
 * Builds a TableDataList list-entry style message, inserts it under the .TST.TableDataList node,
 * then recomputes sizes across the tree so encoded lengths stay consistent.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    class ExpDataListStyles
    {
        internal static void AddStyle(MessageTreeNode root, int key, int refcount, long identifier)
        {
            StandardMessage style = MessageMgr.Add_TableDataList_ListEntry_Style_Msg("TST.TableDataList.ListEntry", key, refcount, identifier);
            MessageTreeNode.FindAndInsertMassage(root, ".TST.TableDataList", ".TST.TableDataList", style, -1);
            MessageTreeNode.ReCalculateSize(root);
        }
    }
}
