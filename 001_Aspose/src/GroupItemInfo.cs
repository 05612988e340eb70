/// <summary>
/// Holds a string value and a boolean flag, both set through either constructor.
/// </summary>
internal sealed class GroupItemInfo {
    internal bool IsSet;
    internal string Value;
    internal GroupItemInfo() {
    }
    internal GroupItemInfo(bool isSet, string value) {
        IsSet = isSet;
        Value = value;
    }
}
