/// <summary>
/// Factory that produces a zwd from FactoryArgs through a single Create method.
/// </summary>
internal interface IParserFactory
{
    zwd Create(FactoryArgs args);
}
