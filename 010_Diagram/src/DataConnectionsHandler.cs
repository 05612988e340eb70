/*
 * Loads a diagram's data connections from a token source. OnEnd walks the tokens and, for each one
 * matching a fixed name, runs a DataConnectionLoader over the diagram's DataConnections.
 */
using Aspose.Diagram;

internal sealed class DataConnectionsHandler : ProcessorBase
{
	private Diagram diagram;

	public DataConnectionsHandler(Diagram owner, DisposableBase parent)
		: base(owner.adjz(), parent)
	{
		diagram = owner;
	}

	protected override void OnEnd()
	{
		TokenReader reader = new TokenReader();
		reader.ooh(string.Empty);
		while (source.dsr(reader, GetOwner().wom()))
		{
			if (reader.ooh() == StringTable.GetString2(-231434261))
			{
				ExportDataConnections();
			}
		}
	}

	protected void RegisterCommandHandler()
	{
		// Maps the same token name to a method invoker looked up by name.
		GetOptions().Register(StringTable.GetString2(-231434261), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231434673)) });
	}

	public void ExportDataConnections()
	{
		new DataConnectionLoader(diagram, diagram.DataConnections, GetSource()).Run();
	}
}
