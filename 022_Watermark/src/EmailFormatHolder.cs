/// <summary>
/// Email content loader that holds one email-library FileFormatInfo value in private state.
/// </summary>
internal sealed class EmailFormatHolder : ContentLoader<GalnoRas.Watermark.Contents.Email.EmailContent>
{
    private Aspose.Email.FileFormatInfo formatInfo;
}
