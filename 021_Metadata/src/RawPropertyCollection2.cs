/*
 * Yields two updatable descriptors for one setting: a Short raw tag at id 1 and a named Integer
 * property, each with its own TagNameTable5 interpreter.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;
using System.Collections.Generic;

internal sealed class RawPropertyCollection2 : RawTagCollection
{
    public override IEnumerator<PropertyDescriptor> GetEnumerator()
    {
        yield return this.CreateInterpretedTag(1U, RawTagType.Short, PropertyAccessLevels.Update, new TagNameTable5());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510297789), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new TagNameTable5());
    }
}
