using System;

using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Raw.Tag
{
    /// <summary>
    /// Represents a RAW tag holding an array of unsigned longs.
    /// </summary>
    public sealed partial class RawLongTag : RawArrayTag<uint>
    {
        /// <summary>
        /// Widens each element to long, so every uint value up to 4294967295 stays non-negative in
        /// the exposed property value.
        /// </summary>
        private static PropertyValue ToPropertyValue(uint[] arr)
        {
            // Converting unsigned integers to signed long integers.
            return new PropertyValue(Array.ConvertAll(arr, x => (long) x));
        }

        /// <summary>
        /// Returns null instead of throwing when any value falls outside 0..0xFFFFFFFF. An empty
        /// array yields a tag with no elements.
        /// </summary>
        internal static RawLongTag Create(uint tagID, long[] values)
        {
            var arr = new uint [values.Length];
            for (var i = 0; i < values.Length; i++)
            {
                if (values[i] >= 0 && values[i] <= 0xFFFFFFFF)
                {
                    arr[i] = (uint) values[i];
                    continue;
                }

                // One out-of-range element, such as -1 or 4294967296, rejects the whole array.
                return null;
            }

            return new RawLongTag(tagID, arr, new PropertyValue(values));
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="RawTag"/>.
        /// </summary>
        /// <param name="obj">Object to compare.</param>
        /// <returns>True if the current object is equal to the <paramref name="obj"/> parameter; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // Null when obj is null or not a RawLongTag, and either null makes the result false.
            var tag1 = (obj as RawLongTag)?.GetRawValue() as uint[];
            var tag2 = GetRawValue() as uint[];

            if (tag1 == null || tag2 == null)
            {
                return false;
            }

            if (tag1.Length != tag2.Length)
            {
                return false;
            }

            for (var i = 0; i < tag1.Length; i++)
            {
                if (tag2[i] != tag1[i])
                {
                    return false;
                }
            }

            return true;
        }
    }
}
