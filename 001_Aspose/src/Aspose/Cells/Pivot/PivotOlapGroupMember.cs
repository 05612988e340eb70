/*
 * Pairs a unique name with a flag that tells whether the member is a group. PivotOlapGroup.Copy
 * makes copies through the two-argument constructor.
 */
using Aspose.Cells.Charts;
using Aspose.Cells.BinaryRecord.Pivot;
using Aspose.Cells.Serialization;
using Aspose.Cells.Serialization.Attribute;
using Aspose.Cells.OpenXML;

namespace Aspose.Cells.Pivot
{
    internal class PivotOlapGroupMember
    {
        internal bool IsGroup;
        internal string uniqueName;

        internal PivotOlapGroupMember()
        {
        }
        internal PivotOlapGroupMember(bool isGroup, string name)
        {
            this.IsGroup = isGroup;
            this.uniqueName = name;
        }
    }
}
