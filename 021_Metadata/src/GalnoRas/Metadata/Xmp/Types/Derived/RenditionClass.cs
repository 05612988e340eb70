namespace GalnoRas.Metadata.Xmp.Types.Derived
{
    /// <summary>
    /// Defines custom XMP type of rendition.
    /// </summary>
    public sealed class RenditionClass : XmpTypeBase
    {
        /// <summary>
        /// Gets an array of rendition values which are defined in the XMP specification.
        /// </summary>
        public static readonly string[] DefinedValues = {
                "default", "draft",
                "low-res", "proof",
                "screen", "thumbnail"
            };

        private string token;
        private string value;

        /// <summary>
        /// Initializes new instance of <see cref="RenditionClass"/> class with
        /// the specified values of rendition token token and value.
        /// </summary>
        /// <param name="token">Token value</param>
        /// <param name="value">Value</param>
        public RenditionClass(string token, string value)
        {
            // Neither part is checked against DefinedValues; any strings, including null, are
            // accepted.
            Token = token;
            Value = value;
        }

        /// <summary>
        /// Gets or sets the token value.
        /// </summary>
        public string Token
        {
            get { return token; }
            set { token = value; }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>
        /// Gets the XMP representation of the current RenditionClass.
        /// </summary>
        public override string GetXmpRepresentation()
        {
            // Token and value are joined by a colon, e.g. "low-res" and "72" give "low-res:72". A
            // null Value leaves a trailing colon.
            return string.Format("{0}:{1}", Token, Value);
        }
    }
}
