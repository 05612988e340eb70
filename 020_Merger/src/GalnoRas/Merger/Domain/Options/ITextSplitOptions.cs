namespace GalnoRas.Merger.Domain.Options
{
    /// <summary>
    /// Represents text split options
    /// </summary>
    public interface ITextSplitOptions : ISplitOptions
    {
        /// <summary>
        /// Gets lines number
        /// </summary>
        int[] LineNumbers { get; }

        /// <summary>
        /// Gets text split mode
        /// </summary>
        TextSplitMode Mode { get; }
    }
}
