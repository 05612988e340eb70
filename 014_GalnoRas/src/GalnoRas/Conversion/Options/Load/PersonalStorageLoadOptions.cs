using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents optional parameters used to describe load options for PST or OST file types.
    /// </summary>
    [Serializable]
    public sealed class PersonalStorageLoadOptions : LoadOptions, IDocumentsContainerLoadOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PersonalStorageLoadOptions"></see> class.
        /// </summary>        
        public PersonalStorageLoadOptions()
        {
            // No format is set here. Format stays FileType.Unknown until a caller assigns Pst or
            // Ost.
            ConvertOwner = false;
            ConvertOwned = true;
            Depth = 3;
        }

        /// <summary>
        /// Gets or sets the format.
        /// </summary>
        public new EmailFileType Format
        {
            get { return (EmailFileType)base.Format; }
            set
            {
                // The setter rejects every other email type with an exception, so Format can only
                // ever hold Pst, Ost or the initial Unknown.
                if (value != EmailFileType.Pst && value != EmailFileType.Ost)
                {
                    throw new GalnoRasConversionException("Only Pst and Ost formats are supported");
                }

                // This line is reached only after the check above has passed.
                base.Format = value;
            }
        }

        /// <summary>
        /// Gets or sets the PST folder to output. See ConvertFolders() documentation for the details.
        /// </summary>
        public string Folder { get; set; }

        /// <summary>
        /// Gets a value indicating whether the owner document will be converted.
        /// </summary>
        public bool ConvertOwner { get; }

        /// <summary>
        /// Gets a value indicating whether the owned documents will be converted.
        /// </summary>
        public bool ConvertOwned { get; }

        /// <summary>
        /// Gets or sets the maximum depth of document nesting that will be converted.
        /// </summary>
        public int Depth { get; set; }

        /// <inheritdoc />
        public object Clone()
        {
            // The shallow copy shares nothing mutable, because the fields are value types and
            // strings.
            return MemberwiseClone();
        }

        /// <inheritdoc />
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
            yield return Folder;
            yield return ConvertOwner;
            yield return ConvertOwned;
            yield return Depth;
        }
    }
}
