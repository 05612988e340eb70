/// <summary>
/// Factory for OneNote documents: CanLoad holds only NoteFileType.One. Instances come only through
/// Create, because the constructor is private. It hands the base class the settings together with
/// the NoteDocumentLoader type.
/// </summary>
internal sealed class OneNoteLoader : ConverterFactoryBase
{
    public static readonly System.Collections.Generic.IEnumerable<GalnoRas.Conversion.FileTypes.FileType> CanLoad;

    static OneNoteLoader()
    {
        CanLoad = new GalnoRas.Conversion.FileTypes.FileType[1] { GalnoRas.Conversion.FileTypes.NoteFileType.One };
    }

    private OneNoteLoader(GalnoRas.Conversion.ConverterSettings settings)
        : base(settings, typeof(NoteDocumentLoader))
    {
    }

    public static OneNoteLoader Create(GalnoRas.Conversion.ConverterSettings settings)
    {
        return new OneNoteLoader(settings);
    }
}
