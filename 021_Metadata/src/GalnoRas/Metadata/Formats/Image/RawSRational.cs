using System;
using System.Globalization;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Defines RAW signed rational value.
    /// </summary>
    public sealed class RawSRational : IEquatable<RawSRational>
    {
        /// <summary>
        /// The parts are stored exactly as given and never reduced. So 2/4 and 1/2 are different
        /// for equality and hashing, although Value is 0.5 for both.
        /// </summary>
        private readonly int numerator;
        private readonly int denominator;
        /// <summary>
        /// Initializes a new instance of the <see cref="RawSRational"/> class.
        /// </summary>
        /// <param name="numerator">The rational numerator.</param>
        /// <param name="denominator">The rational denominator.</param>
        public RawSRational(int numerator, int denominator)
        {
            // The denominator is not checked. With a zero denominator, Value follows double
            // division: 1/0 gives positive infinity and 0/0 gives NaN.
            this.numerator = numerator;
            this.denominator = denominator;
        }

        /// <summary>
        /// Gets the rational numerator.
        /// </summary>
        /// <value>
        /// The numerator.
        /// </value>
        public int Numerator { get { return numerator; } }

        /// <summary>
        /// Gets the rational denominator.
        /// </summary>
        /// <value>
        /// The denominator.
        /// </value>
        public int Denominator { get { return denominator; } }

        /// <summary>
        /// Gets the rational value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public double Value { get { return (double)numerator / denominator; } }

        /// <summary>
        /// Determines whether the specified <see cref="RawSRational"/> is equal to another specified <see cref="RawSRational"/>.
        /// </summary>
        /// <param name="rational">The rational.</param>
        /// <param name="other">The other.</param>
        /// <returns><c>true</c> if the <paramref name="rational"/> parameter and the <paramref name="other"/> parameter represent the same rational, <c>false</c> otherwise.</returns>
        public static bool Equals(RawSRational rational, RawSRational other)
        {
            // The reference check also makes two nulls equal.
            if ((object)rational == (object)other)
            {
                return true;
            }
            // A null left operand with a non-null right one is false. Otherwise the instance
            // Equals decides.
            if ((object)rational != null)
            {
                return rational.Equals(other);
            }
            return false;
        }

        /// <summary>
        /// Returns a value indicating whether this instance is equal to a specified RawSRational value.
        /// </summary>
        /// <param name="other">A RawSRational value to compare to this instance.</param>
        /// <returns>true if obj has the same value as this instance; otherwise, false.</returns>
        public bool Equals(RawSRational other)
        {
            if ((object)other == null)
            {
                return false;
            }
            if ((object)this == (object)other)
            {
                return true;
            }
            // Compares the parts, not the quotient: 1/2 and 2/4 are not equal.
            return (numerator == other.numerator && denominator == other.denominator);
        }

        /// <summary>
        /// Returns a value indicating whether this instance is equal to a specified object.
        /// </summary>
        /// <param name="obj">An object to compare to this instance.</param>
        /// <returns>true if obj is an RawSRational that has the same value as this instance; otherwise, false.</returns>
        public override bool Equals(object obj) => this.Equals(obj as RawSRational);

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Equal instances have equal parts and therefore equal hashes. For example, 1/2 gives
            // 397 ^ 2 = 399.
            var num = this.numerator * 397;
            return num ^ this.denominator;
        }

        /// <summary>
        /// Determines whether left parameter and right parameter represent the same rational.
        /// </summary>
        /// <param name="left">The left parameter.</param>
        /// <param name="right">The right parameter.</param>
        /// <returns><c>true</c> if the <paramref name="left"/> parameter and the <paramref name="right"/> parameter represent the same rational, <c>false</c> otherwise.</returns>
        public static bool operator ==(RawSRational left, RawSRational right)
        {
            // Goes through the static Equals, so null operands on either side are handled without
            // dereferencing them.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether left parameter and right parameter represent different values.
        /// </summary>
        /// <param name="left">The left parameter.</param>
        /// <param name="right">The right parameter.</param>
        /// <returns><c>true</c> if the <paramref name="left"/> parameter and the <paramref name="right"/> parameter does not represent the same rational, <c>false</c> otherwise.</returns>
        public static bool operator !=(RawSRational left, RawSRational right)
        {
            // Defined as the exact negation of ==, so both operators always agree.
            return !(left == right);
        }
       
        /// <summary>
        /// Converts the numeric value of this instance to its equivalent string representation.
        /// </summary>
        /// <returns>A string that contains the value of this instance.</returns>
        public override string ToString()
        {
            // Whole numbers print without a denominator: 5/1 gives "5". Other values use the
            // invariant form "3/4".
            if (denominator == 1)
            {
                return numerator.ToString();
            }

            return string.Format(CultureInfo.InvariantCulture, "{0}/{1}", numerator, denominator);
        }
    }
}
