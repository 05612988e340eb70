/// <summary>
/// Turns tokens into page navigation. OnEnd reads tokens from the owner's input. A token equal to
/// one of two table strings runs a ShapeSheetHandler on the context's primary or secondary object.
/// RegisterHandlers binds the same two strings to invokers in the options registry.
/// </summary>
internal sealed class ActionHandler : ProcessorBase
{
	private ObjectContext context;
	public ActionHandler(ObjectContext e, DisposableBase f) : base(e.GetRoot(), f)
	{
		context = e;
	}
	protected override void OnEnd()
	{
		TokenReader token = new TokenReader();
		token.ooh(string.Empty);
		// The loop runs while dsr yields another token, and tokens matching neither string are
		// skipped.
		while (ReaderHelper.dsr(token, GetOwner().wom()))
		{
			if (token.ooh() == StringTable.GetString2(-231446300))
			{
				this.NavigateNext();
			}
			else if (token.ooh() == StringTable.GetString2(-231446283))
			{
				this.NavigatePrevious();
			}
		}
	}

	protected void RegisterHandlers()
	{
		{
			HandlerRegistry nextRegistry = GetOptions();
			nextRegistry.Register(StringTable.GetString2(-231446300), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231446305)) });
		}
		{
			HandlerRegistry previousRegistry = GetOptions();
			previousRegistry.Register(StringTable.GetString2(-231446283), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231446364)) });
		}
	}

	/// <summary>
	/// Next and previous differ only in which context object goes to the handler along with the
	/// source.
	/// </summary>
	public void NavigateNext()
	{
		new ShapeSheetHandler(context.Primary(), GetSource()).Run();
	}
	
	public void NavigatePrevious()
	{
		new ShapeSheetHandler(context.Secondary(), GetSource()).Run();
	}
}
