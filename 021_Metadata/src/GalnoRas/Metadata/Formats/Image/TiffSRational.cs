/*
 * Holds a signed fraction as two ints and exposes its parts, its double value, value equality and
 * a text form. Equality compares numerator and denominator exactly, so 1/2 and 2/4 are unequal
 * although both have a Value of 0.5. The static Equals, both operators and the object override all
 * route to the typed Equals.
 */
using System;
using System.Globalization;

namespace GalnoRas.Metadata.Formats.Image
{
    public sealed class TiffSRational : IEquatable<TiffSRational>
    {
        readonly int _numerator;
        readonly int _denominator;

        #region Constructor

        public TiffSRational(int numerator, int denominator)
        {
            _numerator = numerator;
            _denominator = denominator;
        }

        #endregion

        #region Properties

        public int Numerator
        {
            get { return _numerator; }
        }

        public int Denominator
        {
            get { return _denominator; }
        }

        public double Value
        {
            // The numerator is cast to double before dividing, so a zero denominator yields
            // Infinity or NaN (1/0 gives +Infinity, 0/0 gives NaN) rather than throwing.
            get { return (double)_numerator / _denominator; }
        }

        #endregion
        #region Compare functions

        public static bool Equals(TiffSRational rational, TiffSRational other)
        {
            // The object casts keep this from calling the overloaded ==, which would recurse; two
            // nulls compare equal here.
            if ((object)rational == (object)other)
                return true;

            if ((object)rational != null)
                return rational.Equals(other);

            return false;
        }

        public bool Equals(TiffSRational other)
        {
            if ((object)other == null)
                return false;

            if ((object)this == (object)other)
                return true;

            return _numerator == other._numerator &&
                _denominator == other._denominator;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TiffSRational);
        }

        public override int GetHashCode()
        {
            // Equal pairs give equal hashes, matching Equals: 3/2 gives (3*397)^2 = 1191^2 = 1189.
            return (_numerator * 397) ^ _denominator;
        }

        public static bool operator ==(TiffSRational left, TiffSRational right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(TiffSRational left, TiffSRational right)
        {
            return !(left == right);
        }

        #endregion

        #region ToString

        public override string ToString()
        {
            // A whole number prints without a slash, so 5/1 gives "5" while 3/2 gives "3/2".
            if (_denominator == 1)
                return _numerator.ToString();
            else
                return string.Format(CultureInfo.InvariantCulture, "{0}/{1}", _numerator, _denominator);
        }

        #endregion
    }
}
