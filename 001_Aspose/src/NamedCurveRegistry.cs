internal static partial class NamedCurveRegistry
{
    /// <summary>
    /// Name lookups ignore case, while oidToName returns each name in the spelling it was
    /// registered with.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, ObjectIdentifier> nameToOid = new System.Collections.Generic.Dictionary<string, ObjectIdentifier>((System.Collections.Generic.IEqualityComparer<string>)System.StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Several OIDs share one holder instance: ParamsSetA is registered three times, ParamsSetC
    /// three times and ParamsSetE twice.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<ObjectIdentifier, LazyFactoryBase> oidToHolder = new System.Collections.Generic.Dictionary<ObjectIdentifier, LazyFactoryBase>();
    private static readonly System.Collections.Generic.Dictionary<ObjectIdentifier, string> oidToName = new System.Collections.Generic.Dictionary<ObjectIdentifier, string>();
    /// <summary>
    /// Registers twelve name and OID pairs, in a fixed order, when the class is first used. A
    /// duplicate name or OID would make Register throw here, and the type would then fail to
    /// initialize.
    /// </summary>
    static NamedCurveRegistry()
    {
        Register(StringTable.GetString(-301983775), PropertyKeys.ChildKey24, NamedCurveRegistry.ParamsSetA.Instance);
        Register(StringTable.GetString(-301983808), PropertyKeys.ChildKey25, NamedCurveRegistry.ParamsSetE.Instance);
        Register(StringTable.GetString(-301983961), PropertyKeys.ChildKey26, NamedCurveRegistry.ParamsSetC.Instance);
        Register(StringTable.GetString(-301983994), PropertyKeys.ChildKey27, NamedCurveRegistry.ParamsSetA.Instance);
        Register(StringTable.GetString(-301983910), PropertyKeys.ChildKey28, NamedCurveRegistry.ParamsSetC.Instance);
        Register(StringTable.GetString(-301984578), FontFormat.Key8, NamedCurveRegistry.ParamsSetD.Instance);
        Register(StringTable.GetString(-301984624), FontFormat.Key9, NamedCurveRegistry.ParamsSetA.Instance);
        Register(StringTable.GetString(-301984534), FontFormat.Key10, NamedCurveRegistry.ParamsSetE.Instance);
        Register(StringTable.GetString(-301984564), FontFormat.Key11, NamedCurveRegistry.ParamsSetC.Instance);
        Register(StringTable.GetString(-301984730), FontFormat.Key13, NamedCurveRegistry.ParamsSetB.Instance);
        Register(StringTable.GetString(-301984648), FontFormat.Key14, NamedCurveRegistry.ParamsSetF.Instance);
        Register(StringTable.GetString(-301984686), FontFormat.Key15, NamedCurveRegistry.ParamsSetG.Instance);
    }

    /// <summary>
    /// The WNAF extension is applied to the point before it is wrapped, so the returned container
    /// holds the point already extended.
    /// </summary>
    private static KeyContainer ConfigureBasepoint(Curve curve, Org.BouncyCastle.Math.BigInteger x, Org.BouncyCastle.Math.BigInteger y)
    {
        IPoint point = curve.CreateRawPoint(x, y);
        BigIntegerUtil.ApplyWnafExtension(point);
        return new KeyContainer(point, false);
    }

    /// <summary>
    /// Returns its argument as it is; no configuration is applied.
    /// </summary>
    private static Curve ConfigureCurve(Curve curve)
    {
        return curve;
    }

    /// <summary>
    /// Sign 1 makes the decoded bytes a non-negative magnitude, so a leading byte of 0x80 or more
    /// does not give a negative number.
    /// </summary>
    private static Org.BouncyCastle.Math.BigInteger FromHex(string hex)
    {
        return new Org.BouncyCastle.Math.BigInteger(1, ByteEncoder.DecodeHexText(hex));
    }

    /// <summary>
    /// Dictionary.Add throws on a key that is already present, so each name and each OID can be
    /// registered only once. If a later Add throws, the maps written before it keep the entry.
    /// </summary>
    private static void Register(string name, ObjectIdentifier oid, LazyFactoryBase holder)
    {
        nameToOid.Add(name, oid);
        oidToName.Add(oid, name);
        oidToHolder.Add(oid, holder);
    }

    /// <summary>
    /// Resolves the name to an OID and then the OID to parameters; an unknown name gives null
    /// instead of throwing.
    /// </summary>
    public static DomainParameters6 FindCurve(string name)
    {
        ObjectIdentifier oid = GetOid(name);
        if (oid != null)
        {
            return GetCurve(oid);
        }
        return null;
    }

    /// <summary>
    /// Works like FindCurve but returns the holder itself, without asking it for parameters.
    /// </summary>
    public static LazyFactoryBase FindCurveParams(string name)
    {
        ObjectIdentifier oid = GetOid(name);
        if (oid != null)
        {
            return GetHolder(oid);
        }
        return null;
    }

    /// <summary>
    /// An OID without a holder gives null; otherwise the holder's GetParameters produces the
    /// result.
    /// </summary>
    public static DomainParameters6 GetCurve(ObjectIdentifier oid)
    {
        return GetHolder(oid)?.GetParameters();
    }

    /// <summary>
    /// Each ParamsSet class has a private constructor and exposes one shared Instance, which is the
    /// object Register stores.
    /// </summary>
    internal sealed class ParamsSetA : LazyFactoryBase
    {
        private ParamsSetA()
        {
        }

        internal static readonly LazyFactoryBase Instance = new NamedCurveRegistry.ParamsSetA();
    }

    internal sealed class ParamsSetB : LazyFactoryBase
    {
        private ParamsSetB()
        {
        }

        internal static readonly LazyFactoryBase Instance = new NamedCurveRegistry.ParamsSetB();
    }

    internal sealed class ParamsSetC : LazyFactoryBase
    {
        private ParamsSetC()
        {
        }

        internal static readonly LazyFactoryBase Instance = new NamedCurveRegistry.ParamsSetC();
    }

    internal sealed class ParamsSetD : LazyFactoryBase
    {
        private ParamsSetD()
        {
        }

        internal static readonly LazyFactoryBase Instance = new NamedCurveRegistry.ParamsSetD();
    }

    internal sealed class ParamsSetE : LazyFactoryBase
    {
        private ParamsSetE()
        {
        }

        internal static readonly LazyFactoryBase Instance = new NamedCurveRegistry.ParamsSetE();
    }

    internal sealed class ParamsSetF : LazyFactoryBase
    {
        private ParamsSetF()
        {
        }

        internal static readonly LazyFactoryBase Instance = new NamedCurveRegistry.ParamsSetF();
    }

    internal sealed class ParamsSetG : LazyFactoryBase
    {
        private ParamsSetG()
        {
        }

        internal static readonly LazyFactoryBase Instance = new NamedCurveRegistry.ParamsSetG();
    }
}
