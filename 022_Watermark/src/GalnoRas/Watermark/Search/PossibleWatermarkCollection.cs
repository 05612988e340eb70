using System.Collections.Generic;
using GalnoRas.Watermark.Common;

namespace GalnoRas.Watermark.Search
{
    /// <summary>
    /// The collection of possible watermarks.
    /// </summary>
    public class PossibleWatermarkCollection : RemoveOnlyListBase<PossibleWatermark>
    {
        /// <summary>
        /// Adds an enumerable to the end of the possible watermarks collection.
        /// </summary>
        /// <param name="collection">The collection whose elements should be added to the end of the possible watermarks collection. The collection itself cannot be null.</param>
        internal void AddRange(IEnumerable<PossibleWatermark> collection)
        {
            // Items are added one at a time so that each one gets its owner set. A null argument
            // fails as soon as the foreach starts.
            foreach (var item in collection)
            {
                AddInternal(item);
            }
        }

        /// <summary>
        /// Adds a watermark to the collection.
        /// </summary>
        /// <param name="item">The watermark to add.</param>
        internal override void AddInternal(PossibleWatermark item)
        {
            // The owner is recorded before the item enters the list.
            item.SetOwnerCollection(this);
            base.AddInternal(item);
        }

        /// <summary>
        /// Deletes the watermark from its document and detaches it from this collection.
        /// </summary>
        /// <param name="item">The watermark being removed.</param>
        internal override void OnItemRemoving(PossibleWatermark item)
        {
            // Removing an item from this collection also deletes it from the document, and only
            // after that is its owner link cleared.
            item.Delete();
            item.SetOwnerCollection(null);
        }
    }
}
