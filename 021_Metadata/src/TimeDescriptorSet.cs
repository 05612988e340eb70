/// <summary>
/// Enumerates five update-level property descriptors, built anew on each enumeration. The first two
/// are Short raw tags with ids 2 and 3, read through the RawTagTypeNameMap and DelayMessages
/// interpreters; the first of these is also tied to the Time ZoneCity tag. The last three are
/// integer properties for year, month and day.
/// </summary>
internal sealed class TimeDescriptorSet : RawTagCollection
{
    public override System.Collections.Generic.IEnumerator<GalnoRas.Metadata.Common.PropertyDescriptor> GetEnumerator()
    {
        yield return CreateInterpretedTag(2U, GalnoRas.Metadata.Formats.Raw.RawTagType.Short, GalnoRas.Metadata.Common.PropertyAccessLevels.Update, (GalnoRas.Metadata.Common.ValueInterpreter) new RawTagTypeNameMap(), GalnoRas.Metadata.Tagging.Tags.Time.ZoneCity);
        yield return CreateInterpretedTag(3U, GalnoRas.Metadata.Formats.Raw.RawTagType.Short, GalnoRas.Metadata.Common.PropertyAccessLevels.Update, (GalnoRas.Metadata.Common.ValueInterpreter) new DelayMessages());
        yield return new GalnoRas.Metadata.Common.PropertyDescriptor("TEXTUAL-DATA-YEAR", GalnoRas.Metadata.Common.MetadataPropertyType.Integer, GalnoRas.Metadata.Common.PropertyAccessLevels.Update);
        yield return new GalnoRas.Metadata.Common.PropertyDescriptor("TEXTUAL-DATA-MONTH", GalnoRas.Metadata.Common.MetadataPropertyType.Integer, GalnoRas.Metadata.Common.PropertyAccessLevels.Update);
        yield return new GalnoRas.Metadata.Common.PropertyDescriptor("TEXTUAL-DATA-DAY", GalnoRas.Metadata.Common.MetadataPropertyType.Integer, GalnoRas.Metadata.Common.PropertyAccessLevels.Update);
    }
}
