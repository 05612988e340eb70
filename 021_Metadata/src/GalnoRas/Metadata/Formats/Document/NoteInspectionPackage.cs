using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents an inspection package for note document formats.
    /// </summary>
    public sealed class NoteInspectionPackage : CustomPackage
    {
        #region Public

        /// <summary>
        /// Gets the notes of the document.
        /// </summary>
        public NotePage[] Pages => GetValue(nameof(Pages)).ToArray<NotePage>();

        /// <summary>
        /// The whole array is stored as one value under the name that Pages reads.
        /// </summary>
        internal void SetPages(NotePage[] value) => SetValue(nameof(Pages), (object)value);

        #endregion
    }
}
