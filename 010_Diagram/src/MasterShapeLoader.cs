/// <summary>
/// Fills a Master from a reader-based source. OnProcess reads thirteen attributes through
/// GetSource().dsr, passing each property's current value as the second argument; the two enum
/// properties travel as int and are cast back. OnEnd walks tokens with ReaderHelper.dsr over
/// GetOwner().wom() and dispatches three string-table names to LoadPageSheet, LoadName or LoadIcon,
/// skipping other names. RegisterHandlers records the same three names as MethodInvoker entries on
/// this object. LoadPageSheet runs a PageSheetWriter3 over the master's PageSheet, and LoadIcon
/// stores dta().
/// </summary>
internal sealed class MasterShapeLoader : ProcessorBase
{
	private Aspose.Diagram.Master master;
	private Aspose.Diagram.Diagram diagram;
	public MasterShapeLoader(Aspose.Diagram.Diagram e, Aspose.Diagram.Master f, DisposableBase i) : base(f.aeii(), i)
	{
		master = f;
		diagram = e;
	}

	protected override void OnEnd()
	{
		TokenReader e = new TokenReader();
		e.ooh(string.Empty);
		while (ReaderHelper.dsr(e, GetOwner().wom()))
		{
			if (e.ooh() == StringTable.GetString2(-231364675))
			{
				LoadPageSheet();
			}
			else
			{
				if (e.ooh() == StringTable.GetString2(-231434598))
				{
					LoadName();
				}
				else
				{
					if (e.ooh() == StringTable.GetString2(-231364723))
					{
						LoadIcon();
					}
				}
			}
		}
	}

	protected override void OnProcess()
	{
		master.ID = GetSource().dsr(StringTable.GetString2(-231419230), master.ID);
		master.BaseID = GetSource().dsr(StringTable.GetString2(-231364736), master.BaseID);
		master.UniqueID = GetSource().dsr(StringTable.GetString2(-231424819), master.UniqueID);
		master.MatchByName = GetSource().dsr(StringTable.GetString2(-231364715), master.MatchByName);
		master.Name = GetSource().dsr(StringTable.GetString2(-231419173), master.Name);
		master.NameU = GetSource().dsr(StringTable.GetString2(-231419218), master.NameU);
		master.IconSize = (Aspose.Diagram.IconSizeValue)GetSource().dsr(StringTable.GetString2(-231365017), (int)master.IconSize);
		master.PatternFlags = GetSource().dsr(StringTable.GetString2(-231365002), master.PatternFlags);
		master.Prompt = GetSource().dsr(StringTable.GetString2(-231412635), master.Prompt);
		master.Hidden = GetSource().dsr(StringTable.GetString2(-231365055), master.Hidden);
		master.IconUpdate = GetSource().dsr(StringTable.GetString2(-231365034), master.IconUpdate);
		master.AlignName = (Aspose.Diagram.AlignNameValue)GetSource().dsr(StringTable.GetString2(-231365081), (int)master.AlignName);
		master.aeim(GetSource().dsr(StringTable.GetString2(-231365065), master.aeil()));
	}

	protected void RegisterHandlers()
	{
		HandlerRegistry v = GetOptions();
		string @as = StringTable.GetString2(-231364675);
		MethodInvoker[] e = new MethodInvoker[1];
		e[0] = new MethodInvoker(this, StringTable.GetString2(-231365120));
		v.Register(@as, e);
		HandlerRegistry by = GetOptions();
		string ch = StringTable.GetString2(-231434598);
		MethodInvoker[] f = new MethodInvoker[1];
		f[0] = new MethodInvoker(this, StringTable.GetString2(-231434920));
		by.Register(ch, f);
		HandlerRegistry co = GetOptions();
		string @do = StringTable.GetString2(-231364723);
		MethodInvoker[] i = new MethodInvoker[1];
		i[0] = new MethodInvoker(this, StringTable.GetString2(-231364884));
		co.Register(@do, i);
	}

	public void LoadPageSheet()
	{
		new PageSheetWriter3(diagram, master.PageSheet, GetSource()).Run();
	}

	public void LoadIcon()
	{
		master.Icon = GetSource().dta();
	}

	public void LoadName()
	{
		master.aeim(GetSource().dsr(StringTable.GetString2(-231435010), string.Empty));
	}
}
