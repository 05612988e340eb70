/// <summary>
/// Abstract base extending jmx; each subclass implements Apply, which takes a token and returns a
/// bool.
/// </summary>
internal abstract class ActionBase2 : jmx
{
    public abstract bool Apply(ITokenInfo token);
}
