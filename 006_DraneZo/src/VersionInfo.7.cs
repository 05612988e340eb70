/// <summary>
/// Adds one member, id 589990625, on top of ModelBase. Reading it returns a MemberProxy bound to
/// this object under a name from the string table, and invoking it returns GetDescription's result.
/// GetDescription builds its text by passing twenty-three string-table entries through
/// RuntimeHelper.creb in a fixed order, several of them more than once, and reads no instance
/// state. Any other id goes to the base class, and Initialize sets nothing up.
/// </summary>
internal sealed class VersionInfo : ModelBase
{
	public VersionInfo()
	{
		Initialize(this);
	}

	protected static void Initialize(VersionInfo _this)
	{
	}

	public string GetDescription()
	{
		string text = StringTable.gqox(-1694563235);
		text = RuntimeHelper.creb(text, StringTable.gqox(-1694550948));
		text = RuntimeHelper.creb(text, StringTable.gqox(-1694553563));
		text = RuntimeHelper.creb(text, StringTable.gqox(-1694551538));
		text = RuntimeHelper.creb(text, StringTable.gqox(-1694551486));
		text = RuntimeHelper.creb(text, StringTable.gqox(-1694551120));
		text = RuntimeHelper.creb(text, StringTable.gqox(-1694551050));
		text = RuntimeHelper.creb(text, StringTable.gqox(-1694551067));
		text = RuntimeHelper.creb(text, StringTable.gqox(-1694551079));
		text = RuntimeHelper.creb(text, StringTable.gqox(-1694551098));
		text = RuntimeHelper.creb(text, StringTable.gqox(-1694563306));
		text = RuntimeHelper.creb(text, StringTable.gqox(-1694553483));
		text = RuntimeHelper.creb(text, StringTable.gqox(-1694553503));
		text = RuntimeHelper.creb(text, StringTable.gqox(-1694551538));
		text = RuntimeHelper.creb(text, StringTable.gqox(-1694551486));
		text = RuntimeHelper.creb(text, StringTable.gqox(-1694551120));
		text = RuntimeHelper.creb(text, StringTable.gqox(-1694551050));
		text = RuntimeHelper.creb(text, StringTable.gqox(-1694551067));
		text = RuntimeHelper.creb(text, StringTable.gqox(-1694551192));
		text = RuntimeHelper.creb(text, StringTable.gqox(-1694551098));
		text = RuntimeHelper.creb(text, StringTable.gqox(-1694563306));
		text = RuntimeHelper.creb(text, StringTable.gqox(-1694553483));
		text = RuntimeHelper.creb(text, StringTable.gqox(-1694553180));
		return text;
	}

	public override object GetObjectProperty(string strName, int nMemeberID, bool bUnknownParam, bool bIsCreatable, bool bDeclOnly)
	{
		if (nMemeberID == 589990625)
		{
			return new MemberProxy(this,
				StringTable.gqox(-1694548940),
				589990625);
		}
		return base.GetObjectProperty(strName, nMemeberID, bUnknownParam, bIsCreatable, bDeclOnly);
	}

	public override object InvokeMethod(string strName, int nMemeberID, object[] Args)
	{
		if (nMemeberID == 589990625)
		{
			return GetDescription();
		}
		return base.InvokeMethod(strName, nMemeberID, Args);
	}
}
