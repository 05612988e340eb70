/// <summary>
/// Stores and returns a single gff value through set and get.
/// </summary>
internal interface IValueHolder4 {
    void SetValue(gff value);
    gff GetValue();
}
