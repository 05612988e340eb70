using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Mpeg;

/// <summary>
/// Represents the <b>MPEG</b>/<b>MP3</b> audio metadata package.
/// </summary>
public sealed class MpegAudioPackage : CustomPackage
{
    /// <summary>
    /// Gets descriptors of all basic metadata properties that the current instance may contain.
    /// </summary>
    /// <returns>An enumerator that supports iteration over all metadata properties descriptors.</returns>
    public override IEnumerable<PropertyDescriptor> GetDescriptors()
    {
        // The three enum-backed fields are read-only integers shown through their enum types.
        yield return new(StringTable.GetTagName(-510298668), MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(MpegAudioVersion)));
        yield return new(StringTable.GetTagName(-510298707), MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(MpegChannelMode)));
        yield return new(StringTable.GetTagName(-510298689), MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(MpegEmphasis)));
        yield return new(StringTable.GetTagName(-510292577), MetadataPropertyType.Boolean, PropertyAccessLevels.Read, Tags.Legal.Copyright);
        // Integer tagged Bitrate, so tag searches find it next to other bitrate values.
        yield return new(StringTable.GetTagName(-510298744), MetadataPropertyType.Integer, PropertyAccessLevels.Read, Tags.PropertyType.Bitrate);
    }
}
