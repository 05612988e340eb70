using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents optional parameters used to describe load options for NSF file types.
    /// </summary>
    [Serializable]
    public sealed class NsfLoadOptions : LoadOptions, IDocumentsContainerLoadOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NsfLoadOptions"></see> class.
        /// </summary>        
        public NsfLoadOptions()
        {
            // An NSF database is not converted itself. Only the documents it contains are
            // converted, down to three nesting levels.
            ConvertOwner = false;
            ConvertOwned = true;
            Depth = 3;
            // DatabaseFileType is stored in the base Format, which is typed FileType. This class
            // does not hide that property with a narrower one.
            Format = DatabaseFileType.Nsf;
        }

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
            return MemberwiseClone();
        }

        /// <inheritdoc />
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
            yield return ConvertOwner;
            yield return ConvertOwned;
            yield return Depth;
        }
    }
}
