/*
 * XmpInteger wraps a 64-bit integer kept by XmpValueBase. Value reads it back with 0 as the
 * fallback argument, and GetXmpRepresentation prints it with invariant culture.
 */
namespace GalnoRas.Metadata.Standards.Xmp
{
    using System.Globalization;

    /// <summary>
    /// Represents an Xmp integer.
    /// </summary>
    public sealed class XmpInteger : XmpValueBase
    {
        /// <summary>
        /// Gets an integer value.
        /// </summary>
        public long Value
        {
            get { return base.ToStruct<long>(0L); }
        }

        /// <inheritdoc/>
        public override string GetXmpRepresentation()
        {
            return this.Value.ToString(CultureInfo.InvariantCulture);
        }

        private static long Parse(string value)
        {
            ArgumentGuard.ThrowIfNullOrEmpty(value, StringTable.GetTagName(-510266934));

            long num;
            // long.TryParse uses the current culture and integer styles, which allow surrounding
            // whitespace and a leading sign; anything else, such as decimals, raises the base
            // exception.
            if (long.TryParse(value, out num))
                return num;
            throw XmpValueBase.CreateException();
        }
    }
}
