/*
 * Partial serializable value object carrying nullable JPEG quality, color mode and compression
 * settings. Two instances are equal when all three values match in order.
 */
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Convert;

using System;

[Serializable]
public sealed partial class JpegOptions : ValueObject
{
    public int? Quality { get; set; }

    public string? ColorMode { get; set; }

    public string? Compression { get; set; }

    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return this.Quality;

        yield return this.ColorMode;

        yield return this.Compression;
    }
}
