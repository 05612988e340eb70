/*
 * Connects a LayerMem to the ElementBase framework. AddEntries registers handlers under one key,
 * ProcessEntries and ApplyDefault pass LayerMember to the inherited fuq, and LoadDeleted and
 * SaveDeleted move the Del value in and out.
 */
using Aspose.Diagram;

internal sealed class LayerMemberBinding : ElementBase
{
	private LayerMem layerMem;

	public LayerMemberBinding(LayerMem layerMem, DisposableBase2 owner) : base(layerMem.aeed(), owner)
	{
		this.layerMem = layerMem;
	}

	protected override void AddEntries()
	{
		// Registers two invokers under the same key that ProcessEntries and ApplyDefault compare
		// against, so these keys must stay identical.
		HandlerRegistry registry = abar();
		string key = StringTable.GetString2(-231455937);
		MethodInvoker[] invokers = new MethodInvoker[2];
		invokers[0] = new MethodInvoker(this, StringTable.GetString2(-231373367));
		invokers[1] = new MethodInvoker(this, StringTable.GetString2(-231373353));
		registry.Register(key, invokers);
	}

	protected override void ProcessEntries()
	{
		TokenReader reader = new TokenReader();
		while (abap().eyo(reader, StringTable.GetString2(-231373318)))
		{
			string name = reader.ooh();
			string current = name;
			// Only tokens whose name equals the registered key trigger SetLayerMember; all other
			// tokens are skipped and the loop moves on.
			if (name != null && current == StringTable.GetString2(-231455937))
			{
				SetLayerMember();
			}
		}
	}

	protected override void ApplyDefault()
	{
		SetLayerMember(StringTable.GetString2(-231455937));
	}

	protected override void LoadDeleted()
	{
		// Load and save use the same key, and the current Del value is passed to eyo on load;
		// NurbsStyleBinding uses that key string for its Del as well.
		layerMem.Del = abap().eyo(StringTable.GetString2(-231419205), layerMem.Del);
	}

	protected override void SaveDeleted()
	{
		abaq().snw(StringTable.GetString2(-231419205), layerMem.Del);
	}

	public void SetLayerMember()
	{
		fuq(layerMem.LayerMember);
	}

	public void SetLayerMember(string name)
	{
		fuq(name, layerMem.LayerMember);
	}
}
