using System;
using GalnoRas.Metadata.Xmp.Resources;

namespace GalnoRas.Metadata.Xmp.Types.Derived
{
    /// <summary>
    /// Defines representation of XMP rational.
    /// </summary>
    public sealed class Rational : XmpTypeBase
    {
        private int numerator;
        private int denominator;

        #region Constructors

        /// <summary>
        /// Initializes new instance of <see cref="Rational"/> and modifies its numerator and denominator with the specified values.
        /// </summary>
        /// <param name="numerator">Numerator value</param>
        /// <param name="denominator">Denominator value</param>
        public Rational(int numerator, int denominator)
        {
            // Both parts must be strictly positive, so zero and negative inputs are rejected
            // before anything is stored. The Denominator setter does not repeat this check.
            if (numerator <= 0)
            {
                throw new ArgumentOutOfRangeException(Messages.Numerator, Messages.NumeratorLessOrEqualZero);
            }

            if (denominator <= 0)
            {
                throw new ArgumentOutOfRangeException(Messages.Denominator, Messages.DenominatorLessOrEqualZero);
            }

            // Numerator has only a private setter, so it is fixed after construction. Denominator
            // stays publicly settable.
            SetNumerator(numerator);
            Denominator = denominator;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets numerator of the rational.
        /// </summary>
        public int Numerator
        {
            get { return numerator; }
        }

        private void SetNumerator(int value)
        {
            numerator = value;
        }

        /// <summary>
        /// Gets or sets denominator of rational.
        /// </summary>
        public int Denominator
        {
            get { return denominator; }
            set { denominator = value; }
        }

        /// <summary>
        /// Gets the calculated floating-point number representing a fraction.
        /// </summary>
        public float FloatValue
        {
            // The cast happens before the division, so it is floating-point. For example, 1 and 3
            // give about 0.3333 rather than integer 0.
            get { return (float)Numerator / Denominator; }
        }

        #endregion

        public override string GetXmpRepresentation()
        {
            // Numerator is passed first and denominator second to the message template.
            return string.Format(Messages.NumeratorDenominator, Numerator, Denominator);
        }
    }
}
