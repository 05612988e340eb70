using System;

namespace GalnoRas.Comparison.Options
{
    /// <summary>
    /// Explicit values fix the numbers, so reordering members won't change what a stored integer
    /// means. Default is 0, the value an unset field holds.
    /// </summary>
    public enum MetadataType : int
    {
        /// <summary>
        /// Default value, same as for comparison options documentMetadataType first parameter
        /// </summary>
        Default = 0,

        /// <summary>
        /// Take metadata from source document. In case of ComparisonOptions.FileAuthor specified, it will be updated to file author
        /// </summary>
        Source = 1,

        /// <summary>
        /// Take metadata from target document. In case of ComparisonOptions.FileAuthor specified, it will be updated to file author
        /// </summary>
        Target = 2,

        /// <summary>
        /// Take metadata from file author: update metadata of the file (source or target) from which changes came and save
        /// </summary>
        FileAuthor = 3,
    }
}
