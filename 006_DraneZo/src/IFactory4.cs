/// <summary>
/// Creates a Dispatcher from a shared flag and an ITransformer.
/// </summary>
internal interface IFactory4
{
    Dispatcher Create(bool shared, ITransformer transformer);
}
