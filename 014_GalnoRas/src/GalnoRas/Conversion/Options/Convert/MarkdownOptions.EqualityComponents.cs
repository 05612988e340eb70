/*
 * Builds Markdown option equality from a single value, the flag for exporting images as Base64,
 * which is the only compared value.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Convert
{
    [Serializable]
    public sealed partial class MarkdownOptions : ValueObject
    {
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return ExportImagesAsBase64;
        }
    }
}
