/// <summary>
/// Converts an object to a string and exposes uqp converter info.
/// </summary>
internal interface IValueConverter {
    string ConvertToString(object value);
    uqp GetConverterInfo();
}
