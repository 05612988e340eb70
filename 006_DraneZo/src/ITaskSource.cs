/// <summary>
/// Supplies a default Token2 value through a single method.
/// </summary>
internal interface ITaskSource {
    Token2 DefaultToken();
}
