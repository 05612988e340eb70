using System.Text;

namespace GalnoRas.Merger.Domain.Options
{
    /// <summary>
    /// Represents options for loading a file
    /// </summary>
    public interface ILoadOptions : IOptions
    {
        /// <summary>
        /// Gets file type
        /// </summary>
        FileType Type { get; }

        /// <summary>
        /// Gets password string
        /// </summary>
        string Password { get; }

        /// <summary>
        /// Gets encoding
        /// </summary>
        Encoding Encoding { get; }
    }
}
