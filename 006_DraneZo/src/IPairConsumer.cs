/// <summary>
/// Contravariant in T0, so a consumer of a base type can stand in for a consumer of a derived type.
/// </summary>
internal interface IPairConsumer<in T0>
    where T0 : IPairProvider
{
    void Consume(T0[] p0);
}
