/// <summary>
/// Maps three doubles to one double through its only method.
/// </summary>
interface IInterpolator
{
    
    double Interpolate(double p0, double p1, double p2);
}
