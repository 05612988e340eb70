/*
 * Maps a repository name to a path string through one method.
 */
using Galnoras.Utils.Config;

namespace Galnoras.Data.Json
{
    public interface IRepositoryPathFinder
    {
        string Find(string repository);
    }
}
