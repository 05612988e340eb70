/*
 * Holds three document counts (characters, words and pages) as named values in the inherited
 * package store. Internal setters write each value under the name of its property, and the public
 * getters read it back, returning 0 when nothing was stored. The predefined descriptors declare
 * all three as read-only Int32 properties tagged as built-in.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents a document statistics package.
    /// </summary>
    public class DocumentStatistics : CustomPackage
    {
        #region Public
        
        /// <summary>
        /// Gets the document symbols count.
        /// </summary>
        public int CharacterCount => GetValue(nameof(CharacterCount)).ToStruct<int>(0);

        /// <summary>
        /// Stores under the key the getter reads, so CharacterCount returns this value instead of
        /// 0.
        /// </summary>
        internal void SetCharacterCount(int value) => SetValue(nameof(CharacterCount), (object)value);
        
        /// <summary>
       /// Gets the document words count.
       /// </summary>
        public int WordCount => GetValue(nameof(WordCount)).ToStruct<int>(0);

        /// <summary>
        /// Uses the WordCount key, pairing this setter with the WordCount getter.
        /// </summary>
        internal void SetWordCount(int value) => SetValue(nameof(WordCount), (object)value);
        
        /// <summary>
        /// Gets the document pages count.
        /// </summary>
        public int PageCount => GetValue(nameof(PageCount)).ToStruct<int>(0);

        /// <summary>
        /// Uses the PageCount key, pairing this setter with the PageCount getter.
        /// </summary>
        internal void SetPageCount(int value) => SetValue(nameof(PageCount), (object)value);
        
        #endregion
        
        #region Internal

        /// <summary>
        /// The BuiltIn tag set here is the tag that DocumentPackage's private Clear tests.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> GetPredefinedProperties() => new[]
        {
            new PropertyDescriptor(nameof(PageCount), PropertyType.Int32, PropertyAccessLevels.Read, Tags.Document.BuiltIn),
            new PropertyDescriptor(nameof(WordCount), PropertyType.Int32, PropertyAccessLevels.Read, Tags.Document.BuiltIn),
            new PropertyDescriptor(nameof(CharacterCount), PropertyType.Int32, PropertyAccessLevels.Read, Tags.Document.BuiltIn)
        };

        #endregion
    }
}
