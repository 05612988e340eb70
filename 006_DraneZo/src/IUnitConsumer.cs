/// <summary>
/// Takes a FontLoader instance through one method.
/// </summary>
internal interface IUnitConsumer
{
    void Consume(FontLoader loader);
}
