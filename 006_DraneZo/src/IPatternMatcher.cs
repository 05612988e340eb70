/// <summary>
/// Try-pattern matcher over an scq source and state, the same inputs as ContextHandler, returning
/// an aaid through an out parameter.
/// </summary>
internal interface IPatternMatcher
{
    bool TryMatch(scq source, object state, out aaid match);
}
