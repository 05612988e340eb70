internal static partial class ResourceStore
{
	/// <summary>
	/// Maps names to identifiers using OrdinalIgnoreCase, so lookups ignore case and two names that
	/// differ only in case cannot both be added. It holds both primary names and aliases.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<string, ObjectIdentifier> nameToOid;

	/// <summary>
	/// Holds one provider per identifier. DefineCurveAlias checks this map to confirm that the
	/// identifier was defined before the alias.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<ObjectIdentifier, LazyFactoryBase> oidToProvider;

	/// <summary>
	/// Reverse map filled only by DefineCurve, so for any identifier it gives the primary name even
	/// when aliases exist.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<ObjectIdentifier, string> oidToName;

	/// <summary>
	/// Order matters here: every DefineCurve call runs before any alias, because DefineCurveAlias
	/// throws InvalidOperationException for an identifier that has no provider yet. A repeated key
	/// makes Dictionary.Add throw ArgumentException, which makes this static constructor fail, and
	/// every later use of ResourceStore then throws TypeInitializationException.
	/// </summary>
	static ResourceStore()
	{
		nameToOid = new System.Collections.Generic.Dictionary<string, ObjectIdentifier>((System.Collections.Generic.IEqualityComparer<string>)System.StringComparer.OrdinalIgnoreCase);
		oidToProvider = new System.Collections.Generic.Dictionary<ObjectIdentifier, LazyFactoryBase>();
		oidToName = new System.Collections.Generic.Dictionary<ObjectIdentifier, string>();
		// Each call ties a name, an identifier and that provider type's single shared instance
		// together across all three maps.
		DefineCurve(StringTable.Get(-301756435), OidRegistry.RegistryOid20, ResourceStore.BaseProvider.Instance);
		DefineCurve(StringTable.Get(-301756467), OidRegistry.RegistryOid09, ResourceStore.PlainProvider.Instance);
		DefineCurve(StringTable.Get(-301756611), OidRegistry.RegistryOid08, ResourceStore.BareProvider.Instance);
		DefineCurve(StringTable.Get(-301756627), OidRegistry.RegistryOid22, ResourceStore.NullProvider.Instance);
		DefineCurve(StringTable.Get(-301756643), OidRegistry.RegistryOid23, ResourceStore.MarkerProvider.Instance);
		DefineCurve(StringTable.Get(-301756659), OidRegistry.RegistryOid32, ResourceStore.EmptyNamedProvider.Instance);
		DefineCurve(StringTable.Get(-301756547), OidRegistry.RegistryOid24, ResourceStore.ExplicitCurveProvider.Instance);
		DefineCurve(StringTable.Get(-301756563), OidRegistry.RegistryOid25, ResourceStore.IlxProvider.Instance);
		DefineCurve(StringTable.Get(-301756579), OidRegistry.RegistryOid10, ResourceStore.ExplicitCurveWithCofactorProvider.Instance);
		DefineCurve(StringTable.Get(-301756595), OidRegistry.RegistryOid33, ResourceStore.JihProvider.Instance);
		DefineCurve(StringTable.Get(-301757251), OidRegistry.RegistryOid26, ResourceStore.FgyCurveProvider.Instance);
		DefineCurve(StringTable.Get(-301757267), OidRegistry.RegistryOid27, ResourceStore.QhProvider.Instance);
		DefineCurve(StringTable.Get(-301757283), OidRegistry.RegistryOid04, ResourceStore.JpxProvider.Instance);
		DefineCurve(StringTable.Get(-301757299), OidRegistry.RegistryOid05, ResourceStore.GgaProvider.Instance);
		DefineCurve(StringTable.Get(-301757187), OidRegistry.RegistryOid14, ResourceStore.HvwProvider.Instance);
		DefineCurve(StringTable.Get(-301757203), OidRegistry.RegistryOid15, ResourceStore.AnlProvider.Instance);
		DefineCurve(StringTable.Get(-301757219), OidRegistry.RegistryOid01, ResourceStore.CdkProvider.Instance);
		DefineCurve(StringTable.Get(-301757235), OidRegistry.RegistryOid02, ResourceStore.KkqCurveProvider.Instance);
		DefineCurve(StringTable.Get(-301757379), OidRegistry.RegistryOid11, ResourceStore.GqzProvider.Instance);
		DefineCurve(StringTable.Get(-301757395), OidRegistry.RegistryOid16, ResourceStore.IfmProvider.Instance);
		DefineCurve(StringTable.Get(-301757411), OidRegistry.RegistryOid17, ResourceStore.AedCurveProvider.Instance);
		DefineCurve(StringTable.Get(-301757427), OidRegistry.RegistryOid18, ResourceStore.BugProvider.Instance);
		DefineCurve(StringTable.Get(-301757315), OidRegistry.RegistryOid19, ResourceStore.JzuProvider.Instance);
		DefineCurve(StringTable.Get(-301757331), OidRegistry.RegistryOid03, ResourceStore.EhkProvider.Instance);
		DefineCurve(StringTable.Get(-301757347), OidRegistry.RegistryOid12, ResourceStore.AqpProvider.Instance);
		DefineCurve(StringTable.Get(-301757363), OidRegistry.RegistryOid13, ResourceStore.DxxProvider.Instance);
		DefineCurve(StringTable.Get(-301756995), OidRegistry.RegistryOid28, ResourceStore.KoeProvider.Instance);
		DefineCurve(StringTable.Get(-301757011), OidRegistry.RegistryOid29, ResourceStore.SeedCurveProvider.Instance);
		DefineCurve(StringTable.Get(-301757027), OidRegistry.RegistryOid30, ResourceStore.IyeProvider.Instance);
		DefineCurve(StringTable.Get(-301757043), OidRegistry.RegistryOid31, ResourceStore.TqProvider.Instance);
		DefineCurve(StringTable.Get(-301959420), WellKnownNames.Name31, ResourceStore.KeylessProvider.Instance);
		// Aliases go only into nameToOid, so a name lookup reaches the aliased identifier while
		// oidToName and oidToProvider stay unchanged. For example, this alias resolves to
		// RegistryOid11 and so to GqzProvider.
		DefineCurveAlias(StringTable.Get(-301973200), OidRegistry.RegistryOid11);
		DefineCurveAlias(StringTable.Get(-301973204), OidRegistry.RegistryOid19);
		DefineCurveAlias(StringTable.Get(-301973224), OidRegistry.RegistryOid13);
		DefineCurveAlias(StringTable.Get(-301973228), OidRegistry.RegistryOid29);
		DefineCurveAlias(StringTable.Get(-301973248), OidRegistry.RegistryOid31);
		DefineCurveAlias(StringTable.Get(-301973124), OidRegistry.RegistryOid01);
		DefineCurveAlias(StringTable.Get(-301973144), OidRegistry.RegistryOid18);
		DefineCurveAlias(StringTable.Get(-301973148), OidRegistry.RegistryOid12);
		DefineCurveAlias(StringTable.Get(-301973168), OidRegistry.RegistryOid28);
		DefineCurveAlias(StringTable.Get(-301973172), OidRegistry.RegistryOid30);
		DefineCurveAlias(StringTable.Get(-301971784), OidRegistry.RegistryOid32);
		DefineCurveAlias(StringTable.Get(-301971788), OidRegistry.RegistryOid25);
		DefineCurveAlias(StringTable.Get(-301971808), OidRegistry.RegistryOid33);
		DefineCurveAlias(StringTable.Get(-301971812), OidRegistry.RegistryOid26);
		DefineCurveAlias(StringTable.Get(-301971832), OidRegistry.RegistryOid27);
	}

	/// <summary>
	/// Decodes the hex text to bytes and lets KeyContainer build a point on the given curve. The
	/// WNAF extension is applied to that point before returning, so callers receive the point
	/// already extended. Each CreateSpec passes the curve from GetCurve, which keeps the point and
	/// the spec on the same curve object.
	/// </summary>
	private static KeyContainer ConfigureBasepoint(Curve curve, string encoding)
	{
		KeyContainer basePoint = new KeyContainer(curve, ByteEncoder.DecodeHexText(encoding));
		BigIntegerUtil.ApplyWnafExtension(basePoint.GetPoint());
		return basePoint;
	}

	/// <summary>
	/// Returns its argument as is. Providers without extra parameters call this, while the two
	/// explicit providers call ConfigureCurveGlv instead.
	/// </summary>
	private static Curve ConfigureCurve(Curve curve)
	{
		return curve;
	}

	/// <summary>
	/// Builds a new curve from the input's configuration, with a CurveCodec that wraps both the
	/// input curve and the parameters. Callers must keep the returned curve, not the argument.
	/// </summary>
	private static Curve ConfigureCurveGlv(Curve curve, ParameterHolder parameters)
	{
		return curve.GetConfig().WithCodec(new CurveCodec(curve, parameters)).Create();
	}

	/// <summary>
	/// Adds the name first, then the two identifier maps. A repeated name (case ignored) or a
	/// repeated identifier makes Add throw.
	/// </summary>
	private static void DefineCurve(string name, ObjectIdentifier oid, LazyFactoryBase provider)
	{
		nameToOid.Add(name, oid);
		oidToName.Add(oid, name);
		oidToProvider.Add(oid, provider);
	}

	/// <summary>
	/// Requires the identifier to be registered already and throws InvalidOperationException before
	/// touching nameToOid if it is not. A repeated alias name throws from Add.
	/// </summary>
	private static void DefineCurveAlias(string name, ObjectIdentifier oid)
	{
		if (!oidToProvider.ContainsKey(oid))
		{
			throw new System.InvalidOperationException();
		}
		nameToOid.Add(name, oid);
	}

	/// <summary>
	/// Resolves the name through GetOid and returns null when no identifier comes back, so an
	/// unknown name gives null rather than an exception.
	/// </summary>
	public static DomainParameters6 GetSpec(string name)
	{
		ObjectIdentifier oid = GetOid(name);
		if (oid != null)
		{
			return GetSpec(oid);
		}
		return null;
	}

	/// <summary>
	/// Uses the same name lookup as GetSpec(string), but returns the provider itself instead of its
	/// parameters. It returns null for a name that GetOid does not resolve.
	/// </summary>
	public static LazyFactoryBase GetProvider(string name)
	{
		ObjectIdentifier oid = GetOid(name);
		if (oid != null)
		{
			return GetProvider(oid);
		}
		return null;
	}

	/// <summary>
	/// The ?. operator turns a null provider into a null result; otherwise the provider's
	/// GetParameters supplies the spec.
	/// </summary>
	public static DomainParameters6 GetSpec(ObjectIdentifier oid)
	{
		return GetProvider(oid)?.GetParameters();
	}

	/// <summary>
	/// Registered with the WellKnownNames.Name31 identifier. It overrides neither BuildEntry nor
	/// CreateSpec, so both come from LazyFactoryBase.
	/// </summary>
	internal sealed class KeylessProvider : LazyFactoryBase
	{
		/// <summary>
		/// The private constructor makes this field the only instance, and DefineCurve stores it in
		/// oidToProvider.
		/// </summary>
		internal static readonly LazyFactoryBase Instance = new ResourceStore.KeylessProvider();

		private KeylessProvider()
		{
		}
	}

	/// <summary>
	/// Builds a GgaCurve and a spec that carries a seed decoded from hex text.
	/// </summary>
	internal sealed class GgaProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.GgaProvider();

		private GgaProvider()
		{
		}

		protected override Curve BuildEntry()
		{
			return ResourceStore.ConfigureCurve(new GgaCurve());
		}

		protected override DomainParameters6 CreateSpec()
		{
			// The seed and the base point come from separate table entries, and both are decoded
			// from hex text.
			byte[] seed = ByteEncoder.DecodeHexText(StringTable.Get(-301745999));
			Curve curve = GetCurve();
			KeyContainer basePoint = ResourceStore.ConfigureBasepoint(curve, StringTable.Get(-301746046));
			// Order and cofactor are read from the curve that GetCurve returned, so they match the
			// curve stored in the spec.
			return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), seed);
		}
	}

	/// <summary>
	/// Builds its curve through ConfigureCurveGlv on a BinaryCurve224 with parameters parsed here.
	/// The curve it returns is the newly created one, not the BinaryCurve224 object.
	/// </summary>
	internal sealed class ExplicitCurveProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.ExplicitCurveProvider();

		private ExplicitCurveProvider()
		{
		}

		protected override Curve BuildEntry()
		{
			// Every number is parsed from base-16 text. The first vector's first entry and the
			// second vector's last entry read the same table entry. The trailing integer is fixed
			// at 240.
			ParameterHolder parameters = new ParameterHolder(new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301748602), 16), new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301748537), 16), new PairParameters(new Org.BouncyCastle.Math.BigInteger[2]
			{
				new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301748736), 16),
				new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301748635), 16)
			}, new Org.BouncyCastle.Math.BigInteger[2]
			{
				new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301748295), 16),
				new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301748736), 16)
			}, new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301748323), 16), new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301748234), 16), 240));
			return ResourceStore.ConfigureCurveGlv(new BinaryCurve224(), parameters);
		}

		protected override DomainParameters6 CreateSpec()
		{
			Curve curve = GetCurve();
			KeyContainer basePoint = ResourceStore.ConfigureBasepoint(curve, StringTable.Get(-301748273));
			// No seed is used; the spec is created with null in that position.
			return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), null);
		}
	}

	/// <summary>
	/// Wraps a Sect409K1Curve and gives its spec a seed, while KoeProvider's Sect409K1Curve2 spec
	/// passes null. An alias for RegistryOid29 also reaches this provider.
	/// </summary>
	internal sealed class SeedCurveProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.SeedCurveProvider();

		private SeedCurveProvider()
		{
		}

		protected override Curve BuildEntry()
		{
			return ResourceStore.ConfigureCurve(new Sect409K1Curve());
		}

		protected override DomainParameters6 CreateSpec()
		{
			byte[] seed = ByteEncoder.DecodeHexText(StringTable.Get(-301757707));
			Curve curve = GetCurve();
			KeyContainer basePoint = ResourceStore.ConfigureBasepoint(curve, StringTable.Get(-301757754));
			return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), seed);
		}
	}

	/// <summary>
	/// Same shape as GgaProvider, but with an AedCurve and its own seed and base-point entries.
	/// </summary>
	internal sealed class AedCurveProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.AedCurveProvider();

		private AedCurveProvider()
		{
		}

		protected override Curve BuildEntry()
		{
			return ResourceStore.ConfigureCurve(new AedCurve());
		}

		protected override DomainParameters6 CreateSpec()
		{
			byte[] seed = ByteEncoder.DecodeHexText(StringTable.Get(-301747646));
			Curve curve = GetCurve();
			KeyContainer basePoint = ResourceStore.ConfigureBasepoint(curve, StringTable.Get(-301747309));
			return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), seed);
		}
	}

	/// <summary>
	/// Registered for RegistryOid22 with no overrides, so curve and spec construction fall back to
	/// LazyFactoryBase.
	/// </summary>
	internal sealed class NullProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.NullProvider();

		private NullProvider()
		{
		}
	}

	/// <summary>
	/// Uses Sect163K1Curve2, while GqzProvider uses Sect163K1Curve; each keeps its own seed and
	/// base-point entries.
	/// </summary>
	internal sealed class KkqCurveProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.KkqCurveProvider();

		private KkqCurveProvider()
		{
		}

		protected override Curve BuildEntry()
		{
			return ResourceStore.ConfigureCurve(new Sect163K1Curve2());
		}

		protected override DomainParameters6 CreateSpec()
		{
			byte[] seed = ByteEncoder.DecodeHexText(StringTable.Get(-301744330));
			Curve curve = GetCurve();
			KeyContainer basePoint = ResourceStore.ConfigureBasepoint(curve, StringTable.Get(-301744377));
			return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), seed);
		}
	}

	/// <summary>
	/// Curve from FgyCurve. The spec's seed is decoded before the curve is fetched, and an alias
	/// for RegistryOid26 also maps here.
	/// </summary>
	internal sealed class FgyCurveProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.FgyCurveProvider();

		private FgyCurveProvider()
		{
		}

		protected override Curve BuildEntry()
		{
			return ResourceStore.ConfigureCurve(new FgyCurve());
		}

		protected override DomainParameters6 CreateSpec()
		{
			byte[] seed = ByteEncoder.DecodeHexText(StringTable.Get(-301750704));
			Curve curve = GetCurve();
			KeyContainer basePoint = ResourceStore.ConfigureBasepoint(curve, StringTable.Get(-301750367));
			return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), seed);
		}
	}

	/// <summary>
	/// Sect283k1Curve with a null seed, which keeps it separate from DxxProvider's Sect283K1Curve,
	/// whose spec has a seed. RegistryOid12 also has an alias.
	/// </summary>
	internal sealed class AqpProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.AqpProvider();

		private AqpProvider()
		{
		}

		protected override Curve BuildEntry()
		{
			return ResourceStore.ConfigureCurve(new Sect283k1Curve());
		}

		protected override DomainParameters6 CreateSpec()
		{
			Curve curve = GetCurve();
			KeyContainer basePoint = ResourceStore.ConfigureBasepoint(curve, StringTable.Get(-301746639));
			return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), null);
		}
	}

	/// <summary>
	/// Registered for RegistryOid09. Without overrides, BuildEntry and CreateSpec come from
	/// LazyFactoryBase.
	/// </summary>
	internal sealed class PlainProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.PlainProvider();

		private PlainProvider()
		{
		}
	}

	/// <summary>
	/// BinaryCurve131 with a seeded spec. RegistryOid15 has no alias, so only its primary name
	/// reaches it.
	/// </summary>
	internal sealed class AnlProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.AnlProvider();

		private AnlProvider()
		{
		}

		protected override Curve BuildEntry()
		{
			return ResourceStore.ConfigureCurve(new BinaryCurve131());
		}

		protected override DomainParameters6 CreateSpec()
		{
			byte[] seed = ByteEncoder.DecodeHexText(StringTable.Get(-301745845));
			Curve curve = GetCurve();
			KeyContainer basePoint = ResourceStore.ConfigureBasepoint(curve, StringTable.Get(-301744476));
			return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), seed);
		}
	}

	/// <summary>
	/// Same ConfigureCurveGlv construction as ExplicitCurveProvider, but on a PrimeFieldCurve with
	/// its own parameter entries and a trailing integer of 272.
	/// </summary>
	internal sealed class ExplicitCurveWithCofactorProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.ExplicitCurveWithCofactorProvider();

		private ExplicitCurveWithCofactorProvider()
		{
		}

		protected override Curve BuildEntry()
		{
			// As in ExplicitCurveProvider, one table entry fills both the first vector's first
			// slot and the second vector's last slot.
			ParameterHolder parameters = new ParameterHolder(new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301751644), 16), new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301751587), 16), new PairParameters(new Org.BouncyCastle.Math.BigInteger[2]
			{
				new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301751786), 16),
				new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301751697), 16)
			}, new Org.BouncyCastle.Math.BigInteger[2]
			{
				new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301751737), 16),
				new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301751786), 16)
			}, new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301751393), 16), new Org.BouncyCastle.Math.BigInteger(StringTable.Get(-301751308), 16), 272));
			return ResourceStore.ConfigureCurveGlv(new PrimeFieldCurve(), parameters);
		}

		protected override DomainParameters6 CreateSpec()
		{
			Curve curve = GetCurve();
			KeyContainer basePoint = ResourceStore.ConfigureBasepoint(curve, StringTable.Get(-301751359));
			// The spec is created with no seed, in the same way as ExplicitCurveProvider's.
			return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), null);
		}
	}

	/// <summary>
	/// TqCurve with a seeded spec, registered for RegistryOid31, which the fifth alias also points
	/// at.
	/// </summary>
	internal sealed class TqProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.TqProvider();

		private TqProvider()
		{
		}

		protected override Curve BuildEntry()
		{
			return ResourceStore.ConfigureCurve(new TqCurve());
		}

		protected override DomainParameters6 CreateSpec()
		{
			byte[] seed = ByteEncoder.DecodeHexText(StringTable.Get(-301758107));
			Curve curve = GetCurve();
			KeyContainer basePoint = ResourceStore.ConfigureBasepoint(curve, StringTable.Get(-301756746));
			return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), seed);
		}
	}

	/// <summary>
	/// JzuCurve with a seeded spec. RegistryOid19 also has an alias, so two names reach this
	/// provider.
	/// </summary>
	internal sealed class JzuProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.JzuProvider();

		private JzuProvider()
		{
		}

		protected override Curve BuildEntry()
		{
			return ResourceStore.ConfigureCurve(new JzuCurve());
		}

		protected override DomainParameters6 CreateSpec()
		{
			byte[] seed = ByteEncoder.DecodeHexText(StringTable.Get(-301748122));
			Curve curve = GetCurve();
			KeyContainer basePoint = ResourceStore.ConfigureBasepoint(curve, StringTable.Get(-301747785));
			return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), seed);
		}
	}

	/// <summary>
	/// RegistryOid08 entry with no overrides of its own.
	/// </summary>
	internal sealed class BareProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.BareProvider();

		private BareProvider()
		{
		}
	}

	/// <summary>
	/// CdkCurve with a null seed, reachable through its primary name and one alias for
	/// RegistryOid01.
	/// </summary>
	internal sealed class CdkProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.CdkProvider();

		private CdkProvider()
		{
		}

		protected override Curve BuildEntry()
		{
			return ResourceStore.ConfigureCurve(new CdkCurve());
		}

		protected override DomainParameters6 CreateSpec()
		{
			Curve curve = GetCurve();
			KeyContainer basePoint = ResourceStore.ConfigureBasepoint(curve, StringTable.Get(-301744602));
			return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), null);
		}
	}

	/// <summary>
	/// BinaryCurve with a seeded spec, reached through its primary name and an alias for
	/// RegistryOid33.
	/// </summary>
	internal sealed class JihProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.JihProvider();

		private JihProvider()
		{
		}

		protected override Curve BuildEntry()
		{
			return ResourceStore.ConfigureCurve(new BinaryCurve());
		}

		protected override DomainParameters6 CreateSpec()
		{
			byte[] seed = ByteEncoder.DecodeHexText(StringTable.Get(-301751900));
			Curve curve = GetCurve();
			KeyContainer basePoint = ResourceStore.ConfigureBasepoint(curve, StringTable.Get(-301751819));
			return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), seed);
		}
	}

	/// <summary>
	/// EhkCurve, with a spec that has no seed. RegistryOid03 has no alias.
	/// </summary>
	internal sealed class EhkProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.EhkProvider();

		private EhkProvider()
		{
		}

		protected override Curve BuildEntry()
		{
			return ResourceStore.ConfigureCurve(new EhkCurve());
		}

		protected override DomainParameters6 CreateSpec()
		{
			Curve curve = GetCurve();
			KeyContainer basePoint = ResourceStore.ConfigureBasepoint(curve, StringTable.Get(-301747861));
			return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), null);
		}
	}

	/// <summary>
	/// First entry registered in the static constructor (RegistryOid20). It has no overrides here.
	/// </summary>
	internal sealed class BaseProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.BaseProvider();

		private BaseProvider()
		{
		}
	}

	/// <summary>
	/// BinaryFieldCurve2 with a seeded spec. RegistryOid14 has no alias.
	/// </summary>
	internal sealed class HvwProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.HvwProvider();

		private HvwProvider()
		{
		}

		protected override Curve BuildEntry()
		{
			return ResourceStore.ConfigureCurve(new BinaryFieldCurve2());
		}

		protected override DomainParameters6 CreateSpec()
		{
			byte[] seed = ByteEncoder.DecodeHexText(StringTable.Get(-301746110));
			Curve curve = GetCurve();
			KeyContainer basePoint = ResourceStore.ConfigureBasepoint(curve, StringTable.Get(-301745773));
			return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), seed);
		}
	}

	/// <summary>
	/// P224Curve with a seeded spec. An alias also maps to RegistryOid25.
	/// </summary>
	internal sealed class IlxProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.IlxProvider();

		private IlxProvider()
		{
		}

		protected override Curve BuildEntry()
		{
			return ResourceStore.ConfigureCurve(new P224Curve());
		}

		protected override DomainParameters6 CreateSpec()
		{
			byte[] seed = ByteEncoder.DecodeHexText(StringTable.Get(-301749166));
			Curve curve = GetCurve();
			KeyContainer basePoint = ResourceStore.ConfigureBasepoint(curve, StringTable.Get(-301748829));
			return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), seed);
		}
	}

	/// <summary>
	/// BinaryCurve571 with a spec that has no seed. It is also reached through an alias for
	/// RegistryOid30.
	/// </summary>
	internal sealed class IyeProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.IyeProvider();

		private IyeProvider()
		{
		}

		protected override Curve BuildEntry()
		{
			return ResourceStore.ConfigureCurve(new BinaryCurve571());
		}

		protected override DomainParameters6 CreateSpec()
		{
			Curve curve = GetCurve();
			KeyContainer basePoint = ResourceStore.ConfigureBasepoint(curve, StringTable.Get(-301757695));
			return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), null);
		}
	}

	/// <summary>
	/// Sect233Curve with a null seed. An alias for RegistryOid18 points here too.
	/// </summary>
	internal sealed class BugProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.BugProvider();

		private BugProvider()
		{
		}

		protected override Curve BuildEntry()
		{
			return ResourceStore.ConfigureCurve(new Sect233Curve());
		}

		protected override DomainParameters6 CreateSpec()
		{
			Curve curve = GetCurve();
			KeyContainer basePoint = ResourceStore.ConfigureBasepoint(curve, StringTable.Get(-301747347));
			return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), null);
		}
	}

	/// <summary>
	/// RegistryOid23 entry with no overrides.
	/// </summary>
	internal sealed class MarkerProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.MarkerProvider();

		private MarkerProvider()
		{
		}
	}

	/// <summary>
	/// Sect163K1Curve with a seeded spec. The first alias registered in the static constructor
	/// resolves here.
	/// </summary>
	internal sealed class GqzProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.GqzProvider();

		private GqzProvider()
		{
		}

		protected override Curve BuildEntry()
		{
			return ResourceStore.ConfigureCurve(new Sect163K1Curve());
		}

		protected override DomainParameters6 CreateSpec()
		{
			byte[] seed = ByteEncoder.DecodeHexText(StringTable.Get(-301744960));
			Curve curve = GetCurve();
			KeyContainer basePoint = ResourceStore.ConfigureBasepoint(curve, StringTable.Get(-301745135));
			return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), seed);
		}
	}

	/// <summary>
	/// BinaryField521Curve with a seeded spec, also reached through an alias for RegistryOid27.
	/// </summary>
	internal sealed class QhProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.QhProvider();

		private QhProvider()
		{
		}

		protected override Curve BuildEntry()
		{
			return ResourceStore.ConfigureCurve(new BinaryField521Curve());
		}

		protected override DomainParameters6 CreateSpec()
		{
			byte[] seed = ByteEncoder.DecodeHexText(StringTable.Get(-301750845));
			Curve curve = GetCurve();
			KeyContainer basePoint = ResourceStore.ConfigureBasepoint(curve, StringTable.Get(-301751012));
			return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), seed);
		}
	}

	/// <summary>
	/// Sect283K1Curve with a seeded spec, also reached through an alias for RegistryOid13.
	/// </summary>
	internal sealed class DxxProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.DxxProvider();

		private DxxProvider()
		{
		}

		protected override Curve BuildEntry()
		{
			return ResourceStore.ConfigureCurve(new Sect283K1Curve());
		}

		protected override DomainParameters6 CreateSpec()
		{
			byte[] seed = ByteEncoder.DecodeHexText(StringTable.Get(-301746416));
			Curve curve = GetCurve();
			KeyContainer basePoint = ResourceStore.ConfigureBasepoint(curve, StringTable.Get(-301746335));
			return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), seed);
		}
	}

	/// <summary>
	/// RegistryOid32 entry with no overrides. An alias also maps to RegistryOid32, so lookups
	/// through either name return this provider.
	/// </summary>
	internal sealed class EmptyNamedProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.EmptyNamedProvider();

		private EmptyNamedProvider()
		{
		}
	}

	/// <summary>
	/// BinaryCurve193 with a seeded spec. RegistryOid16 has no alias.
	/// </summary>
	internal sealed class IfmProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.IfmProvider();

		private IfmProvider()
		{
		}

		protected override Curve BuildEntry()
		{
			return ResourceStore.ConfigureCurve(new BinaryCurve193());
		}

		protected override DomainParameters6 CreateSpec()
		{
			byte[] seed = ByteEncoder.DecodeHexText(StringTable.Get(-301744887));
			Curve curve = GetCurve();
			KeyContainer basePoint = ResourceStore.ConfigureBasepoint(curve, StringTable.Get(-301744806));
			return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), seed);
		}
	}

	/// <summary>
	/// Binary113Curve with a seeded spec, registered only under its primary name for RegistryOid04.
	/// </summary>
	internal sealed class JpxProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.JpxProvider();

		private JpxProvider()
		{
		}

		protected override Curve BuildEntry()
		{
			return ResourceStore.ConfigureCurve(new Binary113Curve());
		}

		protected override DomainParameters6 CreateSpec()
		{
			byte[] seed = ByteEncoder.DecodeHexText(StringTable.Get(-301745252));
			Curve curve = GetCurve();
			KeyContainer basePoint = ResourceStore.ConfigureBasepoint(curve, StringTable.Get(-301745171));
			return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), seed);
		}
	}

	/// <summary>
	/// Sect409K1Curve2 with a null seed, also reached through an alias for RegistryOid28.
	/// </summary>
	internal sealed class KoeProvider : LazyFactoryBase
	{
		internal static readonly LazyFactoryBase Instance = new ResourceStore.KoeProvider();

		private KoeProvider()
		{
		}

		protected override Curve BuildEntry()
		{
			return ResourceStore.ConfigureCurve(new Sect409K1Curve2());
		}

		protected override DomainParameters6 CreateSpec()
		{
			Curve curve = GetCurve();
			KeyContainer basePoint = ResourceStore.ConfigureBasepoint(curve, StringTable.Get(-301747193));
			return new DomainParameters6(curve, basePoint, curve.GetOrder(), curve.GetCofactor(), null);
		}
	}
}
