using System;
using System.Globalization;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Represents a rational.
    /// </summary>
    public sealed class RawRational : IEquatable<RawRational>
    {
        /// <summary>
        /// Both parts are unsigned, and a zero denominator is accepted.
        /// </summary>
        private readonly uint _numerator;
        private readonly uint _denominator;

        /// <summary>
        /// Initializes a new instance of the <see cref="RawRational"/> class.
        /// </summary>
        /// <param name="numerator">The numerator.</param>
        /// <param name="denominator">The denominator.</param>
        public RawRational(uint numerator, uint denominator)
        {
            _numerator = numerator;
            _denominator = denominator;
        }

        /// <summary>
        /// Gets the numerator part.
        /// </summary>
        public uint Numerator
        {
            get { return _numerator; }
        }

        /// <summary>
        /// Gets the denominator part.
        /// </summary>
        public uint Denominator
        {
            get { return _denominator; }
        }

        /// <summary>
        /// Gets the value as a <see cref="Double"/>.
        /// </summary>
        public double Value
        {
            // Floating division by zero does not throw: 1/0 gives positive infinity and 0/0 gives
            // NaN. 3/4 gives 0.75.
            get { return (double)_numerator / _denominator; }
        }

        /// <summary>
        /// Determines whether the specified <see cref="RawRational"/> are equal.
        /// </summary>
        public static bool Equals(RawRational rational, RawRational other)
        {
            // Two nulls are equal. A null left side with a non-null right side is not.
            if (ReferenceEquals(rational, other)) return true;
            if (!ReferenceEquals(rational, null)) return rational.Equals(other);
            return false;
        }

        /// <summary>
        /// Determines whether the specified <see cref="RawRational"/> is equal to the current <see cref="RawRational"/>.
        /// </summary>
        public bool Equals(RawRational other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Compares the parts, not the values, so 1/2 and 2/4 are different.
            return _numerator == other._numerator && _denominator == other._denominator;
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="RawRational"/>.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as RawRational);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>A hash code for the current <see cref="RawRational"/>.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // Wraps on overflow. For example, 3/4 gives 3 * 397 = 1191, and 1191 ^ 4 = 1187.
                // Equal rationals always share a hash, since only these two fields are used.
                uint result = _numerator * 397;
                result ^= _denominator;
                return (int)result;
            }
        }

        /// <summary>
        /// == operator
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>Result of operator.</returns>
        public static bool operator ==(RawRational left, RawRational right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// != operator
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>Result of operator.</returns>
        public static bool operator !=(RawRational left, RawRational right)
        {
            // Routes through the static Equals, so null operands do not throw.
            return !(left == right);
        }

        /// <summary>
        /// Returns the <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// The <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // A denominator of 1 prints the bare numerator, so 5/1 prints "5". Other values use
            // invariant formatting, e.g. "3/4", and 0/0 prints "0/0".
            if (_denominator == 1) return _numerator.ToString();
            return string.Format(CultureInfo.InvariantCulture, "{0}/{1}", _numerator, _denominator);
        }
    }
}
