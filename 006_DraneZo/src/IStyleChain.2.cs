/// <summary>
/// Chain of tnd values with current and default entries, a filter, a state, value resolution and
/// initialization.
/// </summary>
internal interface IStyleChain
{
    bool IsEmpty();
    tnd GetCurrent();
    void SetCurrent(tnd current);
    ckq GetFilter();
    IPageRenderer4 GetState();
    tnd GetDefault();
    tnd Resolve(tnd value);
    void Initialize(nue owner, ckq filter, tnd[] values);
}
