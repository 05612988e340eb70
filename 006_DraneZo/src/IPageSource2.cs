/// <summary>
/// Page source with settings and a load state; Load returns an IPage for a request, or an IResponse
/// when a context is also given.
/// </summary>
internal interface IPageSource2
{
    IHashSource Settings();
    void Settings(IHashSource value);
    bool IsLoaded();
    IPage Load(IRequest request);
    IResponse Load(IRequest request, EvaluationContext2 context);
    IPage Current();
}
