namespace GalnoRas.Editor.Options
{
    /// <summary>
    /// Represents type of worksheet protection.
    /// </summary>
    public enum WorksheetProtectionType : byte
    {
        /// <summary>
        /// Worksheet has no protection.
        /// </summary>
        None,

        /// <summary>
        /// Specifies worksheet is protected with the checked items unable to be modified, checked objects unable to be modified.
        /// </summary>
        All,

        /// <summary>
        /// Specifies worksheet is protected with the cells unable to be modified, checked items unable to be modified.
        /// </summary>
        Contents,

        /// <summary>
        /// Specifies worksheet is protected with the checked objects unable to be modified, checked items unable to be modified.
        /// </summary>
        Objects,

        /// <summary>
        /// Specifies worksheet is protected with the checked scenarios unable to be edited, checked items unable to be modified.
        /// </summary>
        Scenarios,

        /// <summary>
        /// Specifies worksheet is protected with the checked structure of the workbook unable to be modified, checked items unable to be modified.
        /// </summary>
        Structure,

        /// <summary>
        /// Specifies worksheet with the checked window of the workbook unable to be modified, checked items unable to be modified.
        /// </summary>
        Window
    }
}
