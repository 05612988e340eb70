/*
 * Fills FunctionNameProvider's thirty-eight localized-name slots, each with the string
 * StringTable.xjd gives for one fixed key. The class keeps no fields, so every call repeats the
 * lookup and its result depends only on that key.
 */
using System.Runtime.CompilerServices;
using Aspose.Cells;

internal sealed class FunctionNameTable : FunctionNameProvider
{
	/// <summary>
	/// SpecialName on each override only marks the method for tools and compilers; it does not
	/// change what the lookup returns.
	/// </summary>
	[SpecialName]
	internal override string LocalizedName01()
	{
		// To change the name a slot returns, change the key in that slot; keys are not sequential
		// across slots, so no slot's key can be inferred from its neighbours.
		return StringTable.xjd(-301108663);
	}

	[SpecialName]
	internal override string LocalizedName02()
	{
		return StringTable.xjd(-301295324);
	}

	[SpecialName]
	internal override string LocalizedName03()
	{
		return StringTable.xjd(-301108232);
	}

	[SpecialName]
	internal override string LocalizedName04()
	{
		return StringTable.xjd(-301101517);
	}

	[SpecialName]
	internal override string LocalizedName05()
	{
		return StringTable.xjd(-301104449);
	}

	[SpecialName]
	internal override string LocalizedName06()
	{
		return StringTable.xjd(-301104614);
	}

	[SpecialName]
	internal override string LocalizedName07()
	{
		return StringTable.xjd(-301091276);
	}

	[SpecialName]
	internal override string LocalizedName08()
	{
		return StringTable.xjd(-301092535);
	}

	[SpecialName]
	internal override string LocalizedName09()
	{
		return StringTable.xjd(-301090922);
	}

	[SpecialName]
	internal override string LocalizedName10()
	{
		return StringTable.xjd(-301090950);
	}

	[SpecialName]
	internal override string LocalizedName11()
	{
		return StringTable.xjd(-301175091);
	}

	[SpecialName]
	internal override string LocalizedName12()
	{
		return StringTable.xjd(-301175174);
	}

	[SpecialName]
	internal override string LocalizedName13()
	{
		return StringTable.xjd(-301150599);
	}

	[SpecialName]
	internal override string LocalizedName14()
	{
		return StringTable.xjd(-301174850);
	}

	[SpecialName]
	internal override string LocalizedName15()
	{
		return StringTable.xjd(-301174800);
	}

	[SpecialName]
	internal override string LocalizedName16()
	{
		return StringTable.xjd(-301102370);
	}

	[SpecialName]
	internal override string LocalizedName17()
	{
		return StringTable.xjd(-301102521);
	}

	[SpecialName]
	internal override string LocalizedName18()
	{
		return StringTable.xjd(-301175006);
	}

	[SpecialName]
	internal override string LocalizedName19()
	{
		return StringTable.xjd(-301174945);
	}

	[SpecialName]
	internal override string LocalizedName20()
	{
		// Slots 20 and 22 take their keys from a different numeric range than the slots around
		// them; each key is used exactly as written.
		return StringTable.xjd(-301431945);
	}

	[SpecialName]
	internal override string LocalizedName21()
	{
		return StringTable.xjd(-301175672);
	}

	[SpecialName]
	internal override string LocalizedName22()
	{
		return StringTable.xjd(-301432609);
	}

	[SpecialName]
	internal override string LocalizedName23()
	{
		return StringTable.xjd(-301175616);
	}

	[SpecialName]
	internal override string LocalizedName24()
	{
		return StringTable.xjd(-301175804);
	}

	[SpecialName]
	internal override string LocalizedName25()
	{
		return StringTable.xjd(-301175364);
	}

	[SpecialName]
	internal override string LocalizedName26()
	{
		return StringTable.xjd(-301104249);
	}

	[SpecialName]
	internal override string LocalizedName27()
	{
		return StringTable.xjd(-301090201);
	}

	[SpecialName]
	internal override string LocalizedName28()
	{
		return StringTable.xjd(-301152811);
	}

	[SpecialName]
	internal override string LocalizedName29()
	{
		return StringTable.xjd(-301091385);
	}

	[SpecialName]
	internal override string LocalizedName30()
	{
		return StringTable.xjd(-301175306);
	}

	[SpecialName]
	internal override string LocalizedName31()
	{
		return StringTable.xjd(-301091788);
	}

	[SpecialName]
	internal override string LocalizedName32()
	{
		return StringTable.xjd(-301091448);
	}

	[SpecialName]
	internal override string LocalizedName33()
	{
		return StringTable.xjd(-301175512);
	}

	[SpecialName]
	internal override string LocalizedName34()
	{
		return StringTable.xjd(-301175462);
	}

	[SpecialName]
	internal override string LocalizedName35()
	{
		return StringTable.xjd(-301178222);
	}

	[SpecialName]
	internal override string LocalizedName36()
	{
		return StringTable.xjd(-301178164);
	}

	[SpecialName]
	internal override string LocalizedName37()
	{
		return StringTable.xjd(-301103081);
	}

	[SpecialName]
	internal override string LocalizedName38()
	{
		return StringTable.xjd(-301102602);
	}
}
