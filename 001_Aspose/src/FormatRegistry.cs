/*
 * Resolves object identifiers and names to FunctionWrapper instances from static tables that are
 * filled once in the static constructor. A name lookup tries a case-insensitive name table first,
 * then ObjectIdentifier.aush. The identifier it finds is then looked up among the pre-built
 * wrappers. A registered identifier returns the same shared instance on every call, and any other
 * identifier gets a new wrapper. A separate table maps many identifiers onto the identifier of
 * their family and is extended at start-up from AlgorithmId2.ByName and ExtendedFormatTable.bphq.
 */
using System;
using System.Collections.Generic;

internal sealed class FormatRegistry : IResolver
{
	#region 实例

	/// <summary>
	/// Static field initializers run in textual order before the static constructor body, so this
	/// instance exists before the dictionaries do. That is harmless only because the private
	/// constructor touches none of them.
	/// </summary>
	public static readonly FormatRegistry Instance = new FormatRegistry();

	#endregion

	#region 字段

	/// <summary>
	/// Many-to-one map from an identifier to the identifier it belongs with; for example, both
	/// CoreMembers.bzrr and CoreMembers.bzrp map to ChartRecordKeys.ChartKey036. Keys must be
	/// unique because entries are added with Add.
	/// </summary>
	private static readonly Dictionary<ObjectIdentifier, ObjectIdentifier> NameToFunctionId = new Dictionary<ObjectIdentifier, ObjectIdentifier>();

	/// <summary>
	/// Keys compare with OrdinalIgnoreCase, so two names that differ only in letter case are the
	/// same key, and a second Add of such a name would throw.
	/// </summary>
	private static readonly Dictionary<string, ObjectIdentifier> NameToFunction
		= new Dictionary<string, ObjectIdentifier>(StringComparer.OrdinalIgnoreCase);

	/// <summary>
	/// Pre-built wrappers keyed by identifier. Resolve(ObjectIdentifier) returns these exact
	/// instances, so every caller resolving a registered identifier shares one wrapper.
	/// </summary>
	private static readonly Dictionary<ObjectIdentifier, FunctionWrapper> Functions = new Dictionary<ObjectIdentifier, FunctionWrapper>();

	#endregion

	#region 构造函数

