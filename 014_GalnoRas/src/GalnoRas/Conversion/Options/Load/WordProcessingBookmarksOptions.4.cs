using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Options for handling bookmarks in word-processing documents.
    /// </summary>
    public class WordProcessingBookmarksOptions : ValueObject
    {
        /// <summary>
        /// Gets or sets the outline level for bookmarks.
        /// </summary>
        public int BookmarksOutlineLevel { get; set; }

        /// <summary>
        /// Gets or sets the number of heading outline levels.
        /// </summary>
        public int HeadingsOutlineLevels { get; set; }

        /// <summary>
        /// Gets or sets the number of expanded outline levels.
        /// </summary>
        public int ExpandedOutlineLevels { get; set; }

        /// <summary>
        /// All three levels are plain ints that start at zero, so a fresh object equals one with
        /// every level set to zero.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return BookmarksOutlineLevel;
            yield return HeadingsOutlineLevels;
            yield return ExpandedOutlineLevels;
        }
    }
}
