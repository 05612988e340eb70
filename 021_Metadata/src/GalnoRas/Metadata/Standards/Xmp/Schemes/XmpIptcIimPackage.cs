using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Xmp;
using System;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// Represents the XMP package holding IPTC IIM properties.
    /// </summary>
    public sealed class XmpIptcIimPackage : XmpPackage
    {
        /// <summary>
        /// Gets or sets the <b>ModelVersion (Iptc)</b> XMP <c>Integer</c> type property or <c>null</c> if not set.
        /// <br /><br />
        /// Identifies the model version.
        /// </summary>
        public int? ModelVersion
        {
            get
            {
                return GetInteger(StringTable.GetTagName(-510151377));
            }

            set
            {
                SetNullableBoolean(StringTable.GetTagName(-510151377), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>Destination (Iptc)</b> XMP <c>String</c> array type property.
        /// <br /><br />
        /// Specifies the agency to which the package is to be forwarded.
        /// <br /><br />
        /// 0+ items restriction.
        /// </summary>
        public string[] Destination
        {
            // Only a setter exists. The values are written as an unordered XMP array, so the order
            // of the destinations has no meaning.
            set
            {
                SetStringArray(StringTable.GetTagName(-510151420), value, XmpArrayType.Unordered);
            }
        }

        /// <summary>
        /// Gets or sets the <b>FileFormat (Iptc)</b> XMP <c>Integer</c> type property or <c>null</c> if not set.
        /// <br /><br />
        /// Identifies the file format model e. g. ASCII (0), CCITT (1), CT/MR/NM-3 (2), Windows Bitmap (3), CGM (4).
        /// </summary>
        public int? FileFormat
        {
            get
            {
                return GetInteger(StringTable.GetTagName(-510151455));
            }

            set
            {
                SetNullableBoolean(StringTable.GetTagName(-510151455), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>FileFormatVersion (Iptc)</b> XMP <c>Integer</c> type property or <c>null</c> if not set.
        /// <br /><br />
        /// Identifies the version number for the file format model in the attribute FileFormat.
        /// </summary>
        public int? FileFormatVersion
        {
            get
            {
                return GetInteger(StringTable.GetTagName(-510151426));
            }

            set
            {
                SetNullableBoolean(StringTable.GetTagName(-510151426), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>ServiceIdentifier (Iptc)</b> XMP <c>String</c> type property.
        /// <br /><br />
        /// Holds the identification string of the providing service.
        /// <br /><br />
        /// 0..1 items restriction.
        /// </summary>
        public string ServiceIdentifier
        {
            get
            {
                // String properties in this class read through GetArray and write through the Set
                // override below. Their keys match neither the integer branch nor the date branch
                // there, so their values always reach base.Set.
                return GetArray(StringTable.GetTagName(-510151461));
            }

            set
            {
                Set(StringTable.GetTagName(-510151461), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>EnvelopeNumber (Iptc)</b> XMP <c>String</c> type property.
        /// <br /><br />
        /// Holds the envelope number assigned by the provider.
        /// </summary>
        public string EnvelopeNumber
        {
            get
            {
                return GetArray(StringTable.GetTagName(-510151504));
            }

            set
            {
                Set(StringTable.GetTagName(-510151504), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>ProductID (Iptc)</b> XMP <c>String</c> array type property.
        /// <br /><br />
        /// Allows a provider to identify subsets of its overall service.
        /// <br /><br />
        /// 0+ items restriction.
        /// </summary>
        public string[] ProductIDs
        {
            set
            {
                SetStringArray(StringTable.GetTagName(-510151539), value, XmpArrayType.Unordered);
            }
        }

        /// <summary>
        /// Gets or sets the <b>EnvelopePriority (Iptc)</b> XMP <c>Integer</c> type property or <c>null</c> if not set.
        /// <br /><br />
        /// Specifies the envelope handling precedence.
        /// </summary>
        public int? EnvelopePriority
        {
            get
            {
                return GetInteger(StringTable.GetTagName(-510151574));
            }

            set
            {
                SetNullableBoolean(StringTable.GetTagName(-510151574), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>DateSent (Iptc)</b> XMP <c>Date</c> type property or <c>null</c> if not set.
        /// <br /><br />
        /// Identifies the date the service sent the material.
        /// </summary>
        public DateTime? DateSent
        {
            get
            {
                // DateSent, ReleaseDate, ExpirationDate, ReferenceDate and DigitalCreationDate
                // read through GetDate. Text set by name under any of their keys takes the date
                // branch of Set.
                return GetDate(StringTable.GetTagName(-510151609));
            }

            set
            {
                SetNullableBoolean(StringTable.GetTagName(-510151609), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>UniqueNameOfObject (Iptc)</b> XMP <c>String</c> type property.
        /// <br /><br />
        /// Identifies the object within the provider's system by some unique identification number/string.
        /// </summary>
        public string UniqueNameOfObject
        {
            get
            {
                return GetArray(StringTable.GetTagName(-510151588));
            }

            set
            {
                Set(StringTable.GetTagName(-510151588), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>ObjectTypeReference (Iptc)</b> XMP <c>String</c> type property.
        /// <br /><br />
        /// Specifies the object type.
        /// </summary>
        public string ObjectTypeReference
        {
            get
            {
                return GetArray(StringTable.GetTagName(-510151623));
            }

            set
            {
                Set(StringTable.GetTagName(-510151623), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>EditStatus (Iptc)</b> XMP <c>String</c> type property.
        /// <br /><br />
        /// Specifies the editorial status.
        /// </summary>
        public string EditStatus
        {
            get
            {
                return GetArray(StringTable.GetTagName(-510151658));
            }

            set
            {
                Set(StringTable.GetTagName(-510151658), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>Urgency (Photoshop)</b> XMP <c>Integer</c> type property or <c>null</c> if not set.
        /// <br /><br />
        /// Specifies the urgency of importance of the object; 1 to 3 represents high, 4 normal and 5 to 8 low.
        /// </summary>
        public int? Urgency
        {
            get
            {
                // Urgency is documented as a Photoshop property, but its key is in the integer
                // branch of Set with the IPTC integers. Calling Set with this key and "5"
                // therefore goes through SetIntegerOrText.
                return GetInteger(StringTable.GetTagName(-510149645));
            }

            set
            {
                SetNullableBoolean(StringTable.GetTagName(-510149645), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>Category (Photoshop)</b> XMP <c>String</c> type property.
        /// <br /><br />
        /// Category property is deprecated. Use the Subject property instead.
        /// </summary>
        public string Category
        {
            get
            {
                // Category and SupplementalCategories sit beside the IPTC fields. Both are
                // documented as deprecated in favour of Subject, which this class does not expose.
                return GetArray(StringTable.GetTagName(-510151016));
            }

            set
            {
                Set(StringTable.GetTagName(-510151016), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>SupplementalCategories (Photoshop)</b> XMP <c>String</c> array type property.
        /// <br /><br />
        /// Supplemental Categories property is deprecated. Use the Subject property instead.
        /// <br /><br />
        /// 0+ items restriction.
        /// </summary>
        public string[] SupplementalCategories
        {
            set
            {
                // The categories are written as an unordered array, like the other string arrays
                // in this class.
                SetStringArray(StringTable.GetTagName(-510151051), value, XmpArrayType.Unordered);
            }
        }

        /// <summary>
        /// Gets or sets the <b>FixtureIdentifier (Iptc)</b> XMP <c>String</c> type property.
        /// <br /><br />
        /// Identifies that the object is part of a series of sequential updates.
        /// </summary>
        public string FixtureIdentifier
        {
            get
            {
                return GetArray(StringTable.GetTagName(-510149688));
            }

            set
            {
                Set(StringTable.GetTagName(-510149688), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>ContentLocationCodes (Iptc)</b> XMP <c>String</c> array type property.
        /// <br /><br />
        /// Indicates code used to identify locations mentioned in the content of the object.
        /// <br /><br />
        /// 0+ items restriction.
        /// </summary>
        public string[] ContentLocationCodes
        {
            set
            {
                SetStringArray(StringTable.GetTagName(-510151283), value, XmpArrayType.Unordered);
            }
        }

        /// <summary>
        /// Gets or sets the <b>ContentLocationNames (Iptc)</b> XMP <c>String</c> array type property.
        /// <br /><br />
        /// Indicates full names of locations mentioned in the content of the object.
        /// <br /><br />
        /// 0+ items restriction.
        /// </summary>
        public string[] ContentLocationNames
        {
            set
            {
                SetStringArray(StringTable.GetTagName(-510151248), value, XmpArrayType.Unordered);
            }
        }

        /// <summary>
        /// Gets or sets the <b>ReleaseDate (Iptc)</b> XMP <c>Date</c> type property or <c>null</c> if not set.
        /// <br /><br />
        /// Earliest date the provider intends the object to be used.
        /// </summary>
        public DateTime? ReleaseDate
        {
            get
            {
                return GetDate(StringTable.GetTagName(-510151086));
            }

            set
            {
                SetNullableBoolean(StringTable.GetTagName(-510151086), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>ExpirationDate (Iptc)</b> XMP <c>Date</c> type property or <c>null</c> if not set.
        /// <br /><br />
        /// Latest date the provider or owner intends the object to be used.
        /// </summary>
        public DateTime? ExpirationDate
        {
            get
            {
                return GetDate(StringTable.GetTagName(-510151121));
            }

            set
            {
                SetNullableBoolean(StringTable.GetTagName(-510151121), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>ActionAdvised (Iptc)</b> XMP <c>String</c> type property.
        /// <br /><br />
        /// Indicates the type of action that this object either replaces or cancels.
        /// </summary>
        public string ActionAdvised
        {
            get
            {
                return GetArray(StringTable.GetTagName(-510149723));
            }

            set
            {
                Set(StringTable.GetTagName(-510149723), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>ReferenceService (Iptc)</b> XMP <c>String</c> type property.
        /// <br /><br />
        /// Identifies the Service Identifier of prior envelope(s) relating to this object.
        /// </summary>
        public string ReferenceService
        {
            get
            {
                return GetArray(StringTable.GetTagName(-510149758));
            }

            set
            {
                Set(StringTable.GetTagName(-510149758), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>ReferenceDate (Iptc)</b> XMP <c>Date</c> type property or <c>null</c> if not set.
        /// <br /><br />
        /// Identifies the date of a prior envelope to which the current object refers.
        /// </summary>
        public DateTime? ReferenceDate
        {
            get
            {
                return GetDate(StringTable.GetTagName(-510149729));
            }

            set
            {
                SetNullableBoolean(StringTable.GetTagName(-510149729), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>ReferenceNumber (Iptc)</b> XMP <c>String</c> type property.
        /// <br /><br />
        /// Identifies a prior envelope to which the current object refers.
        /// </summary>
        public string ReferenceNumber
        {
            get
            {
                return GetArray(StringTable.GetTagName(-510149772));
            }

            set
            {
                Set(StringTable.GetTagName(-510149772), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>DigitalCreationDate (Iptc)</b> XMP <c>Date</c> type property or <c>null</c> if not set.
        /// <br /><br />
        /// Represents the time when the content of the digital object was created.
        /// </summary>
        public DateTime? DigitalCreationDate
        {
            get
            {
                return GetDate(StringTable.GetTagName(-510151164));
            }

            set
            {
                SetNullableBoolean(StringTable.GetTagName(-510151164), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>OriginatingProgram (Iptc)</b> XMP <c>String</c> type property.
        /// <br /><br />
        /// Specifies the type of program used to create the object.
        /// </summary>
        public string OriginatingProgram
        {
            get
            {
                return GetArray(StringTable.GetTagName(-510151199));
            }

            set
            {
                Set(StringTable.GetTagName(-510151199), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>ProgramVersion (Iptc)</b> XMP <c>String</c> type property.
        /// <br /><br />
        /// Identifies the version of the program used to create the object, specified in attribute OriginatingProgram.
        /// </summary>
        public string ProgramVersion
        {
            get
            {
                return GetArray(StringTable.GetTagName(-510151170));
            }

            set
            {
                Set(StringTable.GetTagName(-510151170), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>ImageType (Iptc)</b> XMP <c>String</c> type property.
        /// <br /><br />
        /// An IPTC code that indicates information about the picture.
        /// </summary>
        public string ImageType
        {
            get
            {
                return GetArray(StringTable.GetTagName(-510149807));
            }

            set
            {
                Set(StringTable.GetTagName(-510149807), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>ImageOrientation (Iptc)</b> XMP <c>String</c> type property.
        /// <br /><br />
        /// Identifies the layout of the image area e. g. Portrait, Landscape or Square.
        /// </summary>
        public string ImageOrientation
        {
            get
            {
                return GetArray(StringTable.GetTagName(-510149842));
            }

            set
            {
                Set(StringTable.GetTagName(-510149842), value);
            }
        }

        /// <summary>
        /// Gets or sets the <b>LanguageIdentifier (Iptc)</b> XMP <c>String</c> type property.
        /// <br /><br />
        /// Allows the Language Identifier of the content to be specified.
        /// </summary>
        public string LanguageIdentifier
        {
            get
            {
                return GetArray(StringTable.GetTagName(-510151205));
            }

            set
            {
                Set(StringTable.GetTagName(-510151205), value);
            }
        }

        /// <inheritdoc />
        public override void Set(string name, string value)
        {
            // The keys in these two branches must match the keys used by the typed properties
            // above. Integers here are ModelVersion, FileFormat, FileFormatVersion,
            // EnvelopePriority and Urgency; dates come next. If a new integer or date property's
            // key is left out here, text set under it by name goes straight to base.Set.
            if (name == StringTable.GetTagName(-510151377)
                || name == StringTable.GetTagName(-510151455)
                || name == StringTable.GetTagName(-510151426)
                || name == StringTable.GetTagName(-510151574)
                || name == StringTable.GetTagName(-510149645))
            {
                // Passing "2" under the FileFormat key takes this branch, and FileFormat reads the
                // same key back with GetInteger.
                SetIntegerOrText(name, value);
            }
            else if (name == StringTable.GetTagName(-510151609)
                || name == StringTable.GetTagName(-510151086)
                || name == StringTable.GetTagName(-510151121)
                || name == StringTable.GetTagName(-510149729)
                || name == StringTable.GetTagName(-510151164))
            {
                // These are the five keys whose getters use GetDate, so text set by name here
                // lands where those properties read.
                SetDateOrText(name, value);
            }
            else
            {
                // Every other key, including all string-valued IPTC fields, is left to the base
                // package.
                base.Set(name, value);
            }
        }

        internal override IEnumerable<PropertyDescriptor> GetPropertyMap()
        {
            return PropertyMap;
        }
    }
}
