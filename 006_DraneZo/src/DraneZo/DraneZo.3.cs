using System;
using System.Drawing;
using System.Collections.Generic;

namespace DraneZo
{
    /// <summary>
    /// Represents the result of serializing a field using detailed serialization logic.
    /// </summary>
    /// <remarks>The FieldSerializationResult type aggregates status, error, and warning information from
    /// field serialization operations. Use this type to determine the success or failure of serialization and to
    /// retrieve detailed diagnostics messages when needed.</remarks>
    public class FieldSerializationResult
    {
        /// <summary>
        /// RecordStatus and MergeFrom replace the status only with a greater enum value, so the
        /// highest value recorded through them is kept.
        /// </summary>
        private FieldSerializationStatus _fieldSerializationStatus = FieldSerializationStatus.Success;
        private readonly string _fieldFullName;
        /// <summary>
        /// The sets drop duplicate messages, so recording the same text twice keeps one entry.
        /// </summary>
        private readonly HashSet<string> _warnings = new HashSet<string>();
        private readonly HashSet<string> _errors = new HashSet<string>();
        internal FieldSerializationResult()
        {
            SetFieldSerializationStatus(FieldSerializationStatus.Success);
        }
        internal FieldSerializationResult(string fieldFullName) : this()
        {
            _fieldFullName = fieldFullName;
        }
        
        /// <summary>
        /// Sets the status directly rather than comparing it. The message is stored only for
        /// Warning or Error and is dropped for any other status.
        /// </summary>
        internal FieldSerializationResult(string fieldFullName, FieldSerializationStatus fieldSerializationStatus, string message) : this(fieldFullName)
        {
            SetFieldSerializationStatus(fieldSerializationStatus);
            if (fieldSerializationStatus == FieldSerializationStatus.Warning)
            {
                WarningMessages.Add(message);
            }
            if (fieldSerializationStatus == FieldSerializationStatus.Error)
            {
                ErrorMessages.Add(message);
            }
        }

        /// <summary>
        /// Gets the status indicating the outcome of the field serialization operation.
        /// </summary>
        public FieldSerializationStatus FieldSerializationStatus => _fieldSerializationStatus;

        private void SetFieldSerializationStatus(FieldSerializationStatus status)
        {
            _fieldSerializationStatus = status;
        }

        /// <summary>
        /// Gets the full name, including the path, of the field.
        /// </summary>
        public string FieldFullName => _fieldFullName;

        /// <summary>
        /// Gets the collection of warning messages generated during the operation.
        /// </summary>
        /// <remarks>Use this property to review any warnings that occurred during processing. The collection
        /// may be empty if no warnings were issued.</remarks>
        public HashSet<string> WarningMessages => _warnings;

        /// <summary>
        /// Gets the collection of error messages encountered during the operation.
        /// </summary>
        /// <remarks>Use this property to retrieve details about any errors that occurred. The collection
        /// allows checking for duplicate error messages without adding duplicates. If no errors are present, the
        /// collection will be empty.</remarks>
        public HashSet<string> ErrorMessages => _errors;

        /// <summary>
        /// A lower status recorded later leaves the current status unchanged. Its message is still
        /// added when the status is Warning or Error.
        /// </summary>
        internal void RecordStatus(FieldSerializationStatus status, string message)
        {
            if (status > FieldSerializationStatus)
            {
                SetFieldSerializationStatus(status);
            }
            if (status == FieldSerializationStatus.Warning)
            {
                WarningMessages.Add(message);
            }
            if (status == FieldSerializationStatus.Error)
            {
                ErrorMessages.Add(message);
            }
        }

        /// <summary>
        /// Null is ignored. The higher of the two statuses is kept, and the other result's warnings
        /// and errors are added here with duplicates collapsing. The other result is not changed.
        /// </summary>
        internal void MergeFrom(FieldSerializationResult result)
        {
            if (result == null)
            {
                return;
            }
            if (result.FieldSerializationStatus > this.FieldSerializationStatus)
            {
                SetFieldSerializationStatus(result.FieldSerializationStatus);
            }

            // This is the field itself, so the adds below go straight into this result's set.
            var tmpWarnings = _warnings;
            foreach (var warning in result.WarningMessages)
            {
                tmpWarnings.Add(warning);
            }

            var tmpErrors = _errors;
            foreach (var error in result.ErrorMessages)
            {
                tmpErrors.Add(error);
            }

        }
    }

