/*
 * Loads the document sheet's names, unique ID and three style references from the source. Style
 * indexes are resolved through the diagram's style sheets. When processing ends, writing is handed
 * to a DocPropsSheetWriter.
 */
using Aspose.Diagram;

/// <summary>
/// Provides support for Loading and Writing DocumentSheet element.
/// </summary>
internal sealed class DocumentSheetSection : SectionElement
{
    private Diagram diagram;

    private DocumentSheet documentSheet;


    public DocumentSheetSection(Diagram d, DisposableBase r)
        : base(d.DocumentSheet.GetElement(), r)
    {
        diagram = d;
        documentSheet = d.DocumentSheet;
    }


    protected override void OnEnd()
    {

        // All writing is delegated to a separate writer over the same documentSheet and source.
        new DocPropsSheetWriter(documentSheet, source).Run();
    }

    protected void AddNameRow()
    {
        GetOptions().Register(StringTable.GetString2(-231413214), new MethodInvoker[]
        {
            new MethodInvoker(this, StringTable.GetString2(-231424771))
        });
    }

    protected override void OnProcess()
    {
        // Name, NameU and UniqueID use their current values as fallbacks, so attributes missing
        // from the source leave them unchanged.
        documentSheet.Name = GetSource().Read(StringTable.GetString2(-231419173), documentSheet.Name);
        documentSheet.NameU = GetSource().Read(StringTable.GetString2(-231419218), documentSheet.NameU);
        documentSheet.UniqueID = GetSource().Read(StringTable.GetString2(-231424819), documentSheet.UniqueID);
        // -1 is the fallback when a style attribute is missing. Whatever GetStyleSheet returns for
        // that index is assigned as it is.
        int fillStyleIndex = GetSource().Read(StringTable.GetString2(-231424804), -1);
        int lineStyleIndex = GetSource().Read(StringTable.GetString2(-231424852), -1);
        int textStyleIndex = GetSource().Read(StringTable.GetString2(-231424836), -1);

        documentSheet.FillStyle = diagram.StyleSheets.GetStyleSheet(fillStyleIndex);
        documentSheet.LineStyle = diagram.StyleSheets.GetStyleSheet(lineStyleIndex);
        documentSheet.TextStyle = diagram.StyleSheets.GetStyleSheet(textStyleIndex);
    }

}
