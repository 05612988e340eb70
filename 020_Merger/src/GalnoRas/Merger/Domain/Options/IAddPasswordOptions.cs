namespace GalnoRas.Merger.Domain.Options
{
    /// <summary>
    /// Represents options for adding a password while joining or protecting
    /// </summary>
    public interface IAddPasswordOptions : IOptions
    {
        /// <summary>
        /// Gets password string
        /// </summary>
        string Password { get; }
    }
}
