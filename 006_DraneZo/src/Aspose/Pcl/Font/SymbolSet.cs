namespace Aspose.Pcl.Font
{
    /// <summary>
    ///  Specifies symbol set.
    /// </summary>
    internal enum SymbolSet
    {
        /// <summary>
        /// Roman 8.
        /// </summary>
        ROMAN8,

        /// <summary>
        /// Latin 1. 
        /// </summary>
        LATIN1,

		/// <summary>
		/// Latin 2.
		/// </summary>
        LATIN2,

		/// <summary>
		/// Latin 5.
		/// </summary>
        LATIN5,

		/// <summary>
		/// PC 8 code page.
		/// </summary>
        PC8_CODE_PAGE,

		/// <summary>
		/// ISO 6 9.
		/// </summary>
        ISO69,

		/// <summary>
		/// ISO 6.
		/// </summary>
        ISO6,

		/// <summary>
		/// Legal.
		/// </summary>
        LEGAL,

		/// <summary>
		/// Windows 3 1 Latin 1.
		/// </summary>
		WINDOWS31_LATIN1
    }
}
