namespace GalnoRas.Metadata.Standards.Exif.Enums
{
    /// <summary>
    /// Indicates whether the altitude is above or below sea level.
    /// </summary>
    public enum ExifGPSAltitudeRef
    {
        /// <summary>
        /// Above sea level
        /// </summary>
        AboveSeaLevel = 0,
        /// <summary>
        /// Below sea level
        /// </summary>
        BelowSeaLevel = 1,
    }
}
