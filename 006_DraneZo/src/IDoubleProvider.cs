/// <summary>
/// Supplies one double value on request.
/// </summary>
internal interface IDoubleProvider {
    double GetValue();
}
