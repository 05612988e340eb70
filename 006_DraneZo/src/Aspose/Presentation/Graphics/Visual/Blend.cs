/*
 * Holds two parallel float arrays, factors and positions, and gives the type value equality: two
 * instances are equal when both pairs of arrays match through ArrayUtils.AreEqual, and the hash
 * code is built from the element hashes of both arrays.
 */
using System;

#pragma warning disable CA1062 // Проверить открытые аргументы метода.

namespace Aspose.Presentation.Graphics.Visual
{
    [Serializable]
    internal sealed class Blend
    {
        float[] factors;
        float[] positions;

        /// <summary>
        /// Starts with one-element arrays, so a new instance has one factor and one position, both
        /// zero.
        /// </summary>
        public Blend()
        {
            factors = new float[1];
            positions = new float[1];
        }

        /// <summary>
        /// A count of zero is accepted and gives empty arrays; only a negative count throws.
        /// </summary>
        public Blend(int count)
        {
            if (count < 0)
                throw (new ArgumentOutOfRangeException("count"));

            factors = new float[count];
            positions = new float[count];
        }

        public float[] GetFactors()
        {
            return factors;
        }

        /// <summary>
        /// Stores the caller's array itself, so later edits to it show through this instance; its
        /// length is not checked against the positions array.
        /// </summary>
        public void SetFactors(float[] value)
        {
            if (value == null)
                throw (new ArgumentNullException("value"));
            factors = value;
        }

        public float[] GetPositions()
        {
            return positions;
        }

        public void SetPositions(float[] value)
        {
            if (value == null)
                throw (new ArgumentNullException("value"));
            positions = value;
        }

        /// <summary>
        /// Two nulls compare equal, a null and a non-null compare unequal, and two non-nulls are
        /// equal only when both their factor arrays and their position arrays match.
        /// </summary>
        public static bool operator ==(Blend left, Blend right)
        {
            return (ReferenceEquals(left, null)) && (ReferenceEquals(right, null)) ||
                   (!ReferenceEquals(left, null)) && (!ReferenceEquals(right, null)) &&
                   ArrayUtils.AreEqual(left.factors, right.factors) && ArrayUtils.AreEqual(left.positions, right.positions);
        }

        public static bool operator !=(Blend left, Blend right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            Blend blend = obj as Blend;
            // The != here goes to the operator, which tests for null with ReferenceEquals, so
            // Equals does not call itself again.
            return blend != null && blend == this;
        }

        public override int GetHashCode()
        {
            // Positions are scaled by 397 before the XOR, so swapping the factor and position
            // arrays usually changes the hash.
            return GetArrayHash(factors) ^ (GetArrayHash(positions) * 397);
        }

        private static int GetArrayHash(float[] array)
        {
            // Seeding with the length makes arrays of zeros differ by size: an empty array hashes
            // to 0, while a single 0f gives 1*31+0 = 31.
            int hash = array.Length;
            foreach (float item in array)
                hash = unchecked(hash * 31 + item.GetHashCode());
            return hash;
        }
    }
}
