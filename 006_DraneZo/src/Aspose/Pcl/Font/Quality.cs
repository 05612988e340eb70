namespace Aspose.Pcl.Font
{
    /// <summary>
    /// Specifies font quality.
    /// </summary>
    internal enum Quality
    {
        /// <summary>
        /// Data processing.
        /// </summary>
        DATA_PROCESSING,

        /// <summary>
        /// Near letter quality.
        /// </summary>
        NEAR_LETTER_QUALITY,

		/// <summary>
		/// Letter quality.
		/// </summary>
        LETTER_QUALITY
    }
}
