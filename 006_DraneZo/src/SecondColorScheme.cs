/// <summary>
/// Second color scheme value resolver. This class cannot be inherited.
/// Implements the <see cref="ResolverBase4" />
/// </summary>
/// <seealso cref="ResolverBase4" />
internal sealed class SecondColorScheme : ResolverBase4
{
    /// <summary>
    /// The known values
    /// </summary>
    private static readonly Registry2<CssValue3> knownValues = null;

    /// <summary>
    /// Initializes static members of the <see cref="SecondColorScheme"/> class.
    /// </summary>
    static SecondColorScheme()
    {
        knownValues = new Registry2<CssValue3>();
        // The registered keyword maps to a palette value that differs from the initial value this
        // class returns.
        knownValues.fauj(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.afnf);
    }

    /// <summary>
    /// Gets the key name.
    /// </summary>
    /// <returns>System.String.</returns>
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580378172);
    }

    /// <summary>
    /// Gets the value type.
    /// </summary>
    /// <returns>ValueKind2.</returns>
    public override ValueKind2 GetValueType()
    {
        return (ValueKind2)229;
    }

    /// <summary>
    /// Gets the flag of this resolver.
    /// </summary>
    /// <returns>System.Boolean.</returns>
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return false;
    }

    /// <summary>
    /// Gets the initial value.
    /// </summary>
    /// <returns>CssValue3.</returns>
    public override CssValue3 GetInitialValue()
    {
        // The initial value is a palette entry that is not in the known values, so it cannot be
        // obtained by parsing a keyword.
        return ValueCatalog.Palette.Standard2;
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
