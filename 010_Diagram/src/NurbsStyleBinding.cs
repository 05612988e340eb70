/*
 * Binds a NURBSTo to a ProcessingHandler. OnProcess reads its IX and Del attributes, and OnEnd
 * walks the child tokens and routes each recognised one to ApplyValue on the matching NURBSTo
 * value. Seven keys map to X, Y, A, B, C, D and E. RegisterCommandKeys registers one invoker for
 * each of the same seven keys, so the key lists in both methods must change together.
 */
using Aspose.Diagram;

internal sealed class NurbsStyleBinding : ProcessingHandler
{
	/// <summary>
	/// The bound element; OnProcess and every Apply method read or write its members.
	/// </summary>
	private NURBSTo nurbs;

	public NurbsStyleBinding(NURBSTo nurbs, DisposableBase owner) : base(nurbs.__nb8570371d9e171c0af5c0cd1(), owner)
	{
		this.nurbs = nurbs;
	}

	protected override void OnEnd()
	{
		TokenReader reader = new TokenReader();
		reader.ooh(string.Empty);
		// Loops while source.dst finds another token under the fixed key; a token that matches
		// none of the seven keys is skipped.
		while (source.dst(reader, StringTable.GetString2(-231419251)))
		{
			if (reader.ooh() == StringTable.GetString2(-231420291))
			{
				ApplyX();
			}
			else if (reader.ooh() == StringTable.GetString2(-231420323))
			{
				ApplyY();
			}
			else if (reader.ooh() == StringTable.GetString2(-231420797))
			{
				ApplyA();
			}
			else if (reader.ooh() == StringTable.GetString2(-231412290))
			{
				ApplyB();
			}
			else if (reader.ooh() == StringTable.GetString2(-231422198))
			{
				ApplyC();
			}
			else if (reader.ooh() == StringTable.GetString2(-231421462))
			{
				ApplyD();
			}
			else if (reader.ooh() == StringTable.GetString2(-231412528))
			{
				ApplyE();
			}
		}
	}

	/// <summary>
	/// Registration order matches the dispatch order in OnEnd: X, Y, A, B, C, D, E.
	/// </summary>
	protected void RegisterCommandKeys()
	{
		HandlerRegistry xRegistry = GetOptions();
		string xKey = StringTable.GetString2(-231420291);
		MethodInvoker[] xInvokers = new MethodInvoker[1];
		xInvokers[0] = new MethodInvoker(this, StringTable.GetString2(-231420299));
		xRegistry.Register(xKey, xInvokers);
		HandlerRegistry yRegistry = GetOptions();
		string yKey = StringTable.GetString2(-231420323);
		MethodInvoker[] yInvokers = new MethodInvoker[1];
		yInvokers[0] = new MethodInvoker(this, StringTable.GetString2(-231420331));
		yRegistry.Register(yKey, yInvokers);
		HandlerRegistry aRegistry = GetOptions();
		string aKey = StringTable.GetString2(-231420797);
		MethodInvoker[] aInvokers = new MethodInvoker[1];
		aInvokers[0] = new MethodInvoker(this, StringTable.GetString2(-231420773));
		aRegistry.Register(aKey, aInvokers);
		HandlerRegistry bRegistry = GetOptions();
		string bKey = StringTable.GetString2(-231412290);
		MethodInvoker[] bInvokers = new MethodInvoker[1];
		bInvokers[0] = new MethodInvoker(this, StringTable.GetString2(-231451084));
		bRegistry.Register(bKey, bInvokers);
		HandlerRegistry cRegistry = GetOptions();
		string cKey = StringTable.GetString2(-231422198);
		MethodInvoker[] cInvokers = new MethodInvoker[1];
		cInvokers[0] = new MethodInvoker(this, StringTable.GetString2(-231451128));
		cRegistry.Register(cKey, cInvokers);
		HandlerRegistry dRegistry = GetOptions();
		string dKey = StringTable.GetString2(-231421462);
		MethodInvoker[] dInvokers = new MethodInvoker[1];
		dInvokers[0] = new MethodInvoker(this, StringTable.GetString2(-231451108));
		dRegistry.Register(dKey, dInvokers);
		HandlerRegistry eRegistry = GetOptions();
		string eKey = StringTable.GetString2(-231412528);
		MethodInvoker[] eInvokers = new MethodInvoker[1];
		eInvokers[0] = new MethodInvoker(this, StringTable.GetString2(-231385408));
		eRegistry.Register(eKey, eInvokers);
	}

	protected override void OnProcess()
	{
		// IX and Del are overwritten with what dsr returns, with the current value given as its
		// second argument.
		nurbs.IX = GetSource().dsr(StringTable.GetString2(-231419198), nurbs.IX);
		nurbs.Del = GetSource().dsr(StringTable.GetString2(-231419205), nurbs.Del);
	}

	/// <summary>
	/// Each Apply method forwards one NURBSTo value to the inherited ApplyValue; they differ only
	/// in which value they pass.
	/// </summary>
	public void ApplyX()
	{
		ApplyValue(nurbs.X);
	}

	public void ApplyY()
	{
		ApplyValue(nurbs.Y);
	}

	public void ApplyA()
	{
		ApplyValue(nurbs.A);
	}

	public void ApplyB()
	{
		ApplyValue(nurbs.B);
	}

	public void ApplyC()
	{
		ApplyValue(nurbs.C);
	}

	public void ApplyD()
	{
		ApplyValue(nurbs.D);
	}

	public void ApplyE()
	{
		ApplyValue(nurbs.E);
	}
}
