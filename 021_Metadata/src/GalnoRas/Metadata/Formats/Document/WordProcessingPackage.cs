using System;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents a document properties for word processing file format.
    /// </summary>
    public class WordProcessingPackage : DocumentPackage
    {
        /// <summary>
        /// Gets or sets the author.
        /// </summary>
        public string Author
        {
            // Each property reads and writes through one tag name from StringTable. The getter and
            // setter must use the same key, or a written value would not be read back.
            get { return GetValue(StringTable.GetTagName(-510287269)).ToClass<string>(); } 
            set { SetValue(StringTable.GetTagName(-510287269), (object)value); }
        }

        /// <summary>
        /// Gets the total of all bytes in the main document part of a DOCX document.
        /// </summary>
        /// <returns>The total of all bytes in the main document part of a DOCX document.</returns>
        public int? BytesInDocument
        {
            // Read-only, since there is no setter, so this count comes only from the document. The
            // int? type lets the getter report no value.
            get { return GetValue(StringTable.GetTagName(-510291615)).ToStruct<int>(); } 
        }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        public string Category
        {
            get { return GetValue(StringTable.GetTagName(-510287605)).ToClass<string>(); } 
            set { SetValue(StringTable.GetTagName(-510287605), (object)value); }
        }

        /// <summary>
        /// Gets or sets the comments.
        /// </summary>
        public string Comments
        {
            get { return GetValue(StringTable.GetTagName(-510287322)).ToClass<string>(); } 
            set { SetValue(StringTable.GetTagName(-510287322), (object)value); }
        }

        /// <summary>
        /// Gets or sets the company.
        /// </summary>
        public string Company
        {
            get { return GetValue(StringTable.GetTagName(-510287596)).ToClass<string>(); } 
            set { SetValue(StringTable.GetTagName(-510287596), (object)value); }
        }

        /// <summary>
        /// Gets or sets the content status.
        /// </summary>
        public string ContentStatus
        {
            get { return GetValue(StringTable.GetTagName(-510291408)).ToClass<string>(); } 
            set { SetValue(StringTable.GetTagName(-510291408), (object)value); }
        }

        /// <summary>
        /// Gets or sets the content type.
        /// </summary>
        public string ContentType
        {
            get { return GetValue(StringTable.GetTagName(-510291452)).ToClass<string>(); } 
            set { SetValue(StringTable.GetTagName(-510291452), (object)value); }
        }

        /// <summary>
        /// Gets or sets the created time in GMT.
        /// </summary>
        public DateTime? CreatedTime
        {
            // Casting a DateTime? that has no value to object yields null, so assigning null
            // passes null to SetValue rather than a default date. The same holds for every
            // nullable setter in this class.
            get { return GetValue(StringTable.GetTagName(-510291430)).ToStruct<DateTime>(); } 
            set { SetValue(StringTable.GetTagName(-510291430), (object)value); }
        }

        /// <summary>
        /// Gets or sets the hyperlink base.
        /// </summary>
        public string HyperlinkBase
        {
            get { return GetValue(StringTable.GetTagName(-510287305)).ToClass<string>(); } 
            set { SetValue(StringTable.GetTagName(-510287305), (object)value); }
        }

        /// <summary>
        /// Gets or sets the keywords.
        /// </summary>
        public string Keywords
        {
            get { return GetValue(StringTable.GetTagName(-510287349)).ToClass<string>(); } 
            set { SetValue(StringTable.GetTagName(-510287349), (object)value); }
        }

        /// <summary>
        /// Gets or sets the subject.
        /// </summary>
        public string Subject
        {
            get { return GetValue(StringTable.GetTagName(-510287363)).ToClass<string>(); } 
            set { SetValue(StringTable.GetTagName(-510287363), (object)value); }
        }

        /// <summary>
        /// Gets or sets the template.
        /// </summary>
        public string Template
        {
            get { return GetValue(StringTable.GetTagName(-510287737)).ToClass<string>(); } 
            set { SetValue(StringTable.GetTagName(-510287737), (object)value); }
        }

        /// <summary>
        /// Gets or sets the last printed date (UTC).
        /// </summary>
        public DateTime? LastPrintedDate
        {
            get { return GetValue(StringTable.GetTagName(-510285608)).ToStruct<DateTime>(); } 
            set { SetValue(StringTable.GetTagName(-510285608), (object)value); }
        }

        /// <summary>
        /// Gets or sets the last saved by.
        /// </summary>
        public string LastSavedBy
        {
            get { return GetValue(StringTable.GetTagName(-510287340)).ToClass<string>(); } 
            set { SetValue(StringTable.GetTagName(-510287340), (object)value); }
        }

        /// <summary>
        /// Gets or sets the last saved time in GMT.
        /// </summary>
        public DateTime? LastSavedTime
        {
            get { return GetValue(StringTable.GetTagName(-510291518)).ToStruct<DateTime>(); } 
            set { SetValue(StringTable.GetTagName(-510291518), (object)value); }
        }

        /// <summary>
        /// Gets or sets the manager.
        /// </summary>
        public string Manager
        {
            get { return GetValue(StringTable.GetTagName(-510287710)).ToClass<string>(); } 
            set { SetValue(StringTable.GetTagName(-510287710), (object)value); }
        }

        /// <summary>
        /// Gets the name of the application used to generate the document.
        /// </summary>
        public string NameOfApplication
        {
            // Read-only, like BytesInDocument, Version and TitlesOfParts.
            get { return GetValue(StringTable.GetTagName(-510291498)).ToClass<string>(); } 
        }

        /// <summary>
        /// Gets or sets the number of modifications made to the document.
        /// </summary>
        public int? RevisionNumber
        {
            // Stored and read as an int. The setter takes any int, including zero or a negative
            // number, because nothing here checks the range.
            get { return GetValue(StringTable.GetTagName(-510287382)).ToStruct<int>(); } 
            set { SetValue(StringTable.GetTagName(-510287382), (object)value); }
        }

        /// <summary>
        /// Gets the version.
        /// </summary>
        public int? Version
        {
            get { return GetValue(StringTable.GetTagName(-510283097)).ToStruct<int>(); }
        }

        /// <summary>
        /// Gets or sets the total editing time.
        /// </summary>
        public int? TotalEditingTime
        {
            get { return GetValue(StringTable.GetTagName(-510291479)).ToStruct<int>(); } 
            set { SetValue(StringTable.GetTagName(-510291479), (object)value); }
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title
        {
            get { return GetValue(StringTable.GetTagName(-510282983)).ToClass<string>(); } 
            set { SetValue(StringTable.GetTagName(-510282983), (object)value); }
        }

        /// <summary>
        /// Gets or sets value indicating whether hyperlinks in saved documents are up to date.
        /// </summary>
        public bool? LinksUpToDate
        {
            get { return GetValue(StringTable.GetTagName(-510291523)).ToStruct<bool>(); } 
            set { SetValue(StringTable.GetTagName(-510291523), (object)value); }
        }

        /// <summary>
        /// Gets the titles of parts.
        /// </summary>
        public string[] TitlesOfParts
        {
            // Read through ToArray<string>. With no setter, the part titles cannot be changed
            // through this package.
            get { return GetValue(StringTable.GetTagName(-510290347)).ToArray<string>(); } 
        }

        /// <summary>
        /// Returns int?, so callers must handle a count that is absent.
        /// </summary>
        internal int? GetWordCount()
        {
            return GetValue(StringTable.GetTagName(-510291660)).ToStruct<int>();
        }

        internal int? GetCharacterCount()
        {
            return GetValue(StringTable.GetTagName(-510285891)).ToStruct<int>();
        }

        /// <summary>
        /// Sets the document property value for the specified property name.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The property value.</param>
        public void Set(string propertyName, string value)
        {
            // Unlike the typed properties, these overloads take the property name from the caller
            // and go through TrySetValue. Each overload boxes its own type, so the stored value
            // keeps the caller's type: string, bool, DateTime, int or double.
            TrySetValue(propertyName, (object)value);
        }

        /// <summary>
        /// Sets the document property value for the specified property name.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The property value.</param>
        public void Set(string propertyName, bool value)
        {
            TrySetValue(propertyName, (object)value);
        }

        /// <summary>
        /// Sets the document property value for the specified property name.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The property value.</param>
        public void Set(string propertyName, DateTime value)
        {
            TrySetValue(propertyName, (object)value);
        }

        /// <summary>
        /// Sets the document property value for the specified property name.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The property value.</param>
        public void Set(string propertyName, int value)
        {
            TrySetValue(propertyName, (object)value);
        }

        /// <summary>
        /// Sets the document property value for the specified property name.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The property value.</param>
        public void Set(string propertyName, double value)
        {
            TrySetValue(propertyName, (object)value);
        }
    }
}
