using System.Diagnostics.CodeAnalysis;
using Aspose;

internal abstract class StyleElementBase : ElementBaseType, IDisplayable
{
    private readonly ContextBase context;
    private readonly DocumentContext document;
    public abstract ElementNode Target();
    public abstract override string ToString();
    protected StyleElementBase(ContextBase contextBase, DocumentContext documentContext)
    {
        context = contextBase;
        document = documentContext;
    }
}
