using System.Collections.Generic;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Represents folder information.
    /// </summary>
    public sealed class OlmFolderInfo : ValueObject
    {
        /// <summary>
        /// Folder name.
        /// </summary>
        private readonly string name;

        /// <summary>
        /// Item count.
        /// </summary>
        private readonly int itemsCount;

        /// <summary>
        /// Initializes a new instance of the <see cref="OlmFolderInfo"/> class.
        /// </summary>
        internal OlmFolderInfo(string name, int count)
        {
            // Holds the full backslash-separated path built by OlmDocumentInfo, not just the leaf
            // name.
            this.name = name;
            itemsCount = count;
        }

        /// <summary>
        /// Gets folder name.
        /// </summary>
        public string Name => name;

        /// <summary>
        /// Gets item count.
        /// </summary>
        public int ItemsCount => itemsCount;

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            // Example output: "Folder: \Inbox, Item count: 5".
            return ($"Folder: {Name}, Item count: {ItemsCount}");
        }

        /// <inheritdoc/>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Two folder entries are equal only when both path and count match.
            yield return Name;
            yield return ItemsCount;
        }
    }
}
