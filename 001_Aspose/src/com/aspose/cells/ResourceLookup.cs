/*
 * Resolves a name or ObjectIdentifier through a fixed chain of tables and registries and returns
 * the first non-null answer. When two sources hold the same key, the earlier one wins. A lookup
 * yields null only when every source it consults returns null. ListStyleNames gathers the names
 * from all sources in the same order.
 */
using Aspose.Cells;
using System.Collections.Generic;

namespace com.aspose.cells
{
	internal sealed class ResourceLookup
	{
		public ResourceLookup()
		{
		}

		/// <summary>
		/// Tries PrimaryCurveTable, SecondaryCurveTable, NameLookup, CurveRegistry,
		/// ExtendedCurveTable, RegionalCurveTable, then CurveOidRegistry. Reordering these calls
		/// changes what a shared name resolves to.
		/// </summary>
		public static DomainParameters6 FindStyleByName(string name)
		{
			DomainParameters6 parameters = PrimaryCurveTable.GetByName(name);
			if (parameters == null)
			{
				parameters = SecondaryCurveTable.GetByName(name);
			}
			if (parameters == null)
			{
				parameters = NameLookup.ConverterByName(name);
			}
			if (parameters == null)
			{
				parameters = CurveRegistry.GetByName(name);
			}
			if (parameters == null)
			{
				parameters = ExtendedCurveTable.GetByName(name);
			}
			if (parameters == null)
			{
				parameters = RegionalCurveTable.GetByName(name);
			}
			if (parameters == null)
			{
				parameters = CurveOidRegistry.LookupCurve(name);
			}
			return parameters;
		}

		/// <summary>
		/// Same source order as FindStyleByName, but returns the holder objects instead of the
		/// parameters.
		/// </summary>
		public static LazyFactoryBase FindFormatByName(string name)
		{
			LazyFactoryBase holder = PrimaryCurveTable.GetHolderByName(name);
			if (holder == null)
			{
				holder = SecondaryCurveTable.GetHolderByName(name);
			}
			if (holder == null)
			{
				holder = NameLookup.ItemByName(name);
			}
			if (holder == null)
			{
				holder = CurveRegistry.GetHolderByName(name);
			}
			if (holder == null)
			{
				holder = ExtendedCurveTable.GetHolderByName(name);
			}
			if (holder == null)
			{
				holder = RegionalCurveTable.GetHolderByName(name);
			}
			if (holder == null)
			{
				holder = CurveOidRegistry.LookupCurveFamily(name);
			}
			return holder;
		}

		/// <summary>
		/// Same order for an identifier, except that NameLookup is not consulted.
		/// </summary>
		public static DomainParameters6 FindStyleByRef(ObjectIdentifier identifier)
		{
			DomainParameters6 parameters = PrimaryCurveTable.GetByOid(identifier);
			if (parameters == null)
			{
				parameters = SecondaryCurveTable.GetByOid(identifier);
			}
			if (parameters == null)
			{
				parameters = CurveRegistry.GetByOid(identifier);
			}
			if (parameters == null)
			{
				parameters = ExtendedCurveTable.GetByOid(identifier);
			}
			if (parameters == null)
			{
				parameters = RegionalCurveTable.GetByOid(identifier);
			}
			if (parameters == null)
			{
				parameters = CurveOidRegistry.GetCurveParameters(identifier);
			}
			return parameters;
		}

		/// <summary>
		/// Same as FindStyleByRef but returns holders; NameLookup is again skipped.
		/// </summary>
		public static LazyFactoryBase FindFormatByRef(ObjectIdentifier identifier)
		{
			LazyFactoryBase holder = PrimaryCurveTable.GetHolderByOid(identifier);
			if (holder == null)
			{
				holder = SecondaryCurveTable.GetHolderByOid(identifier);
			}
			if (holder == null)
			{
				holder = CurveRegistry.GetHolderByOid(identifier);
			}
			if (holder == null)
			{
				holder = ExtendedCurveTable.GetHolderByOid(identifier);
			}
			if (holder == null)
			{
				holder = RegionalCurveTable.GetHolderByOid(identifier);
			}
			if (holder == null)
			{
				holder = CurveOidRegistry.LookupCurveByOid(identifier);
			}
			return holder;
		}

		/// <summary>
		/// Maps an identifier back to a name through all seven sources, NameLookup included.
		/// </summary>
		public static string FindTextByRef(ObjectIdentifier identifier)
		{
			string name = PrimaryCurveTable.GetName(identifier);
			if (name == null)
			{
				name = SecondaryCurveTable.GetName(identifier);
			}
			if (name == null)
			{
				name = NameLookup.NameByValue(identifier);
			}
			if (name == null)
			{
				name = CurveRegistry.GetName(identifier);
			}
			if (name == null)
			{
				name = ExtendedCurveTable.GetName(identifier);
			}
			if (name == null)
			{
				name = RegionalCurveTable.GetName(identifier);
			}
			if (name == null)
			{
				name = CurveOidRegistry.LookupCurveName(identifier);
			}
			return name;
		}

		/// <summary>
		/// Maps a name to its identifier through all seven sources in the usual order.
		/// </summary>
		public static ObjectIdentifier FindRefByName(string name)
		{
			ObjectIdentifier identifier = PrimaryCurveTable.GetOid(name);
			if (identifier == null)
			{
				identifier = SecondaryCurveTable.GetOid(name);
			}
			if (identifier == null)
			{
				identifier = NameLookup.ValueByName(name);
			}
			if (identifier == null)
			{
				identifier = CurveRegistry.GetOid(name);
			}
			if (identifier == null)
			{
				identifier = ExtendedCurveTable.GetOid(name);
			}
			if (identifier == null)
			{
				identifier = RegionalCurveTable.GetOid(name);
			}
			if (identifier == null)
			{
				identifier = CurveOidRegistry.LookupCurveOid(name);
			}
			return identifier;
		}

		/// <summary>
		/// Builds a new list on each call by concatenating every source's names without removing
		/// duplicates. A name held by two sources therefore appears twice.
		/// </summary>
		public static IEnumerable<string> ListStyleNames()
		{
			List<string> names = new List<string>();
			names.AddRange(PrimaryCurveTable.GetNames());
			names.AddRange(SecondaryCurveTable.GetNames());
			names.AddRange(NameLookup.AllNames());
			names.AddRange(CurveRegistry.GetNames());
			names.AddRange(ExtendedCurveTable.GetNames());
			names.AddRange(RegionalCurveTable.GetNames());
			names.AddRange(CurveOidRegistry.ListCurveNames());
			return names;
		}
	}
}
