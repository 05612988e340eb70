/*
 * Gives formula code a workbook context built only from a worksheet collection. The workbook and
 * the worksheets both come from the stored collection, the info type is always Base, no expression
 * is needed, and the format counts as XLS whenever the workbook is not in 2007 processing.
 */
using Aspose.Cells.Calculation;
using Aspose.Cells;
using Aspose.Cells.FormulaConvert.FromXls;
using Aspose.Cells.Shapes;
using Aspose.Cells.FormulaConvert.ToXls;

namespace Aspose.Cells.FormulaModel
{
       internal class FormulaSimpleInfo : FormulaBaseRelInfo
        {
               
                [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
                internal readonly WorksheetCollection mWss;

                public FormulaSimpleInfo(WorksheetCollection wss)
                {
                    this.mWss = wss;
                }

                public override FormulaRelInfoType InfoType
                {
            get
            {
                return FormulaRelInfoType.Base;
            }
                }

                public override bool NeedExpression
                {
            get
            {
                return false;
            }
                }

                public override Workbook GetWorkbook()
                {
                    return this.mWss.Workbook;
                }

                public override WorksheetCollection GetWorksheets()
                {
                    return this.mWss;
                }

                public override bool IsXlsFormat
                {
                     // Read again from the workbook's flag on each access, so a change to
                     // Is2007Process after construction shows up here.
                     get{ return !this.mWss.Workbook.Is2007Process; }
                }
        }


}
