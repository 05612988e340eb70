/// <summary>
/// Object-keyed Get and Set, plus a replaceable IProvider2.
/// </summary>
internal interface IMapping
{
    object Get(object key);
    void Set(object key, object value);
    IProvider2 GetProvider();
    void SetProvider(IProvider2 provider);
}
