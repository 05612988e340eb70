/// <summary>
/// Forwards a flag, an ElementContainer2 transform, a line width and one more nullable float to the
/// object returned by ezmc(), one getter and one setter each. Each call fetches ezmc() again and
/// casts it to IFlagHolder, so this class keeps no state of its own. If that object does not
/// implement IFlagHolder, the cast throws InvalidCastException.
/// </summary>
internal sealed class AasnForwarder : ItemEntry, IFlagHolder, IGraphicsState4, IDocumentObject, System.IDisposable
{
    [System.Runtime.CompilerServices.SpecialName]
    public bool GetFlag()
    {
        return ((IFlagHolder)ezmc()).GetFlag();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetFlag(bool value)
    {
        ((IFlagHolder)ezmc()).SetFlag(value);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ElementContainer2 GetTransform()
    {
        return ((IFlagHolder)ezmc()).GetTransform();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetTransform(ElementContainer2 value)
    {
        ((IFlagHolder)ezmc()).SetTransform(value);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public float? __n65deede333746b1f22c3587b()
    {
        return ((IFlagHolder)ezmc()).__n65deede333746b1f22c3587b();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void __n088c9183c7cdec6401b1b000(float? value)
    {
        ((IFlagHolder)ezmc()).__n088c9183c7cdec6401b1b000(value);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public float? GetLineWidth()
    {
        return ((IFlagHolder)ezmc()).GetLineWidth();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetLineWidth(float? value)
    {
        ((IFlagHolder)ezmc()).SetLineWidth(value);
    }
}
