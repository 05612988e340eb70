/*
 * Lists, lazily and in a fixed order, the five properties of a word processing comment, each
 * pairing a name from ayl.hge with a value type and access level; the integer comes first and is
 * read-only, while three strings and a date-time can be updated.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Internal;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents comment metadata of the word processing file.
    /// </summary>
    public sealed partial class WordProcessingComment : CustomPackage
    {
        static new IEnumerable<PropertyDescriptor> GetProperties()
        {
            // Read-only, so callers can see this integer but not change it.
            yield return new PropertyDescriptor(ayl.hge(-1898790105), MetadataPropertyType.Integer, PropertyAccessLevels.Read);
            yield return new PropertyDescriptor(ayl.hge(-1898776953), MetadataPropertyType.String, PropertyAccessLevels.Update);
            yield return new PropertyDescriptor(ayl.hge(-1898790089), MetadataPropertyType.String, PropertyAccessLevels.Update);
            yield return new PropertyDescriptor(ayl.hge(-1898776767), MetadataPropertyType.String, PropertyAccessLevels.Update);
            yield return new PropertyDescriptor(ayl.hge(-1898789941), MetadataPropertyType.DateTime, PropertyAccessLevels.Update);
        }
    }
}
