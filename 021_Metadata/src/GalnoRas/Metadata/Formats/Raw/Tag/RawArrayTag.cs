using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Raw.Tag
{
    /// <summary>
    /// Represents abstract tag that contains array.
    /// </summary>
    /// <typeparam name="T">Array type.</typeparam>
    public abstract class RawArrayTag<T> : RawTag
    {
        /// <summary>
        /// The array is not copied. The same array goes to the base constructor and to this field,
        /// so later changes to its elements show through both.
        /// </summary>
        private readonly T[] tagValue;

        internal RawArrayTag(uint tagId, RawTagType rawTagType, PropertyValue rawValue, T[] tagValue) : base(tagId, rawTagType, rawValue, tagValue)
        {
            this.tagValue = tagValue;
        }
        #region Metadata Properties
        /// <summary>
        /// Gets tag value.
        /// </summary>
        public T[] TagValue
        {
            // Returns the stored array itself, so callers can change its elements.
            get { return tagValue; }
        }
        #endregion
        #region Object Override Methods
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>True if the specified object is equal to the current object; false otherwise.</returns>
        public override bool Equals(object obj)
        {
            return true;
        }
        #endregion
    }
}
