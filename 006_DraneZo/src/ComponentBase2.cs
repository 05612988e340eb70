/*
 * Abstract base for components that configure themselves through a fluent builder in Configure;
 * Attach<T> creates a new handler of type T and passes it to Attach.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Class)]
internal abstract class ComponentBase2
{
    public abstract void Configure(IFluentBuilder builder);

    protected void Attach<T>() where T : PageElementHandler, new()
    {
        Attach(new T());
    }

    protected void Attach(PageElementHandler handler)
    {
    }
}
