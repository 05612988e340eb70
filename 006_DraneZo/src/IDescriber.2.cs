/// <summary>
/// Turns any object into a descriptive string and also exposes an xdc descriptor.
/// </summary>
interface IDescriber
{
    string Describe(object value);

    xdc GetDescriptor();
}
