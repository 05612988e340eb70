/// <summary>
/// Factory for the OLM email type only. Its constructor is private, so Create is the only way to
/// build one, and it registers OlmArchiveSource as the source type.
/// </summary>
internal sealed class OlmLoader : ConverterFactoryBase {
    private OlmLoader(GalnoRas.Conversion.ConverterSettings settings) : base(settings, typeof(OlmArchiveSource)) {
    }

    public static readonly System.Collections.Generic.IEnumerable<GalnoRas.Conversion.FileTypes.FileType> CanLoad = new[] { GalnoRas.Conversion.FileTypes.EmailFileType.Olm };

    public static OlmLoader Create(GalnoRas.Conversion.ConverterSettings settings) => new OlmLoader(settings);
}
