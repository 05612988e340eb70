namespace GalnoRas.Metadata.Xmp.Schemas.XmpDM
{
    /// <summary>
    /// Represents all persis. types of the project.
    /// </summary>
    /// <version>1.0.0.0</version>
    public enum ProjectType
    {
        /// <summary>
        /// A movie project.
        /// </summary>
        Movie,

        /// <summary>
        /// A single still image.
        /// </summary>
        Still,

        /// <summary>
        /// An audio project.
        /// </summary>
        Audio,

        /// <summary>
        /// Some other type of project.
        /// </summary>
        Custom
    }
}
