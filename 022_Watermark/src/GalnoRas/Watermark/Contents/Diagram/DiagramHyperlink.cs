using Aspose.Diagram;

namespace GalnoRas.Watermark.Contents.Diagram
{
    /// <summary>
    /// Represents shape hyperlink.
    /// </summary>
    public class DiagramHyperlink
    {
        /// <summary>
        /// Read-only view of a shape hyperlink. Each property reads the current value from the
        /// wrapped hyperlink.
        /// </summary>
        private Hyperlink hyperlink;

        internal DiagramHyperlink(Hyperlink d)
        {
            SetUnderlyingInstance(d);
        }

        /// <summary>
        /// Gets hyperlink address.
        /// </summary>
        public string Address => GetHyperlink().Address.Value;

        /// <summary>
        /// Gets sub address of the hyperlink.
        /// </summary>
        public string SubAddress => GetHyperlink().SubAddress.Value;

        /// <summary>
        /// Gets description of the hyperlink.
        /// </summary>
        public string Description => GetHyperlink().Description.Value;

        internal Hyperlink GetHyperlink()
        {
            return hyperlink;
        }

        private void SetUnderlyingInstance(Hyperlink d)
        {
            hyperlink = d;
        }
    }
}
