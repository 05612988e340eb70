/// <summary>
/// Reports an index and a scale, and returns an int for a given value.
/// </summary>
internal interface IMetricsSource2 { int GetIndex(); double GetScale(); int GetValueFor(IBase value); }
