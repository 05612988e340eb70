/// <summary>
/// Declares which email formats can be saved from a MAPI attachment source. Only whole-document
/// output applies, because writing a single page always throws.
/// </summary>
internal sealed class EmailDocumentSaver : ConverterBase<MapiAttachmentSource, GalnoRas.Conversion.Options.Convert.EmailConvertOptions>
{
    public EmailDocumentSaver(ConversionRequest settings) : base(settings)
    {
    }

    /// <summary>
    /// Sources are the MsgLoader types. Targets are the MsgLoader types followed by the EmailLoader
    /// types. Enumerable.Concat does not remove duplicates, so a type in both lists appears twice.
    /// </summary>
    public static readonly global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo = ConverterBase<MapiAttachmentSource, GalnoRas.Conversion.Options.Convert.EmailConvertOptions>.CreateSourceTargetPairs(MsgLoader.CanLoad, global::System.Linq.Enumerable.Concat<GalnoRas.Conversion.FileTypes.FileType>(MsgLoader.CanLoad, EmailLoader.CanLoad));

    protected override void WritePage(MapiAttachmentSource document, global::System.IO.Stream outputStream, int index, global::System.Threading.CancellationToken token = default(global::System.Threading.CancellationToken))
    {
        // Any request to write a single page fails with NotSupportedException, whose message comes
        // from the resource strings.
        throw new global::System.NotSupportedException(ResourceStrings.Get(1061102719));
    }
}
