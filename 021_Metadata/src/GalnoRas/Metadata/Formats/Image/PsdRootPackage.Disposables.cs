using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Standards.Exif;
using GalnoRas.Metadata.Standards.Iptc;
using GalnoRas.Metadata.Standards.Xmp;

namespace GalnoRas.Metadata.Formats.Image;

/// <summary>
/// Represents the root metadata package associated with <b>PSD</b> file format.
/// </summary>
public partial class PsdRootPackage : ImageRootPackage, IXmp, IIptc, IExif
{
    /// <summary>
    /// Gets all disposable objects related to current instance.
    /// </summary>
    public override IEnumerable<IDisposable> GetDisposables()
    {
        // Both loaders are yielded so that cleanup over this list reaches each one.
        yield return GetImageLoader();
        yield return GetImageLoader2();
    }
}
