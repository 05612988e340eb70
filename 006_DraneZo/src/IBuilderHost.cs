/// <summary>
/// Accepts a style sheet host, then builds text metrics from a build source, optionally with a
/// character.
/// </summary>
internal interface IBuilderHost
{
    void SetHost(IStyleSheetHost p0);
    ITextMetrics Build(BuildSource p0);
    ITextMetrics Build(BuildSource p0, char p1);
}
