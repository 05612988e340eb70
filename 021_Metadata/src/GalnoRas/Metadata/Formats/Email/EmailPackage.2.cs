/*
 * Lists the six known properties of an email metadata package as PropertyDescriptors, each named
 * through StringTable and each writable with AddOrUpdate access.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Email
{
    public abstract class EmailPackage : CustomPackage
    {
        /// <summary>
        /// This iterator has no access modifier, so it is private to EmailPackage, and each
        /// enumeration builds new descriptors in this order.
        /// </summary>
        IEnumerable<PropertyDescriptor> GetKnownProperties()
        {
            yield return
                new PropertyDescriptor(StringTable.GetTagName(-510287363),
                    MetadataPropertyType.String, PropertyAccessLevels.AddOrUpdate,
                    Tags.Content.Subject);

            // All three StringArray entries carry the Recipient tag, so one tag covers several
            // differently named lists, and each list can hold multiple strings.
            yield return
                new PropertyDescriptor(StringTable.GetTagName(-510295082),
                    MetadataPropertyType.StringArray, PropertyAccessLevels.AddOrUpdate,
                    Tags.Person.Recipient);

            yield return
                new PropertyDescriptor(StringTable.GetTagName(-510295131),
                    MetadataPropertyType.StringArray, PropertyAccessLevels.AddOrUpdate,
                    Tags.Person.Recipient);

            yield return
                new PropertyDescriptor(StringTable.GetTagName(-510295124),
                    MetadataPropertyType.StringArray, PropertyAccessLevels.AddOrUpdate,
                    Tags.Person.Recipient);

            yield return
                new PropertyDescriptor(StringTable.GetTagName(-510295110),
                    MetadataPropertyType.String, PropertyAccessLevels.AddOrUpdate,
                    Tags.Person.Creator);

            yield return
                new PropertyDescriptor(StringTable.GetTagName(-510295163),
                    MetadataPropertyType.String, PropertyAccessLevels.AddOrUpdate,
                    Tags.Content.Title);
        }
    }
}
