namespace GalnoRas.Merger.Domain.Options
{
    /// <summary>
    /// Represents orientation options
    /// </summary>
    public interface IOrientationOptions : IPageOptions
    {
        /// <summary>
        /// Gets orientation mode
        /// </summary>
        OrientationMode Mode { get; }
    }
}
