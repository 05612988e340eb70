/*
 * Wraps a single EXIF info object as metadata, read and replaced directly through Data.
 */
namespace GalnoRas.Metadata.Standards.Exif
{
    public sealed class ExifMetadata : Metadata
    {
        /// <summary>
        /// Gets the representation of metadata.
        /// </summary>
        public ExifInfo Data
        {
            get
            {
                return _exifInfo;
            }

            set
            {
                // No null check here, so assigning null clears the stored info.
                _exifInfo = value;
            }
        }


        /// <summary>
        /// Starts as null, so Data returns null until something sets it.
        /// </summary>
        private ExifInfo _exifInfo;
    }
}
