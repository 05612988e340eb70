/// <summary>
/// Provides access to the Infinite Line shape element properties.
/// </summary>
internal sealed class InfiniteLineSerializer : ProcessingHandler
{
	/// <summary>
	/// The InfiniteLine whose cells are filled by OnEnd and whose IX and Del are set by OnProcess.
	/// </summary>
	private Aspose.Diagram.InfiniteLine node;

	public InfiniteLineSerializer(Aspose.Diagram.InfiniteLine el, DisposableBase h)
		: base(el.__nb8570371d9e171c0af5c0cd1(), h)
	{
		node = el;
	}

	#region ReadSection Implementation
	/// <summary>
	/// Reads tokens from the source until dst returns false. Each token's name selects one of four
	/// cells, and the matching Write method applies it; names that match none are skipped.
	/// </summary>
	protected override void OnEnd()
	{
		TokenReader token = new TokenReader();
		token.ooh(string.Empty);
		while (source.dst(token, StringTable.GetString2(-231419251)))
		{
			string trg = token.ooh();
			if (trg == StringTable.GetString2(-231420291))
				WriteX();
			else if (trg == StringTable.GetString2(-231420323))
				WriteY();
			else if (trg == StringTable.GetString2(-231420797))
				WriteA();
			else if (trg == StringTable.GetString2(-231412290))
				WriteB();
		}
	}
	/// <summary>
	/// Registers the same four cell names used in OnEnd, each with a MethodInvoker named by a table
	/// string. The two lists must stay in step when a cell is added.
	/// </summary>
	protected void RegisterFields()
	{
		GetOptions().Register(StringTable.GetString2(-231420291), new MethodInvoker[] {
			new MethodInvoker(this, StringTable.GetString2(-231420299)) });
		GetOptions().Register(StringTable.GetString2(-231420323), new MethodInvoker[] {
			new MethodInvoker(this, StringTable.GetString2(-231420331)) });
		GetOptions().Register(StringTable.GetString2(-231420797), new MethodInvoker[] {
			new MethodInvoker(this, StringTable.GetString2(-231420773)) });
		GetOptions().Register(StringTable.GetString2(-231412290), new MethodInvoker[] {
			new MethodInvoker(this, StringTable.GetString2(-231451084)) });
	}
	#endregion ReadSection Implementation

	#region WriteSection Implementation
	protected override void OnProcess()
	{
		// The current IX and Del values are passed into dsr along with each attribute name.
		node.IX = GetSource().dsr(StringTable.GetString2(-231419198), node.IX);
		node.Del = GetSource().dsr(StringTable.GetString2(-231419205), node.Del);
	}
	/// <summary>
	/// Each Write method hands one cell of the node to ApplyValue.
	/// </summary>
	public void WriteX()
	{
		ApplyValue(node.X);
	}
	public void WriteY()
	{
		ApplyValue(node.Y);
	}
	public void WriteA()
	{
		ApplyValue(node.A);
	}
	public void WriteB()
	{
		ApplyValue(node.B);
	}
	#endregion WriteSection Implementation
}	// class InfiniteLineSerializer
