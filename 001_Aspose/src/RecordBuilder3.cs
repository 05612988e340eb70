/// <summary>
/// A RecordFactoryBase variant that reports record type 3 and returns a new Deflater on every
/// CreateRecord call.
/// </summary>
internal sealed class RecordBuilder3 : RecordFactoryBase
{
    public RecordBuilder3(CryptoFactory2 factory, NamedReference reference) : base(factory, reference)
    {
    }

    protected override IEncodedInteger CreateRecord()
    {
        return new Deflater();
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override short RecordType()
    {
        return 3;
    }
}
