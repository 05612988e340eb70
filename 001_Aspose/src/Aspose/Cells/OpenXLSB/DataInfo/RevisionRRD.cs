/*
 * Builds and serializes the common header that XLSB revision records start with. Each constructor
 * takes one kind of revision object and fills in a fixed type code and a CbMemory value. Where the
 * revision has them, it also fills in the id, the tab id and the rejection and undo flags. The To…
 * methods copy header fields back onto a revision. Write lays the fields out as 14 bytes: CbMemory
 * and RevId as four bytes each, then RevisionType, a flag word and TabId as two bytes each.
 */
using System;
using System.Text;
using Aspose.Cells.Revisions;
namespace Aspose.Cells.OpenXLSB.DataInfo
{
    internal class RevisionRRD
    {

        internal int CbMemory;

        internal int RevId;

        internal int RevisionType;

        internal bool IsAccepted;

        internal bool IsUndoAction;

        internal bool Reserved1;

        internal bool DelAtEdgeOfSort;

        internal int TabId;

        /// <summary>
        /// Leaves every field at zero or false, so Write would produce 14 zero bytes.
        /// </summary>
        internal RevisionRRD()
        {

        }

        internal RevisionRRD(RevisionLog log)
        {
            // CbMemory -1 is written as four 0xFF bytes, and TabId -1 fits the two-byte slot as
            // 0xFFFF.
            CbMemory = -1;
            RevisionType = 0x20;
            TabId = -1;
        }

        internal RevisionRRD(RevisionQueryTable rmc)
        {
            TabId = rmc.TabId;
            RevId = rmc._Id;
            RevisionType = 0x2E;
        }


        internal RevisionRRD(RevisionMergeConflict rmc)
        {
            TabId = rmc.TabId;
            RevId = rmc._Id;
            RevisionType = 0x25;
            IsAccepted = rmc.IsFromRejection;
            IsUndoAction = rmc.IsUndoRejected;
        }

        internal RevisionRRD(RevisionAutoFormat raf)
        {
            RevisionType = 0x0C;
            TabId = raf.TabId;
        }

        internal RevisionRRD(RevisionDefinedName rrs)
        {
            CbMemory = 194;
            RevisionType = rrs.IsOld ? 0x22 : 0x0A;
            RevId = rrs._Id;
            IsAccepted = rrs.IsFromRejection;
            IsUndoAction = rrs.IsUndoRejected;
            TabId = -1;
        }

        internal RevisionRRD(RevisionRenameSheet rrs)
        {
            CbMemory = 1050;
            RevisionType = 9;
            RevId = rrs._Id;
            IsAccepted = rrs.IsFromRejection;
            IsUndoAction = rrs.IsUndoRejected;
            TabId = rrs.TabId;
        }

        internal RevisionRRD(RevisionCellMove rcm)
        {
            CbMemory = 98;
            RevisionType = 4;
            RevId = rcm._Id;
            IsAccepted = rcm.IsFromRejection;
            IsUndoAction = rcm.IsUndoRejected;
            TabId = rcm.TabId;
        }


        internal RevisionRRD(RevisionInsertSheet ris)
        {
            CbMemory = 540;//设定为0x21c
            RevId = ris._Id;
            IsAccepted = ris.IsFromRejection;
            IsUndoAction = ris.IsUndoRejected;
            TabId = ris.TabId;
            // Action types other than Add and Delete leave RevisionType at 0.
            switch (ris._ActionType)
            {
                case RevisionActionType.Add:
                    RevisionType = 5;
                    break;
                case RevisionActionType.Delete: //删除worksheet
                    RevisionType = 6;
                    break;
            }
        }

        internal RevisionRRD(RevisionCellComment ric)
        {
            CbMemory = 78;
            TabId = ric.TabId;
            RevisionType = 0x0D;
        }

        internal RevisionRRD(RevisionCustomView ric)
        {
            CbMemory = 38;
            TabId = -1;
            // Action types other than Add and Delete leave RevisionType at 0.
            switch (ric._ActionType)
            {
                case RevisionActionType.Add:
                    RevisionType = 43;
                    break;
                case RevisionActionType.Delete:
                    RevisionType = 44;
                    break;
            }
        }

