/// <summary>
/// Builds MHT save options for an email message, ignoring both the message and the convert options.
/// Headers and vCard info are rendered, body encoding is checked, original boundaries are kept, and
/// every existing contact field is rendered.
/// </summary>
internal sealed class MhtOptionsBuilder : ImageConverterBase<Aspose.Email.MailMessage, Aspose.Email.MhtSaveOptions> {
    public MhtOptionsBuilder(GalnoRas.Conversion.Options.Load.LoadOptions loadOptions) : base(loadOptions) {
    }

    public override Aspose.Email.MhtSaveOptions CreateSaveOptions(Aspose.Email.MailMessage message, GalnoRas.Conversion.Options.Convert.ConvertOptions convertOptions) {
        Aspose.Email.MhtFormatOptions formatOptions = Aspose.Email.MhtFormatOptions.WriteHeader | Aspose.Email.MhtFormatOptions.RenderVCardInfo;

        return new Aspose.Email.MhtSaveOptions {
            CheckBodyContentEncoding = true,
            PreserveOriginalBoundaries = true,
            RenderedContactFields = Aspose.Email.ContactFieldsSet.AllExisting,
            MhtFormatOptions = formatOptions
        };
    }
}
