/// <summary>
/// Single-method sink that takes any object passed to Consume.
/// </summary>
internal interface IConsumer
{
    void Consume(object p0);
}
