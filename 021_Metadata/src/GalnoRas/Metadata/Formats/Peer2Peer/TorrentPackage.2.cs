using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Peer2Peer;

/// <summary>
/// Represents the common package of BitTorrent metadata.
/// </summary>
public sealed class TorrentPackage : CustomPackage
{
    /// <summary>
    /// Gets descriptors of all basic metadata properties that the current instance may contain.
    /// </summary>
    /// <returns>An enumerator that supports iteration over all metadata properties descriptors.</returns>
    public override IEnumerable<PropertyDescriptor> GetDescriptors()
    {
        // Add-or-update access, unlike the Full access on the next three entries.
        yield return new(KeyBindings.Key01.ToKeyName(), MetadataPropertyType.String, PropertyAccessLevels.AddOrUpdate, Tags.PropertyType.Link);
        yield return new(KeyBindings.Key03.ToKeyName(), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Content.Comment);
        yield return new(KeyBindings.Key04.ToKeyName(), MetadataPropertyType.DateTime, PropertyAccessLevels.Full, Tags.Time.Created);
        // One value carries two tags, so it matches searches for either software or software
        // version.
        yield return new(KeyBindings.Key05.ToKeyName(), MetadataPropertyType.String, PropertyAccessLevels.Full, Tags.Tool.Software, Tags.Tool.SoftwareVersion);
        // These last three give only a tag, so type and access come from the constructor's
        // defaults.
        yield return new(KeyBindings.Key06.ToKeyName(), Tags.PropertyType.Measure);
        yield return new(KeyBindings.Key07.ToKeyName(), Tags.PropertyType.Hash);
        yield return new(KeyBindings.Key11.ToKeyName(), Tags.Content.TableOfContents);
    }
}
