/*
 * Exposes a pivot field's top or bottom N auto-show settings by reading and writing the owner
 * field's m_field object, and keeps no state of its own. Every accessor first checks m_field for
 * null. When it is null, getters return fixed defaults (false, true, 10, -1) and setters do
 * nothing. The IsTop, AutoShowCount and RankBy setters only change stored values while IsAutoShow
 * is true. The IsAutoShow, IsTop and AutoShowCount setters then call PivotTable.CalculateData so
 * the table reflects the change.
 */
using System.Diagnostics.CodeAnalysis;

namespace Aspose.Cells.Pivot
{
    /// <summary>
    /// Top10AutoShow settings.
    /// </summary>
    public class PivotFieldTop10AutoShowSettings
    {
        //pivot field.
        internal PivotField OwnerField;
        /// <summary>
        /// All reads and writes go through this owner, so it must be the field whose settings are
        /// being edited.
        /// </summary>
        internal PivotFieldTop10AutoShowSettings(PivotField pivotField)
        {
            OwnerField = pivotField;
        }
        /// <summary>
        /// Whether to show top 10.
        /// </summary>
        public bool IsAutoShow
        {
            get 
            {
                if (OwnerField.m_field == null)
                {
                    return false;
                }
                return OwnerField.m_field.IsEnabled();
            }
            set 
            {
                if (OwnerField.m_field == null)
                {
                    return;
                }
                OwnerField.m_field.SetIsEnabled(value);
                OwnerField.PivotTable.CalculateData();
            }
        }
        /// <summary>
        /// Whether shows top or bottom 10.
        /// </summary>
        public bool IsTop
        {
            get 
            {
                // With auto-show off, this reports top whatever flag m_field holds.
                if (!IsAutoShow || OwnerField.m_field == null)
                {
                    return true;
                }
                return OwnerField.m_field.IsTop10();
            }
            set 
            {
                if (OwnerField.m_field == null)
                {
                    return;
                }
                // A direction change is kept only while auto-show is on, but the table is
                // recalculated in either case.
                if (IsAutoShow)
                {
                    OwnerField.m_field.SetTop10(value);
                }
                OwnerField.PivotTable.CalculateData();
            }
        }
        /// <summary>
        /// Gets or sets the show items count.
        /// </summary>
        public int AutoShowCount
        {
            get 
            {
                if (OwnerField.m_field == null)
                {
                    // Without an m_field, the count reads as 10.
                    return 10;
                }
                return OwnerField.m_field.ShownItemsCount;
            }
            set 
            {
                if (OwnerField.m_field == null)
                {
                    return;
                }
                // While auto-show is off, the new count is dropped and no recalculation happens.
                if (IsAutoShow)
                {
                    OwnerField.m_field.ShownItemsCount = value;
                    OwnerField.PivotTable.CalculateData();                    
                }
            }
        }
        /// <summary>
        /// Returns or sets the index of a data field on which to base the AutoShow ranking.
        /// </summary>
        public int RankBy
        {
            get 
            {
                if (OwnerField.m_field == null)
                {
                    // Without an m_field, -1 is returned.
                    return -1;
                }
                return OwnerField.m_field.GetRankBy();
            }
            set 
            {
                if (OwnerField.m_field == null)
                {
                    return;
                }
                if (!IsAutoShow)
                {//you should set IsAutoShow property of the field to true.
                    return;
                }
                // The index is cast to short, and unlike the other setters this one does not
                // recalculate the table.
                OwnerField.m_field.SetRankBy((short)value) ;
            }
        }
    }
}
