/*
 * Cache of Streams keyed by string, with a settable RootFolder.
 */
using System.IO;

namespace Galnoras.Storage
{
    public interface IFileCache : ICache<string, Stream>
    {
        string RootFolder { get; set; }
    }
}
