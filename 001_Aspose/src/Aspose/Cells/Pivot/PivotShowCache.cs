/*
 * Decides, for one data field, which axis a show-values calculation is based on. By default the
 * row fields and row line nodes are the base side and the column ones the result side, with
 * hasGrand from the column grand-total setting. BasedOnColumn swaps both sides and takes hasGrand
 * from the row grand-total setting; it runs for column and parent-column percentages, for
 * difference, percentage and running-total calculations whose base field is a column field, and
 * for rank calculations whose base field is a row field. Map starts empty.
 */
using System.Collections;
using System.Collections.Generic;

namespace Aspose.Cells.Pivot
{
    class PivotShowCache
    {
        internal Hashtable Map;
        internal PivotField dataField;
        internal PivotFieldCollection basedFields;
        internal PivotFieldCollection resFields;
        internal List<PivotLine> basedSxlis;
        internal List<PivotLine> resSxlis;

        internal int dataFieldIndex;
        internal PivotField basedField;
        internal bool hasGrand = false;
        internal PivotShowCache(int dataFieldIndex,PivotCalculator cal)
        {
            this.dataFieldIndex = dataFieldIndex;
            this.Map = new Hashtable();
            this.dataField = cal.m_PivotTable.DataFields[dataFieldIndex];
            this.basedFields = cal.m_PivotTable.RowFields;
            this.resFields = cal.m_PivotTable.ColumnFields;
            this.basedSxlis = cal.rowSxLiNodes;
            this.resSxlis = cal.columnSxLiNodes;
            hasGrand = cal.m_PivotTable.ShowColumnGrandTotals;

            switch (dataField.ShowValuesSetting.CalculationType)
            {
                case PivotFieldDataDisplayFormat.DifferenceFrom:
                case PivotFieldDataDisplayFormat.PercentageOf:
                case PivotFieldDataDisplayFormat.PercentageDifferenceFrom:
                case PivotFieldDataDisplayFormat.RunningTotalIn:
                case PivotFieldDataDisplayFormat.PercentageOfParentTotal:
                case PivotFieldDataDisplayFormat.PercentageOfRunningTotalIn:
                    // basedField is looked up by BaseFieldIndex only for base-field calculations;
                    // other types leave it null.
                    basedField = cal.m_PivotTable.BaseFields[dataField.ShowValuesSetting.BaseFieldIndex];
                    if (basedField._fieldType == PivotFieldType.Column)
                    {
                        BasedOnColumn(cal);
                    }
                    break;
                case PivotFieldDataDisplayFormat.RankSmallestToLargest:
                case PivotFieldDataDisplayFormat.RankLargestToSmallest:
                    basedField = cal.m_PivotTable.BaseFields[dataField.ShowValuesSetting.BaseFieldIndex];
                    if (basedField._fieldType == PivotFieldType.Row)
                    {
                        BasedOnColumn(cal);
                    }
                    break;
                case PivotFieldDataDisplayFormat.PercentageOfColumn:
                    BasedOnColumn(cal);
                    break;
                case PivotFieldDataDisplayFormat.PercentageOfRow:
                case PivotFieldDataDisplayFormat.PercentageOfTotal:
                    break;
                case PivotFieldDataDisplayFormat.PercentageOfParentRowTotal:
                    break;
                case PivotFieldDataDisplayFormat.PercentageOfParentColumnTotal:
                    BasedOnColumn(cal);
                    break;
            }
        }
        /// <summary>
        /// Overwrites every default set in the constructor, so it must run after them.
        /// </summary>
        private void BasedOnColumn(PivotCalculator cal)
        {
            basedFields = cal.m_PivotTable.ColumnFields;
            resFields = cal.m_PivotTable.RowFields;
            basedSxlis = cal.columnSxLiNodes;
            resSxlis = cal.rowSxLiNodes;
            hasGrand = cal.m_PivotTable.ShowRowGrandTotals;
        }
    }
}
