using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

/// <summary>
/// Options compare equal by format alone.
/// </summary>
internal sealed class ConvertOptionsForFormat : ConvertOptions<FileType>
{
    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return Format;
    }
}
