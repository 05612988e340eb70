using GalnoRas.Metadata.Formats.Raw.Tag;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Describes RAW SLong tag.
    /// </summary>
    public sealed class RawSLongTag : RawArrayTag<int>
    {
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        ///   <c>true</c> if the specified object  is equal to the current object; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Only another RawSLongTag can match. A null argument or any other type yields false.
            var value1 = (obj as RawSLongTag)?.GetRawValue() as int[];
            var value2 = GetRawValue() as int[];

            if (value1 == null || value2 == null)
            {
                return false;
            }

            // Equal only when both arrays have the same length and the same values in the same
            // order, so {1, 2} and {2, 1} differ.
            if (value1.Length != value2.Length) return false;
            for (var i = 0; i < value1.Length; i++)
            {
                if (value2[i] != value1[i]) return false;
            }

            return true;
        }
    }
}
