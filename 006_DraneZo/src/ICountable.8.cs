/// <summary>
/// Exposes a readable and writable integer count through getter and setter methods.
/// </summary>
internal interface ICountable {
    int GetCount();
    void SetCount(int value);
}
