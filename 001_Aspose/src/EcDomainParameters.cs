/// <summary>
/// Settings record built from a random source with a fixed strength of 255.
/// </summary>
internal sealed class EcDomainParameters : RecordBase3
{
    public EcDomainParameters(RandomSource3 random) : base(random, 255) {
    }
}
