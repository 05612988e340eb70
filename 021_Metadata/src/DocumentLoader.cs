/// <summary>
/// Opens a note document from the source stream, passing the password only when one is set, and
/// reports a wrong password as a protected-document error instead of the library's own exception.
/// </summary>
internal sealed class DocumentLoader : DocumentLoader2<Aspose.Note.Document>
{
    protected override Aspose.Note.Document CreateDocument()
    {
        try
        {
            var loadOptions = new Aspose.Note.LoadOptions();
            if (HasPassword())
            {
                loadOptions.DocumentPassword = GetLoadOptions().Password;
            }
            return new Aspose.Note.Document(GetSourceStream(), loadOptions);
        }
        catch (Aspose.Note.IncorrectPasswordException)
        {
            throw new GalnoRas.Metadata.Exceptions.DocumentProtectedException();
        }
    }
}
