/// <summary>
/// Holds one mutable integer, starting at zero, behind a getter and setter.
/// </summary>
internal sealed class Cursor {
    private int value = 0;

    public int GetValue() {
        return value;
    }

    public void SetValue(int newValue) {
        value = newValue;
    }
}
