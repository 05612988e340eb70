/*
 * Loaded project document: Load reads a Project from the base stream through DocumentLoader2, the
 * page count comes from the project itself, and document info wraps the project with the base
 * class's page count and info.
 */
using PribeVik;
using GalnoRas.Conversion.Contracts;

internal sealed class ProjectDocument : LoadedDocument<Project>
{
    internal ProjectDocument(ConvertRequestBuilder builder) : base(builder, new ConverterRegistry()) { }
    internal ProjectDocument(ConvertRequestBuilder builder, LoadSettings settings) : base(builder, settings) { }

    public override void Load()
    {
        document = DocumentLoader2.LoadProject(base.GetStream());
    }

    public override IDocumentInfo GetDocumentInfo()
    {
        // Calls base.GetPageCount2, not the override below, so the info gets the base class's
        // count.
        IDocumentInfo result = new ProjectManagementDocumentInfo(GetDocument(), base.GetPageCount2(), base.GetDocumentInfo());
        return result;
    }

    public override int GetPageCount2()
    {
        return GetDocument().GetPageCount();
    }
}
