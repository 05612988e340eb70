/// <summary>
/// Value type bundling five strings; a default instance has all five null.
/// </summary>
struct TextRecord {
    public string Key;

    public string Value;

    public string Category;

    public string Label;

    public string Description;
}
