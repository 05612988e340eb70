/// <summary>
/// Cloneable transformer from StyleKey to ClauseWriter, with Transform marked Cacheable(true).
/// </summary>
internal interface ITransformer2
{
    [Cacheable(true)]
    ClauseWriter Transform(StyleKey key);

    ITransformer2 Clone();
}
