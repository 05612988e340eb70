/// <summary>
/// Named field holding a list of string items and a default FieldValue, each with a getter and a
/// setter.
/// </summary>
internal interface IFieldList {
    string GetName();
    void SetName(string name);
    System.Collections.Generic.List<string> GetItems();
    void SetItems(System.Collections.Generic.List<string> items);
    FieldValue GetDefault();
    void SetDefault(FieldValue value);
}
