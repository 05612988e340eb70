/// <summary>
/// Pairs a key part and a value part with a level byte, leaving validation to subclasses.
/// MatchesKey decides a match from the value parts alone, never the key, and also requires equal
/// levels only when asked.
/// </summary>
internal abstract class ComparableSlot
{
    private KeyPart key;
    private ValuePart value;
    /// <summary>
    /// Stays 1 unless the three-argument constructor or SetLevel changes it.
    /// </summary>
    private byte level = 1;

    internal abstract void Validate();

    protected ComparableSlot(KeyPart key, ValuePart value)
    {
        this.key = key;
        this.value = value;
    }

    internal ComparableSlot(KeyPart key, ValuePart value, byte level) : this(key, value)
    {
        this.level = level;
    }

    internal KeyPart GetFirstComponent()
    {
        return key;
    }

    internal ValuePart GetSecondComponent()
    {
        return value;
    }

    internal byte GetLevel()
    {
        return level;
    }

    internal void SetLevel(byte level)
    {
        this.level = level;
    }

    /// <summary>
    /// With compareLevel false, slots at levels 1 and 3 sharing one value part still match.
    /// </summary>
    internal virtual bool MatchesKey(ComparableSlot other, bool compareLevel)
    {
        // Matching relies on the value parts being the same reference.
        return value == other.value && (!compareLevel || level == other.level);
    }
}
