/*
 * Accepts a CSS style declaration when one looked-up property is absent or its text value equals
 * one of four fixed strings. The constructor passes two resource strings to the base and registers
 * a third.
 */
using System.Linq;

internal sealed class NameAllowList : ValidatorBase
{
    private readonly string[] allowedNames = new string[]
    {
        ResourceStrings.GetText(-924821660),
        ResourceStrings.GetText(-924804164),
        ResourceStrings.GetText(-924812514),
        ResourceStrings.GetText(-924822950),
    };

    public NameAllowList()
        : base(ResourceStrings.GetText(-924594441),
             ResourceStrings.GetText(-924594431))
    {
        Register(ResourceStrings.GetText(-924594387));
    }

    protected override bool IsAllowed(ICssStyleDeclaration declaration)
    {
        ContextItem item = declaration.GetPropertyCssValue(ResourceStrings.GetText(-924812176));

        if (item != null)
        {
            string text = (item as TextItem).GetText();

            // The match is exact and case-sensitive under the default string comparer.
            return allowedNames.Contains(text);
        }

        // A declaration without the property passes.
        return true;
    }
}
