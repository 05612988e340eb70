/// <summary>
/// Declares conversion of a ValueSource into FilterOptions, starting from given options.
/// </summary>
internal interface IValueConverter2
{
    FilterOptions Convert(ValueSource source, FilterOptions options);
}
