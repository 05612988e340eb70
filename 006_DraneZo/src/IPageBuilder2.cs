/// <summary>
/// Single-method contract that attaches an ipx page.
/// </summary>
internal interface IPageBuilder2
{
    void Attach(ipx page);
}
