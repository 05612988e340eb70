/*
 * Loads data connections from the source it shares with the base processor. OnProcess reads the
 * NextID attribute and falls back to the collection's current value. OnEnd scans the remaining
 * text tokens and builds a DataConnection for each one named DataConnection.
 */
using System;
using Aspose.Diagram;

internal sealed class DataConnectionLoader : ProcessorBase
{
	private Diagram diagram;
	private DataConnectionCollection connections;

	public DataConnectionLoader(Diagram diagram, DataConnectionCollection connections, DisposableBase stream)
		: base(diagram.adjz(), stream)
	{
		this.diagram = diagram;
		this.connections = connections;
	}

	protected override void OnEnd()
	{
		TokenReader sig = new TokenReader();
		sig.ooh(System.String.Empty);
		while (source.ReadOptionalText(sig, this.GetOwner().wom()))
		{
			if (sig.ooh() == "DataConnection")
			{
				this.AddConnection();
			}
		}
	}

	protected void RegisterConnectionTask()
	{
		this.GetOptions().Register("DataConnection", new MethodInvoker[] { new MethodInvoker(this, "DataConnection") });
	}

	protected override void OnProcess()
	{
		connections.NextID = GetSource().ReadIntAttribute("NextID", connections.NextID);
	}

	public void AddConnection()
	{
		DataConnection dataConnection = new DataConnection(connections.adgl());
		
		// The nested loader runs on the same source before the connection is added, so Add
		// receives an already filled connection.
		new DataConnectionLoader2(diagram, dataConnection, GetSource()).Run();
		connections.Add(dataConnection);
	}
}
