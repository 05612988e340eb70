/// <summary>
/// A BulletFormat whose record type is always AutoNumberScheme.Numbered; it adds no other state or
/// behavior.
/// </summary>
internal sealed class SentinelRecord : BulletFormat
{
    public SentinelRecord() : base()
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override AutoNumberScheme GetRecordType()
    {
        return AutoNumberScheme.Numbered;
    }
}
