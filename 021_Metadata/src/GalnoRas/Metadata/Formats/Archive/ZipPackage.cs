using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Archive
{
    /// <summary>
    /// The ZIP archive package.
    /// </summary>
    public sealed class ZipPackage : CustomPackage
    {
        internal ZipPackage(ZipFile[] files) : base(MetadataType.Zip)
        {
            // Files has no setter, so only this constructor sets it.
            ArgumentGuard.ThrowIfNull(files, "files");
            SetValue("Files", files);
        }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        public string Comment { get => GetValue("Comment").ToClass<string>(); set => SetValue("Comment", value); }

        /// <summary>
        /// Gets the file descriptions.
        /// </summary>
        /// <value>The file descriptions.</value>
        public ZipFile[] Files { get => GetValue("Files").ToArray<ZipFile>(); }

        /// <summary>
        /// Gets the total number of entries.
        /// </summary>
        public ulong TotalEntries { get => (ulong)GetValue("TotalEntries").ToStruct<long>(0L); }

        /// <summary>
        /// Stored as long and cast back by TotalEntries, so the bits round-trip; ulong.MaxValue is
        /// stored as -1.
        /// </summary>
        internal void SetTotalEntries(ulong value) { SetValue("TotalEntries", (long)value); }
    }
}
