/// <summary>
/// Returns one ILogWriter2 through GetValue.
/// </summary>
internal interface IValueSource2 {
    ILogWriter2 GetValue();
}
