/// <summary>
/// Bundle of a string key, options of type st and an INumberFormatter context.
/// </summary>
internal interface IProviderSet
{
    string GetKey();
    st GetOptions();
    INumberFormatter GetContext();
}
