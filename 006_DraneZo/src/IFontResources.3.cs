/// <summary>
/// Gives a sef font set and qsa font metrics.
/// </summary>
internal interface IFontResources {
    sef GetFontSet();
    qsa GetFontMetrics();
}
