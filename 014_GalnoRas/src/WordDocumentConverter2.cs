/*
 * Lists the word-processing and e-book formats this factory accepts. Instances come only from
 * Create, since the constructor is private, and the base class receives typeof(ReaderSource).
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

internal sealed class WordDocumentConverter2 : ConverterFactoryBase
{
    private WordDocumentConverter2(ConverterSettings settings) : base(settings, typeof(ReaderSource))
    {
    }

    /// <summary>
    /// Word-processing formats from Doc to Ott, plus the Mobi, Azw3 and Epub e-book formats.
    /// </summary>
    public static readonly IEnumerable<FileType> CanLoad = new FileType[] 
    { 
        WordProcessingFileType.Doc, 
        WordProcessingFileType.Docm, 
        WordProcessingFileType.Docx, 
        WordProcessingFileType.Dot, 
        WordProcessingFileType.Dotm, 
        WordProcessingFileType.Dotx, 
        WordProcessingFileType.Rtf, 
        WordProcessingFileType.Odt, 
        WordProcessingFileType.Ott, 
        EBookFileType.Mobi, 
        EBookFileType.Azw3, 
        EBookFileType.Epub 
    };

    /// <summary>
    /// Static, so one lock object is shared by every instance of the class.
    /// </summary>
    private static readonly object HyphenationDictionariesLock = new object();

    public static WordDocumentConverter2 Create(ConverterSettings settings)
    {
        return new WordDocumentConverter2(settings);
    }
}
