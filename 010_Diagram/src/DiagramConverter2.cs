/*
 * Built over the diagram's document properties, this class reads their child elements. OnEnd loops
 * until ReadChild reports the end of the owner's tag. Either of two recognised child names runs a
 * new ReviewAnnotationImporter over the same diagram and source; the loop does not act on other
 * names. RegisterHandlers maps the same two names to method invokers.
 */
using System;
using Aspose.Diagram;

/// <summary>
/// This class is reponsible for parsing DocumentProperties element.
/// </summary>
internal sealed class DiagramConverter2 : ProcessorBase
{
    private Diagram diagram;

    public DiagramConverter2(Diagram diagram, DisposableBase parser) : base(diagram.GetDocumentProperties(), parser)
    {
        this.diagram = diagram;
    }

    /// <summary>
    ///This method parses the children elements.
    /// </summary>
    protected override void OnEnd()
    {
        TokenReader child = new TokenReader();
        child.SetName(String.Empty);
        // One child reader is reused for every child; it starts with an empty name, and each pass
        // overwrites that name.
        while (source.ReadChild(child, GetOwner().GetTagName()))
        {
            string name = child.GetName();
            if (name == StringTable.GetString2(-231408020))
            {
                ExportSecondary();
            }
            else if (name == StringTable.GetString2(-231408003))
            {
                ExportPrimary();
            }
        }
    }

    protected void RegisterHandlers()
    {
        HandlerRegistry tc = GetOptions();
        tc.Register(StringTable.GetString2(-231408020), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231408049)) });
        GetOptions().Register(StringTable.GetString2(-231408003), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420563)) });
    }

    public void ExportPrimary()
    {
        new ReviewAnnotationImporter(diagram, GetSource()).Run();
    }

    public void ExportSecondary()
    {
        new ReviewAnnotationImporter(diagram, GetSource()).Run();
    }
}
