using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// WordProcessingBookmarksOptions class defines the document structure parameters.
    /// </summary>
    [Serializable]
    public class WordProcessingBookmarksOptions : ValueObject
    {
        /// <summary>
        /// Indicates that outline levels should be added for bookmarks.
        /// </summary>
        public bool? BookmarksOutlineLevel { get; set; }

        /// <summary>
        /// Gets or sets a value greater than equal to 0 indicates for how many heading levels would be added to the outline.
        /// If set to 0, the feature would be turned off and no outlines would be added.
        /// </summary>
        public int? HeadingsOutlineLevels { get; set; }

        /// <summary>
        /// Gets or sets a value indicating how many outline levels should be expanded by default.
        /// If set to 0, all outline levels would be fully collapsed. Outline levels that would not be expanded
        /// have the Open property set to false by default.
        /// </summary>
        public int? ExpandedOutlineLevels { get; set; }

        /// <summary>
        /// Wraps the options into object the array, for use in presets
        /// </summary>
        public override IEnumerable<object> WrapInObjectArray()
        {
            // The order is the preset layout; all three are nullable, and null stands for unset
            // rather than 0 or false.
            yield return BookmarksOutlineLevel;
            // 0 turns heading outlines off, which is a different value from null.
            yield return HeadingsOutlineLevels;
            // 0 leaves every outline level collapsed; a value of 2, for example, expands only the
            // top two levels.
            yield return ExpandedOutlineLevels;
        }
    }
}
