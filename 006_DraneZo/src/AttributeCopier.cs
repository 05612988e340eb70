/// <summary>
/// Copies each named attribute that the element has with a non-empty value into the style
/// declaration as a property of the same name, in constructor order, passing null as the third
/// argument.
/// </summary>
internal sealed class AttributeCopier : AttributeProcessor
{
    private readonly string[] names;

    public AttributeCopier(params string[] names)
    {
        this.names = names;
    }

    public void CopyAttributes(Element6 element, CssStyleDeclaration declaration)
    {
        string[] array = names;
        foreach (string text in array)
        {
            if (element.HasAttribute(text))
            {
                string text2 = element.GetAttribute(text);
                if (!string.IsNullOrEmpty(text2))
                {
                    declaration.SetProperty(text, text2, null);
                }
            }
        }
    }
}
