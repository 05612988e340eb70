/// <summary>
/// A fixed set of three named levels, built once in the static constructor. Each level owns a
/// SecretBoxCipher created from its number 2, 3 or 4 and is registered by name in byName. GetMetric
/// returns that cipher's payload size, and GetBitCount is constant 32.
/// </summary>
internal sealed class DetailLevel
{
    public static readonly DetailLevel Level2;

    public static readonly DetailLevel Level3;
    public static readonly DetailLevel Level4;

    private readonly string name;

    private readonly SecretBoxCipher cipher;
    private static readonly System.Collections.Generic.Dictionary<string, DetailLevel> byName;

    private DetailLevel(string name, int value)
    {
        this.name = name ?? throw new System.ArgumentNullException(StringTable.xjd(-301849571));
        this.cipher = new SecretBoxCipher(value);
    }

    static DetailLevel()
    {
        Level2 = new DetailLevel(StringTable.xjd(-301849590), 2);
        Level3 = new DetailLevel(StringTable.xjd(-301849479), 3);
        Level4 = new DetailLevel(StringTable.xjd(-301849496), 4);
        // Built after the three levels exist because it reads their names; the initializer calls
        // Add, so two equal names would throw during type initialization.
        byName = new System.Collections.Generic.Dictionary<string, DetailLevel>
        {
            { Level2.GetName(), Level2 },
            { Level3.GetName(), Level3 },
            { Level4.GetName(), Level4 }
        };
    }

    public int GetMetric()
    {
        return cipher.GetPayloadSize();
    }

    internal SecretBoxCipher GetMetricState()
    {
        return cipher;
    }

    public int GetBitCount()
    {
        return 32;
    }

    public string GetName()
    {
        return name;
    }

    public override string ToString()
    {
        return GetName();
    }
}
