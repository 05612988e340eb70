/*
 * Holds two AttributeKey2 values, each built from three lookup strings, created anew for every
 * SchemaDefinitions instance.
 */
using System.Linq;
internal class SchemaDefinitions
{
    internal AttributeKey2 PrimaryDescriptor = new AttributeKey2(StringTable5.Lookup(-844943202), StringTable5.Lookup(-844734444), StringTable5.Lookup(-844727106));
    internal AttributeKey2 SecondaryDescriptor = new AttributeKey2(StringTable5.Lookup(-844784877), StringTable5.Lookup(-844784881), StringTable5.Lookup(-844710528));
}
