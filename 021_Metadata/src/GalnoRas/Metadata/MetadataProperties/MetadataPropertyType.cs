namespace GalnoRas.Metadata.MetadataProperties
{
    /// <summary>
    /// Represents types for metadata property.
    /// </summary>
    /// <version>1.0.0.0</version>
    public enum MetadataPropertyType
    {
        /// <summary>
        /// Specifies <see cref="string" /> type for <see cref="MetadataProperty" />.
        /// </summary>
        String = 1,

        /// <summary>
        /// Specifies <see cref="bool" /> type for <see cref="MetadataProperty" />.
        /// </summary>
        Boolean = 2,

        /// <summary>
        /// Specifies <see cref="System.DateTime" /> type for <see cref="MetadataProperty" />.
        /// </summary>
        DateTime = 3,

        /// <summary>
        /// Specifies <see cref="System.TimeSpan" /> type for <see cref="MetadataProperty" />.
        /// </summary>
        TimeSpan = 4,

        /// <summary>
        /// Specifies <see cref="int" /> type for <see cref="MetadataProperty" />.
        /// </summary>
        Integer = 5,

        /// <summary>
        /// Specifies <see cref="double" /> type for <see cref="MetadataProperty" />.
        /// </summary>
        Double = 6
    }
}
