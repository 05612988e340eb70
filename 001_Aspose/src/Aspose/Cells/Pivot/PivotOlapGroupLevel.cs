/*
 * Holds one group level of an OLAP cache hierarchy, with its unique name, caption, two flags and
 * the groups defined on it.
 */
using System.Collections.Generic;

using Aspose.Cells.Charts;

namespace Aspose.Cells.Pivot
{
    internal class PivotOlapGroupLevel
    {
        internal string uniqueName;
        internal string caption;
        internal bool IsUser;
        internal bool IsCustomRollUp;
        /// <summary>
        /// Stays null until it is assigned or copied; the constructor does not create it.
        /// </summary>
        internal List<PivotOlapGroup> pivotOlapGroups;

        internal PivotOlapGroupLevel()
        {
        }

        internal void Copy(PivotOlapGroupLevel other)
        {
            this.uniqueName = other.uniqueName;
            this.caption = other.caption;
            this.IsUser = other.IsUser;
            this.IsCustomRollUp = other.IsCustomRollUp;
            // Each group is copied through PivotOlapGroup.Copy, which rebuilds the members too, so
            // the whole tree is independent. A null source list leaves this level's list as it is.
            if (other.pivotOlapGroups != null)
            {
                this.pivotOlapGroups = new List<PivotOlapGroup>();
                foreach (PivotOlapGroup otherGroup in other.pivotOlapGroups)
                {
                    PivotOlapGroup group = new PivotOlapGroup();
                    group.Copy(otherGroup);
                    this.pivotOlapGroups.Add(group);
                }
            }
        }
    }
}
