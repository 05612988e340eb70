/*
 * Holds a gradient's matching arrays of colors and float positions, and gives value equality over
 * both arrays. The constructors size both arrays alike, but each setter replaces one array on its
 * own, so their lengths can differ; equality and hashing then use the two arrays as stored.
 */
using System;


namespace SelneNo
{
    [Serializable]
    internal sealed class ColorBlend
    {
        #region fields
        private Color[] colors;
        private float[] positions; 
        #endregion

        #region constructors
        /// <summary>
        /// The default blend has one color slot and one position slot, both left at their default
        /// values.
        /// </summary>
        public ColorBlend()
        {
            this.colors = new Color[1];
            this.positions = new float[1];
        }
        public ColorBlend(int count)
        {
            // A count of zero is allowed and gives two empty arrays; only a negative count throws
            // ArgumentOutOfRangeException.
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException(global::StringDecoder.Decode(2034533799));
            }
            this.colors = new Color[count];
            this.positions = new float[count];
        } 
        #endregion

        #region methods
        /// <summary>
        /// Returns the stored array itself, so writing to its elements changes this blend and its
        /// hash code.
        /// </summary>
        public Color[] Colors()
        {
            return this.colors;
        }   
        public void Colors(Color[] colors)
        {
            if (colors == null)
            {
                throw new ArgumentNullException(global::StringDecoder.Decode(2034533802));
            }
            // Keeps the caller's array reference, so later changes the caller makes to it show up
            // here.
            this.colors = colors;
        }
        public float[] Positions()
        {
            return this.positions;
        }
        public void Positions(float[] positions)
        {
            if (positions == null)
            {
                throw new ArgumentNullException(global::StringDecoder.Decode(2034533777));
            }
            this.positions = positions;
        } 
        #endregion

        #region equality methods
        public static bool operator ==(ColorBlend blend, ColorBlend other)
        {
            bool result;

            // Two nulls are equal and exactly one null is unequal, which lets Equals compare a
            // failed cast against null through this operator.
            if (ReferenceEquals(blend, null) && ReferenceEquals(other, null))
            {
                return true;
            }
            if (ReferenceEquals(blend, null) || ReferenceEquals(other, null))
            {
                return false;
            }
            result = global::ArrayUtils.AreEqual(blend.colors, other.colors) && global::ArrayUtils.AreEqual(blend.positions, other.positions);
            return result;
        }
        
        public static bool operator !=(ColorBlend blend, ColorBlend other)
        {
            return !(blend == other);
        }

        public override bool Equals(object obj)
        {
            var equ = obj as ColorBlend;
            // The != check goes through the overloaded operator, which returns true for the null a
            // failed cast produces, so the result is false.
            return (equ != null) && (equ == this);
        }
        
        public override int GetHashCode()
        {
            unchecked
            {
                // Seed 17, multiplied by 31 before each element is added; a blend with two empty
                // arrays hashes to 17.
                int hash = 17;
                foreach (var color in this.colors)
                {
                    hash = hash * 31 + (ReferenceEquals(color, null) ? 0 : color.GetHashCode());
                }
                foreach (var position in this.positions)
                {
                    hash = hash * 31 + position.GetHashCode();
                }
                return hash;
            }
        } 
        #endregion
    }
}
