/// <summary>
/// Reports four boolean states, plus a value, a name and a stream.
/// </summary>
internal interface IFlagSet {
    bool IsDefault();
    bool IsEnabled();
    bool IsVisible();
    bool IsLocked();
    object GetValue();
    string GetName();
    System.IO.Stream GetStream();
}
