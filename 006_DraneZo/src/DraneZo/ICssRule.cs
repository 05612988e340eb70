namespace DraneZo
{
    /// <summary>
    /// Both members are get-only, so the selector and the declaration object cannot be replaced
    /// through this interface.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [ElementMarker]
    [DomName("CSSStyleRule")]
    [Config(ElementFlags.Interface | ElementFlags.Exposed)]
    internal interface ICssRule : ICssRule2
    {
        /// <summary>
        /// Gets selector text of the rule.
        /// </summary>
        [DomName("selectorText")]
        string SelectorText { get; }

        /// <summary>
        /// Gets corresponding style declaration.
        /// </summary>
        [DomName("style")]
        ICssStyleDeclaration Style { get; }
    }
}
