/// <summary>
/// Computes a double distance from three double coordinates x, y and z.
/// </summary>
internal interface IInterpolator {
    double ComputeDistance(double x, double y, double z);
}
