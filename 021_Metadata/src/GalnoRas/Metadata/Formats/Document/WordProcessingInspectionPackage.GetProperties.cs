/*
 * Lists, lazily and in a fixed order, the five inspection properties of a word processing file,
 * each with its value type, access level and tags; four can be removed but not edited, and the
 * last can only be read.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Internal;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents inspection metadata of the word processing file.
    /// </summary>
    public sealed partial class WordProcessingInspectionPackage : CustomPackage
    {
        static new IEnumerable<PropertyDescriptor> GetProperties()
        {
            // The only entry with two tags, carrying both the document user-comment tag and the
            // content-comment tag.
            yield return new PropertyDescriptor(ayl.hge(-1898774620), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, Tags.Document.UserComment, Tags.Content.Comment);
            yield return new PropertyDescriptor(ayl.hge(-1898778152), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, Tags.Document.Field);
            // A string array, while the other four entries hold nested metadata arrays.
            yield return new PropertyDescriptor(ayl.hge(-1898790016), MetadataPropertyType.StringArray, PropertyAccessLevels.Remove, Tags.Document.HiddenData);
            yield return new PropertyDescriptor(ayl.hge(-1898778127), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Remove, Tags.PropertyType.DigitalSignature);
            yield return new PropertyDescriptor(ayl.hge(-1898789979), MetadataPropertyType.MetadataArray, PropertyAccessLevels.Read, Tags.Document.Revision);
        }
    }
}
