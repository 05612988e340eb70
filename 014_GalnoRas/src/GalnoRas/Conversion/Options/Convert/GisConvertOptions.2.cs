using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Convert;

using System;

[Serializable]
public class GisConvertOptions : ConvertOptions<GisFileType>
{
    /// <summary>
    /// GIS options compare by target format only.
    /// </summary>
    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return this.Format;
    }
}
