/// <summary>
/// Abstract wi subtype that reports with a Boolean whether a Tokenizer matches.
/// </summary>
abstract class FilterBase : wi
{
    public abstract bool Matches(Tokenizer p0);
}
