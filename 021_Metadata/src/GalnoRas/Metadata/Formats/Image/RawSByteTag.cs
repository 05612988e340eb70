using System;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw.Tag;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Describes RAW SByte tag.
    /// </summary>
    public sealed partial class RawSByteTag : RawArrayTag<sbyte>
    {
        /// <summary>
        /// Widens each signed byte to int, so the property holds the same numbers that Create
        /// accepts. For example, -5 stays -5 and 127 stays 127.
        /// </summary>
        private static PropertyValue CreatePropertyValue(sbyte[] value)
        {
            var rawValue = Array.ConvertAll(value, t => (int)t);
            var newValue = new PropertyValue(rawValue);

            return newValue;
        }

        /// <summary>
        /// Returns null at the first element outside -128..127, so a tag is never built from partly
        /// valid input. An empty array gives a tag with no values.
        /// </summary>
        internal static RawSByteTag Create(uint id, int[] rawValue)
        {
            var value = new sbyte[rawValue.Length];
            for (var i = 0; i < rawValue.Length; i++)
            {
                if (rawValue[i] >= sbyte.MinValue && rawValue[i] <= sbyte.MaxValue)
                {
                    value[i] = (sbyte)rawValue[i];
                }
                else
                {
                    return null;
                }
            }

            // The property value is built from the caller's int array as given.
            return new RawSByteTag(id, value, new PropertyValue(rawValue));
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
            var value1 = (obj as RawSByteTag)?.GetRawValue() as sbyte[];
            var value2 = GetRawValue() as sbyte[];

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
