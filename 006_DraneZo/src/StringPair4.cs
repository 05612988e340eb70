/// <summary>
/// Holds two strings set once in the constructor and returned as they are by GetFirst and
/// GetSecond.
/// </summary>
internal sealed class StringPair4 {
    private string first;
    private string second;
    public StringPair4(string first, string second)
    {
        this.first = first;
        this.second = second;
    }
    public string GetFirst() {
        return this.first;
    }
    public string GetSecond() {
        return this.second;
    }
}
