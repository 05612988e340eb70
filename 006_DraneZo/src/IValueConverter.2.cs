/// <summary>
/// Declares two conversions from RawValue to ConvertedValue under different names.
/// </summary>
internal interface IValueConverter {
    ConvertedValue Convert2(RawValue value);

    ConvertedValue Convert(RawValue value);
}
