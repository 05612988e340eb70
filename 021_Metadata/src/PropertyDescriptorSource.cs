/*
 * Enumerates a fixed set of thirteen interpreted tag descriptors, each built through the inherited
 * CreateInterpretedTag from a tag id, a raw type, full access and a single Location property tag.
 * The iterator runs lazily, so every enumeration builds new descriptors and new interpreter
 * instances instead of reusing earlier ones.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;
using GalnoRas.Metadata.Tagging;

/// <summary>
/// Provides the property descriptors of the GPS reference tags.
/// </summary>
internal sealed class PropertyDescriptorSource : RawTagCollection
{
    /// <summary>
    /// Returns the property descriptors.
    /// </summary>
    /// <returns>The property descriptors.</returns>
    public override IEnumerator<PropertyDescriptor> GetEnumerator()
    {
        // Ids are yielded in ascending order from 1 to 30, with gaps, and a caller that stops
        // early never constructs the later interpreters.
        yield return this.CreateInterpretedTag(1u, RawTagType.ASCII, PropertyAccessLevels.Full, new LatitudeRefInterpreter(), new PropertyTag[] { Tags.PropertyType.Location });
        yield return this.CreateInterpretedTag(3u, RawTagType.ASCII, PropertyAccessLevels.Full, new ArrayValueInterpreter2(), new PropertyTag[] { Tags.PropertyType.Location });
        // Id 5 is the first of two entries that are not ASCII, and it reads its raw value as
        // UBYTE.
        yield return this.CreateInterpretedTag(5u, RawTagType.UBYTE, PropertyAccessLevels.Full, new AltitudeRefInterpreter(), new PropertyTag[] { Tags.PropertyType.Location });
        yield return this.CreateInterpretedTag(9u, RawTagType.ASCII, PropertyAccessLevels.Full, new EnumInterpreter(), new PropertyTag[] { Tags.PropertyType.Location });
        yield return this.CreateInterpretedTag(10u, RawTagType.ASCII, PropertyAccessLevels.Full, new StringKeyInterpreter(), new PropertyTag[] { Tags.PropertyType.Location });
        // Interpreters whose names differ only by a trailing digit are distinct types, so ids 12,
        // 21 and 25 each get their own interpreter.
        yield return this.CreateInterpretedTag(12u, RawTagType.ASCII, PropertyAccessLevels.Full, new ArrayElementInterpreter2(), new PropertyTag[] { Tags.PropertyType.Location });
        yield return this.CreateInterpretedTag(14u, RawTagType.ASCII, PropertyAccessLevels.Full, new TrackRefInterpreter(), new PropertyTag[] { Tags.PropertyType.Location });
        yield return this.CreateInterpretedTag(16u, RawTagType.ASCII, PropertyAccessLevels.Full, new ArrayTypeInterpreter(), new PropertyTag[] { Tags.PropertyType.Location });
        yield return this.CreateInterpretedTag(19u, RawTagType.ASCII, PropertyAccessLevels.Full, new TagValueInterpreter(), new PropertyTag[] { Tags.PropertyType.Location });
        yield return this.CreateInterpretedTag(21u, RawTagType.ASCII, PropertyAccessLevels.Full, new ArrayElementInterpreter(), new PropertyTag[] { Tags.PropertyType.Location });
        yield return this.CreateInterpretedTag(23u, RawTagType.ASCII, PropertyAccessLevels.Full, new DestBearingRefInterpreter(), new PropertyTag[] { Tags.PropertyType.Location });
        yield return this.CreateInterpretedTag(25u, RawTagType.ASCII, PropertyAccessLevels.Full, new ArrayElementInterpreter3(), new PropertyTag[] { Tags.PropertyType.Location });
        // Id 30 is the only SHORT entry and the last one yielded.
        yield return this.CreateInterpretedTag(30u, RawTagType.SHORT, PropertyAccessLevels.Full, new TertiaryLabels(), new PropertyTag[] { Tags.PropertyType.Location });
    }
}
