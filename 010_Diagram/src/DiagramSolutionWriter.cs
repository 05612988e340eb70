/// <summary>
/// Reads the child elements of the owner's element and turns each one whose name matches a fixed
/// table string into a SolutionXML added to the diagram. The work runs from OnEnd, which walks
/// tokens with ReaderHelper until the owner's element ends. RegisterHandler maps the same element
/// name to a method invoker in the options registry.
/// </summary>
internal sealed class DiagramSolutionWriter : ProcessorBase {
    private Aspose.Diagram.Diagram diagram;
    public DiagramSolutionWriter(Aspose.Diagram.Diagram diagram, DisposableBase parent) : base(diagram.SolutionXMLs.GetContext(), parent) {
        this.diagram = diagram;
    }
    protected override void OnEnd() {
        TokenReader reader = new TokenReader();
        reader.SetName(string.Empty);
        while (ReaderHelper.ReadNext(reader, GetOwner().GetName())) {
            if (reader.GetName() == StringTable.GetString2(-231390926)) {
                AddSolutionXml();
            }
        }
    }
    protected void RegisterHandler() {
        HandlerRegistry registry = GetOptions();
        string name = StringTable.GetString2(-231390926);
        MethodInvoker[] handlers = new MethodInvoker[1];
        handlers[0] = new MethodInvoker(this, StringTable.GetString2(-231279491));
        registry.Register(name, handlers);
    }
    public void AddSolutionXml() {
        Aspose.Diagram.SolutionXML solution = new Aspose.Diagram.SolutionXML(GetOwner());
        // The handler fills the solution from the source before the solution is added to the
        // diagram's collection.
        new SolutionHandler(diagram, solution, GetSource()).Run();
        diagram.SolutionXMLs.Add(solution);
    }
}
