/// <summary>
/// Receives items either strongly typed through Accept or untyped through AcceptObject.
/// </summary>
internal interface IConsumer<T>
{
    void Accept(T item);

    void AcceptObject(object value);
}
