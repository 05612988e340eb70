/// <summary>
/// Fills FunctionNameProvider's 38 name slots, NameText01 through NameText38, each by returning the
/// string that StringTable.xjd yields for one fixed key. No state is kept and nothing is cached, so
/// each call repeats the lookup. Which key backs which slot is decided here alone.
/// </summary>
internal sealed class NameTable2 : FunctionNameProvider
{
	/// <summary>
	/// Each override takes no input and has no branches, so a slot's text changes only if its key
	/// here or the table behind xjd changes.
	/// </summary>
	internal override string NameText01()
	{
		return StringTable.xjd(-301086727);
	}

	internal override string NameText02()
	{
		return StringTable.xjd(-301295324);
	}

	internal override string NameText03()
	{
		return StringTable.xjd(-301086949);
	}

	internal override string NameText04()
	{
		return StringTable.xjd(-301380635);
	}

	internal override string NameText05()
	{
		return StringTable.xjd(-301101801);
	}

	internal override string NameText06()
	{
		return StringTable.xjd(-301104405);
	}

	internal override string NameText07()
	{
		return StringTable.xjd(-301091200);
	}

	internal override string NameText08()
	{
		return StringTable.xjd(-301092570);
	}

	internal override string NameText09()
	{
		return StringTable.xjd(-301091220);
	}

	internal override string NameText10()
	{
		return StringTable.xjd(-301090950);
	}

	internal override string NameText11()
	{
		return StringTable.xjd(-301090868);
	}

	internal override string NameText12()
	{
		return StringTable.xjd(-301102106);
	}

	internal override string NameText13()
	{
		return StringTable.xjd(-301086905);
	}

	internal override string NameText14()
	{
		return StringTable.xjd(-301087505);
	}

	internal override string NameText15()
	{
		return StringTable.xjd(-301087715);
	}

	internal override string NameText16()
	{
		return StringTable.xjd(-301091458);
	}

	internal override string NameText17()
	{
		return StringTable.xjd(-301102574);
	}

	internal override string NameText18()
	{
		return StringTable.xjd(-301077916);
	}

	internal override string NameText19()
	{
		return StringTable.xjd(-301077776);
	}

	internal override string NameText20()
	{
		return StringTable.xjd(-301431865);
	}

	internal override string NameText21()
	{
		return StringTable.xjd(-301087301);
	}

	internal override string NameText22()
	{
		return StringTable.xjd(-301432661);
	}

	internal override string NameText23()
	{
		return StringTable.xjd(-301087249);
	}

	internal override string NameText24()
	{
		return StringTable.xjd(-301077619);
	}

	internal override string NameText25()
	{
		return StringTable.xjd(-301087457);
	}

	internal override string NameText26()
	{
		return StringTable.xjd(-301104547);
	}

	internal override string NameText27()
	{
		return StringTable.xjd(-301090106);
	}

	internal override string NameText28()
	{
		return StringTable.xjd(-301087411);
	}

	internal override string NameText29()
	{
		return StringTable.xjd(-301091739);
	}

	internal override string NameText30()
	{
		return StringTable.xjd(-301081879);
	}

	internal override string NameText31()
	{
		return StringTable.xjd(-301091697);
	}

	internal override string NameText32()
	{
		return StringTable.xjd(-301089112);
	}

	internal override string NameText33()
	{
		return StringTable.xjd(-301082081);
	}

	internal override string NameText34()
	{
		return StringTable.xjd(-301082043);
	}

	internal override string NameText35()
	{
		return StringTable.xjd(-301081623);
	}

	internal override string NameText36()
	{
		return StringTable.xjd(-301081833);
	}

	internal override string NameText37()
	{
		return StringTable.xjd(-301377729);
	}

	internal override string NameText38()
	{
		// NameText38 is the last slot; a new slot also needs a matching abstract or virtual member
		// on FunctionNameProvider to override.
		return StringTable.xjd(-301103025);
	}
}
