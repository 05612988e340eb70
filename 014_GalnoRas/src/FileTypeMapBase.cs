using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Base for maps of file type conversions
/// </summary>
internal abstract class FileTypeMapBase : ConversionMapBase
{
    /// <summary>
    /// Pairs every source file type with every target file type
    /// </summary>
    /// <param name="sources">Source file types</param>
    /// <param name="targets">Target file types</param>
    /// <returns>Returns file type pairs</returns>
    protected static IEnumerable<KeyValuePair<FileType, FileType>> Combine(IEnumerable<FileType> sources, IEnumerable<FileType> targets)
    {
        // Cross product in source-major order: 3 sources and 4 targets give 12 pairs. targets is
        // enumerated again for each source, and either input being empty yields nothing.
        foreach (var source in sources)
        {
            foreach (var target in targets)
            {
                yield return new KeyValuePair<FileType, FileType>(source, target);
            }
        }
    }
}
