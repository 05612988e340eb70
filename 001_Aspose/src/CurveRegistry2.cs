/*
 * Keeps a fixed, case-insensitive table from curve names to object identifiers and from each
 * identifier to a shared LazyFactoryBase provider, filled once by the static constructor. Lookups
 * by name resolve the identifier first and then the provider, returning null when either step
 * finds nothing; GetParameters asks the provider for its DomainParameters6 through GetSpec. Each
 * provider with a body builds its curve from hex and decimal strings in BuildEntry and, in
 * CreateSpec, combines that curve with a decoded base point, the curve's own order and cofactor,
 * and for some curves a seed. Several registered providers declare no overrides at all.
 */
using System;
using System.Collections.Generic;
using Org.BouncyCastle.Math;

internal static partial class CurveRegistry2
{
    /// <summary>
    /// Name lookups ignore case, so Register rejects two names that differ only in case.
    /// </summary>
    private static readonly Dictionary<string, ObjectIdentifier> objectIds;

    /// <summary>
    /// Each identifier maps to one provider instance, the one held in that provider's Shared field.
    /// </summary>
    private static readonly Dictionary<ObjectIdentifier, LazyFactoryBase> generators;

    /// <summary>
    /// Reverse map from an identifier back to its registered name.
    /// </summary>
    private static readonly Dictionary<ObjectIdentifier, string> names;

    /// <summary>
    /// All three maps are created before any Register call because Register writes to each of them.
    /// A repeated name or identifier makes Dictionary.Add throw here, which fails the type
    /// initializer and leaves every member of the class unusable.
    /// </summary>
    static CurveRegistry2()
    {
        objectIds = new Dictionary<string, ObjectIdentifier>(StringComparer.OrdinalIgnoreCase);
        generators = new Dictionary<ObjectIdentifier, LazyFactoryBase>();
        names = new Dictionary<ObjectIdentifier, string>();
        // Each of the 23 registrations pairs a name string with an identifier from
        // AttributeKeyProvider and a provider's Shared instance; since all three maps are keyed,
        // the order of these calls does not affect lookups.
        Register(StringTable.GetString(-301783189), AttributeKeyProvider.SeededCurveCOid, SeededCurveC.Shared);
        Register(StringTable.GetString(-301783206), AttributeKeyProvider.SeededCurveDOid, SeededCurveD.Shared);
        Register(StringTable.GetString(-301783223), AttributeKeyProvider.SeededCurveBOid, SeededCurveB.Shared);
        Register(StringTable.GetString(-301783880), AttributeKeyProvider.SeededCurveFOid, SeededCurveF.Shared);
        Register(StringTable.GetString(-301783889), AttributeKeyProvider.SeededCurveGOid, SeededCurveG.Shared);
        Register(StringTable.GetString(-301783906), AttributeKeyProvider.SeededCurveAOid, SeededCurveA.Shared);
        Register(StringTable.GetString(-301783923), AttributeKeyProvider.SeededCurveEOid, SeededCurveE.Shared);
        // Providers with no overrides are registered the same way, so name and identifier lookups
        // succeed for them and whatever GetSpec yields comes from LazyFactoryBase.
        Register(StringTable.GetString(-301783812), AttributeKeyProvider.NullCurveOid, NullCurveProvider.Shared);
        Register(StringTable.GetString(-301783837), AttributeKeyProvider.ReservedCurveDOid, ReservedCurveD.Shared);
        Register(StringTable.GetString(-301783854), AttributeKeyProvider.ReservedCurveBOid, ReservedCurveB.Shared);
        Register(StringTable.GetString(-301783871), AttributeKeyProvider.ReservedCurveCOid, ReservedCurveC.Shared);
        Register(StringTable.GetString(-301784016), AttributeKeyProvider.Curve191COid, Curve191CProvider.Shared);
        Register(StringTable.GetString(-301784025), AttributeKeyProvider.Curve191Oid, Curve191Provider.Shared);
        Register(StringTable.GetString(-301784042), AttributeKeyProvider.Curve191BOid, Curve191BProvider.Shared);
        Register(StringTable.GetString(-301784059), AttributeKeyProvider.ReservedCurveAOid, ReservedCurveA.Shared);
        Register(StringTable.GetString(-301783948), AttributeKeyProvider.Curve239Oid, Curve239Provider.Shared);
        Register(StringTable.GetString(-301783973), AttributeKeyProvider.Curve239BOid, Curve239BProvider.Shared);
        Register(StringTable.GetString(-301783990), AttributeKeyProvider.Curve239COid, Curve239CProvider.Shared);
        Register(StringTable.GetString(-301783623), AttributeKeyProvider.ReservedCurveEOid, ReservedCurveE.Shared);
        Register(StringTable.GetString(-301783640), AttributeKeyProvider.ReservedCurveFOid, ReservedCurveF.Shared);
        Register(StringTable.GetString(-301783649), AttributeKeyProvider.Curve359Oid, Curve359Provider.Shared);
        Register(StringTable.GetString(-301783666), AttributeKeyProvider.Curve368Oid, Curve368Provider.Shared);
        Register(StringTable.GetString(-301783555), AttributeKeyProvider.Curve431Oid, Curve431Provider.Shared);
    }

