namespace GalnoRas.Metadata.Xmp
{
    /// <summary>
    /// Represents all persis. types of <see cref="XmpNodeView" />.
    /// </summary>
    /// <version>1.0.0.0</version>
    public enum XmpNodeViewType
    {
        /// <summary>
        /// Represents a <see cref="XmpNodeViewType.Array" />. Refers to <see cref="XmpArray" />.
        /// </summary>
        Array = 0,

        /// <summary>
        /// Represents the <see cref="XmpNodeViewType.LangAlt" />. Refers to <see cref="LangAlt" />.
        /// </summary>
        LangAlt = 1,

        /// <summary>
        /// Represents the <see cref="XmpNodeViewType.XmpComplexType" />. These type includes
        /// all classes from <see cref="Complex" /> namespace.
        /// </summary>
        XmpComplexType = 2,

        /// <summary>
        /// Defines the base XMP type.  Contains all classes from <see cref="Types" />,
        /// but not classes that are inside <see cref="Types.Complex" />.
        /// </summary>
        XmpType = 3,
    }
}
