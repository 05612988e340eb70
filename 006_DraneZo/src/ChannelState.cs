/// <summary>
/// Holds three integer-valued slots: a primary ValueWriter3 that code in the assembly can both read
/// and replace, and secondary and tertiary ValueAttributeBase values that outside code can read but
/// only this class can assign.
/// </summary>
internal sealed class ChannelState : NameBuilderBase {
    private ValueWriter3<int> primary;
    private ValueAttributeBase<int> secondary;
    private ValueAttributeBase<int> tertiary;

    internal ValueWriter3<int> GetPrimary() {
        return primary;
    }

    internal void SetPrimary(ValueWriter3<int> value) {
        primary = value;
    }

    internal ValueAttributeBase<int> GetSecondary() {
        return secondary;
    }

    private void SetSecondary(ValueAttributeBase<int> value) {
        secondary = value;
    }

    internal ValueAttributeBase<int> GetTertiary() {
        return tertiary;
    }

    private void SetTertiary(ValueAttributeBase<int> value) {
        tertiary = value;
    }
}
