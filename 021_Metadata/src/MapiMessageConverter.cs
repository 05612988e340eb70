/// <summary>
/// Builds a MapiMessage by rewinding the source stream, reading it as a MailMessage and converting
/// that. The MailMessage is kept so that ReleaseDocument can dispose it along with the document,
/// which means CreateDocument must have run first.
/// </summary>
internal sealed class MapiMessageConverter : DocumentLoader2<Aspose.Email.Mapi.MapiMessage>
{
    private Aspose.Email.MailMessage mailMessage;

    protected override Aspose.Email.Mapi.MapiMessage CreateDocument()
    {
        GetSourceStream().Seek(0L, System.IO.SeekOrigin.Begin);
        mailMessage = MailMessageReader.kxv(GetSourceStream());
        return Aspose.Email.Mapi.MapiMessage.FromMailMessage(mailMessage);
    }

    protected override void ReleaseDocument(Aspose.Email.Mapi.MapiMessage document)
    {
        document.Dispose();
        mailMessage.Dispose();
    }
}
