namespace GalnoRas.Merger.Domain.Options
{
    /// <summary>
    /// Represents update password options for pdf files
    /// </summary>
    public interface IUpdatePasswordOptions : IOptions
    {
        /// <summary>
        /// Gets new password
        /// </summary>
        string NewPassword { get; }
    }
}
