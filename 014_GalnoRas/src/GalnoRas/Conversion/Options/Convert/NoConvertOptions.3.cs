using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Convert;

/// <summary>
/// Options for a passthrough with no conversion; only the format distinguishes instances.
/// </summary>
public sealed class NoConvertOptions : ConvertOptions<FileType>
{
    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return this.Format;
    }
}
