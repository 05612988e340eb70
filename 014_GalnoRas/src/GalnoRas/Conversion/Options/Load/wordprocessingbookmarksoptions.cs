/*
 * Holds three integer outline levels, for bookmarks, headings and expanded entries.
 * WordProcessingLoadOptions creates one in its constructor for BookmarkOptions. Nothing here sets
 * the levels, so all three start at 0.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Fluent;
using GalnoRas.Conversion.Integration;
using GalnoRas.Conversion.Internal;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using GalnoRas.Conversion.Translation;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Options to convert WordProcessingDocument bookmarks.
    /// </summary>
    [Serializable]
    public class WordProcessingBookmarksOptions : ValueObject
    {
        public int BookmarksOutlineLevel { get; set; }
        public int HeadingsOutlineLevels { get; set; }
        public int ExpandedOutlineLevels { get; set; }

        /// <inheritdoc/>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Every property is listed, so a change to any level counts in the comparison. A
            // property added later but left out of this array would not count.
            return new object[] { BookmarksOutlineLevel, HeadingsOutlineLevels, ExpandedOutlineLevels };
        }
    }
}
