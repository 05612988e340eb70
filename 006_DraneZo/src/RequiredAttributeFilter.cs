/// <summary>
/// Copies the listed attributes an element actually has onto a style declaration, as
/// PercentageValue2 values under the same names.
/// </summary>
internal sealed class RequiredAttributeFilter : ILinkVisitor
{
    public RequiredAttributeFilter(params string[] attrs)
    {
        attributeNames = attrs;
    }

    public void Visit(Element6 sourceElement, CssStyleDeclaration target)
    {
        foreach (var attr in attributeNames)
        {
            if (sourceElement.fgrg(attr))
            {
                OptionalValue<int> color = ValueConverters.atbz.__n0be15fcf8c067a840c9fa6bb(sourceElement.fgra(attr));
                // Values whose conversion reports axvf() as true are skipped; the rest become
                // PercentageValue2 built from axvh() and 5, with null priority.
                if (!color.axvf())
                {
                    target.SetValueWithPriority(attr, new PercentageValue2(color.axvh(), 5), null);
                }
            }
        }
    }

    // Fields

    private readonly string[] attributeNames;
}
