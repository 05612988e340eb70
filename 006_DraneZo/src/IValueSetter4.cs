/// <summary>
/// Assigns an swo action either by integer index or by string key.
/// </summary>
internal interface IValueSetter4 {
    void Set(int index, swo action);
    void Set(string key, swo action);
}