	/// <summary>
	/// 静态构造函数
	/// </summary>
	static FormatRegistry()
	{
		// Each Add throws ArgumentException on a repeated key, and an exception thrown in a static
		// constructor surfaces as TypeInitializationException on every later use of the type, so
		// each key in this block must appear only once.
		NameToFunctionId.Add(CoreMembers.bzrr, ChartRecordKeys.ChartKey036);
		NameToFunctionId.Add(CoreMembers.bzrp, ChartRecordKeys.ChartKey036);
		NameToFunctionId.Add(CoreMembers.bzrq, ChartRecordKeys.mix);
		NameToFunctionId.Add(CoreMembers.bzrz, CoreMembers.bzrx);
		NameToFunctionId.Add(ChartRecordKeys.ChartKey015, BinaryKeyProvider.bmmw);
		NameToFunctionId.Add(ChartRecordKeys.ChartKey012, BinaryKeyProvider.bmmt);
		NameToFunctionId.Add(ChartRecordKeys.ChartKey013, BinaryKeyProvider.bmmu);
		NameToFunctionId.Add(ChartRecordKeys.ChartKey014, BinaryKeyProvider.bmmv);
		NameToFunctionId.Add(ChartRecordKeys.ChartKey016, BinaryKeyProvider.bmmx);
		NameToFunctionId.Add(ChartRecordKeys.mid, BinaryKeyProvider.bmmy);
		NameToFunctionId.Add(ChartRecordKeys.ChartKey003, ChartRecordKeys.ChartKey035);
		NameToFunctionId.Add(ChartRecordKeys.ChartKey004, ChartRecordKeys.ChartKey036);
		NameToFunctionId.Add(ChartRecordKeys.ChartKey005, ChartRecordKeys.mix);
		NameToFunctionId.Add(ChartRecordKeys.ChartKey006, CoreMembers.bzrx);
		NameToFunctionId.Add(AttributeKeyProvider.aawz, CoreMembers.bzrx);
		NameToFunctionId.Add(CoreMembers.bzry, CoreMembers.bzrx);
		NameToFunctionId.Add(BinaryKeyProvider.bmot, BinaryKeyProvider.bmmw);
		NameToFunctionId.Add(BinaryKeyProvider.bmou, BinaryKeyProvider.bmmt);
		NameToFunctionId.Add(BinaryKeyProvider.bmov, BinaryKeyProvider.bmmu);
		NameToFunctionId.Add(BinaryKeyProvider.bmow, BinaryKeyProvider.bmmv);
		NameToFunctionId.Add(BinaryKeyProvider.bmox, BinaryKeyProvider.bmmz);
		NameToFunctionId.Add(BinaryKeyProvider.bmoy, BinaryKeyProvider.bmna);
		NameToFunctionId.Add(BinaryKeyProvider.bmoz, BinaryKeyProvider.bmnb);
		NameToFunctionId.Add(BinaryKeyProvider.bmpa, BinaryKeyProvider.bmnc);
		NameToFunctionId.Add(AttributeKeyProvider.aavm, CoreMembers.bzrx);
		NameToFunctionId.Add(AttributeKeyProvider.aavq, BinaryKeyProvider.bmmw);
		NameToFunctionId.Add(AttributeKeyProvider.aavr, BinaryKeyProvider.bmmt);
		NameToFunctionId.Add(AttributeKeyProvider.aavs, BinaryKeyProvider.bmmu);
		NameToFunctionId.Add(AttributeKeyProvider.aavt, BinaryKeyProvider.bmmv);
		NameToFunctionId.Add(BinaryKeyProvider.bmpb, BinaryKeyProvider.bmmz);
		NameToFunctionId.Add(BinaryKeyProvider.bmpc, BinaryKeyProvider.bmna);
		NameToFunctionId.Add(BinaryKeyProvider.bmpd, BinaryKeyProvider.bmnb);
		NameToFunctionId.Add(BinaryKeyProvider.bmpe, BinaryKeyProvider.bmnc);
		NameToFunctionId.Add(FormatSet2.bvns, CoreMembers.bzrx);
		NameToFunctionId.Add(FormatSet2.bvnt, BinaryKeyProvider.bmmw);
		NameToFunctionId.Add(FormatSet2.bvnu, BinaryKeyProvider.bmmt);
		NameToFunctionId.Add(FormatSet2.bvnv, BinaryKeyProvider.bmmu);
		NameToFunctionId.Add(FormatSet2.bvnw, BinaryKeyProvider.bmmv);
		NameToFunctionId.Add(FormatSet2.bvnx, ShapeKeyTree.SecondGroupFirstKey);
		NameToFunctionId.Add(FormatSet2.bvny, BinaryKeyProvider.bmmz);
		NameToFunctionId.Add(FormatSet2.bvnz, BinaryKeyProvider.bmna);
		NameToFunctionId.Add(FormatSet2.bvoa, BinaryKeyProvider.bmnb);
		NameToFunctionId.Add(FormatSet2.bvob, BinaryKeyProvider.bmnc);
		NameToFunctionId.Add(ArrayMembers.arbf, CoreMembers.bzrx);
		NameToFunctionId.Add(ArrayMembers.arbg, BinaryKeyProvider.bmmw);
		NameToFunctionId.Add(ArrayMembers.arbh, BinaryKeyProvider.bmmt);
		NameToFunctionId.Add(ArrayMembers.arbi, BinaryKeyProvider.bmmu);
		NameToFunctionId.Add(ArrayMembers.arbj, BinaryKeyProvider.bmmv);
		NameToFunctionId.Add(BinaryKeyProvider.bmpf, BinaryKeyProvider.bmmz);
		NameToFunctionId.Add(BinaryKeyProvider.bmpg, BinaryKeyProvider.bmna);
		NameToFunctionId.Add(BinaryKeyProvider.bmph, BinaryKeyProvider.bmnb);
		NameToFunctionId.Add(BinaryKeyProvider.bmpi, BinaryKeyProvider.bmnc);
		NameToFunctionId.Add(ShapeKeyTree.FirstGroupChildThirdKey, ShapeKeyTree.SecondGroupSecondKey);
		NameToFunctionId.Add(ShapeKeyTree.FirstGroupChildSecondKey, ShapeKeyTree.SecondGroupFirstKey);
		NameToFunctionId.Add(ShapeKeyTree.usb, ShapeKeyTree.SecondGroupThirdKey);
		NameToFunctionId.Add(PropertyKeys.bysn, PropertyKeys.bysa);
		NameToFunctionId.Add(PropertyKeys.byso, PropertyKeys.bysa);
		NameToFunctionId.Add(FontFormat.bycb, FontFormat.bybv);
		NameToFunctionId.Add(FontFormat.bycc, FontFormat.bybw);
		NameToFunctionId.Add(ChartFormat2.aede, BinaryKeyProvider.bmnc);
		NameToFunctionId.Add(ChartFormat2.aedd, BinaryKeyProvider.bmmv);
		NameToFunctionId.Add(ChartFormat2.aees, BinaryKeyProvider.bmmt);
		NameToFunctionId.Add(ChartFormat2.aeet, BinaryKeyProvider.bmmt);
		NameToFunctionId.Add(ChartFormat2.aeeu, BinaryKeyProvider.bmne);
		NameToFunctionId.Add(ChartFormat2.aeev, BinaryKeyProvider.bmne);
		NameToFunctionId.Add(ChartFormat2.aeey, BinaryKeyProvider.bmmt);
		NameToFunctionId.Add(ChartFormat2.aeez, BinaryKeyProvider.bmmt);
		NameToFunctionId.Add(ChartFormat2.aefa, BinaryKeyProvider.bmne);
		NameToFunctionId.Add(ChartFormat2.aefb, BinaryKeyProvider.bmne);
		NameToFunctionId.Add(ChartFormat2.aefe, BinaryKeyProvider.bmmt);
		NameToFunctionId.Add(ChartFormat2.aeff, BinaryKeyProvider.bmmt);
		NameToFunctionId.Add(ChartFormat2.aefg, BinaryKeyProvider.bmne);
		NameToFunctionId.Add(ChartFormat2.aefh, BinaryKeyProvider.bmne);
		NameToFunctionId.Add(ChartFormat2.aefk, BinaryKeyProvider.bmmt);
		NameToFunctionId.Add(ChartFormat2.aefl, BinaryKeyProvider.bmmt);
		NameToFunctionId.Add(ChartFormat2.aefm, BinaryKeyProvider.bmne);
		NameToFunctionId.Add(ChartFormat2.aefn, BinaryKeyProvider.bmne);
		NameToFunctionId.Add(ChartFormat2.aefq, BinaryKeyProvider.bmmt);
		NameToFunctionId.Add(ChartFormat2.aefr, BinaryKeyProvider.bmmt);
		NameToFunctionId.Add(ChartFormat2.aefs, BinaryKeyProvider.bmne);
		NameToFunctionId.Add(ChartFormat2.aeft, BinaryKeyProvider.bmne);
		NameToFunctionId.Add(ChartFormat2.aefw, BinaryKeyProvider.bmmt);
		NameToFunctionId.Add(ChartFormat2.aefx, BinaryKeyProvider.bmmt);
		NameToFunctionId.Add(ChartFormat2.aefy, BinaryKeyProvider.bmne);
		NameToFunctionId.Add(ChartFormat2.aefz, BinaryKeyProvider.bmne);
		NameToFunctionId.Add(ChartFormat2.aehk, BinaryKeyProvider.bmne);
		NameToFunctionId.Add(ChartFormat2.aehl, BinaryKeyProvider.bmne);
		NameToFunctionId.Add(ChartFormat2.aeho, BinaryKeyProvider.bmne);
		NameToFunctionId.Add(ChartFormat2.aehg, BinaryKeyProvider.bmne);
		NameToFunctionId.Add(ChartFormat2.aehh, BinaryKeyProvider.bmmv);
		NameToFunctionId.Add(ChartFormat2.aehj, BinaryKeyProvider.bmnc);
		NameToFunctionId.Add(ChartFormat2.aehi, BinaryKeyProvider.bmne);
		NameToFunctionId.Add(WellKnownNames.Name57, BinaryKeyProvider.bmmt);
		NameToFunctionId.Add(WellKnownNames.Name55, WellKnownNames.Name53);
		NameToFunctionId.Add(CipherFamily.bhyo, BinaryKeyProvider.bmnd);
		NameToFunctionId.Add(CipherFamily.bhyp, BinaryKeyProvider.bmne);
		NameToFunctionId.Add(CipherFamily.bhyq, BinaryKeyProvider.bmnd);
		NameToFunctionId.Add(CipherFamily.bhyr, BinaryKeyProvider.bmne);
		NameToFunctionId.Add(FlagMembers.xku, BinaryKeyProvider.bmmv);
		NameToFunctionId.Add(ChartRecordKeys.ChartKey084, BinaryKeyProvider.bmmt);

		// Several names can point at one identifier; BinaryKeyProvider.bmmx and bmmy each receive
		// six names in this block. The name strings are used only as lookup keys.
		NameToFunction.Add(StringTable.xjd(-301426713), CoreMembers.bzrx);
		NameToFunction.Add(StringTable.xjd(-301765538), BinaryKeyProvider.bmmw);
		NameToFunction.Add(StringTable.xjd(-301426693), BinaryKeyProvider.bmmt);
		NameToFunction.Add(StringTable.xjd(-301765560), BinaryKeyProvider.bmmu);
		NameToFunction.Add(StringTable.xjd(-301426699), BinaryKeyProvider.bmmv);
		NameToFunction.Add(StringTable.xjd(-301827552), BinaryKeyProvider.bmmx);
		NameToFunction.Add(StringTable.xjd(-301844545), BinaryKeyProvider.bmmx);
		NameToFunction.Add(StringTable.xjd(-301827562), BinaryKeyProvider.bmmx);
		NameToFunction.Add(StringTable.xjd(-301827461), BinaryKeyProvider.bmmy);
		NameToFunction.Add(StringTable.xjd(-301844563), BinaryKeyProvider.bmmy);
		NameToFunction.Add(StringTable.xjd(-301827479), BinaryKeyProvider.bmmy);
		NameToFunction.Add(StringTable.xjd(-301380311), CoreMembers.bzrx);
		NameToFunction.Add(StringTable.xjd(-301777323), BinaryKeyProvider.bmmw);
		NameToFunction.Add(StringTable.xjd(-301380314), BinaryKeyProvider.bmmt);
		NameToFunction.Add(StringTable.xjd(-301777318), BinaryKeyProvider.bmmu);
		NameToFunction.Add(StringTable.xjd(-301426882), BinaryKeyProvider.bmmv);
		NameToFunction.Add(StringTable.xjd(-301827490), BinaryKeyProvider.bmmx);
		NameToFunction.Add(StringTable.xjd(-301827507), BinaryKeyProvider.bmmx);
		NameToFunction.Add(StringTable.xjd(-301764802), BinaryKeyProvider.bmmx);
		NameToFunction.Add(StringTable.xjd(-301827140), BinaryKeyProvider.bmmy);
		NameToFunction.Add(StringTable.xjd(-301827165), BinaryKeyProvider.bmmy);
		NameToFunction.Add(StringTable.xjd(-301764820), BinaryKeyProvider.bmmy);
		NameToFunction.Add(StringTable.xjd(-301777005), BinaryKeyProvider.bmmz);
		NameToFunction.Add(StringTable.xjd(-301777344), BinaryKeyProvider.bmna);
		NameToFunction.Add(StringTable.xjd(-301776975), BinaryKeyProvider.bmnb);
		NameToFunction.Add(StringTable.xjd(-301776990), BinaryKeyProvider.bmnc);
		NameToFunction.Add(StringTable.xjd(-301764634), BinaryKeyProvider.bmnd);
		NameToFunction.Add(StringTable.xjd(-301764649), BinaryKeyProvider.bmne);
		NameToFunction.Add(StringTable.xjd(-301827182), BinaryKeyProvider.bmnd);
		NameToFunction.Add(StringTable.xjd(-301827198), BinaryKeyProvider.bmne);
		NameToFunction.Add(StringTable.xjd(-301764772), PropertyKeys.bysa);
		NameToFunction.Add(StringTable.xjd(-301765459), FontFormat.bybv);
		NameToFunction.Add(StringTable.xjd(-301765389), FontFormat.bybw);
		NameToFunction.Add(StringTable.xjd(-301777300), ChartRecordKeys.ChartKey035);
		NameToFunction.Add(StringTable.xjd(-301764672), ChartRecordKeys.ChartKey036);
		NameToFunction.Add(StringTable.xjd(-301380335), ChartRecordKeys.mix);
		NameToFunction.Add(StringTable.xjd(-301764851), ShapeKeyTree.SecondGroupSecondKey);
		NameToFunction.Add(StringTable.xjd(-301777284), ShapeKeyTree.SecondGroupFirstKey);
		NameToFunction.Add(StringTable.xjd(-301764739), ShapeKeyTree.SecondGroupThirdKey);
		// WellKnownNames.Name53 gets no pre-built wrapper below, so resolving this name builds a
		// new FunctionWrapper on each call.
		NameToFunction.Add(StringTable.xjd(-301765569), WellKnownNames.Name53);

		// Registers 22 pre-built wrappers, and any identifier not among them resolves to a fresh
		// wrapper instead. The second argument only decides whether the wrapper receives
		// ByteBufferFactory.Instance or null.
		NewInstance(CoreMembers.bzrx, true);
		NewInstance(BinaryKeyProvider.bmmw, false);
		NewInstance(BinaryKeyProvider.bmmt, false);
		NewInstance(BinaryKeyProvider.bmmu, false);
		NewInstance(BinaryKeyProvider.bmmv, false);
		NewInstance(BinaryKeyProvider.bmmx, false);
		NewInstance(BinaryKeyProvider.bmmy, false);
		NewInstance(BinaryKeyProvider.bmmz, false);
		NewInstance(BinaryKeyProvider.bmna, false);
		NewInstance(BinaryKeyProvider.bmnb, false);
		NewInstance(BinaryKeyProvider.bmnc, false);
		NewInstance(BinaryKeyProvider.bmnd, false);
		NewInstance(BinaryKeyProvider.bmne, false);
		NewInstance(PropertyKeys.bysa, true);
		NewInstance(FontFormat.bybv, false);
		NewInstance(FontFormat.bybw, false);
		NewInstance(ChartRecordKeys.ChartKey035, true);
		NewInstance(ChartRecordKeys.ChartKey036, true);
		NewInstance(ChartRecordKeys.mix, true);
		NewInstance(ShapeKeyTree.SecondGroupSecondKey, true);
		NewInstance(ShapeKeyTree.SecondGroupFirstKey, true);
		NewInstance(ShapeKeyTree.SecondGroupThirdKey, true);

		// Each AlgorithmId2 entry with a non-null secondary key adds primary → secondary, and
		// entries without one are skipped. A primary key that already appears among the fixed
		// entries, or appears twice across these loops, makes Add throw during type
		// initialization.
		foreach (AlgorithmId2 latexFunc in AlgorithmId2.ByName.Values)
		{
			ObjectIdentifier family = latexFunc.GetSecondaryKey();
			if (family != null)
			{
				NameToFunctionId.Add(latexFunc.GetPrimaryKey(), family);
			}
		}

		// The same rule applies here: bphy() gives the key and bphz() the family, and entries
		// whose bphz() is null are left out.
		foreach (ExtendedFormatTable description in ExtendedFormatTable.bphq.Values)
		{
			ObjectIdentifier family = description.bphz();
			if (family != null)
			{
				NameToFunctionId.Add(description.bphy(), family);
			}
		}
	}

