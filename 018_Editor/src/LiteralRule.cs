using System.Runtime.CompilerServices;

/// <summary>
/// Represents a rule whose kind name and detail text are fixed.
/// </summary>
internal sealed class LiteralRule : CssPropertyBase
{

    /// <summary>
    /// Initializes an instance of the <see cref="LiteralRule"
    /// /> class.
    /// </summary>
    /// <param name="span">
    /// The source span of the rule.
    /// </param>
    /// <param name="node">
    /// The node the rule belongs to.
    /// </param>
    /// <param name="text">
    /// The text of the rule.
    /// </param>
    internal LiteralRule( TextSpan span, HtmlNode2 node, string text )
        : base( span, node, text )
    {
    }


    [SpecialName]
    internal override string GetKindName(  )
    {
        // Returns a constant; every instance reports the same kind name regardless of the text
        // passed in.
        return StringResolver.bsm( -1069124621 );
    }

    [SpecialName]
    internal override string GetDetail(  )
    {
        // The detail is also fixed and does not depend on the text passed to the constructor.
        return StringResolver.bsm( -1069124728 );
    }
}
