using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw.Tag;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Represents IFD tags for double floating-point numbers.
    /// </summary>
    public sealed class RawDoubleTag : RawArrayTag<double>
    {
        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="RawDoubleTag"/>.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // Equal only when both sides are RawDoubleTag with double arrays of the same length
            // and pairwise equal elements. A missing array on either side gives false, and NaN
            // never matches, not even itself.
            var expected = (obj as RawDoubleTag)?.GetRawValue() as double[];
            var actual = GetRawValue() as double[];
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
