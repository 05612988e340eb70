/// <summary>
/// Resolves values against style, number, font, layout, fill, enabled and shadow specs, overloaded
/// by context and by input.
/// </summary>
interface IRecordResolver {
    /// <summary>
    /// Each spec kind has a Route form and an ElementNode form taking a string value; style,
    /// layout, fill and shadow add an ElementNode form taking a LocaleRef instead.
    /// </summary>
    ResolvedValue Resolve(Route route, StyleRules rules, string value);

    ResolvedValue Resolve(ElementNode node, StyleRules rules, string value);

    ResolvedValue Resolve(ElementNode node, StyleRules rules, LocaleRef locale);

    ResolvedValue Resolve(Route route, NumberFormat format, string value);

    ResolvedValue Resolve(ElementNode node, NumberFormat format, string value);

    ResolvedValue Resolve(Route route, FontSpec font, string value);

    ResolvedValue Resolve(ElementNode node, FontSpec font, string value);

    ResolvedValue Resolve(Route route, LayoutSpec layout, string value);

    ResolvedValue Resolve(ElementNode node, LayoutSpec layout, string value);

    ResolvedValue Resolve(ElementNode node, LayoutSpec layout, LocaleRef locale);

    ResolvedValue Resolve(Route route, FillSpec fill, string value);

    ResolvedValue Resolve(ElementNode node, FillSpec fill, string value);

    ResolvedValue Resolve(ElementNode node, FillSpec fill, LocaleRef locale);

    /// <summary>
    /// EnabledFlag, like font and number format, has only the two string overloads.
    /// </summary>
    ResolvedValue Resolve(Route route, EnabledFlag flag, string value);

    ResolvedValue Resolve(ElementNode node, EnabledFlag flag, string value);

    ResolvedValue Resolve(Route route, ShadowSpec shadow, string value);

    ResolvedValue Resolve(ElementNode node, ShadowSpec shadow, string value);

    ResolvedValue Resolve(ElementNode node, ShadowSpec shadow, LocaleRef locale);
}
