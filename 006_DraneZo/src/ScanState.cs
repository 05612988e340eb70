/// <summary>
/// Keeps a copy of the given text, a four-entry count array starting at zero and a flags array that
/// stays null. A null text throws NullReferenceException, and Release does nothing.
/// </summary>
internal sealed class ScanState {
    private int[] counts;
    private string source;
    private sbyte[] flags;
    public ScanState(string text) {
        flags = null;
        Initialize(text);
    }
    public int[] Counts() {
        return counts;
    }
    public string Source() {
        return source;
    }
    public sbyte[] Flags() {
        return flags;
    }
    private void Initialize(string text) {
        counts = new int[4];
        counts[0] = 0;
        counts[1] = 0;
        counts[2] = 0;
        counts[3] = 0;
        source = text.ToString();
    }
    public void Release() {
    }
}
