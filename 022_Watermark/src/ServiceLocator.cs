/// <summary>
/// Holds a static LargeNumber built from 65537 and one shared hf instance.
/// </summary>
internal static class ServiceLocator
{
    private static readonly LargeNumber publicExponent = LargeNumber.bdt(65537ul);
    private static readonly hf helper = new hf();
}
