/*
 * Lists the MSG email properties that can be edited, as a sequence of descriptors. Each descriptor
 * pairs a property name and value type with add-or-update access and a tag category. Callers can
 * find properties by tag instead of by name.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using Aspose.Email.Mapi;
using Aspose.Email;

namespace GalnoRas.Metadata.Formats.Email
{
    /// <summary>
    /// Represents Microsoft Outlook MSG email metadata package.
    /// </summary>
    public class MsgPackage : EmailPackage
    {

        /// <summary>
        /// Gets descriptors collection for all the properties available for editing in this metadata package.
        /// </summary>
        public override IEnumerable<PropertyDescriptor> Properties
        {
            // The getter is an iterator, so each enumeration builds new descriptor objects in this
            // fixed order.
            get
            {
                yield return new PropertyDescriptor("Body", MetadataPropertyType.String, PropertyAccessLevels.AddOrUpdate, Tags.Content.Body);
                yield return new PropertyDescriptor("Subject", MetadataPropertyType.String, PropertyAccessLevels.AddOrUpdate, Tags.Content.Subject);
                // This and the next three list properties all share the recipient tag, so a lookup
                // by that tag returns all four.
                yield return new PropertyDescriptor("Recipients", MetadataPropertyType.StringArray, PropertyAccessLevels.AddOrUpdate, Tags.Person.Recipient);
                yield return new PropertyDescriptor("BccList", MetadataPropertyType.StringArray, PropertyAccessLevels.AddOrUpdate, Tags.Person.Recipient);
                yield return new PropertyDescriptor("ToList", MetadataPropertyType.StringArray, PropertyAccessLevels.AddOrUpdate, Tags.Person.Recipient);
                yield return new PropertyDescriptor("CcList", MetadataPropertyType.StringArray, PropertyAccessLevels.AddOrUpdate, Tags.Person.Recipient);
                // The sender's address is tagged as the message's creator.
                yield return new PropertyDescriptor("SenderEmailAddress", MetadataPropertyType.String, PropertyAccessLevels.AddOrUpdate, Tags.Person.Creator);
                yield return new PropertyDescriptor("Title", MetadataPropertyType.String, PropertyAccessLevels.AddOrUpdate, Tags.Content.Title);
            }
        }
    }
}
