/// <summary>
/// Declares a single accessor that returns a value as object.
/// </summary>
internal interface IValueSource {
    object GetValue();
}
