/// <summary>
/// Script evaluator and data map with generic lookups, key search, removal by index and a default.
/// </summary>
interface IPropertyBag3 : IScriptEvaluator, IDataMap {
    object GetTyped<T>();

    object GetMap<TKey, TValue>();

    int GetIndexOf(string key);

    void RemoveAt(int index);

    bool HasKey(string key);

    object GetDefault();
}
