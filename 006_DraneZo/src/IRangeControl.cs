/// <summary>
/// Sets the minimum, the maximum and the enabled state, and exposes the range source.
/// </summary>
internal interface IRangeControl{void SetMinimum(double value);void SetMaximum(double value);void SetEnabled(bool enabled);IRangeSource GetSource();}
