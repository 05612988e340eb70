/*
 * Base for email metadata packages, storing subject, recipient lists, sender, attachment names and
 * a nested header package as named values in the CustomPackage store. The constructor copies each
 * header from an Aspose.Email HeaderCollection into an EmailHeaderPackage. GetPropertyDescriptors
 * declares one descriptor per stored key, with the headers typed as nested metadata.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using Aspose.Email.Mime;

namespace GalnoRas.Metadata.Formats.Email
{
    /// <summary>
    /// Base email message package.
    /// </summary>
    public abstract class EmailPackage : CustomPackage
    {
        /// <summary>
        /// A null collection skips the copy, so Headers is never set for that package. Otherwise,
        /// each name from enumerating the collection is stored with the value from
        /// headers.Get(name), in a header package that shares the outer package's MetadataType.
        /// </summary>
        internal EmailPackage(MetadataType type, HeaderCollection headers) : base(type)
        {
            if (headers != null)
            {
                EmailHeaderPackage header = new EmailHeaderPackage(type);

                foreach (string name in headers)
                    header.SetValue(name, (object)headers.Get(name));

                SetHeaders(header);
            }
        }

        /// <summary>
        /// Gets attached file names.
        /// </summary>
        public String[] AttachedFileNames
        {
            // Read-only publicly and filled through SetAttachedFileNames. ToArray<string> matches
            // the StringArray descriptor declared for this key.
            get => GetValue(StringTable.GetTagName(-510295145)).ToArray<string>();
        }

        internal void SetAttachedFileNames(string[] value)
        {
            SetValue(StringTable.GetTagName(-510295145), (object)value);
        }

        /// <summary>
        /// Gets or sets subject.
        /// </summary>
        public string Subject
        {
            get => GetValue(StringTable.GetTagName(-510287363)).ToClass<string>();
            set => SetValue(StringTable.GetTagName(-510287363), (object)value);
        }

        /// <summary>
        /// Gets or sets recipients.
        /// </summary>
        public string[] Recipients
        {
            // The array is stored as given; like the CC and BCC lists, it is declared as
            // StringArray in GetPropertyDescriptors.
            get => GetValue(StringTable.GetTagName(-510295082)).ToArray<string>();
            set => SetValue(StringTable.GetTagName(-510295082), (object)value);
        }

        /// <summary>
        /// Gets or sets CC recipients.
        /// </summary>
        public string[] CarbonCopyRecipients
        {
            get => GetValue(StringTable.GetTagName(-510295131)).ToArray<string>();
            set => SetValue(StringTable.GetTagName(-510295131), (object)value);
        }

        /// <summary>
        /// Gets or sets BCC recipients.
        /// </summary>
        public string[] BlindCarbonCopyRecipients
        {
            get => GetValue(StringTable.GetTagName(-510295124)).ToArray<string>();
            set => SetValue(StringTable.GetTagName(-510295124), (object)value);
        }

        /// <summary>
        /// Gets sender.
        /// </summary>
        public string Sender
        {
            get => GetValue(StringTable.GetTagName(-510295110)).ToClass<string>();
        }

        /// <summary>
        /// Internal, so only code in the assembly can set the sender, which callers see as
        /// read-only.
        /// </summary>
        internal void SetSender(string value)
        {
            SetValue(StringTable.GetTagName(-510295110), (object)value);
        }

        /// <summary>
        /// Gets additional message meta headers.
        /// </summary>
        public EmailHeaderPackage Headers
        {
            get => GetValue(StringTable.GetTagName(-510295163)).ToClass<EmailHeaderPackage>();
        }

        /// <summary>
        /// Private because the constructor is the only place that sets the header package.
        /// </summary>
        private void SetHeaders(EmailHeaderPackage value)
        {
            SetValue(StringTable.GetTagName(-510295163), (object)value);
        }

        /// <summary>
        /// Yields seven descriptors in the order of the properties above. Headers is typed Metadata
        /// because its value is an EmailHeaderPackage rather than a scalar.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            yield return new PropertyDescriptor(StringTable.GetTagName(-510295145), MetadataPropertyType.StringArray);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510287363), MetadataPropertyType.String);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510295082), MetadataPropertyType.StringArray);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510295131), MetadataPropertyType.StringArray);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510295124), MetadataPropertyType.StringArray);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510295110), MetadataPropertyType.String);
            yield return new PropertyDescriptor(StringTable.GetTagName(-510295163), MetadataPropertyType.Metadata);
        }
    }
}
