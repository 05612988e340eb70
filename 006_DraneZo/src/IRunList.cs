/// <summary>
/// Gets or replaces the whole list of TextRun items.
/// </summary>
internal interface IRunList
{
    System.Collections.Generic.List<TextRun> GetRuns();
    void SetRuns(System.Collections.Generic.List<TextRun> runs);
}
