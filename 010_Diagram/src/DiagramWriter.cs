/*
 * Writes a Diagram's solutions as XML: a Connections root with one Connection per SolutionXML in
 * list order, each holding its name and an Actions child with the solution's ID. WriteDocument
 * drives the nested calls, and it stores any generated IDs back on the model.
 */
using System;
using Aspose.Diagram;

#pragma warning disable 1591

internal sealed class DiagramWriter
{
    internal DiagramWriter(Diagram diagram, XmlStreamWriter w)
    {
        this.diagram = diagram;
        writer = w;
        xmlWriter = new AttributeWriter(w);
    }

    internal void WriteDocument()
    {
        writer.WriteBoolLiteral(false);
        writer.StartElement("Connections");
        AttributeWriter.WriteHeader(writer);
        WriteConnections();
        writer.EndEmptyOrFullElement();
    }

    private void WriteConnections()
    {
        for (int i = 0; i < diagram.SolutionXMLs.Count; i++)
        {
            SolutionXML sol = diagram.SolutionXMLs[i];
            WriteConnection(sol, i);
        }
    }

    private void WriteConnection(SolutionXML sol, int i)
    {
        writer.StartElement("Connection");
        WriteConnectionName(sol);
        WriteActions(sol, i);
        writer.EndEmptyOrFullElement();
    }

    private void WriteConnectionName(SolutionXML sol)
    {
        writer.WriteNonEmptyAttribute("ConnectionName", sol.Name);
    }

    private void WriteActions(SolutionXML sol, int i)
    {
        writer.StartElement("Actions");

        // A missing ID becomes ConnectionId plus the 1-based position, so the third solution gets
        // ConnectionId3 and keeps it afterwards; existing IDs stay unchanged.
        if (sol.GetID() == null)
            sol.SetID("ConnectionId" + (i + 1));

        writer.WriteNonEmptyAttribute("Action", sol.GetID());
        writer.EndEmptyOrFullElement();
    }

    private Diagram diagram;
    private XmlStreamWriter writer;
    private AttributeWriter xmlWriter;
}
