using System.Collections.Generic;

namespace Aspose.Cells
{
    /// <summary>
    /// Ordered list of per-table choices; each entry names one table of the page and the worksheet
    /// it is loaded into.
    /// </summary>
    public class HtmlTableLoadOptions : List<HtmlTableLoadOption>
    {
        #region Methods
        public HtmlTableLoadOptions():base()
        {
        }
        /// <summary>
        /// Add a HtmlTableLodOption into list.
        /// </summary>
        /// <param name="tableIndex">The table index you parse in Sheet. If you set it to 0, it means the first table . If you set it is -1, it means all tables.</param>
        /// <returns>the index of the item in List.</returns>
        public int Add(int tableIndex)
        {
            // The target sheet defaults to 0, the first sheet.
            return Add(tableIndex, 0);
        }
        /// <summary>
        /// Add a HtmlTableLodOption into list.
        /// </summary>
        /// <param name="tableIndex">The table index you parse in Sheet. If you set it to 0, it means the first table . If you set it is -1, it means all tables.</param>
        /// <param name="targetSheetIndex">This property indicates the sheet you want to parse the table to . If you set it to 0, it means the first sheet.</param>
        /// <returns>the index of the item in List.</returns>
        public int Add(int tableIndex, int targetSheetIndex)
        {
            // The original sheet index defaults to 0.
            return Add(tableIndex, targetSheetIndex, 0);
        }

        /// <summary>
        /// Add a HtmlTableLodOption into list.
        /// </summary>
        /// <param name="tableIndex">The table index you parse in Sheet. If you set it to 0, it means the first table . If you set it is -1, it means all tables.</param>
        /// <param name="targetSheetIndex">This property indicates the sheet you want to parse the table to . If you set it to 0, it means the first sheet.</param>
        /// <param name="originalSheetIndex">The index of the original sheet.</param>
        /// <returns>the index of the item in List.</returns>
        public int Add(int tableIndex, int targetSheetIndex, int originalSheetIndex)
        {
            HtmlTableLoadOption _tableOption = new HtmlTableLoadOption();
            _tableOption.TableIndex = tableIndex;
            _tableOption.TargetSheetIndex = targetSheetIndex;
            _tableOption.OriginalSheetIndex = originalSheetIndex;

            // Appends at the end of the list, so the new entry's position is always Count - 1.
            base.Add(_tableOption);
            // Returns the position of the entry just appended. For example, the third entry added
            // returns 2.
            return this.Count - 1;
        }
        #endregion
    }
}
