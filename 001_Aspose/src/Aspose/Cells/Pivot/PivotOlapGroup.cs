/*
 * Holds one OLAP group: its names, caption, unique parent and id, plus a list of members, each
 * marked as either a group or a plain member.
 */
using System.Collections.Generic;

using Aspose.Cells.Charts;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Serialization;
using Aspose.Cells.Utility;
using Aspose.Cells.Data;

namespace Aspose.Cells.Pivot
{
    internal class PivotOlapGroup
    {
        internal List<PivotOlapGroupMember> groupMembers;
        internal string name;
        internal string uniqueName;
        internal string caption;
        internal string uniqueParent;
        internal int id;
        /// <summary>
        /// The member list starts empty rather than null, and id -1 marks a group with no id
        /// assigned.
        /// </summary>
        internal PivotOlapGroup()
        {
            groupMembers = new List<PivotOlapGroupMember>();
            this.id = -1;
        }

        internal void Copy(PivotOlapGroup other)
        {
            this.name = other.name;
            this.uniqueName = other.uniqueName;
            this.caption = other.caption;
            this.uniqueParent = other.uniqueParent;
            this.id = other.id;
            // Members are rebuilt as new objects with the same IsGroup and uniqueName, so the two
            // groups do not share member objects. When other has no list, this group keeps its
            // own.
            if (other.groupMembers != null)
            {
                this.groupMembers =new List<PivotOlapGroupMember>();
                foreach (PivotOlapGroupMember otherGroupMember in other.groupMembers)
                {
                    PivotOlapGroupMember groupMember = new PivotOlapGroupMember(otherGroupMember.IsGroup, otherGroupMember.uniqueName);
                    this.groupMembers.Add(groupMember);
                }
            }
        }
    }
}
