namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Interface IDocumentsContainerLoadOptions.
    /// </summary>
    public interface IDocumentsContainerLoadOptions
    {
        /// <summary>
        /// Gets a value indicating whether [convert owner].
        /// </summary>
        /// <value><c>true</c> if [convert owner]; otherwise, <c>false</c>.</value>
        bool ConvertOwner { get; }

        /// <summary>
        /// Gets a value indicating whether [convert owned].
        /// </summary>
        /// <value><c>true</c> if [convert owned]; otherwise, <c>false</c>.</value>
        bool ConvertOwned { get; }

        /// <summary>
        /// Gets a value indicating max scan depth.
        /// </summary>
        int Depth { get; }
    }
}
