/// <summary>
/// Immutable set of EncryptionLevel bits kept in one int. It is built from a raw int, a list of
/// levels or a single level, and queried with HasFlag.
/// </summary>
internal sealed class FlagSet : IFilterCheck
{
    private readonly int _flags;

    public FlagSet()
    {
        _flags = 0;
    }

    public FlagSet(int value) : this()
    {
        // The raw value is masked by each defined EncryptionLevel value, so bits that belong to no
        // enum member are dropped.
        foreach (EncryptionLevel level in System.Enum.GetValues(typeof(EncryptionLevel)))
        {
            _flags = _flags | ((int)level & value);
        }
    }

    public FlagSet(params EncryptionLevel[] levels) : this()
    {
        foreach (EncryptionLevel level in levels)
        {
            _flags |= (int)level;
        }
    }

    public FlagSet(EncryptionLevel level) : this()
    {
        _flags = (int)level;
    }

    public EncryptionLevel GetFlags()
    {
        return (EncryptionLevel)_flags;
    }

    public bool HasFlag(EncryptionLevel level)
    {
        // Every bit of level must be set. A level of 0 always matches.
        return ((int)level & _flags) == (int)level;
    }
}
