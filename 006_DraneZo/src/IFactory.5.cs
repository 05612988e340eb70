/// <summary>
/// A single Create method that builds a daq from a kind byte, names, a value, a default value and
/// an icc context.
/// </summary>
internal interface IFactory
{
    daq Create(byte kind, string name, string typeName, object value, object defaultValue, icc context);
}
