/// <summary>
/// Supplies an IDataProcessor value through one getter.
/// </summary>
internal interface IValueProvider2
{
    IDataProcessor GetValue();
}
