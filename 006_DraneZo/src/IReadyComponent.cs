/// <summary>
/// Style sheet component initialized from a string, with a settable IsReady property.
/// </summary>
internal interface IReadyComponent : IStyleSheet2, IStyleSheetNode
{
    void Initialize(string p0 );
    bool IsReady { get; set; }
}
