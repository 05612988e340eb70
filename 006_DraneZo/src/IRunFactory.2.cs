/// <summary>
/// Transforms an AddressBase at an int index, given a FactoryBase and a ParseContext, and returns
/// an AddressBase.
/// </summary>
internal interface IRunFactory
{
    AddressBase Transform(int index, AddressBase address, FactoryBase factory, ParseContext context);
}
