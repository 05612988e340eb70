/*
 * Holds one conditional style map, made up of its condition text, the style it applies, its base
 * cell and its condition type, plus the prefixes that mark cell-content and formula conditions.
 */
namespace Aspose.Cells.Ods.DataInfo
{
    internal class ODSStyleMapInfo
    {
        internal static string ConditionCellContentHeader = "cell-content";
        internal static string ConditionFormulaHeader = "is-true-formula(";

        internal string Condition;
        internal string ApplyName;
        internal string BaseCell;
        internal FormatConditionType ConditionType;

        internal void Copy(ODSStyleMapInfo source)
        {
            Condition = source.Condition;
            ApplyName = source.ApplyName;
            BaseCell = source.BaseCell;
            ConditionType = source.ConditionType;
        }

        /// <summary>
        /// BaseCell is not compared, so maps that differ only in base cell count as the same.
        /// </summary>
        internal bool IsSame(ODSStyleMapInfo source)
        {
            return Condition == source.Condition && ConditionType == source.ConditionType
                && ApplyName == source.ApplyName;
        }
    }
}
