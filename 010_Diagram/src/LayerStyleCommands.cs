/// <summary>
/// Drives processing for a NodeContext3. OnProcess moves a title value between the source and the
/// context, and OnEnd reads tokens one at a time and hands each recognised token to a reader built
/// over one of the context's collections. Four keys are involved: RegisterCommandKeys registers
/// each of them with one invoker, and OnEnd compares against the same four keys, so both lists must
/// change together.
/// </summary>
internal sealed class LayerStyleCommands : ProcessorBase
{
	private NodeContext3 context;

	public LayerStyleCommands(NodeContext3 context, DisposableBase owner) : base(context.GetContext(), owner)
	{
		this.context = context;
	}

	protected override void OnProcess()
	{
		context.SetTitle(GetSource().dsr(StringTable.GetString2(-231423706), context.GetTitle()));
	}

	protected override void OnEnd()
	{
		TokenReader reader = new TokenReader();
		reader.ooh(string.Empty);
		while (source.dsr(reader, GetOwner().wom()))
		{
			// Tokens that match none of the four keys are ignored, and the loop ends when
			// source.dsr returns false.
			if (reader.ooh() == StringTable.GetString2(-231413604))
			{
				ApplyOutline();
			}
			else if (reader.ooh() == StringTable.GetString2(-231413905))
			{
				ApplyShadow();
			}
			else if (reader.ooh() == StringTable.GetString2(-231413896))
			{
				ApplyFill();
			}
			else if (reader.ooh() == StringTable.GetString2(-231413947))
			{
				ApplyText();
			}
		}
	}

	protected void RegisterCommandKeys()
	{
		HandlerRegistry outlineRegistry = GetOptions();
		string outlineKey = StringTable.GetString2(-231413604);
		MethodInvoker[] outlineInvokers = new MethodInvoker[1];
		outlineInvokers[0] = new MethodInvoker(this, StringTable.GetString2(-231413934));
		outlineRegistry.Register(outlineKey, outlineInvokers);
		HandlerRegistry shadowRegistry = GetOptions();
		string shadowKey = StringTable.GetString2(-231413905);
		MethodInvoker[] shadowInvokers = new MethodInvoker[1];
		shadowInvokers[0] = new MethodInvoker(this, StringTable.GetString2(-231413959));
		shadowRegistry.Register(shadowKey, shadowInvokers);
		HandlerRegistry fillRegistry = GetOptions();
		string fillKey = StringTable.GetString2(-231413896);
		MethodInvoker[] fillInvokers = new MethodInvoker[1];
		fillInvokers[0] = new MethodInvoker(this, StringTable.GetString2(-231414016));
		fillRegistry.Register(fillKey, fillInvokers);
		HandlerRegistry textRegistry = GetOptions();
		string textKey = StringTable.GetString2(-231413947);
		MethodInvoker[] textInvokers = new MethodInvoker[1];
		textInvokers[0] = new MethodInvoker(this, StringTable.GetString2(-231413783));
		textRegistry.Register(textKey, textInvokers);
	}

	/// <summary>
	/// ApplyOutline and ApplyText both run a SheetReader and differ only in the context collection
	/// they pass, GetIds versus GetSharedIds.
	/// </summary>
	public void ApplyOutline()
	{
		new SheetReader(context.GetIds(), GetSource()).Run();
	}

	public void ApplyText()
	{
		new SheetReader(context.GetSharedIds(), GetSource()).Run();
	}

	public void ApplyShadow()
	{
		// Each Apply method builds a fresh reader over the current source and runs it at once, and
		// none of them keeps state on this object.
		new asn(context.GetNames(), GetSource()).Run();
	}

	public void ApplyFill()
	{
		new ShapeTextHandler(context.GetRefs(), GetSource()).Run();
	}
}
