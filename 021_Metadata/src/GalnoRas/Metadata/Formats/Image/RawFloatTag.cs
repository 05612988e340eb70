using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw.Tag;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Represents IFD tags for floating-point numbers.
    /// </summary>
    public sealed partial class RawFloatTag : RawArrayTag<float>
    {
        /// <summary>
        /// Returns null for the whole tag if any element lies outside float range, and NaN fails
        /// both comparisons too. For example, 1e39 gives null. In-range values are narrowed, so 0.1
        /// is stored as about 0.100000001, while the original doubles are kept in the
        /// PropertyValue.
        /// </summary>
        internal static RawFloatTag Create(uint id, double[] value)
        {
            var result = new float[value.Length];
            for (var i = 0; i < value.Length; i++)
            {
                if (value[i] >= float.MinValue && value[i] <= float.MaxValue)
                {
                    result[i] = (float)value[i];
                }
                else
                {
                    return null;
                }
            }
            return new RawFloatTag(id, result, new PropertyValue(value));
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="RawFloatTag"/>.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // Follows the same rules as RawDoubleTag: exact element comparison, so 0.0 equals -0.0
            // but NaN equals nothing.
            var expected = (obj as RawFloatTag)?.GetRawValue() as float[];
            var actual = GetRawValue() as float[];
            if (expected == null) return false;
            if (actual == null) return false;
            if (expected.Length != actual.Length) return false;
            for (int i = 0; i < expected.Length; i++)
            {
                if (actual[i] != expected[i]) return false;
            }
            return true;
        }
    }
}
