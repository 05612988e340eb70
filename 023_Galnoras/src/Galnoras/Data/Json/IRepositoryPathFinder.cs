/*
 * Resolves a repository name to a path string through Find.
 */
namespace Galnoras.Data.Json
{
    public interface IRepositoryPathFinder
    {
        string Find(string repository);
    }
}
