/// <summary>
/// Get and set pair for a single CursorState3 value.
/// </summary>
internal interface IValueHolder3 {
    void SetValue(CursorState3 value);
    CursorState3 GetValue();
}