    /// <summary>
    /// Decodes the hex-encoded point against the given curve and runs
    /// BigIntegerUtil.ApplyWnafExtension on it before returning the container; every CreateSpec
    /// here gets its base point this way.
    /// </summary>
    private static KeyContainer CreateBasePoint(Curve curve, string encoded)
    {
        KeyContainer basePoint = new KeyContainer(curve, ByteEncoder.DecodeHexText(encoded));
        BigIntegerUtil.ApplyWnafExtension(basePoint.GetPoint());
        return basePoint;
    }

    /// <summary>
    /// Returns its argument unchanged; every BuildEntry passes its new curve through it.
    /// </summary>
    private static Curve ConfigureCurve(Curve curve)
    {
        return curve;
    }

    /// <summary>
    /// The sign argument 1 reads the decoded bytes as an unsigned big-endian magnitude, so a
    /// leading byte of 0x80 or above still gives a positive number.
    /// </summary>
    private static BigInteger FromHex(string hex)
    {
        return new BigInteger(1, ByteEncoder.DecodeHexText(hex));
    }

    /// <summary>
    /// Writes the name map first, then the reverse map, then the provider map; a duplicate throws
    /// from whichever Add meets it first.
    /// </summary>
    private static void Register(string name, ObjectIdentifier oid, LazyFactoryBase generator)
    {
        objectIds.Add(name, oid);
        names.Add(oid, name);
        generators.Add(oid, generator);
    }

    /// <summary>
    /// Returns null when GetObjectId finds no identifier for the name; otherwise defers to
    /// GetParameters.
    /// </summary>
    public static DomainParameters6 GetParametersByName(string name)
    {
        ObjectIdentifier oid = GetObjectId(name);
        if (oid != null)
        {
            return GetParameters(oid);
        }
        return null;
    }

    /// <summary>
    /// Same two-step lookup as GetParametersByName, but returns the provider itself.
    /// </summary>
    public static LazyFactoryBase GetGeneratorByName(string name)
    {
        ObjectIdentifier oid = GetObjectId(name);
        if (oid != null)
        {
            return GetGenerator(oid);
        }
        return null;
    }

    /// <summary>
    /// The null-conditional call returns null instead of throwing when GetGenerator yields no
    /// provider.
    /// </summary>
    public static DomainParameters6 GetParameters(ObjectIdentifier oid)
    {
        return GetGenerator(oid)?.GetSpec();
    }

    /// <summary>
    /// Declares no overrides, so its parameters come entirely from LazyFactoryBase.
    /// </summary>
    internal sealed class NullCurveProvider : LazyFactoryBase
    {
        private NullCurveProvider()
        {
        }

        internal static readonly LazyFactoryBase Shared = new NullCurveProvider();
    }

    /// <summary>
    /// Binary-field provider whose constructor arguments start with 359 and 68, followed by two hex
    /// coefficients, the order and a cofactor of 76.
    /// </summary>
    internal sealed class Curve359Provider : LazyFactoryBase
    {
        private Curve359Provider()
        {
        }

        internal static readonly LazyFactoryBase Shared = new Curve359Provider();

        /// <summary>
        /// Order and cofactor are handed to the curve here; CreateSpec reads them back through
        /// GetOrder and GetCofactor instead of repeating them.
        /// </summary>
        protected override Curve BuildEntry()
        {
            BigInteger order = FromHex(StringTable.GetString(-301782950));
            BigInteger cofactor = BigInteger.ValueOf(76);
            return ConfigureCurve(new BinaryFieldCurve(359, 68, FromHex(StringTable.GetString(-301782633)), FromHex(StringTable.GetString(-301782730)), order, cofactor));
        }

