using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Convert;

/// <summary>
/// Password is part of equality; options differing only by password are not equal.
/// </summary>
public class CompressionConvertOptions : ConvertOptions<CompressionFileType>
{
    public string? Password { get; set; }

    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return this.Format;

        yield return this.Password;
    }
}
