using DraneZo;

/// <summary>
/// Move takes two int positions. RemoveAt and the indexer also address items by int position.
/// </summary>
internal interface IValueSource : IConvertMeta, IScriptInvoker {
    object Cast<T>();

    string Format(string p0);

    void Clear();

    void Move(int p0, int p1);

    string GetTypeName();

    string GetText();

    void RemoveAt(int p0);

    [System.Runtime.CompilerServices.IndexerName("Item")] object this[int index] {
        get;
        set;
    }
}
