/// <summary>
/// Reports an int count and a double ratio, and measures a vhz into an int.
/// </summary>
interface IMetricsSource
{
    
    int GetCount();
    
    double GetRatio();
    
    int Measure(vhz p0);
}