        /// <summary>
        /// Passes null as the seed, unlike the seeded providers.
        /// </summary>
        protected override DomainParameters6 CreateSpec()
        {
            Curve curve = GetEntry();
            KeyContainer basePoint = CreateBasePoint(curve, StringTable.GetString(-301782699));
            return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), null);
        }
    }

    /// <summary>
    /// Builds its curve with four integer arguments, 368, 1, 2 and 85, where the other binary-field
    /// providers pass two; its cofactor is 65392.
    /// </summary>
    internal sealed class Curve368Provider : LazyFactoryBase
    {
        private Curve368Provider()
        {
        }

        internal static readonly LazyFactoryBase Shared = new Curve368Provider();

        protected override Curve BuildEntry()
        {
            BigInteger order = FromHex(StringTable.GetString(-301739559));
            BigInteger cofactor = BigInteger.ValueOf(65392);
            return ConfigureCurve(new BinaryFieldCurve(368, 1, 2, 85, FromHex(StringTable.GetString(-301739656)), FromHex(StringTable.GetString(-301738339)), order, cofactor));
        }

        protected override DomainParameters6 CreateSpec()
        {
            Curve curve = GetEntry();
            KeyContainer basePoint = CreateBasePoint(curve, StringTable.GetString(-301738446));
            return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), null);
        }
    }

    /// <summary>
    /// Prime-field provider with cofactor 1. Its first argument is parsed by new
    /// BigInteger(string), which reads decimal text, while the coefficients go through FromHex;
    /// SeededCurveF and SeededCurveG share the same first two strings and differ in the third
    /// coefficient, order, point and seed.
    /// </summary>
    internal sealed class SeededCurveA : LazyFactoryBase
    {
        private SeededCurveA()
        {
        }

        internal static readonly LazyFactoryBase Shared = new SeededCurveA();

        protected override Curve BuildEntry()
        {
            BigInteger order = FromHex(StringTable.GetString(-301784689));
            BigInteger cofactor = BigInteger.One;
            return ConfigureCurve(new PrimeFieldCurve(new BigInteger(StringTable.GetString(-301784502)), FromHex(StringTable.GetString(-301784069)), FromHex(StringTable.GetString(-301784628)), order, cofactor, true));
        }

        protected override DomainParameters6 CreateSpec()
        {
            // The seed is decoded from hex and passed as the last DomainParameters6 argument; the
            // unseeded providers pass null there.
            byte[] seed = ByteEncoder.DecodeHexText(StringTable.GetString(-301784831));
            Curve curve = GetEntry();
            KeyContainer basePoint = CreateBasePoint(curve, StringTable.GetString(-301784750));
            return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), seed);
        }
    }

    /// <summary>
    /// Registered by name and identifier but declares no overrides of its own.
    /// </summary>
    internal sealed class ReservedCurveA : LazyFactoryBase
    {
        private ReservedCurveA()
        {
        }

        internal static readonly LazyFactoryBase Shared = new ReservedCurveA();
    }

    /// <summary>
    /// Shares its prime and first coefficient strings with SeededCurveC and SeededCurveD, all read
    /// through FromHex; only the third coefficient, order, base point and seed differ.
    /// </summary>
    internal sealed class SeededCurveB : LazyFactoryBase
    {
        private SeededCurveB()
        {
        }

        internal static readonly LazyFactoryBase Shared = new SeededCurveB();

        protected override Curve BuildEntry()
        {
            BigInteger order = FromHex(StringTable.GetString(-301781661));
            BigInteger cofactor = BigInteger.One;
            return ConfigureCurve(new PrimeFieldCurve(FromHex(StringTable.GetString(-301750030)), FromHex(StringTable.GetString(-301781865)), FromHex(StringTable.GetString(-301784396)), order, cofactor, true));
        }

        protected override DomainParameters6 CreateSpec()
        {
            byte[] seed = ByteEncoder.DecodeHexText(StringTable.GetString(-301784323));
            Curve curve = GetEntry();
            KeyContainer basePoint = CreateBasePoint(curve, StringTable.GetString(-301784370));
            return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), seed);
        }
    }

    /// <summary>
    /// Cofactor 4; Curve239BProvider and Curve239CProvider use the same 239 and 36 arguments with
    /// cofactors 6 and 10.
    /// </summary>
    internal sealed class Curve239Provider : LazyFactoryBase
    {
        private Curve239Provider()
        {
        }

        internal static readonly LazyFactoryBase Shared = new Curve239Provider();

        protected override Curve BuildEntry()
        {
            BigInteger order = FromHex(StringTable.GetString(-301738740));
            BigInteger cofactor = BigInteger.Four;
            return ConfigureCurve(new BinaryFieldCurve(239, 36, FromHex(StringTable.GetString(-301738687)), FromHex(StringTable.GetString(-301782394)), order, cofactor));
        }

        protected override DomainParameters6 CreateSpec()
        {
            Curve curve = GetEntry();
            KeyContainer basePoint = CreateBasePoint(curve, StringTable.GetString(-301782469));
            return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), null);
        }
    }

    /// <summary>
    /// Has no overrides, like the other Reserved providers.
    /// </summary>
    internal sealed class ReservedCurveB : LazyFactoryBase
    {
        private ReservedCurveB()
        {
        }

        internal static readonly LazyFactoryBase Shared = new ReservedCurveB();
    }

    /// <summary>
    /// Same prime and first coefficient as SeededCurveB, with its own third coefficient, order,
    /// point and seed.
    /// </summary>
    internal sealed class SeededCurveC : LazyFactoryBase
    {
        private SeededCurveC()
        {
        }

        internal static readonly LazyFactoryBase Shared = new SeededCurveC();

        protected override Curve BuildEntry()
        {
            BigInteger order = FromHex(StringTable.GetString(-301781170));
            BigInteger cofactor = BigInteger.One;
            return ConfigureCurve(new PrimeFieldCurve(FromHex(StringTable.GetString(-301750030)), FromHex(StringTable.GetString(-301781865)), FromHex(StringTable.GetString(-301781800)), order, cofactor, true));
        }

        protected override DomainParameters6 CreateSpec()
        {
            byte[] seed = ByteEncoder.DecodeHexText(StringTable.GetString(-301781983));
            Curve curve = GetEntry();
            KeyContainer basePoint = CreateBasePoint(curve, StringTable.GetString(-301781902));
            return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), seed);
        }
    }

    /// <summary>
    /// Cofactor 4, and its spec carries no seed.
    /// </summary>
    internal sealed class Curve191Provider : LazyFactoryBase
    {
        private Curve191Provider()
        {
        }

        internal static readonly LazyFactoryBase Shared = new Curve191Provider();

        protected override Curve BuildEntry()
        {
            BigInteger order = FromHex(StringTable.GetString(-301738176));
            BigInteger cofactor = BigInteger.Four;
            return ConfigureCurve(new BinaryFieldCurve(191, 9, FromHex(StringTable.GetString(-301738871)), FromHex(StringTable.GetString(-301738798)), order, cofactor));
        }

        protected override DomainParameters6 CreateSpec()
        {
            Curve curve = GetEntry();
            KeyContainer basePoint = CreateBasePoint(curve, StringTable.GetString(-301738981));
            return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), null);
        }
    }

    internal sealed class ReservedCurveC : LazyFactoryBase
    {
        private ReservedCurveC()
        {
        }

        internal static readonly LazyFactoryBase Shared = new ReservedCurveC();
    }

    /// <summary>
    /// Third member of the group sharing SeededCurveB's prime and first coefficient strings.
    /// </summary>
    internal sealed class SeededCurveD : LazyFactoryBase
    {
        private SeededCurveD()
        {
        }

        internal static readonly LazyFactoryBase Shared = new SeededCurveD();

        protected override Curve BuildEntry()
        {
            BigInteger order = FromHex(StringTable.GetString(-301781575));
            BigInteger cofactor = BigInteger.One;
            return ConfigureCurve(new PrimeFieldCurve(FromHex(StringTable.GetString(-301750030)), FromHex(StringTable.GetString(-301781865)), FromHex(StringTable.GetString(-301781630)), order, cofactor, true));
        }

        protected override DomainParameters6 CreateSpec()
        {
            byte[] seed = ByteEncoder.DecodeHexText(StringTable.GetString(-301781557));
            Curve curve = GetEntry();
            KeyContainer basePoint = CreateBasePoint(curve, StringTable.GetString(-301781724));
            return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), seed);
        }
    }

    /// <summary>
    /// Same 191 and 9 arguments as Curve191Provider, but with cofactor 6.
    /// </summary>
    internal sealed class Curve191BProvider : LazyFactoryBase
    {
        private Curve191BProvider()
        {
        }

        internal static readonly LazyFactoryBase Shared = new Curve191BProvider();

        protected override Curve BuildEntry()
        {
            BigInteger order = FromHex(StringTable.GetString(-301738910));
            BigInteger cofactor = BigInteger.Six;
            return ConfigureCurve(new BinaryFieldCurve(191, 9, FromHex(StringTable.GetString(-301738581)), FromHex(StringTable.GetString(-301738500)), order, cofactor));
        }

        protected override DomainParameters6 CreateSpec()
        {
            Curve curve = GetEntry();
            KeyContainer basePoint = CreateBasePoint(curve, StringTable.GetString(-301738555));
            return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), null);
        }
    }

    internal sealed class ReservedCurveD : LazyFactoryBase
    {
        private ReservedCurveD()
        {
        }

        internal static readonly LazyFactoryBase Shared = new ReservedCurveD();
    }

    /// <summary>
    /// Binary-field provider built with 431 and 120 and a cofactor of 10080.
    /// </summary>
    internal sealed class Curve431Provider : LazyFactoryBase
    {
        private Curve431Provider()
        {
        }

        internal static readonly LazyFactoryBase Shared = new Curve431Provider();

        protected override Curve BuildEntry()
        {
            BigInteger order = FromHex(StringTable.GetString(-301781270));
            BigInteger cofactor = BigInteger.ValueOf(10080);
            return ConfigureCurve(new BinaryFieldCurve(431, 120, FromHex(StringTable.GetString(-301781471)), FromHex(StringTable.GetString(-301781066)), order, cofactor));
        }

        protected override DomainParameters6 CreateSpec()
        {
            Curve curve = GetEntry();
            KeyContainer basePoint = CreateBasePoint(curve, StringTable.GetString(-301781189));
            return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), null);
        }
    }

    /// <summary>
    /// The only binary-field provider that passes a seed to its spec; its cofactor is 2.
    /// </summary>
    internal sealed class Curve191CProvider : LazyFactoryBase
    {
        private Curve191CProvider()
        {
        }

        internal static readonly LazyFactoryBase Shared = new Curve191CProvider();

        protected override Curve BuildEntry()
        {
            BigInteger order = FromHex(StringTable.GetString(-301738411));
            BigInteger cofactor = BigInteger.Two;
            return ConfigureCurve(new BinaryFieldCurve(191, 9, FromHex(StringTable.GetString(-301738082)), FromHex(StringTable.GetString(-301738009)), order, cofactor));
        }

        protected override DomainParameters6 CreateSpec()
        {
            byte[] seed = ByteEncoder.DecodeHexText(StringTable.GetString(-301738200));
            Curve curve = GetEntry();
            KeyContainer basePoint = CreateBasePoint(curve, StringTable.GetString(-301738119));
            return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), seed);
        }
    }

    /// <summary>
    /// Prime-field provider that parses its first argument as decimal, like SeededCurveA, but uses
    /// strings no other provider shares.
    /// </summary>
    internal sealed class SeededCurveE : LazyFactoryBase
    {
        private SeededCurveE()
        {
        }

        internal static readonly LazyFactoryBase Shared = new SeededCurveE();

        protected override Curve BuildEntry()
        {
            BigInteger order = FromHex(StringTable.GetString(-301783403));
            BigInteger cofactor = BigInteger.One;
            return ConfigureCurve(new PrimeFieldCurve(new BigInteger(StringTable.GetString(-301783346)), FromHex(StringTable.GetString(-301783439)), FromHex(StringTable.GetString(-301783126)), order, cofactor, true));
        }

        protected override DomainParameters6 CreateSpec()
        {
            byte[] seed = ByteEncoder.DecodeHexText(StringTable.GetString(-301783069));
            Curve curve = GetEntry();
            KeyContainer basePoint = CreateBasePoint(curve, StringTable.GetString(-301783236));
            return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), seed);
        }
    }

    internal sealed class ReservedCurveE : LazyFactoryBase
    {
        private ReservedCurveE()
        {
        }

        internal static readonly LazyFactoryBase Shared = new ReservedCurveE();
    }

    /// <summary>
    /// Shares the decimal first argument and the first coefficient with SeededCurveA and
    /// SeededCurveG.
    /// </summary>
    internal sealed class SeededCurveF : LazyFactoryBase
    {
        private SeededCurveF()
        {
        }

        internal static readonly LazyFactoryBase Shared = new SeededCurveF();

        protected override Curve BuildEntry()
        {
            BigInteger order = FromHex(StringTable.GetString(-301784555));
            BigInteger cofactor = BigInteger.One;
            return ConfigureCurve(new PrimeFieldCurve(new BigInteger(StringTable.GetString(-301784502)), FromHex(StringTable.GetString(-301784069)), FromHex(StringTable.GetString(-301784264)), order, cofactor, true));
        }

        protected override DomainParameters6 CreateSpec()
        {
            byte[] seed = ByteEncoder.DecodeHexText(StringTable.GetString(-301784195));
            Curve curve = GetEntry();
            KeyContainer basePoint = CreateBasePoint(curve, StringTable.GetString(-301784242));
            return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), seed);
        }
    }

    /// <summary>
    /// Cofactor 6 on the same 239 and 36 arguments as Curve239Provider.
    /// </summary>
    internal sealed class Curve239BProvider : LazyFactoryBase
    {
        private Curve239BProvider()
        {
        }

        internal static readonly LazyFactoryBase Shared = new Curve239BProvider();

        protected override Curve BuildEntry()
        {
            BigInteger order = FromHex(StringTable.GetString(-301782402));
            BigInteger cofactor = BigInteger.Six;
            return ConfigureCurve(new BinaryFieldCurve(239, 36, FromHex(StringTable.GetString(-301782093)), FromHex(StringTable.GetString(-301782032)), order, cofactor));
        }

        protected override DomainParameters6 CreateSpec()
        {
            Curve curve = GetEntry();
            KeyContainer basePoint = CreateBasePoint(curve, StringTable.GetString(-301782219));
            return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), null);
        }
    }

    internal sealed class ReservedCurveF : LazyFactoryBase
    {
        private ReservedCurveF()
        {
        }

        internal static readonly LazyFactoryBase Shared = new ReservedCurveF();
    }

    /// <summary>
    /// Third provider on SeededCurveA's shared strings, with its own coefficient, order, seed and
    /// point.
    /// </summary>
    internal sealed class SeededCurveG : LazyFactoryBase
    {
        private SeededCurveG()
        {
        }

        internal static readonly LazyFactoryBase Shared = new SeededCurveG();

        protected override Curve BuildEntry()
        {
            BigInteger order = FromHex(StringTable.GetString(-301784959));
            BigInteger cofactor = BigInteger.One;
            return ConfigureCurve(new PrimeFieldCurve(new BigInteger(StringTable.GetString(-301784502)), FromHex(StringTable.GetString(-301784069)), FromHex(StringTable.GetString(-301784890)), order, cofactor, true));
        }

        protected override DomainParameters6 CreateSpec()
        {
            byte[] seed = ByteEncoder.DecodeHexText(StringTable.GetString(-301784965));
            Curve curve = GetEntry();
            KeyContainer basePoint = CreateBasePoint(curve, StringTable.GetString(-301785004));
            return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), seed);
        }
    }

    /// <summary>
    /// Cofactor 10, the largest of the three 239 providers.
    /// </summary>
    internal sealed class Curve239CProvider : LazyFactoryBase
    {
        private Curve239CProvider()
        {
        }

        internal static readonly LazyFactoryBase Shared = new Curve239CProvider();

        protected override Curve BuildEntry()
        {
            BigInteger order = FromHex(StringTable.GetString(-301782168));
            BigInteger cofactor = BigInteger.Ten;
            return ConfigureCurve(new BinaryFieldCurve(239, 36, FromHex(StringTable.GetString(-301782867)), FromHex(StringTable.GetString(-301782814)), order, cofactor));
        }

        protected override DomainParameters6 CreateSpec()
        {
            Curve curve = GetEntry();
            KeyContainer basePoint = CreateBasePoint(curve, StringTable.GetString(-301783001));
            return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), null);
        }
    }
}
