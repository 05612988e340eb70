using GalnoRas.Metadata.Xmp.Types.Basic;
using GalnoRas.Metadata.Xmp.Types.Derived;
using System;

namespace GalnoRas.Metadata.Xmp.Schemas.XmpBaseSchema
{
    /// <summary>
    /// The class represents xmp-basic package of XMP package.
    /// </summary>
    public sealed class XmpBasicPackage : XmpPackage
    {
        /// <summary>
        /// Represents rejected image rating value
        /// </summary>
        public const Int32 Rating_Rejected = -1;

        /// <summary>
        /// Represents minimum image rating value
        /// </summary>
        public const Int32 Rating_Min = 0;

        /// <summary>
        /// Represents maximum image rating value
        /// </summary>
        public const Int32 Rating_Max = 5;

        /// <summary>
        /// This function sets the value for given metadata field with type conversion if required.
        /// </summary>
        /// <param name="key">The metadata attribute name.</param>
        /// <param name="value">The metadata attribute value.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when argument null or empty value was passed to method.</exception>
        public override void AddValue(string key, string value)
        {
            // This is checked before ToLower, which would otherwise throw on a null key.
            if (String.IsNullOrEmpty(key))
                throw new ArgumentNullException("key", "Property name must be defined");

            // Keys match case-insensitively through the lowered copy. The caller's original key is
            // the one stored or passed on.
            switch (key.ToLower())
            {
                // All three date properties share one conversion of the text to XmpDate.
                case "xmp:createdate":
                case "xmp:metadatadate":
                case "xmp:modifydate":
                    SetXmpValueUsingPropertyName(key, value, typeof(XmpDate));
                    return;
                // A single identifier string is wrapped in a one-item unordered array. This gives
                // it the same array shape that SetIdentifier produces.
                case "xmp:identifier":
                    XmpArray array = new XmpArray(XmpArrayType.UNORDERED);
                    array.AddItem(value);
                    SetXmpTypeValue(key, array);
                    return;
                // Rating text is only converted to an integer here. The rule of -1 or 0 to 5 is
                // checked in SetRating alone.
                case "xmp:rating":
                    SetXmpValueUsingPropertyName(key, value, typeof(XmpInteger));
                    return;
                default:
                    base.AddValue(key, value);
                    return;
            }
        }

        /// <summary>
        /// Sets date-time value when XMP package was created.
        /// </summary>
        /// <param name="createdDate">Date-time value wrapped into XmpDate instance.</param>
        public void SetCreatedDate(DateTime createdDate)
        {
            SetXmpTypeValue("xmp:CreateDate", new XmpDate(createdDate));
        }

        /// <summary>
        /// Sets date-time value when XMP package was created.
        /// </summary>
        /// <param name="createdDate">Date-time value as a string in ISO8601 format.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when argument null or empty value was passed to method.</exception>
        public void SetCreatedDate(String createdDate)
        {
            // Null and empty strings are rejected before conversion. Any other string is handed to
            // the XmpDate conversion as it is.
            if (String.IsNullOrEmpty(createdDate))
                throw new ArgumentNullException("createdDate");

            SetXmpValueUsingPropertyName("xmp:CreateDate", createdDate, typeof(XmpDate));
        }

        /// <summary>
        /// Sets name of the first known tool used to create the resource.
        /// </summary>
        /// <param name="creatorTool">Name of the first known tool used to create the resource</param>
        private void SetCreatorTool(XmpAgentName creatorTool)
        {
            SetXmpTypeValue("xmp:CreatorTool", creatorTool);
        }

        /// <summary>
        /// Sets name of the first known tool used to create the resource.
        /// </summary>
        /// <param name="creatorTool">Name of the first known tool used to create the resource</param>
        public void SetCreatorTool(String creatorTool)
        {
            // The plain name is wrapped in XmpAgentName. The overload taking that type directly is
            // private.
            SetCreatorTool(new XmpAgentName(creatorTool));
        }

