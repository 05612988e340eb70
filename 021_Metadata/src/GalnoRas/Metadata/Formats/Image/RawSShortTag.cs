using System;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw.Tag;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Describes RAW SHORT tag.
    /// </summary>
    public sealed partial class RawSShortTag : RawArrayTag<short>
    {
        /// <summary>
        /// Widens each short to int, matching the int arrays that Create accepts. For example, -300
        /// stays -300.
        /// </summary>
        internal static PropertyValue ToPropertyValue(short[] value)
        {
            var rawValue = Array.ConvertAll(value, t => (int)t);
            var newValue = new PropertyValue(rawValue);

            return newValue;
        }

        /// <summary>
        /// Returns null at the first element outside -32768..32767, so a tag is never built from
        /// partly valid input. An empty array gives an empty tag.
        /// </summary>
        internal static RawSShortTag Create(uint id, int[] rawValue)
        {
            var value = new short[rawValue.Length];
            for (var i = 0; i < rawValue.Length; i++)
            {
                if (rawValue[i] >= short.MinValue && rawValue[i] <= short.MaxValue)
                {
                    value[i] = (short)rawValue[i];
                }
                else
                {
                    return null;
                }
            }

            // The property value is built from the caller's int array as given.
            return new RawSShortTag(id, value, new PropertyValue(rawValue));
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        ///   <c>true</c> if the specified object  is equal to the current object; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            var value1 = (obj as RawSShortTag)?.GetRawValue() as short[];
            var value2 = GetRawValue() as short[];

            // A null argument or a tag of another type is never equal. Otherwise both arrays are
            // compared element by element.
            if (value1 == null || value2 == null)
            {
                return false;
            }

            if (value1.Length != value2.Length) return false;
            for (var i = 0; i < value1.Length; i++)
            {
                if (value2[i] != value1[i]) return false;
            }

            return true;
        }
    }
}
