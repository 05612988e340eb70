/// <summary>
/// Single factory method that builds an IValueSource3 from a kind byte, names, source and target
/// objects, and a definition.
/// </summary>
interface IConverterFactory
{
    IValueSource3 CreateConverter(byte kind, string name, string format, object source, object target, ValueDefinition definition);
}
