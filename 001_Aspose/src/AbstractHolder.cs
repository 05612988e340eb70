/// <summary>
/// Empty abstract base type with only a protected parameterless constructor, so it can only be used
/// by deriving from it.
/// </summary>
internal abstract class AbstractHolder
{
    protected AbstractHolder()
    {
    }
}
