/*
 * Holds the per-hierarchy settings of an OLAP pivot table: a caption, member property indexes,
 * member names and an int of packed flags that boolean properties read and write. The
 * constructor's 0x2F0 turns on DragToRow, DragToCol, DragToPage, DragOff and IsManualFilter. It
 * leaves ShowInFieldList true because that property's bit has the inverse meaning. HasExt and
 * HasExt14 look only at the ignore field.
 */
using Aspose.Cells.BinaryRecord;
using Aspose.Cells.BinaryRecord.Pivot;
using Aspose.Cells.Internal;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Serialization;
using Aspose.Cells.Tables;
using Aspose.Cells.Properties;
using Aspose.Cells.Query;

namespace Aspose.Cells.Pivot
{
     internal class PivotHierarchy
    {
        internal int Options;        
        internal string caption;
        internal int[] MemberProperties;
        /// <summary>
        /// Starts at -1. Copy does not carry this value over.
        /// </summary>
        internal int mpLevel;
        internal string[] Members;
        internal bool ignore;

        internal bool HasExt
        {
            get
            {
                return HasExt14;
            }
        }

        internal bool HasExt14
        {
            get
            {
                return ignore;
            }
        }

        internal PivotHierarchy()
        {
            Options = 0x2F0;
            mpLevel = -1;
        }

        /// <summary>
        /// The MemberProperties and Members arrays are shared with other, not cloned. mpLevel keeps
        /// this object's value.
        /// </summary>
        internal void Copy(PivotHierarchy other, CopyOptions copyOptions)
        {
            Options = other.Options;
            caption = other.caption;
            MemberProperties = other.MemberProperties;
            Members = other.Members;
            ignore = other.ignore;
        }

        internal bool Outline
        {
            get { return ((Options & 0x0001) != 0); }
            set { if (value) Options |= 0x0001; else Options &= unchecked((int)~0x0001); }
        }

        internal bool MultipleItemSelectionAllowed
        {
            get { return ((Options & 0x0002) != 0); }
            set { if (value) Options |= 0x0002; else Options &= (int)~0x0002; }
        }

        internal bool SubtotalTop
        {
            get { return ((Options & 0x0004) != 0); }
            set { if (value) Options |= 0x0004; else Options &= (int)~0x0004; }
        }

        /// <summary>
        /// The meaning is inverted: bit 0x0008 set makes this property false, and setting true
        /// clears the bit.
        /// </summary>
        internal bool ShowInFieldList
        {
            get { return ((Options & 0x0008) == 0); }
            set { if (value) Options &= ~0x0008; else Options |= 0x0008; }
        }

        internal bool DragToRow
        {
            get { return ((Options & 0x0010) != 0); }
            set { if (value) Options |= 0x0010; else Options &= (int)~0x0010; }
        }

        internal bool DragToCol
        {
            get { return ((Options & 0x0020) != 0); }
            set { if (value) Options |= 0x0020; else Options &= (int)~0x0020; }
        }

        internal bool DragToPage
        {
            get { return ((Options & 0x0040) != 0); }
            set { if (value) Options |= 0x0040; else Options &= (int)~0x0040; }
        }

        internal bool DragOff
        {
            get { return ((Options & 0x0080) != 0); }
            set { if (value) Options |= 0x0080; else Options &= (int)~0x0080; }
        }

        internal bool DragToData
        {
            get { return ((Options & 0x0100) != 0); }
            set { if (value) Options |= 0x0100; else Options &= (int)~0x0100; }
        }

        internal bool IsManualFilter
        {
            get { return ((Options & 0x0200) != 0); }
            set { if (value) Options |= 0x0200; else Options &= (int)~0x0200; }
        }

        /// <summary>
        /// Uses bit 0x10000 of Options, which is separate from the ignore field that HasExt14
        /// reads. Setting one of them does not change the other.
        /// </summary>
        internal bool IsIgnorable
        {
            get { return ((Options & 0x10000) != 0); }
            set { if (value) Options |= 0x10000; else Options &= (int)~0x10000; }
        }
        
    }
}
