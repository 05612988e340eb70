using System.Text;

internal sealed class DisplayProperty : ValueParserBase
{
    /// <summary>
    /// Gets the keyword.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580377686);
    }

    /// <summary>
    /// Gets the value type.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Display;
    }

    /// <summary>
    /// Gets a value indicating whether this instance is inherited.
    /// </summary>
    /// <value>Returns <b>true</b>.</value>
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited() => true;


    /// <summary>
    /// Gets the initial value.
    /// </summary>
    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Normal;
    }
}
