/// <summary>
/// Extends IScriptEvaluator and IDataMap with generic object lookups and index-based increment,
/// definition, emptiness and reset calls.
/// </summary>
internal interface IScriptContext2 : IScriptEvaluator, IDataMap
{
    object GetObject<T>();
    object GetMap<TKey, TValue>();
    int Increment(int index);
    bool IsDefined(int index);
    bool IsEmpty(int index);
    void Reset(int index);
    object GetValue();
}
