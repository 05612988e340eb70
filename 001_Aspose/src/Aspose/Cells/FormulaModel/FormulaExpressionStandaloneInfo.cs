/*
 * Formula settings with no workbook behind them: built through the format-only base constructor,
 * reporting the Parse info type, and throwing a CellsException of type UnsupportedFeature from
 * GetWorkbook and GetWorksheets instead of returning the base's null.
 */
namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// To do with no workbook
    /// </summary>
    class FormulaExpressionStandaloneInfo : FormulaExpressionRelInfo
    {
        public FormulaExpressionStandaloneInfo(CellsSs.CellsProcessType processType, FileFormatType ff)
            : base(processType, ff)
        {
        }

        public override Workbook GetWorkbook()
        {
            throw new CellsException(ExceptionType.UnsupportedFeature, "Invalid model for formula");
        }
        public override WorksheetCollection GetWorksheets()
        {
            throw new CellsException(ExceptionType.UnsupportedFeature, "Invalid model for formula");
        }

        public override FormulaRelInfoType InfoType
        {
            get { return FormulaRelInfoType.Parse; }
        }
    }
}
