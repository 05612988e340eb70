/// <summary>
/// Four double getters: minimum, maximum, step and width.
/// </summary>
internal interface IDimensions
{
    double GetMinimum();
    double GetMaximum();
    double GetStep();
    double GetWidth();
}