        /// <summary>
        /// Sets array of unordered array of text strings, which are unique Text values conforming to the definition of UUID.
        /// </summary>
        /// <param name="idenfifier">Array of unordered array of text strings, which are unique Text values conforming to the definition of UUID</param>
        public void SetIdentifier(string[] idenfifier)
        {
            // The passed strings become the items of an unordered XMP array.
            XmpArray array = new XmpArray(XmpArrayType.UNORDERED, idenfifier);
            SetXmpTypeValue("xmp:Identifier", array);
        }

        /// <summary>
        /// Sets a word or short phrase that identifies a resource as a member of a user-defined collection.
        /// </summary>
        /// <param name="label">A word or short phrase that identifies a resource as a member of a user-defined collection</param>
        public void SetLabel(String label)
        {
            SetXmpTypeValue("xmp:Label", new XmpText(label));
        }

        /// <summary>
        /// Sets the date and time that any metadata for this resource was last changed.
        /// </summary>
        /// <param name="metadataDate">The date and time that any metadata for this resource was last changed</param>
        public void SetMetadataDate(DateTime metadataDate)
        {
            SetXmpTypeValue("xmp:MetadataDate", new XmpDate(metadataDate));
        }

        /// <summary>
        /// Sets the date and time that any metadata for this resource was last changed.
        /// </summary>
        /// <param name="metadataDate">The date and time that any metadata for this resource was last changed</param>
        /// <exception cref="System.ArgumentNullException">Thrown when argument null or empty value was passed to method.</exception>
        public void SetMetadataDate(String metadataDate)
        {
            // Null and empty strings are rejected before conversion to XmpDate.
            if (String.IsNullOrEmpty(metadataDate))
                throw new ArgumentNullException("metadataDate");

            SetXmpValueUsingPropertyName("xmp:MetadataDate", metadataDate, typeof(XmpDate));
        }

        /// <summary>
        /// Sets the date and time the resource was last modified.
        /// </summary>
        /// <param name="modifiedDate">The date and time the resource was last modified</param>
        public void SetModifyDate(DateTime modifiedDate)
        {
            SetXmpTypeValue("xmp:ModifyDate", new XmpDate(modifiedDate));
        }

        /// <summary>
        /// Sets the date and time the resource was last modified.
        /// </summary>
        /// <param name="modifiedDate">The date and time the resource was last modified</param>
        /// <exception cref="System.ArgumentNullException">Thrown when argument null or empty value was passed to method.</exception>
        public void SetModifyDate(String modifiedDate)
        {
            // Null and empty strings are rejected before conversion to XmpDate.
            if (String.IsNullOrEmpty(modifiedDate))
                throw new ArgumentNullException("modifiedDate");

            SetXmpValueUsingPropertyName("xmp:ModifyDate", modifiedDate, typeof(XmpDate));
        }

        /// <summary>
        /// Sets a user-assigned rating for this resource.
        /// </summary>
        /// <param name="choise">User-assigned rating for this resource. The value shall be -1 or in the range [0..5], where -1 indicates “rejected” and 0 indicates “unrated”. If not present, then no value for rating has been set. If XMP was edited, out of band, to contain a value for rating outside of the aforementioned set, applications are encouraged to treat the value as if the property is not present.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown when argument value is out of range</exception>
        public void SetRating(Int32 choise)
        {
            // The accepted values are -1 for rejected and 0 to 5 inclusive, so -2 and 6 throw. The
            // -1 case needs its own test because it lies below Rating_Min.
            if ((choise < Rating_Min || choise > Rating_Max) && choise != Rating_Rejected)
                throw new ArgumentOutOfRangeException(String.Format("Rating must be in the range from {0} to {1}.", Rating_Min, Rating_Max));

            SetXmpTypeValue("xmp:Rating", new XmpInteger(choise));
        }
    }
}
