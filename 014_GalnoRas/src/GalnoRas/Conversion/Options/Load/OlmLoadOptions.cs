using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents optional parameters used to describe load options for OLM file types.
    /// </summary>
    [Serializable]
    public sealed class OlmLoadOptions : LoadOptions, IDocumentsContainerLoadOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OlmLoadOptions"></see> class.
        /// </summary>        
        public OlmLoadOptions()
        {
            // The OLM archive is treated as a container: its items are converted and the archive
            // itself is not.
            ConvertOwner = false;
            ConvertOwned = true;
            Depth = 3;
            // Folder stays null until a caller chooses which archive folder to output.
            Format = EmailFileType.Olm;
        }

        /// <summary>
        /// Gets or sets the OLM archive folder to output. See ConvertFolders() documentation for the details.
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
