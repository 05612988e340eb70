using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Convert;

using System;

[Serializable]
public class AudioConvertOptions : ConvertOptions<AudioFileType>
{
    /// <summary>
    /// Audio options compare by target format only.
    /// </summary>
    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return this.Format;
    }
}
