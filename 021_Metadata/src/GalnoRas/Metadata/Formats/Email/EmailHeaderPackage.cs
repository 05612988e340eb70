using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Email
{
    /// <summary>
    /// Provides access to email message header metadata.
    /// </summary>
    public class EmailHeaderPackage : CustomPackage
    {
        /// <summary>
        /// Gets metadata value.
        /// </summary>
        /// <param name="header">The metadata name.</param>
        public string Get(string header)
        {
            // A null or empty header name is rejected before the lookup.
            ArgumentGuard.ThrowIfNullOrEmpty(header, StringTable.GetTagName(-510295093));
            return GetValue(header).ToClass<string>();
        }
    }
}
