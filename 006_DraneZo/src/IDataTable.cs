/// <summary>
/// Counted table with indexed get and remove, a first item, selectors, a script bridge, a read-only
/// switch, and join and splice calls.
/// </summary>
internal interface IDataTable : ICounter2
{
    object GetItem(int index);
    object GetFirst();
    ISelectorList GetSelectors();
    IScriptBridge GetBridge();
    void SetReadOnly(bool readOnly);
    object RemoveAt(int index);
    string Join(object first, object second);
    void Splice(object target, int start, int count, object items);
}
