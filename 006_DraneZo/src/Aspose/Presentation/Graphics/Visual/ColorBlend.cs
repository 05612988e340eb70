using System;

namespace Aspose.Presentation.Graphics.Visual
{
    /// <summary> 
    /// ColorBlend class. 
    /// </summary> 
    [Serializable]
    internal sealed class ColorBlend
    {
        /// <summary>
        /// The colors.
        /// </summary>
        private Color[] colors;

        /// <summary>
        /// The positions.
        /// </summary>
        private float[] positions;

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorBlend"/> class.
        /// </summary>
        public ColorBlend()
        {
            // With no arguments the blend holds one slot of each. The single color is
            // default(Color), which is the empty color.
            this.colors = new Color[1];
            this.positions = new float[1];
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorBlend"/> class.
        /// </summary>
        /// <param name="count">Number of color.</param>
        public ColorBlend(int count)
        {
            // A count of zero is allowed and yields two empty arrays; only negative counts throw.
            if (count < 0)
                throw new ArgumentOutOfRangeException("The count property can't be negative.");

            this.colors = new Color[count];
            this.positions = new float[count];
        }

        /// <summary>
        /// Get an array of colors to use at corresponding positions along a gradient.
        /// </summary>
        /// <returns>An array of <see cref="Aspose.Presentation.Graphics.Visual.Color"/> structures that represents the colors to use at corresponding positions along a gradient.</returns>
        public Color[] drsk()
        {
            // Returns the stored array itself, not a copy, so writes by the caller change this
            // blend.
            return this.colors;
        }

        /// <summary>
        /// Set an array of colors to use at corresponding positions along a gradient.
        /// </summary>
        /// <param name="value">An array of <see cref="Aspose.Presentation.Graphics.Visual.Color"/> structures that represents the colors to use at corresponding positions along a gradient.</param>
        /// <exception cref="ArgumentNullException">If the value is null.</exception>
        public void drsk(Color[] value)
        {
            if (value == null)
                throw new ArgumentNullException("The value is null.");
            // The array is stored by reference, and its length is not checked against the
            // positions. Keeping both arrays the same length is up to the caller.
            this.colors = value;
        }

        /// <summary>
        /// Get an array of positions along a gradient line.
        /// </summary>
        /// <returns>An array of values that specify percentages of distance along a gradient line.</returns>
        public float[] ekco()
        {
            return this.positions;
        }

        /// <summary>
        /// Set an array of positions along a gradient line.
        /// </summary>
        /// <param name="value">An array of values that specify percentages of distance along a gradient line.</param>
        /// <exception cref="ArgumentNullException">If the value is null.</exception>
        public void drsk(float[] value)
        {
            if (value == null)
                throw new ArgumentNullException("The value is null.");
            // As with the colors, the array is stored by reference and its length is not matched
            // against the colors.
            this.positions = value;
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="left">The configuration a.</param>
        /// <param name="right">The configuration b.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(ColorBlend left, ColorBlend right)
        {
            // Two null references are equal; one null and one non-null are not. The casts to
            // object keep this operator from calling itself.
            return ((((object)left == null) && ((object)right == null)) || (((object)left != null) && ((object)right != null) && aly.abxj(left.colors, right.colors) && aly.abxj(left.positions, right.positions)));
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="left">The configuration a.</param>
        /// <param name="right">The configuration b.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator !=(ColorBlend left, ColorBlend right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object"/> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            ColorBlend b = obj as ColorBlend;
            // The as-cast turns anything that is not a ColorBlend into null, which is rejected
            // before == runs.
            return b != null && b == this;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            int hash = 17;
            foreach (Color color in colors)
                hash = unchecked(hash * 31 + color.GetHashCode());
            foreach (float position in positions)
                hash = unchecked(hash * 31 + position.GetHashCode());
            return hash;
        }
    }
}
