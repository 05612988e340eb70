/// <summary>
/// Computes a double from a measure, using the supplied IMeasureParser.
/// </summary>
internal interface IMeasureSource {
    double MeasureValue(IMeasureParser parser);
}
