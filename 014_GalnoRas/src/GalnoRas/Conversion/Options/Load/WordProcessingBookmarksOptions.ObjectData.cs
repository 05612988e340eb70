using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Bookmark options for Word processing.
    /// </summary>
    [System.Serializable(), ]
    public partial class WordProcessingBookmarksOptions : ValueObject
    {
        /// <summary>
        /// Stores object data in serialized form
        /// </summary>
        protected override IEnumerable<object> GetObjectData()
        {
            // Three outline settings make up the equality of this value object, so a change to any
            // one makes two options differ.
            yield return BookmarksOutlineLevel;
            yield return HeadingsOutlineLevels;
            yield return ExpandedOutlineLevels;
        }
    }
}
