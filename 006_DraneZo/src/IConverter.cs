/// <summary>
/// Supplies a typed converter and turns a typed value into a double.
/// </summary>
internal interface IConverter<T> {
    tui<T> GetConverter();
    double Convert(bcv<T> value);
}
