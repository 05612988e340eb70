/*
 * Loads a SolutionXML from markup. OnProcess reads its name attribute and keeps the current name
 * as the default. OnEnd walks child elements up to the owner's end tag and hands one element name
 * to ReadName, which stores an attribute as the solution's XML text. RegisterHandlers records the
 * same pairing in the options registry.
 */
using Aspose.Diagram;

sealed class SolutionHandler : ProcessorBase
{
	private SolutionXML solution;
	private Diagram diagram;


	public SolutionHandler(Diagram diagram, SolutionXML solutionXML, DisposableBase owner)
		: base(solutionXML.GetNode(), owner)
	{
		this.diagram = diagram;
		solution = solutionXML;
	}

	protected override void OnEnd()
	{
		TokenReader reader = new TokenReader();
		reader.SetName("");
		while (source.ReadChildElement(reader, GetOwner().GetName()))
		{
			if (reader.GetName() == StringTable.GetString2(-231434598))
			{
				ReadName();
			}
		}
	}

	protected void RegisterHandlers()
	{
		HandlerRegistry registry = GetOptions();
		string key = StringTable.GetString2(-231434598);
		MethodInvoker[] array = new MethodInvoker[1];
		array[0] = new MethodInvoker(this, StringTable.GetString2(-231434920));
		registry.Register(key, array);
	}

	protected override void OnProcess()
	{
		solution.Name = GetSource().ReadAttribute(StringTable.GetString2(-231419173), solution.Name);
	}

	public void ReadName()
	{
		// A missing attribute stores an empty string rather than keeping the previous XML.
		solution.SetXml(GetSource().ReadAttribute(StringTable.GetString2(-231435010), ""));
	}
}
