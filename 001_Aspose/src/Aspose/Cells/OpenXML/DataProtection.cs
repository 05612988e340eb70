/*
 * Holds a cell's locked and formula-hidden flags and converts them to and from a Style.
 */
using Aspose.Cells;

namespace Aspose.Cells.OpenXML
{
	internal class DataProtection
	{
        internal bool IsLocked;
        internal bool IsHidden;

        internal DataProtection()
        {
            // Defaults are locked and not hidden.
            IsLocked = true;
            IsHidden = false;
        }

        internal bool IsEqual(DataProtection dp)
        {
            return (IsLocked == dp.IsLocked) && IsHidden == dp.IsHidden;
        }
        internal void SetDataToStyle(Style style)
        {
            style.IsLocked = IsLocked;
            style.IsFormulaHidden = IsHidden;
        }
        internal static DataProtection GetDataProtection(Style style)
        {
            // Returns null unless the style or its parent has protection applied. When only the
            // parent has it, the flags are still read from the style itself.
            if (!style.IsProtectionApplied)
            {
                Style parent = style.ParentStyle;
                if (parent == null || !parent.IsProtectionApplied)
                    return null;
            }
            DataProtection dp = new DataProtection();
            dp.IsLocked = style.IsLocked;
            dp.IsHidden = style.IsFormulaHidden;
            return dp;
        }
	}
}
