/*
 * Collects a diagram's data record sets while its owner's XML element is being read. At the end
 * step it walks the child elements. For each child whose name matches one fixed string, it reads a
 * new DataRecordSet from the source and appends it to the collection.
 */
using Aspose.Diagram;

internal sealed class DataRecordSetProcessor : ProcessorBase
{
	private DataRecordSetCollection m_dataRecordSets;
	private Diagram m_diagram;

	public DataRecordSetProcessor(Diagram diagram, DataRecordSetCollection dataRecordSets, DisposableBase owner) : base(dataRecordSets.Node, owner)
	{
		m_diagram = diagram;
		m_dataRecordSets = dataRecordSets;
	}

	protected override void OnEnd()
	{
		TokenReader token = new TokenReader();
		// The token name starts empty so that the first comparison cannot match a name left over
		// from earlier.
		token.SetName(string.Empty);
		while (ReaderHelper.MoveToNextElement(token, GetOwner().GetElementName()))
		{
			if (token.GetName() == StringTable.GetString2(-231434611))
				RunRecordPass();
		}
	}

	protected void RegisterHandler()
	{
		HandlerRegistry registry = GetOptions();
		string key = StringTable.GetString2(-231434611);
		MethodInvoker[] invokers = new MethodInvoker[1];
		// Registers, under the same element key that OnEnd compares against, one invoker that
		// names a method of this object by string.
		invokers[0] = new MethodInvoker(this, StringTable.GetString2(-231435332));
		registry.Register(key, invokers);
	}

	protected override void OnProcess()
	{
	}

	public void RunRecordPass()
	{
		DataRecordSet dataRecordSet = new DataRecordSet(m_dataRecordSets.Node);
		new DataRecordSetReader(m_diagram, dataRecordSet, GetSource()).Run();
		// Each pass appends a set, so repeated matching elements yield several sets in document
		// order.
		m_dataRecordSets.Add(dataRecordSet);
	}
}