	/// <summary>
	/// 构造函数
	/// </summary>
	private FormatRegistry()
	{
	}

	/// <summary>
	/// Adds one wrapper to Functions: true passes ByteBufferFactory.Instance and false passes null.
	/// A repeated identifier throws, like the other Add calls.
	/// </summary>
	private static void NewInstance(ObjectIdentifier function, bool isArray)
	{
		Functions.Add(function, new FunctionWrapper(function, isArray ? ByteBufferFactory.Instance : null));
	}

	#endregion

	#region 方法

	/// <summary>
	/// Returns the shared wrapper for a registered identifier and otherwise a newly built
	/// FunctionWrapper(id), so two lookups of an unregistered identifier yield two distinct
	/// objects.
	/// </summary>
	public FunctionWrapper Resolve(ObjectIdentifier id)
	{
		if (id == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301827086));
		}
		if (Functions.TryGetValue(id, out FunctionWrapper function))
		{
			return function;
		}
		return new FunctionWrapper(id);
	}

	/// <summary>
	/// Tries the name table before ObjectIdentifier.aush, so a registered name wins over any parse
	/// of the same text, and whichever succeeds hands its identifier to Resolve(ObjectIdentifier).
	/// Returns null when neither yields an identifier. A null name throws from the dictionary
	/// lookup instead of returning null.
	/// </summary>
	public FunctionWrapper Resolve(string name)
	{
		if (NameToFunction.TryGetValue(name, out ObjectIdentifier id) || ObjectIdentifier.aush(name, out id))
		{
			return Resolve(id);
		}

		return null;
	}

	#endregion
}
