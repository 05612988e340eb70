/*
 * Pairs an object with an ElementKind9 chosen by runtime type tests in the constructor, checked as
 * style rule, then style sheet, then HTML element, so the first match wins; any other object,
 * including null, throws NotImplementedException.
 */
#nullable enable
using System.Runtime.InteropServices;

[ComVisible(true), Priority(PriorityLevel.Normal)]
internal sealed class ObjectKindWrapper
{
    private readonly ElementKind9 kind;

    private readonly object target;

    internal ObjectKindWrapper(object font)
    {
        target = font;
        if (font is ICssStyleRule)
        {
            kind = ElementKind9.StyleRule;
        }
        else if (font is ICssStyleSheet)
        {
            kind = ElementKind9.StyleSheet;
        }
        else if (font is HtmlElement)
        {
            kind = ElementKind9.Element;
        }
        else
        {
            throw new System.NotImplementedException(StringTable5.Lookup(-845017045));
        }
    }

    public object GetTarget()
    {
        return target;
    }

    public ElementKind9 GetKind()
    {
        return kind;
    }
}
