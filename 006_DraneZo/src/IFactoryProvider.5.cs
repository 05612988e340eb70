/// <summary>
/// Creates an IConfigSource from a byte kind, a name, a value, two object arguments and pow
/// options.
/// </summary>
internal interface IFactoryProvider
{
    IConfigSource Create(byte kind, string name, string value, object state, object context, pow options);
}
