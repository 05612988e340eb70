/// <summary>
/// Looks up an IMeasureSource by name.
/// </summary>
internal interface IMeasureProvider {
    IMeasureSource GetMeasure(string name);
}
