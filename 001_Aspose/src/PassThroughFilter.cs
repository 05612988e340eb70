/// <summary>
/// Stores a kind code; Apply returns its token unchanged unless overridden.
/// </summary>
internal class PassThroughFilter
{
    internal readonly int Kind;

    internal PassThroughFilter(int kind)
    {
        Kind = kind;
    }

    internal virtual Token2 Apply(Token2 token)
    {
        return token;
    }
}
