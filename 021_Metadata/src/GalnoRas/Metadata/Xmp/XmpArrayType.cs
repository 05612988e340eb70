namespace GalnoRas.Metadata.Xmp
{
    /// <summary>
    /// The possible types of a <see cref="XmpArray" />.
    /// </summary>
    /// <version>1.0.0.0</version>
    public enum XmpArrayType
    {
        /// <summary>
        /// XMP unordered array is mapped into <see cref="XmpArray" /> with <see cref="XmpArrayType.UNORDERED" />.
        /// </summary>
        UNORDERED,

        /// <summary>
        /// XMP orderer array is mapped into <see cref="XmpArray" /> with <see cref="XmpArrayType.ORDERED" />.
        /// </summary>
        ORDERED,

        /// <summary>
        /// XMP lang alt is mapped into <see cref="XmpArray" /> with <see cref="XmpArrayType.ALTERNATIVE" />.
        /// </summary>
        ALTERNATIVE
    }
}
