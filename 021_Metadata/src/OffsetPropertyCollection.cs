/*
 * Yields two updatable descriptors for one offset setting: a Short raw tag at id 0 and a named
 * Integer property, each with its own OffsetValueInterpreter.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;
using System.Collections.Generic;

internal sealed class OffsetPropertyCollection : RawTagCollection
{
    public override IEnumerator<PropertyDescriptor> GetEnumerator()
    {
        yield return this.CreateInterpretedTag(0U, RawTagType.Short, PropertyAccessLevels.Update, new OffsetValueInterpreter());
        yield return new PropertyDescriptor(StringTable.GetTagName(-510304036), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new OffsetValueInterpreter());
    }
}
