/*
 * Operation that, when executed, parses text read from the given stream into a DiagramRuleBase and
 * validates it against the diagram.
 */
using System.IO;
using Aspose.Diagram;

internal sealed class TextDiagramLoader : Operation
{
    private Aspose.Diagram.Diagram diagram;
    private Stream stream;

    internal TextDiagramLoader(Aspose.Diagram.Diagram diagram, Stream stream)
    {
        this.diagram = diagram;
        this.stream = stream;
    }

    public override void Execute()
    {
        DiagramRuleBase rule = TextFormatParser.Parse(new StreamReader(stream));
        rule.Validate(diagram);
    }
}
