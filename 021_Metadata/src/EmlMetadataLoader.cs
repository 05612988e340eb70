/// <summary>
/// Reports the EML format and builds an EmlRootPackage from a stream only when Aspose.Email detects
/// EML and validation raises no rejecting error; in every other case LoadPackage returns null.
/// </summary>
internal sealed class EmlMetadataLoader : MetadataLoaderBase {
    internal override GalnoRas.Metadata.Common.FileFormat GetFileFormat() {
        return GalnoRas.Metadata.Common.FileFormat.Eml;
    }
    protected override GalnoRas.Metadata.Common.RootMetadataPackage LoadPackage(System.IO.Stream stream, GalnoRas.Metadata.Options.LoadOptions loadOptions) {
        if (Aspose.Email.Tools.FileFormatUtil.DetectFileFormat(stream).FileFormatType == Aspose.Email.FileFormatType.Eml) {
            // Format detection reads from the stream, so it is rewound before validation reads the
            // message again.
            stream.Seek(0L, System.IO.SeekOrigin.Begin);
            foreach (Aspose.Email.EmlValidationError error in (System.Collections.Generic.List<Aspose.Email.EmlValidationError>)Aspose.Email.MailMessage.ValidateMessage(stream)) {
                // Only errors whose type equals the enum's default value reject the message; any
                // other error type is tolerated.
                if (error.ErrorType == default(Aspose.Email.EmlValidationErrorType)) {
                    return null;
                }
            }
            return new GalnoRas.Metadata.Formats.Email.EmlRootPackage(stream);
        }
        return null;
    }
}
