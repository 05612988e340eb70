/// <summary>
/// Names the three coordinate axes X, Y and Z.
/// </summary>
internal enum Axis
{
    X,
    Y,
    Z
}
