/// <summary>
/// Reads a SolutionXML entry's XmlValue. OnEnd walks the entries of the owner's element and copies
/// the text of each XmlValue entry into solutionXml. RegisterXmlValueHandler binds the XmlValue
/// name to an invoker for this object.
/// </summary>
internal sealed class SolutionXmlElement : ProcessorBase {
    private Aspose.Diagram.Diagram diagram;
    private Aspose.Diagram.SolutionXML solutionXml;

    public SolutionXmlElement(Aspose.Diagram.Diagram diagram, Aspose.Diagram.SolutionXML solutionXml, DisposableBase parent) : base(solutionXml.afsf(), parent) {
        this.diagram = diagram;
        this.solutionXml = solutionXml;
    }

    protected override void OnEnd() {
        TokenReader reader = new TokenReader();
        reader.ooh(string.Empty);
        while (source.dsr(reader, GetOwner().GetName())) {
            // Entries with other names are ignored. If several XmlValue entries appear, the last
            // one's text is what remains.
            if (reader.ooh() == "XmlValue") {
                ReadXmlValue();
            }
        }
    }

    protected void RegisterXmlValueHandler() {
        GetOptions().Register("XmlValue", new MethodInvoker[1] {
            new MethodInvoker(this, "XmlValue")
        });
    }

    public void ReadXmlValue() {
        solutionXml.XmlValue = GetSource().dsv("XmlValue");
    }
}
