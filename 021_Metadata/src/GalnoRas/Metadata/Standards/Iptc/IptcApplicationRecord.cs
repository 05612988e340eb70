using System;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Standards.Iptc
{
    /// <summary>
    /// Represents application record IPTC package data set.
    /// </summary>
    public sealed class IptcApplicationRecord : IptcRecord
    {
        /// <summary>
        /// Gets or sets the photographer of the image. Editor entry is also allowed. Example - Donald Trump
        /// </summary>
        /// <value>
        /// The by line.
        /// </value>
        public string ByLine
        {
            // Only the first entry of the Byline data set is returned. When a file holds several
            // bylines, the others can be reached only through the indexer, not through this
            // property.
            get { return GetPropertyValue(IptcApplicationRecordDataSet.Byline).ToClass<string>(); }
            // This writes to the same data set name as ByLines. The singular and plural setters
            // therefore share storage, and whichever runs last decides what is stored.
            set { SetPropertyValue(IptcApplicationRecordDataSet.Byline, value); }
        }

        /// <summary>
        /// Sets the photographer of the image. Editor entry is also allowed. Example - Donald Trump.
        /// </summary>
        /// <value>
        /// The by lines.
        /// </value>
        public string[] ByLines
        {
            // This property is write-only, so reading back goes through ByLine, which returns just
            // the first element of the array written here.
            set { SetPropertyValue(IptcApplicationRecordDataSet.Byline, value); }
        }

        /// <summary>
        /// Gets or sets the title of the photographer or editor. Example - Camera Operator
        /// </summary>
        /// <value>
        /// The by line title.
        /// </value>
        public string ByLineTitle
        {
            get { return GetPropertyValue(IptcApplicationRecordDataSet.BylineTitle).ToClass<string>(); }
            set { SetPropertyValue(IptcApplicationRecordDataSet.BylineTitle, value); }
        }

        /// <summary>
        /// Sets the title of the photographer or editor. Example - Camera Operator.
        /// </summary>
        /// <value>
        /// The by line titles.
        /// </value>
        public string[] ByLineTitles
        {
            // The pattern described for ByLine and ByLines applies to every singular and plural
            // pair in this class. Both members write one data set name, and only the singular one
            // can be read, returning the first entry.
            set { SetPropertyValue(IptcApplicationRecordDataSet.BylineTitle, value); }
        }

        /// <summary>
        /// Gets or sets the ISO country code of the place that is the subject of the photo, graphic, or article. This, rather than location, is designed to address the ‘from’ in hubbing situations (where a story is file from datelines other than its coverage location). 4 characters including space
        /// </summary>
        /// <value>
        /// The content location code.
        /// </value>
        public string ContentLocationCode
        {
            get { return GetPropertyValue(IptcApplicationRecordDataSet.ContentLocationCode).ToClass<string>(); }
            set { SetPropertyValue(IptcApplicationRecordDataSet.ContentLocationCode, value); }
        }

        /// <summary>
        /// Sets the ISO country code of the place that is the subject of the photo, graphic, or article. This, rather than location, is designed to address the ‘from’ in hubbing situations (where a story is file from datelines other than its coverage location). 4 characters including space.
        /// </summary>
        public string[] ContentLocationCodes
        {
            set { SetPropertyValue(IptcApplicationRecordDataSet.ContentLocationCode, value); }
        }

        /// <summary>
        /// Gets or sets full, publishable name of the country/primary location where the intellectual property of the object was created, according to guidelines of the ISO 3166. From a controlled vocabulary in Annex A. See data set 2:101. This data set is roughly equivalent to the IIM’s Country/Primary Location Name tag. Example - India
        /// </summary>
        /// <value>
        /// The name of the content location.
        /// </value>
        public string ContentLocationName
        {
            get { return GetPropertyValue(IptcApplicationRecordDataSet.ContentLocationName).ToClass<string>(); }
            set { SetPropertyValue(IptcApplicationRecordDataSet.ContentLocationName, value); }
        }

        /// <summary>
        /// Sets full, publishable name of the country/primary location where the intellectual property of the object was created, according to guidelines of the ISO 3166. From a controlled vocabulary in Annex A. See data set 2:101. This data set is roughly equivalent to the IIM’s Country/Primary Location Name tag. Example - India.
        /// </summary>
        /// <value>
        /// The name of the content locations.
        /// </value>
        public string[] ContentLocationNames
        {
            set { SetPropertyValue(IptcApplicationRecordDataSet.ContentLocationName, value); }
        }

        /// <summary>
        /// Gets or sets the date and time the content of this dataset was created. Format is CCYYMMDD HHMMSS in Universal Coordinated Time (UTC). For all parts of the date/time that are not used, use the respective zero value. Format is  CCYYMMDD HHMMSS [HH:MM,+HH:MM,-HH:MM] where the highlighted values have these meanings:
        /// HH:MM The terminating value indicates the difference between UTC and the time of the event that this field refers to. The value must be a plus or minus sign followed by two characters indicating the hours and minutes with a colon between the two sets of characters. Example: “-05:00”
        /// </summary>
        public DateTime? DateCreated
        {
            get { return GetPropertyValue(IptcApplicationRecordDataSet.DateCreated).ToStruct<DateTime>(); }
            // The nullable value is passed through unchanged, so clearing the property hands null
            // to SetValue rather than DateTime.MinValue.
            set { SetPropertyValue(IptcApplicationRecordDataSet.DateCreated, value); }
        }

        /// <summary>
        /// Gets or sets the date when the DO was created. The format is CCYYMMDD . This date may be different from the Date Created (see data set 2:55) and Creation Time (see data set 2:60) if the DO was subjected to editing after creation.
        /// </summary>
        public DateTime? ReferenceDate
        {
            get { return GetPropertyValue(IptcApplicationRecordDataSet.ReferenceDate).ToStruct<DateTime>(); }
            set { SetPropertyValue(IptcApplicationRecordDataSet.ReferenceDate, value); }
        }

        /// <summary>
        /// Gets or sets the scheduled earliest (and by) release date. Example of a use case of this data: a news organization received content from another entity to make available to others but in unusable without receiving this data. Time considerations: Although older versions of the protocol do NOT support this dataset without the “Release Time” dataset, sending systems MUST be ready to be interoperate with the older receiving systems that require that Release Time (2:35) is present before accepting Release Date.
        /// </summary>
        public DateTime? ReleaseDate
        {
            get { return GetPropertyValue(IptcApplicationRecordDataSet.ReleaseDate).ToStruct<DateTime>(); }
            set { SetPropertyValue(IptcApplicationRecordDataSet.ReleaseDate, value); }
        }

        /// <summary>
        /// Gets or sets the provider of the object, not necessarily the owner/creator. Preferably expressed in standard form (as detailed in Annex F)
        /// </summary>
        public string Credit
        {
            get { return GetPropertyValue(IptcApplicationRecordDataSet.Credit).ToClass<string>(); }
            set { SetPropertyValue(IptcApplicationRecordDataSet.Credit, value); }
        }

        /// <summary>
        /// Gets or sets the publishable entry providing a synopsis of the contents of the object data.
        /// </summary>
        public string Headline
        {
            get { return GetPropertyValue(IptcApplicationRecordDataSet.Headline).ToClass<string>(); }
            set { SetPropertyValue(IptcApplicationRecordDataSet.Headline, value); }
        }

        /// <summary>
        /// Gets or sets the copyright notice, including year and owner. Must be title case, even though, for example, a Danish company might use all caps.
        /// </summary>
        public string CopyrightNotice
        {
            get { return GetPropertyValue(IptcApplicationRecordDataSet.CopyrightNotice).ToClass<string>(); }
            set { SetPropertyValue(IptcApplicationRecordDataSet.CopyrightNotice, value); }
        }

        /// <summary>
        /// Gets or sets the name of the person or party who created the object being described 
        /// </summary>
        public string Contact
        {
            get { return GetPropertyValue(IptcApplicationRecordDataSet.Contact).ToClass<string>(); }
            set { SetPropertyValue(IptcApplicationRecordDataSet.Contact, value); }
        }

        /// <summary>
        /// Sets the name of the person or party who created the object being described .
        /// </summary>
        public string[] Contacts
        {
            set { SetPropertyValue(IptcApplicationRecordDataSet.Contact, value); }
        }

        /// <summary>
        /// Gets or sets the city of object origin, according to guidelines established by the provided Origin. BackRef.
        /// </summary>
        public string City
        {
            get { return GetPropertyValue(IptcApplicationRecordDataSet.City).ToClass<string>(); }
            set { SetPropertyValue(IptcApplicationRecordDataSet.City, value); }
        }

        /// <summary>
        /// Gets or sets the text description of the object data, in textual media often called a “caption” and in graphic media a “description.” Useful for indexing. May consist of the “who, what, where” (“When” is covered with an IPTC Core DateCreated, so need to include that as part of the caption text 
        /// </summary>
        public string CaptionAbstract
        {
            get { return GetPropertyValue(IptcApplicationRecordDataSet.CaptionAbstract).ToClass<string>(); }
            set { SetPropertyValue(IptcApplicationRecordDataSet.CaptionAbstract, value); }
        }

        /// <summary>
        /// Gets or sets the keywords of the image.
        /// </summary>
        /// <value>
        /// The keywords.
        /// </value>
        public string Keywords
        {
            // With several keywords stored, this returns only the first one. AllKeywords is the
            // only member that writes the full list, and it cannot be read back.
            get { return GetPropertyValue(IptcApplicationRecordDataSet.Keywords).ToClass<string>(); }
            set { SetPropertyValue(IptcApplicationRecordDataSet.Keywords, value); }
        }

        /// <summary>
        /// Set all keywords of the image
        /// </summary>
        /// <value>
        /// All keywords.
        /// </value>
        public string[] AllKeywords
        {
            // Setting this array replaces the Keywords data set as a whole. Assigning Keywords
            // afterwards writes the same name again.
            set { SetPropertyValue(IptcApplicationRecordDataSet.Keywords, value); }
        }

        /// <summary>
        /// Gets or sets the version of the software used to create the file.
        /// </summary>
        /// <value>
        /// The program version.
        /// </value>
        public string ProgramVersion
        {
            get { return GetPropertyValue(IptcApplicationRecordDataSet.ProgramVersion).ToClass<string>(); }
            set { SetPropertyValue(IptcApplicationRecordDataSet.ProgramVersion, value); }
        }

        /// <summary>
        /// Gets the <see cref="IptcDataSet"/> with the specified data set number.
        /// </summary>
        /// <param name="dataSetNumber">The data set number.</param>
        /// <returns>IPTC data set.</returns>
        public IptcDataSet this[IptcApplicationRecordDataSet dataSetNumber]
        {
            // The enum value is narrowed to byte and resolved through the byte indexer of
            // IptcRecord. The key is built from this record's RecordNumber, for example record 2
            // and data set 25 give "2:25".
            get { return this[(byte) dataSetNumber]; }
        }


        /// <summary>
        /// Returns the first stored entry only. A data set whose entry list is empty gives an empty
        /// value instead of failing.
        /// </summary>
        private PropertyValue GetPropertyValue(IptcApplicationRecordDataSet dataSetNumber)
        {
            return this.GetFirstValue(IptcDataSet.BuildName(this.RecordNumber, (byte) dataSetNumber));
        }

        /// <summary>
        /// The value may be a single object, an array or null. All three are keyed by the same
        /// "record:dataset" name, so single-value and array writes replace each other.
        /// </summary>
        private void SetPropertyValue(IptcApplicationRecordDataSet dataSetNumber, object value)
        {
            this.SetValue(IptcDataSet.BuildName(this.RecordNumber, (byte) dataSetNumber), value);
        }
    }
}
