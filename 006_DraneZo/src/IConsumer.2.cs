/// <summary>
/// Generic sink that takes items either strongly typed through Accept or as a plain object through
/// AcceptObject.
/// </summary>
internal interface IConsumer<T> {
    void Accept(T item);
    void AcceptObject(object item);
}
