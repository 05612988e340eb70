using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class ConvertOptionsForFormat : ConvertOptions<FileType>
{
    public ConvertOptionsForFormat(FileType format)
    {
        Format = format;
    }

    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return Format;
    }
}
