/// <summary>
/// Accepts every stream context. Process binds the writer, or else the active document, to the
/// output, swaps the output for the OffsetStream's inner stream, and dispatches while that binding
/// is held.
/// </summary>
internal sealed class DocumentAction : NotifierBase
{
    public override bool Accept(StreamContext pdfPage)
    {
        return true;
    }

    public override void Process(StreamContext pdfPage)
    {
        using (Registrations.StreamRegistrations.BindStream(pdfPage.GetWriter() ?? pdfPage.GetScope().DocFormatter().ActiveDocument, pdfPage.GetOutput()))
        {
            pdfPage.SetOutput(((OffsetStream)pdfPage.GetOutput()).GetInnerStream());
            Dispatch(pdfPage);
        }
    }
}
