/*
 * Holds two parallel float arrays, factors and positions, for a gradient blend, and defines
 * equality over them. Both constructors give the two arrays the same length, one element by
 * default. The setters replace each array on its own, so the lengths can drift apart. Equality and
 * hashing use the arrays' own Equals and GetHashCode, which for arrays mean reference identity.
 */
using System;

namespace SelneNo
{
    [Serializable]
    internal sealed class Blend
    {
        #region Fields
        private float[] factors;
        private float[] positions;
        #endregion

        #region Constructors
        public Blend()
        {
            factors = new float[1];
            positions = new float[1];
        }

        /// <summary>
        /// A count of zero is accepted and yields two empty arrays; only negative counts throw.
        /// </summary>
        public Blend(int value)
        {
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException("Value must be a non - negative integer.");
            }

            factors = new float[value];
            positions = new float[value];
        }
        #endregion

        #region Methods_Public

        public float[] GetFactors()
        {
            return this.factors;
        }

        /// <summary>
        /// Stores the caller's array itself, not a copy, so later writes to it show through
        /// GetFactors.
        /// </summary>
        public void SetFactors(float[] value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("Value");
            }

            this.factors = value;
        }

        public float[] GetPositions()
        {
            return this.positions;
        }

        public void SetPositions(float[] value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("Value");
            }

            this.positions = value;
        }
        #endregion
        #region Methods_Public_Static
        public static bool operator ==(Blend a, Blend b)
        {
            if (ReferenceEquals(a, null) && ReferenceEquals(b, null))
            {
                return true;
            }

            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return false;
            }

            // Array.Equals compares references. Two Blends holding equal values in separate arrays
            // compare unequal, while two Blends sharing the same array instances compare equal.
            return a.factors.Equals(b.factors) && a.positions.Equals(b.positions);
        }

        public static bool operator !=(Blend a, Blend b)
        {
            return !(a == b);
        }
        #endregion
        #region Methods_Public_Override
        public override bool Equals(object obj)
        {
            var typedObj = obj as Blend;

            if (typedObj == null)
            {
                return false;
            }

            // Null and non-Blend arguments are filtered out above, so the operator is reached with
            // two non-null operands.
            return typedObj == this;
        }

        public override int GetHashCode()
        {
            // Matches the operator by hashing array identities, so Blends that compare equal share
            // a hash.
            return factors.GetHashCode() ^ positions.GetHashCode();
        }
        #endregion
    }
}
