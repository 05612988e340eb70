/// <summary>
/// Accepts appended ygc or IChainable2 parts, checks and applies itself to an IDocumentCanvas, and
/// clones itself.
/// </summary>
internal interface IChainable2
{
    void Append(ygc o);
    void Append(IChainable2 o);
    bool CanApply(IDocumentCanvas canvas);
    bool Apply(IDocumentCanvas o);
    IChainable2 Clone();
}
