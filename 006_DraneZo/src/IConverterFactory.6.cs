/// <summary>
/// Twelve Resolve overloads, all returning a ResolvedValue, laid out as four spec types
/// (LayoutSpec, phl, StyleRules, FillSpec) times three inputs: an ErrorNode with a string key, an
/// rxh source with a string key, or an rxh source with a LocaleRef. The compiler picks the overload
/// from the static argument types, so passing an ErrorNode with a LocaleRef has no matching member.
/// </summary>
internal interface IConverterFactory
{
    ResolvedValue Resolve(ErrorNode node, LayoutSpec spec, string key);

    ResolvedValue Resolve(rxh source, LayoutSpec spec, string key);

    ResolvedValue Resolve(rxh source, LayoutSpec spec, LocaleRef locale);

    ResolvedValue Resolve(ErrorNode node, phl spec, string key);

    ResolvedValue Resolve(rxh source, phl spec, string key);

    ResolvedValue Resolve(rxh source, phl spec, LocaleRef locale);

    ResolvedValue Resolve(ErrorNode node, StyleRules spec, string key);

    ResolvedValue Resolve(rxh source, StyleRules spec, string key);

    ResolvedValue Resolve(rxh source, StyleRules spec, LocaleRef locale);

    ResolvedValue Resolve(ErrorNode node, FillSpec spec, string key);

    ResolvedValue Resolve(rxh source, FillSpec spec, string key);

    ResolvedValue Resolve(rxh source, FillSpec spec, LocaleRef locale);
}
