/// <summary>
/// Get and set pair for a single EntryBox value.
/// </summary>
internal interface IValueHolder4
{
    void SetValue(EntryBox value);
    EntryBox GetValue();
}
