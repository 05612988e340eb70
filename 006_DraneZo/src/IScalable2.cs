/// <summary>
/// Exposes a single double scale factor.
/// </summary>
internal interface IScalable2 {
    double GetScale();
}
