/// <summary>
/// Exposes three shared group parameter sets. Each is built from three numbers that BouncyCastle's
/// BigInteger parses in radix 16 from StringTable entries, plus a true flag. They are created once
/// when the type initializes, and the empty constructor adds no state.
/// </summary>
internal sealed class CurveParameters2
{
    public CurveParameters2()
    {
    }

    public static readonly IGroupParameters Group1 = new IGroupParameters(new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301810734), 16), new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301811509), 16), new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301811676), 16), true);
    public static readonly IGroupParameters Group2 = new IGroupParameters(new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301811427), 16), new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301809898), 16), new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301809833), 16), true);
    public static readonly IGroupParameters Group3 = new IGroupParameters(new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301810360), 16), new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301813695), 16), new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301813254), 16), true);
}
