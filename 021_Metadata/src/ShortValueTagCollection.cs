/*
 * Lists the property descriptors of a raw tag collection. It first yields four short-typed raw
 * tags with ids 5, 6, 7 and 9, then four integer properties named from StringTable. Each named
 * property uses the same interpreter type as the raw tag in the same position. The method is an
 * iterator, so every enumeration creates new interpreter instances.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;
using GalnoRas.Metadata.Tagging;
using System;
using System.Collections.Generic;

#nullable disable
internal sealed class ShortValueTagCollection : RawTagCollection
{
  /// <summary>
  /// Descriptors come out in a fixed order, with the raw tags before the named properties.
  /// </summary>
  public override IEnumerator<PropertyDescriptor> GetEnumerator()
  {
    yield return this.CreateInterpretedTag(5U, RawTagType.Short, PropertyAccessLevels.Update, new PairLabelTable(), Array.Empty<PropertyTag>());
    yield return this.CreateInterpretedTag(6U, RawTagType.Short, PropertyAccessLevels.Update, new ToggleNames(), Array.Empty<PropertyTag>());
    yield return this.CreateInterpretedTag(7U, RawTagType.Short, PropertyAccessLevels.Update, new DateInterpreter(), Array.Empty<PropertyTag>());
    yield return this.CreateInterpretedTag(9U, RawTagType.Short, PropertyAccessLevels.Update, new FlagInterpreter(), Array.Empty<PropertyTag>());
    // These match the four raw tags above in order, but they are typed as
    // MetadataPropertyType.Integer instead of RawTagType.Short.
    yield return new PropertyDescriptor(StringTable.GetTagName(-510312284), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new PairLabelTable());
    yield return new PropertyDescriptor(StringTable.GetTagName(-510312316), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new ToggleNames());
    yield return new PropertyDescriptor(StringTable.GetTagName(-510312341), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new DateInterpreter());
    yield return new PropertyDescriptor(StringTable.GetTagName(-510312375), MetadataPropertyType.Integer, PropertyAccessLevels.Update, new FlagInterpreter());
  }
}
