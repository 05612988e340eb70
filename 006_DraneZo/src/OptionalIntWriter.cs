/// <summary>
/// Copies an element's optional integer property into a style declaration as a prefixed string, and
/// leaves the style unchanged when the property is missing or resolves to empty.
/// </summary>
internal sealed class OptionalIntWriter : IRenderer2
{
    public void Render(IElementNode element, CssStyleDeclaration style)
    {
        int value = 0;
        if (PropertyAccess.HasProperty(element, PropertyKeys.CoreKeys.IntValue))
        {
            OptionalValue<int> resolved = IntResolver.Resolver.Resolve(PropertyAccess.GetProperty(element, PropertyKeys.CoreKeys.IntValue));
            if (!resolved.IsEmpty())
            {
                string name = ResourceStrings.Get(9196962);
                string prefix = ResourceStrings.Get(9196944);
                value = resolved.GetValue();
                // The text is the prefix followed by the number's digits, so a resolved value of
                // 12 gives the prefix plus "12".
                style.SetProperty(name, prefix + value.ToString());
            }
        }
    }
}
