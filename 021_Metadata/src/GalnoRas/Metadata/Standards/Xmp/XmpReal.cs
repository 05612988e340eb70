/*
 * Holds an XMP real number, reads it back from the base value as a double and writes it with the
 * invariant culture so the decimal point never changes with the locale.
 */
namespace GalnoRas.Metadata.Standards.Xmp
{
    using GalnoRas.Metadata.Exceptions;
    using System.Globalization;
    
    public sealed class XmpReal : XmpValueBase
    {
        public double Value => base.ToStruct<double>();
        public override string GetXmpRepresentation() => Value.ToString(CultureInfo.InvariantCulture);
        private static double ParseValue(string data)
        {
            ArgumentGuard.ThrowIfNullOrEmpty(data, StringTable.GetTagName(-510266934));
            double val;
            // NumberStyles.Any with the invariant culture accepts signs, exponents, thousands
            // separators and surrounding spaces, so "1.5e3" parses to 1500.
            if (double.TryParse(data, NumberStyles.Any, CultureInfo.InvariantCulture, out val))
            {
                return val;
            }
            throw CreateException();
        }
    }
}
