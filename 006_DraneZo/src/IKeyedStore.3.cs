/// <summary>
/// Store of class-typed items supporting fetch and membership tests.
/// </summary>
internal interface IKeyedStore<T> where T : class {
    T Fetch();
    bool Contains(T item);
}
