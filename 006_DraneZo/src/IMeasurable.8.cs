/// <summary>
/// Reports a single double measurement through GetMeasure.
/// </summary>
internal interface IMeasurable
    {
        double GetMeasure();
    }
