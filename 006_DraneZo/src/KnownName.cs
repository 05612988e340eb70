/*
 * Defines a closed set of fourteen named entries. Each entry carries a label, an alias and an
 * optional flag. The static constructor builds all of them from string-table entries and collects
 * them into one list. GetAll returns that list. The constructor is private, so the fourteen static
 * fields are the only instances.
 */
using System.Collections.Generic;

internal sealed class KnownName
{
	public static KnownName Option01;

	public static KnownName Option02;

	public static KnownName Option03;

	public static KnownName Option04;

	public static KnownName Option05;

	public static KnownName Option06;

	public static KnownName Option07;

	public static KnownName Option08;

	public static KnownName Option09;

	public static KnownName Option10;

	public static KnownName Option11;

	public static KnownName Option12;

	public static KnownName Option13;

	public static KnownName Option14;

	private readonly string label;

	private readonly bool optional;

	private readonly string alias;

	/// <summary>
	/// Holds the fourteen entries in Option01 to Option14 order. GetAll enumerates them in that
	/// order.
	/// </summary>
	private static List<KnownName> all;

	static KnownName()
	{
		// The arguments are label, alias and optional, in that order. Seven entries are optional
		// (02, 03, 05, 08, 10, 13 and 14); the other seven are not.
		Option01 = new KnownName(StringTable2.GetString2(2121426647), StringTable2.GetString2(2121089700), optional: false);
		Option02 = new KnownName(StringTable2.GetString2(2121089709), StringTable2.GetString2(2122251957), optional: true);
		Option03 = new KnownName(StringTable2.GetString2(2121089686), StringTable2.GetString2(2121111841), optional: true);
		Option04 = new KnownName(StringTable2.GetString2(2121783837), StringTable2.GetString2(2122247979), optional: false);
		Option05 = new KnownName(StringTable2.GetString2(2122304825), StringTable2.GetString2(2121113145), optional: true);
		Option06 = new KnownName(StringTable2.GetString2(2122028891), StringTable2.GetString2(2121111656), optional: false);
		Option07 = new KnownName(StringTable2.GetString2(2121089695), StringTable2.GetString2(2121089672), optional: false);
		Option08 = new KnownName(StringTable2.GetString2(2121089777), StringTable2.GetString2(2121112101), optional: true);
		Option09 = new KnownName(StringTable2.GetString2(2121089786), StringTable2.GetString2(2121112919), optional: false);
		Option10 = new KnownName(StringTable2.GetString2(2122304816), StringTable2.GetString2(2121089763), optional: true);
		Option11 = new KnownName(StringTable2.GetString2(2121089772), StringTable2.GetString2(2121109879), optional: false);
		Option12 = new KnownName(StringTable2.GetString2(2121172584), StringTable2.GetString2(2122252041), optional: false);
		Option13 = new KnownName(StringTable2.GetString2(2122058003), StringTable2.GetString2(2121089749), optional: true);
		Option14 = new KnownName(StringTable2.GetString2(2121089758), StringTable2.GetString2(2121111633), optional: true);
		// The list is filled only after every field is assigned, so it never holds a null entry.
		all = new List<KnownName>();
		all.Add(Option01);
		all.Add(Option02);
		all.Add(Option03);
		all.Add(Option04);
		all.Add(Option05);
		all.Add(Option06);
		all.Add(Option07);
		all.Add(Option08);
		all.Add(Option09);
		all.Add(Option10);
		all.Add(Option11);
		all.Add(Option12);
		all.Add(Option13);
		all.Add(Option14);
	}

	/// <summary>
	/// The parameter order (label, alias, optional) differs from the field declaration order.
	/// Callers pass arguments in the parameter order.
	/// </summary>
	private KnownName(string label, string alias, bool optional)
	{
		this.label = label;
		this.alias = alias;
		this.optional = optional;
	}

	public static IEnumerable<KnownName> GetAll()
	{
		// Each call returns the same list instance rather than a copy.
		return all;
	}

	public string GetLabel()
	{
		return label;
	}

	public string GetAlias()
	{
		return alias;
	}

	public bool IsOptional()
	{
		return optional;
	}
}
