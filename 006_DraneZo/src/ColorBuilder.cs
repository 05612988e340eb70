/*
 * Collects up to four floats one at a time and turns them into an SvgRectangle, rejecting a
 * negative third or fourth value. ScaleLastByPowerOfTen adjusts only the most recently added
 * value.
 */
using System;
using System.Collections.Generic;
internal sealed class ColorBuilder : ValueHolder25<SvgRectangle> {
        private readonly List<Single> values = new List<Single> ();
        public ColorBuilder (DocumentSession2 session) : base (session) {
        }
        public void AddValue (float value) {
                // A fifth value is refused through ThrowHelper.ThrowError12, so at most four
                // values are kept.
                if (values.Count == 4) {
                        ThrowHelper.ThrowError12 ();
                }
                values.Add (value);
        }
        /// <summary>
        /// Multiplies the newest value by 10 to the exponent. For example, 2.5 with exponent -2
        /// becomes 0.025. With no values yet, index -1 makes the List indexer throw.
        /// </summary>
        public void ScaleLastByPowerOfTen (Int64 exponent) {
                values [values.Count - 1] *= (Single)Math.Pow (10.0, (double)exponent);
        }
        /// <summary>
        /// Needs at least four values, or the List indexer throws.
        /// </summary>
        public override SvgRectangle GetValue () {
                if (values [2] < 0 || values [3] < 0) {
                        ThrowHelper.ThrowError12 ();
                }
                return new SvgRectangle (values [0], values [1], values [2], values [3]);
        }
}
