using System;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents the package with document properties of a spreadsheet.
    /// </summary>
    public class SpreadsheetPackage : DocumentPackage
    {
        /// <summary>
        /// The base receives an ordinal, case-insensitive comparer for property names, so names
        /// differing only in letter case are looked up as one entry.
        /// </summary>
        internal SpreadsheetPackage()
            : base(MetadataType.Spreadsheet, StringComparer.OrdinalIgnoreCase)
        {
            // Created here so ContentTypeProperties is never null once constructed; ResetStore and
            // IsEmpty call into it without a null check.
            ContentTypeProperties = new SpreadsheetContentTypePackage();
        }

        /// <summary>
        /// Gets or sets the Language tag that identifies the language used within the contents of a SpreadsheetML file.
        /// </summary>
        public string Language
        {
            // Each property's getter, setter and its entry in Read must use the same tag id; a
            // mismatch would store a value under one name and report it under another.
            get { return GetValue(StringTable.GetTagName(-510287663)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510287663), (object)value); }
        }

        /// <summary>
        /// Gets or sets the name or alias of the person who created a spreadsheet file.
        /// </summary>
        public string Author
        {
            get { return GetValue(StringTable.GetTagName(-510287269)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510287269), (object)value); }
        }

        /// <summary>
        /// Gets or sets the category of the SpreadsheetML document. This is another item that can be set by the user to help categorize documents.
        /// </summary>
        public string Category
        {
            get { return GetValue(StringTable.GetTagName(-510287605)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510287605), (object)value); }
        }

        /// <summary>
        /// Gets or sets the comment on the spreadsheet.
        /// </summary>
        public string Comments
        {
            get { return GetValue(StringTable.GetTagName(-510287322)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510287322), (object)value); }
        }

        /// <summary>
        /// Gets or sets the organization that you work for.
        /// </summary>
        public string Company
        {
            get { return GetValue(StringTable.GetTagName(-510287596)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510287596), (object)value); }
        }
        
        /// <summary>
        /// Gets or sets the workbook part's status.
        /// </summary>
        public string ContentStatus
        {
            get { return GetValue(StringTable.GetTagName(-510291408)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510291408), (object)value); }
        }

        /// <summary>
        /// Gets or sets the content type. An example content type is Invoice. This is another item that can be set by the user to help categorize documents.
        /// </summary>
        public string ContentType
        {
            get { return GetValue(StringTable.GetTagName(-510291452)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510291452), (object)value); }
        }

        /// <summary>
        /// Gets or sets the date and time when a spreadsheet file was created.
        /// </summary>
        public DateTime? CreatedTime
        {
            // Dates are boxed as DateTime? on set and read back through ToStruct<DateTime>, so
            // assigning null stores null instead of a default date.
            get { return GetValue(StringTable.GetTagName(-510291430)).ToStruct<DateTime>(); }
            set { SetValue(StringTable.GetTagName(-510291430), (object)value); }
        }

        /// <summary>
        /// Gets or sets the amount of time that the workbook has been open for editing.
        /// </summary>
        public double? TotalEditingTime
        {
            // Stored as a double, so fractional values survive a round trip; the unit is whatever
            // the converter writes.
            get { return GetValue(StringTable.GetTagName(-510291479)).ToStruct<double>(); }
            set { SetValue(StringTable.GetTagName(-510291479), (object)value); }
        }

        /// <summary>
        /// Gets or sets the base Uri, which is used when resolving relative hyperlinks within the spreadsheet file.
        /// </summary>
        public string HyperlinkBase
        {
            get { return GetValue(StringTable.GetTagName(-510287305)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510287305), (object)value); }
        }

        /// <summary>
        /// Gets or sets the keywords that support the search and categorization of spreadsheet files that contain SpreadsheetML.
        /// </summary>
        public string Keywords
        {
            get { return GetValue(StringTable.GetTagName(-510287349)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510287349), (object)value); }
        }

        /// <summary>
        /// Gets or sets the date and time when the spreadsheet was saved.
        /// </summary>
        public DateTime? LastSavedTime
        {
            get { return GetValue(StringTable.GetTagName(-510291518)).ToStruct<DateTime>(); }
            set { SetValue(StringTable.GetTagName(-510291518), (object)value); }
        }
        
        /// <summary>
        /// Gets or sets the date and time when the spreadsheet was last printed.
        /// </summary>
        public DateTime? LastPrintedDate
        {
            get { return GetValue(StringTable.GetTagName(-510285608)).ToStruct<DateTime>(); }
            set { SetValue(StringTable.GetTagName(-510285608), (object)value); }
        }

        /// <summary>
        /// Gets or sets the name or alias of the person who saved the file last.
        /// </summary>
        public string LastSavedBy
        {
            get { return GetValue(StringTable.GetTagName(-510287340)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510287340), (object)value); }
        }

        /// <summary>
        /// Gets or sets the manager of the person who created a SpreadsheetML file.
        /// </summary>
        public string Manager
        {
            get { return GetValue(StringTable.GetTagName(-510287710)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510287710), (object)value); }
        }

        /// <summary>
        /// Gets or sets the name of the application that created the spreadsheet.
        /// </summary>
        public string NameOfApplication
        {
            get { return GetValue(StringTable.GetTagName(-510291498)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510291498), (object)value); }
        }

        /// <summary>
        /// Gets or sets the document's revision number. This value indicates the number of saves or revisions.
        /// </summary>
        public string Revision
        {
            // Read with ToString, not ToClass<string> like the other text properties, so keep this
            // form if the stored value's type may differ.
            get { return GetValue(StringTable.GetTagName(-510287382)).ToString(); }
            set { SetValue(StringTable.GetTagName(-510287382), (object)value); }
        }

        /// <summary>
        /// Gets or sets the spreadsheet subject.
        /// </summary>
        public string Subject
        {
            get { return GetValue(StringTable.GetTagName(-510287363)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510287363), (object)value); }
        }

        /// <summary>
        /// Gets or sets the name of the template from which the spreadsheet was created.
        /// </summary>
        public string Template
        {
            get { return GetValue(StringTable.GetTagName(-510287737)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510287737), (object)value); }
        }

        /// <summary>
        /// Gets or sets the title of the spreadsheet.
        /// </summary>
        public string Title
        {
            get { return GetValue(StringTable.GetTagName(-510282983)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510282983), (object)value); }
        }

        /// <summary>
        /// Gets or sets the version number of the document.
        /// </summary>
        public string Version
        {
            get { return GetValue(StringTable.GetTagName(-510283097)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510283097), (object)value); }
        }

        /// <summary>
        /// Gets the <see cref="SpreadsheetContentTypePackage" />.
        /// </summary>
        public SpreadsheetContentTypePackage ContentTypeProperties
        {
            // Public callers can only read this; it is assigned once in the constructor through
            // the internal setter.
            get { return GetValue(StringTable.GetTagName(-510291695)).ToClass<SpreadsheetContentTypePackage>(); }
            internal set { SetValue(StringTable.GetTagName(-510291695), (object)value); }
        }

        #region Set

        /// <summary>
        /// Sets the string value of an attribute.
        /// </summary>
        /// <param name="propertyName">The name of property.</param>
        /// <param name="value">The value of property.</param>
        public void Set(string propertyName, string value)
        {
            // Each overload boxes the value as its own CLR type, so Set("x", 5) stores an int
            // while Set("x", 5.0) stores a double under the same name.
            TrySetValue(propertyName, (object)value);
        }

        /// <summary>
        /// Sets the boolean value of an attribute.
        /// </summary>
        /// <param name="propertyName">The name of property.</param>
        /// <param name="value">The value of property.</param>
        public void Set(string propertyName, bool value)
        {
            TrySetValue(propertyName, (object)value);
        }

        /// <summary>
        /// Sets the date time value for an attribute.
        /// </summary>
        /// <param name="propertyName">The name of property.</param>
        /// <param name="value">The value of property.</param>
        public void Set(string propertyName, DateTime value)
        {
            TrySetValue(propertyName, (object)value);
        }

        /// <summary>
        /// Sets the integer value for an attribute.
        /// </summary>
        /// <param name="propertyName">The name of property.</param>
        /// <param name="value">The value of property.</param>
        public void Set(string propertyName, int value)
        {
            TrySetValue(propertyName, (object)value);
        }

        /// <summary>
        /// Sets the double value for an attribute.
        /// </summary>
        /// <param name="propertyName">The name of property.</param>
        /// <param name="value">The value of property.</param>
        public void Set(string propertyName, double value)
        {
            TrySetValue(propertyName, (object)value);
        }
        
        #endregion

        internal override void ResetStore()
        {
            // Resets the nested content type package along with this one; the base reset alone
            // does not reach it.
            ContentTypeProperties.ResetStore();
            base.ResetStore();
        }

        internal override bool IsEmpty()
        {
            if (!((MetadataPackage)ContentTypeProperties).IsEmpty())
                return false;
            return base.IsEmpty();
        }

        /// <summary>
        /// An iterator, so each value is read when enumerated, not when Read is called. It yields
        /// every property, including null ones, in a fixed order, and leaves out
        /// ContentTypeProperties.
        /// </summary>
        internal override System.Collections.Generic.IEnumerable<PropertyDescriptor> Read()
        {
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287663), Language);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287269), Author);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287605), Category);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287322), Comments);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287596), Company);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510291408), ContentStatus);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510291452), ContentType);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510291430), CreatedTime);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510291479), TotalEditingTime);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287305), HyperlinkBase);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287349), Keywords);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510291518), LastSavedTime);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510285608), LastPrintedDate);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287340), LastSavedBy);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287710), Manager);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510291498), NameOfApplication);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287382), Revision);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287363), Subject);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287737), Template);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510282983), Title);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510283097), Version);
        }
    }
}
