using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;
using System.Collections.Generic;
#pragma warning disable
/// <summary>
/// Provides the descriptors of a set of raw tags.
/// </summary>
/// <seealso cref="RawTagCollection" />
internal sealed class TagDescriptorSource : RawTagCollection
{
    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    /// <returns>A <see cref="T:System.Collections.Generic.IEnumerator`1"></see> that can be used to iterate through the collection.</returns>
    public override IEnumerator<PropertyDescriptor> GetEnumerator()
    {
        // Descriptors come out in this order on every enumeration, and each pass creates new
        // interpreter instances.
        yield return CreateInterpretedTag(1, RawTagType.Int32U, PropertyAccessLevels.Update, new ZeroCodeMessages());
        yield return CreateInterpretedTag(2, RawTagType.Int32U, PropertyAccessLevels.Update, new Int32Interpreter());
        yield return CreateInterpretedTag(3, RawTagType.Int32U, PropertyAccessLevels.Update, new StatusNameTable());

        // The same three interpreters, in the same order, are attached again to named integer
        // properties.
        yield return new PropertyDescriptor(StringTable.GetTagName(-510296385), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ZeroCodeMessages());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510296888), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new Int32Interpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510303272), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new StatusNameTable());
    }
}
