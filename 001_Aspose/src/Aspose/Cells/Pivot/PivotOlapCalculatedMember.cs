/*
 * Holds an OLAP calculated member or set of a pivot cache: its name, MDX text, hierarchy, parent
 * and solve order. For the 2010 extension it also holds a display folder, long MDX text, tuple-set
 * headers and rows, and a flags int. The three boolean properties read bits 0x1, 0x2 and 0x4 of
 * Options, which starts at 5, and HasExt14 reports whether anything differs from those defaults.
 */
using Aspose.Cells.BinaryRecord;
using Aspose.Cells.BinaryRecord.Pivot;
using Aspose.Cells.Charts;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Serialization;
using Aspose.Cells.Utility;
using Aspose.Cells.Drawing;
using Aspose.Cells.Text;
using Aspose.Cells.Rendering.Editors;
using Aspose.Cells.Serialization.Attribute;

namespace Aspose.Cells.Pivot
{
    internal class PivotOlapCalculatedMember
    {
        internal string name;
        internal string mdx;
        internal string memberName;
        internal string hierarchy;
        internal string parent;
        internal int solveOrder;
        internal bool isSet;
        internal int Options;
        internal string displayFolder;

        internal string mdxLong;
        internal TupleSetHeader[] headers;
        internal TupleSetRowItem[][] rows;

        internal bool HasExt14
        {
            get
            {
                // Only the low four bits of Options are tested, and rows is not checked. For
                // example, setting IsDynamicSet turns 5 into 7 and makes this true. A non-null
                // displayFolder does the same.
                if ((this.Options & 0xF) == 5 && displayFolder == null && mdxLong == null && headers == null) return false;
                return true;
            }
        }

        internal bool IsFlattenHierarchies
        {
            get { return ((Options & 0x0001) != 0); }
            set { if (value) Options |= 0x0001; else Options &= unchecked((int)~0x0001); }
        }
        internal bool IsDynamicSet
        {
            get { return ((Options & 0x0002) != 0); }
            set { if (value) Options |= 0x0002; else Options &= unchecked((int)~0x0002); }
        }
        internal bool IsHierarchizeDistinct
        {
            get { return ((Options & 0x0004) != 0); }
            set { if (value) Options |= 0x0004; else Options &= unchecked((int)~0x0004); }
        }
        internal PivotOlapCalculatedMember()
        {
            Options = 5;
        }

        /// <summary>
        /// Every field is assigned directly, so the headers and rows arrays end up shared between
        /// the two members.
        /// </summary>
        internal void Copy(PivotOlapCalculatedMember source, CopyOptions options)
        {
            this.name = source.name;
            this.mdx = source.mdx;
            this.memberName = source.memberName;
            this.hierarchy = source.hierarchy;
            this.parent = source.parent;
            this.solveOrder = source.solveOrder;
            this.isSet = source.isSet;
            this.Options = source.Options;
            this.displayFolder = source.displayFolder;

            this.mdxLong = source.mdxLong;
            this.headers = source.headers;
            this.rows = source.rows;
        }
    }
}
