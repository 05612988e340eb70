using DraneZo;

using DraneZo.Annotations;

/// <summary>
/// Indexes are ints. NormalizeIndex is a separate call from HasIndex, Delete and RemoveAt.
/// </summary>
internal interface IScriptMap : IConvertMeta, IScriptInvoker {
    object Cast<T>();

    object CastMap<TKey, TValue>();

    int NormalizeIndex(int p0);

    bool HasIndex(int p0);

    bool Delete(int p0);

    void RemoveAt(int p0);

    object GetKeys();
}
