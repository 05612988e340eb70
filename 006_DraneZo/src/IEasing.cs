/// <summary>
/// Computes the value between from and to that matches a given progress.
/// </summary>
internal interface IEasing
{
    double Evaluate(double progress, double from, double to);
}
