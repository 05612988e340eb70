/// <summary>
/// Formatting contract with eight Format overloads: one for each of LayoutSpec, PageSpec,
/// StyleRules and FillSpec, each taking the locale either as a string or as a LocaleRef, and all
/// returning a ResolvedValue for a FormatTarget.
/// </summary>
internal interface IFieldFormatter
{
    ResolvedValue Format(FormatTarget target, LayoutSpec spec, string locale);
    ResolvedValue Format(FormatTarget target, LayoutSpec spec, LocaleRef locale);
    ResolvedValue Format(FormatTarget target, PageSpec spec, string locale);
    ResolvedValue Format(FormatTarget target, PageSpec spec, LocaleRef locale);
    ResolvedValue Format(FormatTarget target, StyleRules spec, string locale);
    ResolvedValue Format(FormatTarget target, StyleRules spec, LocaleRef locale);
    ResolvedValue Format(FormatTarget target, FillSpec spec, string locale);
    ResolvedValue Format(FormatTarget target, FillSpec spec, LocaleRef locale);
}
