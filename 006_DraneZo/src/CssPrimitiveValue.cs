using System;

/// <summary>
/// This class represents CSS primitive type value.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("CSSPrimitiveValue")]
[Scope(ElementKind.Class)]
internal abstract class CssPrimitiveValue : CssValue3
{
    #region Fields

    /// <summary>
    /// Fixed at construction; this type has no setter for it.
    /// </summary>
    private readonly UInt16 primitiveType;
    #endregion

    #region Implementation

    /// <summary>
    /// Sets the value to a typed value.
    /// </summary>
    /// <param name="unitType">A unit code to get. To set an undefined value, use CSS_UNKNOWN.</param>
    /// <param name="floatValue">The new value.</param>
    [Tag("setFloatValue")]
    public abstract void SetFloatValue(ushort unitType, float floatValue);

    /// <summary>
    /// Each accessor takes the unit code the value should be returned in; the behaviour is left to
    /// subclasses.
    /// </summary>
    [Tag("getFloatValue")]
    public abstract float GetFloatValue(ushort unitType);

    /// <summary>
    /// Sets a new value.
    /// </summary>
    /// <param name="unitType">A unit code to get. To set an undefined value, use CSS_UNKNOWN.</param>
    /// <param name="stringValue">The new value.</param>
    public abstract void SetIntValue(ushort unitType, Int32 stringValue);

    /// <summary>
    /// Integer counterpart of GetFloatValue, with the same unit code argument.
    /// </summary>
    public abstract int GetIntValue(ushort unitType);

    /// <summary>
    /// Sets a new string value.
    /// </summary>
    /// <param name="unitType">A unit code to get. To set an undefined value, use CSS_UNKNOWN.</param>
    /// <param name="stringValue">The new value.</param>
    [Tag("setStringValue")]
    public abstract void SetStringValue(ushort unitType, String stringValue);

    [Tag("getStringValue")]
    public abstract String GetStringValue();

    /// <summary>
    /// Returns the value as a counter definition; how other value types are handled is up to the
    /// subclass.
    /// </summary>
    [Tag("getCounterValue")]
    public abstract CounterDefinition GetCounterValue();

    [Tag("getRectValue")]
    public abstract Rect2 GetRectValue();

    [Tag("getRGBColorValue")]
    public abstract RgbColor4 GetRGBColorValue();

    #endregion

    #region Constructor and Destructor

    /// <summary>
    /// Always passes 1 to the base, and the primitive type is given by the subclass.
    /// </summary>
    protected CssPrimitiveValue(ushort primitiveType)
        : base(1)
    {
        this.primitiveType = primitiveType;
    }
    #endregion

    #region Properties

    /// <summary>
    /// Gets the type of the primitive.
    /// </summary>
    /// <value>The type of the primitive.</value>
    [Tag("primitiveType")]
    public ushort PrimitiveType
    {
        get { CssPrimitiveValue temp = this; return temp.primitiveType; }
    }

    #endregion
}
