/*
 * Holds an XMP rational as a numerator and denominator pair, passes their quotient to the base
 * value, and writes the pair back out through one invariant-culture format. The splitting helper
 * breaks text on '/' and accepts exactly two parts.
 */
namespace GalnoRas.Metadata.Standards.Xmp
{
    using GalnoRas.Metadata.Exceptions;
    using System;
    using System.Globalization;
    
    public sealed class XmpRational : XmpValueBase
    {
        private long numerator;
        private long denominator;
        /// <summary>
        /// The base value is computed before the fields are set, so it comes from the arguments; a
        /// zero denominator gives infinity or NaN under double division rather than an exception.
        /// </summary>
        public XmpRational(long numerator, long denominator) : base(Divide(numerator, denominator))
        {
            this.Numerator = numerator;
            this.Denominator = denominator;
        }
        public long Numerator { get => this.numerator; private set => this.numerator = value; }
        public long Denominator { get => this.denominator; private set => this.denominator = value; }
        /// <summary>
        /// Recomputed from the stored pair on each read; 3 and 4 give 0.75.
        /// </summary>
        public double DoubleValue => Divide(this.Numerator, this.Denominator);
        public override string GetXmpRepresentation() => string.Format(CultureInfo.InvariantCulture, StringTable.GetTagName(-510299303), this.Numerator, this.Denominator);
        private static double Divide(long numerator, long denominator)
        {
            return (double) numerator / denominator;
        }
        private static string[] ParseParts(string data)
        {
            ArgumentGuard.ThrowIfNullOrEmpty(data, StringTable.GetTagName(-510266934));
            string[] array = data.Split(new char[]
            {
                '/'
            });
            // "3/4" splits into two parts and is returned; "3" or "1/2/3" give one or three parts
            // and throw.
            if (array.Length != 2)
            {
                throw CreateException();
            }
            return array;
        }
    }
}
