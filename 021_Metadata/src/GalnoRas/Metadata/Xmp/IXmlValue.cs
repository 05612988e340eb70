namespace GalnoRas.Metadata.Xmp
{
    /// <summary>
    /// Represents Xml value.
    /// </summary>
    /// <version>1.0.0.0</version>
    public interface IXmlValue
    {
        /// <summary>
        /// Gets the XML representation of current instance.
        /// </summary>
        /// <version>1.0.0.0</version>
        string GetXmlValue();
    }
}
