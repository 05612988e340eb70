namespace Aspose.Cells {
    /// <summary>
    /// Represents the types of the content objects.
    /// This is a bitmark enumeration, combination of different values may be needed.
    /// </summary>
    [Aspose.Cells.Internal.Porting.CXXEnumOperator("And")]
    [Aspose.Cells.Internal.Porting.CXXEnumOperator("Or")]
    [Aspose.Cells.Internal.Porting.CXXEnumOperator("Complement")]
    internal enum ContentObjectType {
        /// <summary>
        /// None of the content objects.
        /// </summary>
        None = 0,
        /// <summary>
        /// All kinds of the content objects.
        /// </summary>
        All = -1,
        /// <summary>
        /// The shapes.
        /// </summary>
        Shape = 0x01,
        /// <summary>
        /// These three flags lack summaries. Each takes its own bit, and All (-1) already includes
        /// them, so new members need bits not used here.
        /// </summary>
        SheetView = 0x02,
        PageBreak = 0x04,
        Sparkline = 0x08,
        /// <summary>
        /// Merged cells.
        /// </summary>
        MergedArea = 0x0400,
        /// <summary>
        /// The conditional formattings.
        /// </summary>
        ConditionalFormatting = 0x0800,
        /// <summary>
        /// The data validations.
        /// </summary>
        DataValidation = 0x1000,
        /// <summary>
        /// The pivot tables.
        /// </summary>
        PivotTable = 0x2000,
        /// <summary>
        /// The tables.
        /// </summary>
        Table = 0x4000,
        /// <summary>
        /// The hyperlinks.
        /// </summary>
        Hyperlinks = 0x8000,
    }
}
