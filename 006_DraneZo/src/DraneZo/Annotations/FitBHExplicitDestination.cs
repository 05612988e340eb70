/*
 * Formats this explicit destination as a string from its page number and a Top value read with
 * GetNumber at index 2, using the invariant culture.
 */
using System;

namespace DraneZo.Annotations
{
    public sealed class FitBHExplicitDestination : ExplicitDestination
    {
        public double Top
        {
            get
            {
                return base.GetNumber(2);
            }
        }
        public override string ToString()
        {
            return string.Format((IFormatProvider) base.invariantCulture, StringDecoder2.DecodeString(1581204655), this.PageNumber, this.Top);
        }
    }
}
