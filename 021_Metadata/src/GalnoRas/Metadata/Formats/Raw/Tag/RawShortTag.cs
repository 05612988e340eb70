using System;

using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Raw.Tag
{
    /// <summary>
    /// Represents a RAW tag holding an array of shorts.
    /// </summary>
    public sealed partial class RawShortTag : RawArrayTag<ushort>
    {
        /// <summary>
        /// Widens to int, so values from 32768 to 65535 are not shown as negative.
        /// </summary>
        private static PropertyValue ToPropertyValue(ushort[] arr)
        {
            // Converting unsigned shorts to integers.
            return new PropertyValue(Array.ConvertAll(arr, x => (int) x));
        }

        /// <summary>
        /// Returns null rather than throwing when any value lies outside 0..65535. For example, {1,
        /// 70000} yields null.
        /// </summary>
        internal static RawShortTag Create(uint tagID, int[] values)
        {
            var arr = new ushort [values.Length];
            for (var i = 0; i < values.Length; i++)
            {
                if (values[i] >= 0 && values[i] <= 0xFFFF)
                {
                    arr[i] = (ushort) values[i];
                    continue;
                }

                return null;
            }

            return new RawShortTag(tagID, arr, new PropertyValue(values));
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="RawTag"/>.
        /// </summary>
        /// <param name="obj">Object to compare.</param>
        /// <returns>True if the current object is equal to the <paramref name="obj"/> parameter; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // Null for a null obj or any other tag type, including a RawLongTag holding the same
            // numbers.
            var tag1 = (obj as RawShortTag)?.GetRawValue() as ushort[];
            var tag2 = GetRawValue() as ushort[];

            if (tag1 == null || tag2 == null)
            {
                return false;
            }

            if (tag1.Length != tag2.Length)
            {
                return false;
            }

            // Arrays of equal length are equal only when every element matches in the same order.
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
