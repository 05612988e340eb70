namespace GalnoRas.Merger.Domain.Options
{
    /// <summary>
    /// Represents page options
    /// </summary>
    public interface IPageOptions : IOptions
    {
        /// <summary>
        /// Specify which pages should be modified
        /// </summary>
        int[] Pages { get; }
    }
}
