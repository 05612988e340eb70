using System;

namespace Aspose.Cells {
	/// <summary>
	/// Describes the type of the information denied to access.
	/// <remarks>This enum has a <see cref="T:System.FlagsAttribute" /> attribute that allows a bitwise combination of its member values.</remarks>
	/// </summary>
	[Flags]
    [Aspose.Cells.Internal.Porting.CXXEnumOperator("Or")]
    internal enum AccessCacheType
    {
        /// <summary>
        /// Nothing denied to access.
        /// </summary> 
        None = 0,

        /// <summary>
        /// All data types are denied to access.
        /// </summary>
        All = ~0x000FFFFE,

        /// <summary>
        /// Display-Related cache would be denied to access. (<see cref="P:Aspose.Cells.Cell.Width" />, <see cref="P:Aspose.Cells.Cell.Height" />, <see cref="P:Aspose.Cells.Worksheet.HasChanged" />, <see cref="P:Aspose.Cells.Cell.Style" />, 
        /// and <see cref="P:Aspose.Cells.Cell.ContentWidth" />)
        /// </summary>
        CellDisplay = 0x00100001,

        /// <summary>
        /// Getting formula of the formula based cells would be denied to access.
        /// </summary>
        GetFormula = 0x00200001,

        /// <summary>
        /// Setting formula of the formula based cells would be denied to access.
        /// </summary>
        SetFormula = 0x00400001,

        /// <summary>
        /// Calculating formula by <see cref="M:Aspose.Cells.Cell.Calculate()" /> would be denied to access.
        /// </summary>
        CalculateFormula = 0x00800001,

        /// <summary>
        /// Conditional formatting in worksheet level would be denied to access.
        /// </summary>
        ConditionalFormatting = 0x01000000,

        /// <summary>
        /// Validation in worksheet level would be denied to access.
        /// </summary>
        Validation = 0x02000000,
    }
}
