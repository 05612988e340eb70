/*
 * Builds JPEG option equality from three settings taken together: quality, color mode and
 * compression, so two options that differ in any one of them are unequal.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Options.Convert
{
    [Serializable]
    public sealed partial class JpegOptions : ValueObject
    {
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Quality;
            yield return ColorMode;
            yield return Compression;
        }
    }
}
