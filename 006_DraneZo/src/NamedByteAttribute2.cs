/// <summary>
/// Represents a named attribute with a byte value.
/// </summary>
internal sealed class NamedByteAttribute2 : Attribute3
{
    #region Fields

    /// <summary>
    /// The field is internal, so code in the assembly can change it without going through
    /// SetAttrValue.
    /// </summary>
    internal byte attrValue;

    #endregion

    #region Constructors


    /// <summary>
    /// Initializes a new instance of the <see cref="NamedByteAttribute2"/> class.
    /// </summary>
    /// <param name="container">The container.</param>
    /// <param name="name">The name.</param>
    /// <param name="value">The value.</param>
    public NamedByteAttribute2(SampleFormat container, Aspose.Pcl.Creader.Attr.AttrName name, byte value)
        : base(container)
    {
        // The base constructor receives only the container, and the name is stored afterwards in
        // the inherited gfnd.
        this.gfnd = name;
        this.attrValue = value;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Returns the value.
    /// </summary>
    /// <returns>Value.</returns>
    public byte GetAttrValue()
    {
        return this.attrValue;
    }

    /// <summary>
    /// Sets the value.
    /// </summary>
    /// <param name="value">The value.</param>
    public void SetAttrValue(byte value)
    {
        this.attrValue = value;
    }

    #endregion
}
