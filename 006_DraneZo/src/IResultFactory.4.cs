/// <summary>
/// Builds a T, which must derive from AcceptTarget, from two key sets plus a name. The key sets can
/// be LookupKey arrays, uint arrays or uint-keyed dictionaries. It can also build a default T or an
/// empty T.
/// </summary>
internal interface IResultFactory<T>
    where T : AcceptTarget
{
    T Create(LookupKey[] first, LookupKey[] second, string name);

    T Create(uint[] first, uint[] second, string name);

    T Create(System.Collections.Generic.IDictionary<uint, LookupKey> first, System.Collections.Generic.IDictionary<uint, LookupKey> second, string name);

    T CreateDefault();
    T CreateEmpty();
}
