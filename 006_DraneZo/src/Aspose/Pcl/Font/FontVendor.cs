namespace Aspose.Pcl.Font
{
    /// <summary>
    /// Specifies font vendor.
    /// </summary>
    internal enum FontVendor
    {
        /// <summary>
        /// Reserved.
        /// </summary>
        RESERVED,

        /// <summary>
        /// Agfa.
        /// </summary>
        AGFA,

        /// <summary>
        /// Bitstream.
        /// </summary>
        BITSTREAM,

        /// <summary>
        /// Linotype.
        /// </summary>
        LINOTYPE,

        /// <summary>
        /// Monotype. 
        /// </summary>
        MONOTYPE,

        /// <summary>
        /// Adobe.
        /// </summary>
        ADOBE,

        /// <summary>
        /// Bigelow and holmes. 
        /// </summary>
        BIGELOW_AND_HOLMES
    }
}
