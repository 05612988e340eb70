using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// PersonalStorageLoadOptions options file format for the outlook document
    /// <para>Possible values are:</para>
    /// <para><see cref="Pst"/></para>
    /// <para><see cref="Ost"/></para>
    /// <para><see cref="OlmFormat"/></para>
    /// </summary>
    public sealed class PersonalStorageLoadOptions : LoadOptions, IDocumentsContainerLoadOptions

    {
        /// <summary>
        /// Gets or sets the folder to be converted. Default value is null.
        /// </summary>
        public string Folder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if Outlook folder needs to be converted during Outlook file format conversion. Default value is false.
        /// </summary>
        /// <value>
        /// <c>true</c> if convert owner, otherwise, <c>false</c>.
        /// </value>
        public bool ConvertOwner { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if Outlook subfolders needs to be converted during Outlook file format conversion. Default value is false.
        /// </summary>
        /// <value>
        /// <c>true</c> if convert owner, otherwise, <c>false</c>.
        /// </value>
        public bool ConvertOwned { get; set; }

        /// <summary>
        /// Format is not listed here, so two storage settings with the same folder and flags are
        /// equal whatever their formats.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // A null Folder and an empty folder name are different values, so they make two
            // settings unequal.
            yield return Folder;
            yield return ConvertOwner;
            yield return ConvertOwned;
        }
    }
}
