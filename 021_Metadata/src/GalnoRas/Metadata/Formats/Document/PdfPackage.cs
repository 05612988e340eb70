using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Provides access to document properties.
    /// See https://www.adobe.com/content/dam/acom/en/devnet/pdf/pdfs/pdf_reference_1-7.pdf, Table 3.29 - Entries in the document information dictionary.
    /// </summary>
    public class PdfPackage : DocumentPackage
    {
        /// <summary>
        /// Gets author.
        /// </summary>
        public string Author
        {
            // Setters only change the package. PdfRootPackage writes it into the document through
            // SavePackage.
            get { return GetValue(StringTable.GetTagName(-510286143)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510286143), (object)value); }
        }

        /// <summary>
        /// Gets creation date and time.
        /// </summary>
        public DateTime? CreatedDate
        {
            get { return GetValue(StringTable.GetTagName(-510286064)).ToStruct<DateTime>(); }
            // Boxing a null DateTime? gives a null object, so assigning null stores null.
            set { SetValue(StringTable.GetTagName(-510286064), (object)value); }
        }

        /// <summary>
        /// Gets creator.
        /// </summary>
        public string Creator
        {
            // No setter, and the descriptor below marks it Read. Producer is handled the same way.
            get { return GetValue(StringTable.GetTagName(-510286132)).ToClass<string>(); }
        }

        /// <summary>
        /// Gets keywords.
        /// </summary>
        public string Keywords
        {
            get { return GetValue(StringTable.GetTagName(-510286114)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510286114), (object)value); }
        }

        /// <summary>
        /// Gets last modification date and time.
        /// </summary>
        public DateTime? ModifiedDate
        {
            get { return GetValue(StringTable.GetTagName(-510286107)).ToStruct<DateTime>(); }
            set { SetValue(StringTable.GetTagName(-510286107), (object)value); }
        }

        /// <summary>
        /// Gets producer.
        /// </summary>
        public string Producer
        {
            get { return GetValue(StringTable.GetTagName(-510286161)).ToClass<string>(); }
        }

        /// <summary>
        /// Gets subject.
        /// </summary>
        public string Subject
        {
            get { return GetValue(StringTable.GetTagName(-510286152)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510286152), (object)value); }
        }

        /// <summary>
        /// Gets title.
        /// </summary>
        public string Title
        {
            get { return GetValue(StringTable.GetTagName(-510276570)).ToClass<string>(); }
            set { SetValue(StringTable.GetTagName(-510276570), (object)value); }
        }

        /// <summary>
        /// Gets trapped flag.
        /// Possible Keyword values of True, False, and Unknown 
        /// indicate whether the document has been modified 
        /// to include trapping information.
        /// </summary>
        public bool? TrappedFlag
        {
            // Three-valued: true, false, or null when the flag is absent.
            get { return GetValue(StringTable.GetTagName(-510286089)).ToStruct<bool>(); }
            set { SetValue(StringTable.GetTagName(-510286089), (object)value); }
        }

        /// <summary>
        /// Sets a property by name from a string. The name must match a tag name from the
        /// descriptors below. Nothing from TrySetValue is passed back to the caller.
        /// </summary>
        public void Set(String propertyName, String value)
        {
            TrySetValue(propertyName, value);
        }

        /// <inheritdoc/>
        internal override IEnumerable<PropertyDescriptor> GetAllDescriptors() => new[]
        {
            new PropertyDescriptor(StringTable.GetTagName(-510286143), PropertyType.String),
            new PropertyDescriptor(StringTable.GetTagName(-510276570), PropertyType.String),
            new PropertyDescriptor(StringTable.GetTagName(-510286132), PropertyType.String, PropertyAccessMode.Read),
            new PropertyDescriptor(StringTable.GetTagName(-510286152), PropertyType.String),
            new PropertyDescriptor(StringTable.GetTagName(-510286114), PropertyType.String),
            new PropertyDescriptor(StringTable.GetTagName(-510286161), PropertyType.String, PropertyAccessMode.Read),
            new PropertyDescriptor(StringTable.GetTagName(-510286064), PropertyType.DateTimeNullable),
            new PropertyDescriptor(StringTable.GetTagName(-510286107), PropertyType.DateTimeNullable),
            new PropertyDescriptor(StringTable.GetTagName(-510286089), PropertyType.BooleanNullable),
        };
    }
}
