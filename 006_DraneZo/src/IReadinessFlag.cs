/// <summary>
/// Style sheet owner that loads from text and carries a settable IsReady property.
/// </summary>
internal interface IReadinessFlag : CSSStyleSheet, IStyleSheetOwner
{
    void   Load(string text);
    bool   IsReady { get; set; }
}
