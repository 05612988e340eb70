internal sealed class MeasurementViewModel : ViewModelBase {
    /// <summary>
    /// The table format receives the measurement text as argument 0 and b as argument 1.
    /// </summary>
    private static string FormatMeasurement(Measurement a, string b) {
        return string.Format(StringTable.Get(-1036605147), a.ToString(), b);
    }
}
