/// <summary>
/// Extends RecordBase3 with a salt and a round count; the constructor accepts only even round
/// counts of at least 30.
/// </summary>
internal sealed class KeyDerivationSettings : RecordBase3
{
    readonly int salt;
    readonly int rounds;
    public KeyDerivationSettings(RandomSource3 key, int size, int saltValue, int roundCount) : base(key, size)
    {
        // A negative odd count leaves remainder -1 and passes this check, but the next check
        // rejects it. 31 fails here, while 30 passes both checks.
        if (roundCount % 2 == 1)
        {
            throw new System.ArgumentException(StringTable.xjd(-301843888));
        }
        if (roundCount < 30)
        {
            throw new System.ArgumentException(StringTable.xjd(-301843551));
        }
        salt = saltValue;
        rounds = roundCount;
    }

    public int GetSalt()
    {
        return salt;
    }

    public int GetRounds()
    {
        return rounds;
    }
}