    /// <summary>
    /// Represents a hyperlink to a file, including the file path and browser navigation behavior.
    /// </summary>
    public sealed class FileHyperlink : Hyperlink
    {
        private ExtendedBoolean newWindow;
        private string path;
        /// <summary>
        /// Initializes a new instance of the <see cref="FileHyperlink"/> class with the specified file path.
        /// </summary>
        /// <param name="path">The path to the file that the hyperlink will reference.</param>
        public FileHyperlink(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Gets or sets the extended Boolean value that indicates whether the associated object is displayed in a
        /// separate window.
        /// </summary>
        public ExtendedBoolean NewWindow
        {
            get { return newWindow; }
            set { newWindow = value; }
        }

        /// <summary>
        /// Gets or sets the file system path associated with this instance.
        /// </summary>
        public string Path
        {
            get { return path; }
            set { path = value; }
        }
    }

    /// <summary>
    /// Provides information about the size of a file.
    /// </summary>
    public sealed class FileParams
    {
        /// <summary>
        /// Entries are read and written in place. Setters therefore change the dictionary passed in
        /// or the one built from the file specification.
        /// </summary>
        internal INamedNodeCollection parameters;

        internal FileParams(INamedNodeCollection parameters)
        {
            this.parameters = parameters;
        }

        public FileParams(FileSpecification spec)
        {
            // A specification without an underlying file spec cannot supply parameters and throws.
            if (spec.getFilespec() == null)
                throw new Exception(StringTable5.Lookup(-844304281));
            parameters = new PdfDictionary((INodeContainer)spec.getFilespec());
        }

#pragma warning disable 612

        public int Size
        {
            get
            {
#pragma warning disable 618
                // Returns -1 when the size entry is absent.
                return PdfUtilities.ReadIntItem(parameters, StringTable5.Lookup(-844739591), -1);
#pragma warning restore 618
            }
        }

        internal void SetSize(int size)
        {
            INumericValue sizeValue = PdfObjectFactory.fpxx(size);
            parameters.Set(StringTable5.Lookup(-844739591), (PdfObject)sizeValue);
        }

        public DateTime CreationDate
        {
            get
            {
                // DateTime.MinValue signals an absent entry rather than a real date.
                if (!parameters.Contains(StringTable5.Lookup(-845039177)))
                    return DateTime.MinValue;
                return PdfObjectFactory.fpye((ITextRange)parameters.Get(StringTable5.Lookup(-845039177))).__n239081240f4a52041fe794af();
            }
            set
            {
                // The new string gets this dictionary as its container before it is stored under
                // the key.
                ITextRange dd = new PdfString((INodeContainer)parameters);
                PdfObjectFactory.fpye(value, dd);
                parameters.Set(StringTable5.Lookup(-845039177), (PdfObject)dd);
            }
        }

        public DateTime ModDate
        {
            get
            {
                if (!parameters.Contains(StringTable5.Lookup(-845039036)))
                    return DateTime.MinValue;
                return PdfObjectFactory.fpye((ITextRange)parameters.Get(StringTable5.Lookup(-845039036))).__n239081240f4a52041fe794af();
            }
            set
            {
                ITextRange dd = new PdfString((INodeContainer)parameters);
                PdfObjectFactory.fpye(value, dd);
                parameters.Set(StringTable5.Lookup(-845039036), (PdfObject)dd);
            }
        }

        public string CheckSum
        {
            get
            {
                // Any failure while reading or encoding the entry yields null instead of an
                // exception, so callers must handle null.
                try
                {
                    return PdfUtilities.EncodeCharCodes(PdfUtilities.ReadStringItem(parameters, StringTable5.Lookup(-844185812)));
                }
                catch (Exception)
                {
                    return null;
                }
#pragma warning restore		
            }
        }
    }
}
