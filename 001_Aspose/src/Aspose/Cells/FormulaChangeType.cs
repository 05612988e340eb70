using System;

namespace Aspose.Cells
{
    /// <summary>
    /// Flags enum: Expression and Binary are separate bits and may be set together, giving 0x03.
    /// </summary>
    [Flags]
    [Aspose.Cells.Internal.Porting.CXXEnumOperator("And")]
    [Aspose.Cells.Internal.Porting.CXXEnumOperator("Or")]
    internal enum FormulaChangeType
    {
        /// <summary>
        /// defined names, conditional formatting conditions, data validation conditions, tips only.
        /// </summary>
        Expression = 0x01,
        /// <summary>
        /// defined names, conditional formatting conditions, data validation conditions, cell values, dependents, tips.
        /// </summary>
        Binary = 0x02,
    }
}
