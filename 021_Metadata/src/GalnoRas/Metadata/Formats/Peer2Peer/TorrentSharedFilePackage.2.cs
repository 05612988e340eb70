using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Peer2Peer;

/// <summary>
/// Represents the metadata package of shared media file with BitTorrent metadata.
/// </summary>
public class TorrentSharedFilePackage : CustomPackage
{
    /// <summary>
    /// Gets descriptors of all basic metadata properties that the current instance may contain.
    /// </summary>
    /// <returns>An enumerator that supports iteration over all metadata properties descriptors.</returns>
    public override IEnumerable<PropertyDescriptor> GetDescriptors()
    {
        // Each shared file has this single measure-tagged property, with type and access taken
        // from the constructor's defaults.
        yield return new(KeyBindings.Key09.ToKeyName(), Tags.PropertyType.Measure);
    }
}
