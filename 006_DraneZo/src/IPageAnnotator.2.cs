/// <summary>
/// Annotates or clears a DraneZo.Page with nmc options, and can reset itself.
/// </summary>
internal interface IPageAnnotator
{
    void Annotate(DraneZo.Page page, nmc options);

    void Clear(DraneZo.Page page);

    void Reset();
}
