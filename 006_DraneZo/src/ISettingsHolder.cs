/// <summary>
/// Settings holder with a read-write name, a list of string tags and a LabeledValue owner. Tags are
/// passed in and out as a whole List of strings.
/// </summary>
internal interface ISettingsHolder {
    string GetName();
    void SetName(string name);
    System.Collections.Generic.List<string> GetTags();
    void SetTags(System.Collections.Generic.List<string> tags);
    LabeledValue GetOwner();
    void SetOwner(LabeledValue owner);
}
