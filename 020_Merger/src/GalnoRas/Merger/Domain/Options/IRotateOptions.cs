namespace GalnoRas.Merger.Domain.Options
{
    /// <summary>
    /// Represents options of page rotation
    /// </summary>
    public interface IRotateOptions : IPageOptions
    {
        /// <summary>
        /// Gets rotation mode
        /// </summary>
        RotateMode Mode { get; }
    }
}
