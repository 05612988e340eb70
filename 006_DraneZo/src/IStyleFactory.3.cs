/// <summary>
/// Builds an rcf style and a tcf layout from a jha source.
/// </summary>
internal interface IStyleFactory
{
    rcf CreateStyle(jha source);
    tcf CreateLayout(jha source);
}
