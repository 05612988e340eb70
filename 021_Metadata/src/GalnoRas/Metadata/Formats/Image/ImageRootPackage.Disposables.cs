using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Image;

/// <summary>
/// Represents common interface for root metadata package of raster image files.
/// </summary>
public abstract partial class ImageRootPackage : RootMetadataPackage
{
    /// <summary>
    /// Gets all disposable objects related to current instance.
    /// </summary>
    public override IEnumerable<IDisposable> GetDisposables()
    {
        // Iterator method, so the loader is only obtained once a caller enumerates this sequence.
        yield return GetImageLoader();
    }
}
