/// <summary>
/// Takes an IContentSource2 and injects into an InjectionTarget.
/// </summary>
internal interface IHandler2
{
    void   SetContentSource(IContentSource2 source);
    void   Inject(InjectionTarget target);
}
