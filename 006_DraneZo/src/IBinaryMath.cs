/// <summary>
/// Combines a left and a right double into one double result through Compute.
/// </summary>
internal interface IBinaryMath
{
    double     Compute(double left, double right);
}
