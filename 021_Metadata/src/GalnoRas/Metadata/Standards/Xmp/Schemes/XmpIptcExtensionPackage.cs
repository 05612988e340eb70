using System;

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// Represents the properties of the IPTC Extension XMP schema.
    /// </summary>
    public sealed class XmpIptcExtensionPackage : XmpPackage
    {
        /// <summary>
        /// Gets and sets the additional model information.
        /// </summary>
        /// <value>
        /// The additional model information.
        /// </value>
        public string AdditionalModelInformation
        {
            get => GetArray(StringTable.GetTagName(-510152664));
            // Set here is the override below. This tag matches none of its branches, so it ends in
            // base.Set.
            set => Set(StringTable.GetTagName(-510152664), value);
        }

        /// <summary>
        /// Sets the organisation in image codes.
        /// </summary>
        /// <value>
        /// The organisation in image codes.
        /// </value>
        public string[] OrganisationInImageCodes
        {
            // Write-only. Stored as an unordered array, like the other code and name lists in this
            // class.
            set => SetStringArray(StringTable.GetTagName(-510152696), value, XmpArrayType.Unordered);
        }

        /// <summary>
        /// Sets the organisation in image names.
        /// </summary>
        /// <value>
        /// The organisation in image names.
        /// </value>
        public string[] OrganisationInImageNames
        {
            set => SetStringArray(StringTable.GetTagName(-510150666), value, XmpArrayType.Unordered);
        }

        /// <summary>
        /// Gets and sets the age of models.
        /// </summary>
        /// <value>
        /// The ages of models.
        /// </value>
        public int[] AgesOfModels {
            get => GetIntegerArray(StringTable.GetTagName(-510150692));
            // Written as an unordered integer array. An XmpArray set by name under this tag goes
            // through SetAlternateArrayValue in the array Set override instead of base.Set.
            set => SetIntegerArray(StringTable.GetTagName(-510150692), value, XmpArrayType.Unordered);
        }

        /// <summary>
        /// Sets the persons in image.
        /// </summary>
        /// <value>
        /// The persons in image.
        /// </value>
        public string[] PersonsInImage
        {
            set => SetStringArray(StringTable.GetTagName(-510150727), value, XmpArrayType.Unordered);
        }

        /// <summary>
        /// Gets and sets the digital image GUID.
        /// </summary>
        /// <value>
        /// The digital image GUID.
        /// </value>
        public string DigitalImageGuid {
            get => GetArray(StringTable.GetTagName(-510150759));
            set => Set(StringTable.GetTagName(-510150759), value);
        }

        /// <summary>
        /// Gets and sets the type of the digital source.
        /// </summary>
        /// <value>
        /// The type of the digital source.
        /// </value>
        public string DigitalSourceType {
            get => GetArray(StringTable.GetTagName(-510150850));
            set => Set(StringTable.GetTagName(-510150850), value);
        }

        /// <summary>
        /// Gets and sets the event.
        /// </summary>
        /// <value>
        /// The event.
        /// </value>
        public XmpLangAlt Event {
            get => GetLangAlt(StringTable.GetTagName(-510150942));
            // Calls base.Set directly. The overrides in this class take strings and arrays, not
            // language alternatives.
            set => base.Set(StringTable.GetTagName(-510150942), value);
        }

        /// <summary>
        /// Gets and sets the last edited date.
        /// </summary>
        /// <value>
        /// The last edited date.
        /// </value>
        public DateTime? IptcLastEdited
        {
            get => GetDate(StringTable.GetTagName(-510150918));
            // Uses the same format key as ShotDate in the dynamic media package, so both dates are
            // written with one format string.
            set => SetNullableDateWithFormat(StringTable.GetTagName(-510150918), value, StringTable.GetTagName(-510145897));
        }

        /// <summary>
        /// Gets and sets height of the max available.
        /// </summary>
        /// <value>
        /// Height of the max available.
        /// </value>
        public int? MaxAvailableHeight {
            get => GetInteger(StringTable.GetTagName(-510150951));
            set => SetNullableBoolean(StringTable.GetTagName(-510150951), value);
        }

        /// <summary>
        /// Gets and sets width of the max available.
        /// </summary>
        /// <value>
        /// Width of the max available.
        /// </value>
        public int? MaxAvailableWidth {
            get => GetInteger(StringTable.GetTagName(-510150984));
            set => SetNullableBoolean(StringTable.GetTagName(-510150984), value);
        }

        /// <summary>
        /// Sets the simple property value.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="value">The property value.</param>
        public override void Set(string name, string value)
        {
            // MaxAvailableHeight, MaxAvailableWidth
            if (name == StringTable.GetTagName(-510150951)
                || name == StringTable.GetTagName(-510150984))
            {
                // Tag comparison is ordinal and case-sensitive. Any other name, including the text
                // properties above, goes to base.Set.
                SetIntegerOrText(name, value);
            }
            // IptcLastEdited
            else if (name == StringTable.GetTagName(-510150918))
            {
                // Text for the last edited date goes through date handling, matching the DateTime?
                // property.
                SetDateOrText(name, value);
            }
            else
            {
                base.Set(name, value);
            }
        }

        /// <summary>
        /// Sets the array of property values.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="value">The property value.</param>
        public override void Set(string name, XmpArray value)
        {
            // AgesOfModels
            if (name == StringTable.GetTagName(-510150692))
            {
                // Only the ages tag is special-cased. Every other array goes to base.Set as given.
                SetAlternateArrayValue(name, value);
            }
            else
            {
                base.Set(name, value);
            }
        }
    }
}
