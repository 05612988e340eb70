/// <summary>
/// Cloneable item that carries a settable boolean flag and a settable onk tag.
/// </summary>
internal interface IFlaggedItem
{
    bool IsFlagged();
    void SetFlagged(bool p0 );
    onk GetTag();
    void SetTag(onk p0 );
    object Clone();
}
