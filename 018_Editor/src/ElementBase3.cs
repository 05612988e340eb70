using Aspose;

internal abstract class ElementBase3 : IDisplayable
{
    private readonly DocumentContext context;
    public abstract string GetDisplayText();
    public ElementBase3(DocumentContext documentContext)
    {
        context = documentContext;
    }
}
