using System;

/// <summary>
/// First color scheme value parser. This class cannot be inherited.
/// Implements the <see cref="IdentifierValueParserBase" />
/// </summary>
/// <seealso cref="IdentifierValueParserBase" />
internal sealed class FirstColorScheme : IdentifierValueParserBase
{
    /// <summary>
    /// The known values
    /// </summary>
    private static Registry2<CssValue3> knownValues = null;

    /// <summary>
    /// Initializes static members of the <see cref="FirstColorScheme"/> class.
    /// </summary>
    static FirstColorScheme()
    {
        knownValues = new Registry2<CssValue3>();
        // Only one keyword is registered, and it maps to the same palette value that is returned
        // as the initial value.
        knownValues.fauj(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.afni);
    }

    /// <summary>
    /// Gets the key name.
    /// </summary>
    /// <returns>System.String.</returns>
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580379827);
    }

    /// <summary>
    /// Gets the value type.
    /// </summary>
    /// <returns>ValueKind2.</returns>
    public override ValueKind2 GetValueType()
    {
        // This kind number comes from the enum and must match the one the parser table expects for
        // this key.
        return (ValueKind2)359;
    }

    /// <summary>
    /// Gets the flag of this parser.
    /// </summary>
    /// <returns>System.Boolean.</returns>
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return true;
    }

    /// <summary>
    /// Gets the initial value.
    /// </summary>
    /// <returns>CssValue3.</returns>
    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.afni;
    }

    /// <summary>
    /// Gets the known values.
    /// </summary>
    /// <returns>Registry2&lt;CssValue3&gt;.</returns>
    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return knownValues;
    }
}
