/// <summary>
/// Represents all raw metadata collection 
/// </summary>
internal sealed class Ifd1DescriptorList : RawTagCollection {
    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    public override System.Collections.Generic.IEnumerator<GalnoRas.Metadata.Common.PropertyDescriptor> GetEnumerator() {
        // Both tags are declared Long with full access, and they are yielded in this order.
        yield return this.CreateDefaultInterpretedTag(513u, GalnoRas.Metadata.Formats.Raw.RawTagType.Long, GalnoRas.Metadata.Common.PropertyAccessLevels.Full, System.Array.Empty<GalnoRas.Metadata.Tagging.PropertyTag>());
        yield return this.CreateDefaultInterpretedTag(514u, GalnoRas.Metadata.Formats.Raw.RawTagType.Long, GalnoRas.Metadata.Common.PropertyAccessLevels.Full, System.Array.Empty<GalnoRas.Metadata.Tagging.PropertyTag>());
    }
}
