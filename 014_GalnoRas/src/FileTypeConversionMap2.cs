using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Represents a map of convertibility between file types.
/// </summary>
internal abstract class FileTypeConversionMap2 : ConverterBase
{
    /// <summary>
    /// Returns every pair of a source file type with a target file type.
    /// </summary>
    /// <param name="keySourceTypes">The source file types.</param>
    /// <param name="targetTypes">The target file types.</param>
    /// <returns>Enumerated key-value pairs.</returns>
    protected static IEnumerable<KeyValuePair<FileType, FileType>> EnumerateFileTypePairs(IEnumerable<FileType> keySourceTypes, IEnumerable<FileType> targetTypes)
    {
        foreach (FileType sourceType in keySourceTypes)
        {
            foreach (FileType targetType in targetTypes)
            {
                yield return new KeyValuePair<FileType, FileType>(sourceType, targetType);
            }
        }
    }
}
