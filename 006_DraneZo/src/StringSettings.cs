/// <summary>
/// Holds two strings set through paired accessors and exposes them as keyed entries: BuildEntries
/// pairs each with a key from StringTable3, and GetChildItems reports no children.
/// </summary>
internal sealed class StringSettings : IResourceCollections {
    private string primaryValue;
    private string secondaryValue;

    public string GetPrimaryValue() {
        return primaryValue;
    }

    public void SetPrimaryValue(string value) {
        primaryValue = value;
    }

    public string GetSecondaryValue() {
        return secondaryValue;
    }

    public void SetSecondaryValue(string value) {
        secondaryValue = value;
    }

    public SettingEntry[] BuildEntries() {
        var list = new System.Collections.Generic.List<SettingEntry>();
        // The secondary value comes first in the array, and a value never set goes in as null.
        list.Add(new SettingEntry(StringTable3.GetString(561398146), secondaryValue));
        list.Add(new SettingEntry(StringTable3.GetString(561386232), primaryValue));
        return list.ToArray();
    }

    public NameValuePair[] GetChildItems() {
        // Always an empty array, never null.
        return new NameValuePair[0];
    }
}
