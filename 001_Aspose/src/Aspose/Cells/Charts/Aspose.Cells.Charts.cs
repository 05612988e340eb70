namespace Aspose.Cells.Charts
{
    /// <summary>
    /// Represents the separator in a data label.
    /// </summary>
    [System.Obsolete("Use DataLabelsSeparatorType enum instead.")]
    public enum DataLablesSeparatorType
    {
        /// <summary>
        /// Automatic mode according to data label shows.
        /// </summary>
        Auto = 0,
        /// <summary>
        /// Blank space as separator.
        /// </summary>
        Space = 1,
        /// <summary>
        /// ，as separator
        /// </summary>
        Comma = 2,
        /// <summary>
        /// ；as separator
        /// </summary>
        Semicolon = 3,
        /// <summary>
        /// 。as separator   
        /// </summary>
        Period = 4,
        /// <summary>
        /// New-Line as separator
        /// </summary>
        NewLine = 5,
        /// <summary>
        /// User defined separator
        /// </summary>
        Custom = 6,
    };
}
