using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class QuavaLioptionsForFormat : QuavaLioptions<FileType>
{
    public QuavaLioptionsForFormat(FileType format)
    {
        Format = format;
    }

    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return Format;
    }
}
