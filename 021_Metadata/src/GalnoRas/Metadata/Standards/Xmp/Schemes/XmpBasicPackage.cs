using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// Defines basic properties and schema that can be used in a variety of contexts.
    /// </summary>
    public sealed class XmpBasicPackage : XmpPackage
    {
        /// <summary>
        /// Gets base URL for relative URLs in the document content.
        /// </summary>
        public string BaseUrl
        {
            get { return GetArray(nameof(BaseUrl)); }
            set { Set(nameof(BaseUrl), value); }
        }

        /// <summary>
        /// Gets date and time the resource was created.
        /// </summary>
        public DateTime? CreateDate
        {
            get { return GetDate(nameof(CreateDate)); }
            // Written to whole seconds with the offset as +hh:mm, so fractional seconds are
            // dropped. The same format is used for MetadataDate and ModifyDate.
            set { SetNullableDateWithFormat(nameof(CreateDate), value, "yyyy-MM-ddTHH:mm:sszzz"); }
        }

        /// <summary>
        /// Gets name of the first known tool used to create the resource.
        /// </summary>
        public string CreatorTool
        {
            get { return GetArray(nameof(CreatorTool)); }
            set { Set(nameof(CreatorTool), value); }
        }

        /// <summary>
        /// Sets an array of unordered array of text strings.
        /// Unambiguous references to the resource.
        /// </summary>
        public string[] Identifiers
        {
            // Written as an unordered array. There is no getter, so the values cannot be read back
            // through this property.
            set { SetStringArray(nameof(Identifiers), value, XmpArrayType.Unordered); }
        }

        /// <summary>
        /// Gets a word or short phrase that identifies a resource as a member of a user-defined collection.
        /// </summary>
        public string Label
        {
            get { return GetArray(nameof(Label)); }
            set { Set(nameof(Label), value); }
        }

        /// <summary>
        /// Gets date and time that any metadata for this resource was last changed.
        /// </summary>
        public DateTime? MetadataDate
        {
            get { return GetDate(nameof(MetadataDate)); }
            set { SetNullableDateWithFormat(nameof(MetadataDate), value, "yyyy-MM-ddTHH:mm:sszzz"); }
        }

        /// <summary>
        /// Gets date and time the resource was last modified.
        /// </summary>
        public DateTime? ModifyDate
        {
            get { return GetDate(nameof(ModifyDate)); }
            set { SetNullableDateWithFormat(nameof(ModifyDate), value, "yyyy-MM-ddTHH:mm:sszzz"); }
        }

        /// <summary>
        /// Gets short informal name for the resource.
        /// </summary>
        public string Nickname
        {
            get { return GetArray(nameof(Nickname)); }
            set { Set(nameof(Nickname), value); }
        }

        /// <summary>
        /// Value found within -1 and 5 inclusively where -1 indicates "rejected" and 0 indicates "unrated".
        /// </summary>
        public const float RatingRejected = -1.0F;

        /// <summary>
        /// Minimum user rating value.
        /// </summary>
        public const float RatingMin = 0.0F;

        /// <summary>
        /// Maximum user rating value.
        /// </summary>
        public const float RatingMax = 5.0F;

        /// <summary>
        /// Gets user-assigned rating for this media object
        /// </summary>
        public double Rating
        {
            // A missing rating reads as 0, the same value as "unrated", so absent and unrated
            // cannot be told apart.
            get { return NullableExtensions.GetDoubleOrElse(GetReal(nameof(Rating)), 0.0); }
            // No range check is made here. Values outside RatingRejected to RatingMax are stored
            // as given.
            set { Set(nameof(Rating), value); }
        }

        /// <summary>
        /// Sets reduced-size preview for a resource.
        /// </summary>
        /// <remarks>
        /// <note type="note">
        /// The xmp:Thumbnails property is deprecated, and has been replaced by the xmp:Thumbnail property, which is also used within
        /// the resources section of the XMP packet. See below for a full description of the Thumbnail type, which the xmp:Thumbnail
        /// property uses. The xmp:Thumbnails property, which uses the deprecated xmp:Thumbnails type, is included here for reference
        /// only. The motivation for the change of schema was to characterize the xmp:Thumbnails type within the framework of resource
        /// properties as defined by the XMPMediaManagement namespace.
        /// </note>
        /// </remarks>
        public XmpThumbnail[] Thumbnails
        {
            set
            {
                // Stored as an alternative array, so the thumbnails are alternatives of one
                // another rather than a list.
                var arr = XmpArray.From(value, XmpArrayType.Alternative);
                // This literal key must match the one in CreateComplexType, or items read back
                // would not be built as XmpThumbnail.
                Set("Thumbnails", arr);
            }
        }

        /// <summary>
        /// Sets specific property value by the specified key and value.
        /// </summary>
        /// <param name="name">The property key.</param>
        /// <param name="value">The value.</param>
        public override void Set(string name, string value)
        {
            // Text assigned to the date properties goes through SetDateOrText, and text assigned
            // to Rating goes through SetRealOrText, instead of being stored as plain text.
            switch (name)
            {
                case nameof(CreateDate):
                case nameof(MetadataDate):
                case nameof(ModifyDate):
                    SetDateOrText(name, value);
                    break;
                case nameof(Rating):
                    SetRealOrText(name, value);
                    break;
                default:
                    base.Set(name, value);
                    break;
            }
        }

        /// <summary>
        /// Items read back from Thumbnails are built as XmpThumbnail, the same item type the setter
        /// writes.
        /// </summary>
        internal override XmpComplexType CreateComplexType(string name)
        {
            switch (name)
            {
                case "Thumbnails":
                    return new XmpThumbnail();
                default:
                    return base.CreateComplexType(name);
            }
        }

        /// <summary>
        /// Lists the properties this package describes. Each one uses the default descriptor
        /// settings.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> GetDescriptors()
        {
            return new[]
            {
                new PropertyDescriptor(nameof(BaseUrl)),
                new PropertyDescriptor(nameof(CreateDate)),
                new PropertyDescriptor(nameof(CreatorTool)),
                new PropertyDescriptor(nameof(Identifiers)),
                new PropertyDescriptor(nameof(Label)),
                new PropertyDescriptor(nameof(MetadataDate)),
                new PropertyDescriptor(nameof(ModifyDate)),
                new PropertyDescriptor(nameof(Nickname)),
                new PropertyDescriptor(nameof(Rating)),
                new PropertyDescriptor(nameof(Thumbnails)),
            };
        }
    }
}
