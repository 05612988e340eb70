/// <summary>
/// Routes string commands to four setters that pass the wrapped XForm1D's BeginX, BeginY, EndX or
/// EndY to the inherited ApplyValue. HandleCommand compares the command with four string-table keys
/// and does nothing on null or on a key it does not know. RegisterCommands registers the same four
/// keys in the options registry. Each key gets one MethodInvoker, built from this instance and
/// another string-table entry. The base is built from e.agkp() and the given DisposableBase, and
/// the XForm1D is kept for the setters.
/// </summary>
internal sealed class LineEndpointHandler : ProcessorBase
{
	private Aspose.Diagram.XForm1D xForm1D;

	public LineEndpointHandler(Aspose.Diagram.XForm1D e, DisposableBase f) : base(e.agkp(), f)
	{
		this.xForm1D = e;
	}

	public void HandleCommand(string e)
	{
		string str;
		if ((str = e) != null)
		{
			if (!(str == StringTable.GetString2(-231413438)))
			{
				if (!(str == StringTable.GetString2(-231413417)))
				{
					if (str == StringTable.GetString2(-231413468))
					{
						this.SetEndX();
						return;
					}
					if (str == StringTable.GetString2(-231413441))
					{
						this.SetEndY();
						return;
					}
				}
				else
				{
					this.SetBeginY();
				}
			}
			else
			{
				this.SetBeginX();
				return;
			}
		}
	}

	protected void RegisterCommands()
	{
		HandlerRegistry registry = this.GetOptions();
		string str = StringTable.GetString2(-231413438);
		MethodInvoker[] invokers = new MethodInvoker[1];
		invokers[0] = new MethodInvoker(this, StringTable.GetString2(-231303566));
		registry.Register(str, invokers);
		HandlerRegistry registry1 = this.GetOptions();
		string str1 = StringTable.GetString2(-231413417);
		MethodInvoker[] invokers1 = new MethodInvoker[1];
		invokers1[0] = new MethodInvoker(this, StringTable.GetString2(-231303613));
		registry1.Register(str1, invokers1);
		HandlerRegistry registry2 = this.GetOptions();
		string str2 = StringTable.GetString2(-231413468);
		MethodInvoker[] invokers2 = new MethodInvoker[1];
		invokers2[0] = new MethodInvoker(this, StringTable.GetString2(-231303636));
		registry2.Register(str2, invokers2);
		HandlerRegistry registry3 = this.GetOptions();
		string str3 = StringTable.GetString2(-231413441);
		MethodInvoker[] invokers3 = new MethodInvoker[1];
		invokers3[0] = new MethodInvoker(this, StringTable.GetString2(-231303645));
		registry3.Register(str3, invokers3);
	}

	public void SetBeginX()
	{
		this.ApplyValue(this.xForm1D.BeginX);
	}

	public void SetBeginY()
	{
		this.ApplyValue(this.xForm1D.BeginY);
	}

	public void SetEndX()
	{
		this.ApplyValue(this.xForm1D.EndX);
	}

	public void SetEndY()
	{
		this.ApplyValue(this.xForm1D.EndY);
	}
}
