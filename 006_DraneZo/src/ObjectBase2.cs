/// <summary>
/// Abstract base that makes TokenBase's SetValue, FindIndex, ToString and GetName abstract again,
/// so every concrete subclass must override them.
/// </summary>
internal abstract class ObjectBase2 : TokenBase
{
    public abstract override void SetValue(IDocumentWriter p0);

    public abstract override int FindIndex(string p0);

    public abstract override string ToString();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract override string GetName();
}
