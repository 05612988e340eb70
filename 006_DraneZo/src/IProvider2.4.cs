/// <summary>
/// Returns a ciu instance through a single method.
/// </summary>
internal interface IProvider2
{
    ciu GetProvider();
}
