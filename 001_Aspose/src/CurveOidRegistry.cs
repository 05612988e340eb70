/*
 * Maps curve names to object identifiers and to family objects that yield domain parameters. The
 * static constructor registers three entries through Register, which fills all three dictionaries
 * in step so name, identifier and family stay consistent. Name keys ignore case. LookupCurve and
 * LookupCurveFamily resolve the name with ahso and return null when it yields no identifier.
 */
using System;
using System.Collections.Generic;

internal static partial class CurveOidRegistry
{
	private static readonly Dictionary<string, ObjectIdentifier> oidsByName;
	private static readonly Dictionary<ObjectIdentifier, LazyFactoryBase> familiesByOid;
	private static readonly Dictionary<ObjectIdentifier, string> namesByOid;

	static CurveOidRegistry()
	{
		oidsByName = new Dictionary<string, ObjectIdentifier>(StringComparer.OrdinalIgnoreCase);
		familiesByOid = new Dictionary<ObjectIdentifier, LazyFactoryBase>();
		namesByOid = new Dictionary<ObjectIdentifier, string>();
		Register(StringTable.xjd(-301959387), WellKnownNames.aryn, CurveOidRegistry.SecondaryCurveFamily.Instance);
		Register(StringTable.xjd(-301959404), WellKnownNames.aryo, CurveOidRegistry.SecondaryCurveFamily.Instance);
		Register("Curve25519", WellKnownNames.Name31, CurveOidRegistry.PrimaryCurveFamily.Instance);
	}

	/// <summary>
	/// Dictionary.Add throws ArgumentException on a repeated key, and names compare ignoring case,
	/// so "curve25519" would clash with "Curve25519". A throw here fails the static initialization.
	/// Because oidsByName is filled first, a duplicate name stops before the other two maps change.
	/// </summary>
	private static void Register(string name, ObjectIdentifier oid, LazyFactoryBase cm)
	{
		oidsByName.Add(name, oid);
		namesByOid.Add(oid, name);
		familiesByOid.Add(oid, cm);
	}

	public static DomainParameters6 LookupCurve(string name)
	{
		ObjectIdentifier oid = ahso(name);
		if (oid != null)
		{
			return GetCurveParameters(oid);
		}
		return null;
	}

	public static LazyFactoryBase LookupCurveFamily(string name)
	{
		ObjectIdentifier oid = ahso(name);
		if (oid != null)
		{
			return ahsm(oid);
		}
		return null;
	}

	/// <summary>
	/// Returns null when ahsm yields null; otherwise the parameters come from that family's cagh().
	/// </summary>
	public static DomainParameters6 GetCurveParameters(ObjectIdentifier cm)
	{
		return ahsm(cm)?.cagh();
	}

	/// <summary>
	/// The private constructor leaves Instance as the only object, and every registration shares
	/// it.
	/// </summary>
	internal sealed class PrimaryCurveFamily : LazyFactoryBase
	{
		private PrimaryCurveFamily()
		{
		}

		internal static readonly LazyFactoryBase Instance = new CurveOidRegistry.PrimaryCurveFamily();
	}

	internal sealed class SecondaryCurveFamily : LazyFactoryBase
	{
		private SecondaryCurveFamily()
		{
		}

		internal static readonly LazyFactoryBase Instance = new CurveOidRegistry.SecondaryCurveFamily();
	}
}
