using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents optional parameters used to describe load options for MBOX file types.
    /// </summary>
    [Serializable]
    public sealed class MboxLoadOptions : LoadOptions, IDocumentsContainerLoadOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MboxLoadOptions"></see> class.
        /// </summary>        
        public MboxLoadOptions()
        {
            // For a mailbox the container itself is not converted, only the messages in it, down
            // to three nesting levels.
            ConvertOwner = false;
            ConvertOwned = true;
            Depth = 3;
            // Format is assigned from inside the class, through the protected setter inherited
            // from LoadOptions.
            Format = EmailFileType.Mbox;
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
            // Every field is a value type or a string here, so the shallow copy is fully
            // independent of the original.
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
