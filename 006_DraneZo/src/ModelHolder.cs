/*
 * Abstract base whose constructor gives each instance its own new ReaderOptions2, readable through
 * GetModel and with no public setter.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Class)]
internal abstract class ModelHolder
{
    private ReaderOptions2 model;

    protected ModelHolder()
    {
        SetModel(new ReaderOptions2());
    }

    public ReaderOptions2 GetModel()
    {
        return model;
    }

    private void SetModel(ReaderOptions2 value)
    {
        model = value;
    }
}
