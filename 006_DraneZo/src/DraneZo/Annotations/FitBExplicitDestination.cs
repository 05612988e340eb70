/*
 * Formats this explicit destination as a string from its page number, using the base class's
 * invariant culture.
 */
using System;

namespace DraneZo.Annotations
{
    public sealed class FitBExplicitDestination : ExplicitDestination
    {
        public override string ToString()
        {
            return string.Format((IFormatProvider) base.invariantCulture, StringDecoder2.DecodeString(1581204638), this.PageNumber);
        }
    }
}
