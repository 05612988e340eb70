/// <summary>
/// Measures a kcv length as a double and maps one bounds measure to another.
/// </summary>
internal interface IMeasureProvider {
    double MeasureLength(kcv length);
    IBoundsMeasure MeasureBounds(IBoundsMeasure bounds);
}
