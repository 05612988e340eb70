/// <summary>
/// Creates an item chosen by a name string and returns it wrapped as ICreatedItem&lt;T&gt;.
/// </summary>
internal interface IFactory2<T>
{
    ICreatedItem<T> Create(string name);
}
