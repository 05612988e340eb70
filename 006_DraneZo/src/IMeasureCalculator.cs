/// <summary>
/// Computes a double measure from an input and returns an adjusted SizeValue.
/// </summary>
internal interface IMeasureCalculator
{
    double Measure(MeasureInput input);
    SizeValue Adjust(SizeValue size);
}
