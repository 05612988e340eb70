/// <summary>
/// Holds two int value writers that others read through GetFirst and GetSecond; only code inside
/// the class can assign them.
/// </summary>
internal sealed class IntPairSettings : SettingsBase {
    private ValueWriter<int> first;
    private ValueWriter<int> second;
    internal ValueWriter<int> GetFirst() {
        return first;
    }
    private void SetFirst(ValueWriter<int> value) {
        first = value;
    }
    internal ValueWriter<int> GetSecond() {
        return second;
    }
    private void SetSecond(ValueWriter<int> value) {
        second = value;
    }
}