        /// <summary>
        /// Also widens the revision's own cell area: row operations get the last column and column
        /// operations get the last row. It uses the 256-column, 65536-row grid when is03 is true
        /// and the 16384-column, 1048576-row grid otherwise. For example, an inserted row on the
        /// larger grid ends at column index 16383. Other action types change nothing and keep type
        /// 0.
        /// </summary>
        internal RevisionRRD(RevisionInsertDelete ric, bool is03)
        {
            CbMemory = 64;
            TabId = ric.TabId;
            RevId = ric._Id;
            switch (ric._ActionType)
            {
                case RevisionActionType.InsertRow:
                    ric._CellArea.EndColumn = is03 ? 255 : 16383;
                    RevisionType = 0;
                    break;
                case RevisionActionType.InsertColumn:
                    ric._CellArea.EndRow = is03 ? 65535 : 1048575;
                    RevisionType = 1;
                    break;
                case RevisionActionType.DeleteRow:
                    ric._CellArea.EndColumn = is03 ? 255 : 16383;
                    RevisionType = 2;
                    break;
                case RevisionActionType.DeleteColumn:
                    ric._CellArea.EndRow = is03 ? 65535 : 1048575;
                    RevisionType = 3;
                    break;
            }
        }

        internal RevisionRRD(RevisionFormat rf)
        {
            CbMemory = 44;
            TabId = rf.TabId;
            RevisionType = 0x0B;
        }

        internal RevisionRRD(RevisionCellChange rcc)
        {
            RevisionType = 8;
            RevId = rcc._Id;
            IsAccepted = rcc.IsFromRejection;
            IsUndoAction = rcc.IsUndoRejected;
            DelAtEdgeOfSort = false;
            TabId = rcc.TabId;
        }

        /// <summary>
        /// Copies RevId, the two flags and TabId onto the cell change. As a side effect it sets
        /// this header's CbMemory to 72 when the new cell value is a formula, and leaves it
        /// unchanged otherwise.
        /// </summary>
        internal void ToRevisionCellChange(RevisionCellChange rcc)
        {
            rcc._Id = RevId;
            rcc.IsFromRejection = IsAccepted;
            rcc.IsUndoRejected = IsUndoAction;
            rcc.TabId = TabId;
            if (rcc._NewCellData != null && rcc._NewCellData.RawType == CellsSs.RawCellValueType.Formula)
            {
                CbMemory = 72;
            }
        }

        /// <summary>
        /// Performs the same copy for a cell move, and resets this header's CbMemory to -1.
        /// </summary>
        internal void ToRevisionCellMove(RevisionCellMove rcm)
        {
            CbMemory = -1;
            rcm._Id = RevId;
            rcm.IsFromRejection = IsAccepted;
            rcm.IsUndoRejected = IsUndoAction;
            rcm.TabId = TabId;
        }


        internal int Write(byte[] data)
        {
            return Write(data, 0);
        }
        /// <summary>
        /// The caller must provide at least 14 bytes from offset. The return value is offset plus
        /// 14, for example 24 for offset 10, so the next part of the record can be written right
        /// after.
        /// </summary>
        internal int Write(byte[] data, int offset)
        {
            Array.Copy(BitConverter.GetBytes(CbMemory), 0, data, offset, 4);
            offset += 4;

            Array.Copy(BitConverter.GetBytes(RevId), 0, data, offset, 4);
            offset += 4;

            // Only the first two bytes of each int are copied, which are its low half on
            // little-endian platforms, so RevisionType, the flags and TabId must fit in 16 bits.
            Array.Copy(BitConverter.GetBytes(RevisionType), 0, data, offset, 2);
            offset += 2;
            // Bit 0x01 is IsAccepted, 0x02 IsUndoAction, 0x04 Reserved1 and 0x08 DelAtEdgeOfSort;
            // an accepted undo action gives 0x03.
            int flags = 0;
            if (IsAccepted)
                flags |= 0x01;
            if (IsUndoAction)
                flags |= 0x02;
            if (Reserved1)
                flags |= 0x04;
            if (DelAtEdgeOfSort)
                flags |= 0x08;

            Array.Copy(BitConverter.GetBytes(flags), 0, data, offset, 2);
            offset += 2;

            Array.Copy(BitConverter.GetBytes(TabId), 0, data, offset, 2);
            offset += 2;

            return offset;
        }


    }

}
