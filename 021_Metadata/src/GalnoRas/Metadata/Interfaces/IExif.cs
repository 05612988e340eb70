namespace GalnoRas.Metadata.Interfaces
{
    using Standards.Exif;

    /// <summary>
    /// Provides method to work with EXIF data.
    /// </summary>
    /// <version>1.0.0.0</version>
    public interface IExif
    {
        /// <summary>
        /// Gets of <see cref="ExifInfo" /> that contains all EXIF data.
        /// </summary>
        /// <version>1.0.0.0</version>
        ExifInfo GetExifInfo();

        /// <summary>
        /// Remove current EXIF data image.
        /// </summary>
        /// <version>1.0.0.0</version>
        bool RemoveExifInfo();
    }
}
