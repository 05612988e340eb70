/*
 * Resolves display options against a file store, a file path or a stream, and returns the same
 * ResolveResult shape in each case.
 */
using System.IO;

namespace DraneZo
{
    internal interface IResolver
    {
        ResolveResult<zkg.zkh, DisplayOptions> Resolve(DisplayOptions options, IFileStore store);
        ResolveResult<zkg.zkh, DisplayOptions> Resolve(DisplayOptions options, string path);
        ResolveResult<zkg.zkh, DisplayOptions> Resolve(DisplayOptions options, Stream stream);
    }
}
