/*
 * Maps each file type to a loader factory function and builds a loader on request. The static
 * constructor fills one shared dictionary once for the whole process. It does this by calling
 * Register with each loader's CanLoad list of file types and its Create function. Each instance
 * holds only the ConverterSettings it passes to whichever factory GetLoader picks. GetLoader falls
 * back to a default loader when a type has no entry.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class ConverterRegistry2
{
    /// <summary>
    /// Guards the shared Maps dictionary. The static constructor fills it under this lock, and
    /// every GetLoader lookup reads it under the same lock.
    /// </summary>
    private static readonly object LockObject = new object();
    /// <summary>
    /// Key is the file type. The value pairs the concrete factory type with a function that builds
    /// that factory from settings. GetLoader reads only the function.
    /// </summary>
    private static readonly IDictionary<FileType, (Type, Func<ConverterSettings, ConverterFactoryBase>)> Maps = new Dictionary<FileType, (Type, Func<ConverterSettings, ConverterFactoryBase>)>();
    private readonly ConverterSettings converterSettings;
    /// <summary>
    /// Runs once before first use. If any registration throws, the type fails to initialise and
    /// every later use of the class throws as well.
    /// </summary>
    static ConverterRegistry2()
    {
        lock (LockObject)
        {
            RegisterAll();
        }
    }
    public ConverterRegistry2(ConverterSettings converterSettings)
    {
        this.converterSettings = converterSettings;
    }
    /// <summary>
    /// Every file type must appear in at most one CanLoad list. A second registration for the same
    /// type makes Dictionary.Add throw during static initialisation.
    /// </summary>
    private static void RegisterAll()
    {
        Register(AudioLoader.CanLoad, AudioLoader.Create);
        Register(CadSourceLoader.CanLoad, CadSourceLoader.Create);
        Register(CgmLoader.CanLoad, CgmLoader.Create);
        Register(ImageLoadFormats.CanLoad, ImageLoadFormats.Create);
        Register(CsvLoader.CanLoad, CsvLoader.Create);
        Register(VisioConverterFactory.CanLoad, VisioConverterFactory.Create);
        Register(VisioConverterSettings.CanLoad, VisioConverterSettings.Create);
        Register(DjVuImageLoader.CanLoad, DjVuImageLoader.Create);
        Register(EpsLoaderFactory.CanLoad, EpsLoaderFactory.Create);
        Register(IcoLoadHandler.CanLoad, IcoLoadHandler.Create);
        Register(FontAwareImageConverter.CanLoad, FontAwareImageConverter.Create);
        Register(HeicImageLoader.CanLoad, HeicImageLoader.Create);
        Register(EmailLoader.CanLoad, EmailLoader.Create);
        Register(MsgLoader.CanLoad, MsgLoader.Create);
        Register(MboxConverter.CanLoad, MboxConverter.Create);
        Register(OlmLoader.CanLoad, OlmLoader.Create);
        Register(VcfLoader.CanLoad, VcfLoader.Create);
        Register(OutlookMailLoader.CanLoad, OutlookMailLoader.Create);
        Register(FontSourceFactory.CanLoad, FontSourceFactory.Create);
        Register(DocumentFormatLoader.CanLoad, DocumentFormatLoader.Create);
        Register(WebJsonConverter.CanLoad, WebJsonConverter.Create);
        Register(MarkdownLoader.CanLoad, MarkdownLoader.Create);
        Register(OneNoteLoader.CanLoad, OneNoteLoader.Create);
        Register(NsfLoader.CanLoad, NsfLoader.Create);
        Register(FontAwareConverter.CanLoad, FontAwareConverter.Create);
        Register(PdfFontLoader.CanLoad, PdfFontLoader.Create);
        Register(PresentationFileSet.CanLoad, PresentationFileSet.Create);
        Register(ProjectManagementLoader.CanLoad, ProjectManagementLoader.Create);
        Register(PostScriptLoader.CanLoad, PostScriptLoader.Create);
        Register(ImageLoader.CanLoad, ImageLoader.Create);
        Register(PublisherConverter.CanLoad, PublisherConverter.Create);
        Register(SpreadsheetConverter6.CanLoad, SpreadsheetConverter6.Create);
        Register(SvgLoader.CanLoad, SvgLoader.Create);
        Register(TextLoader.CanLoad, TextLoader.Create);
        Register(TextLogConverter.CanLoad, TextLogConverter.Create);
        Register(TsvLoader.CanLoad, TsvLoader.Create);
        Register(ThreeDLoadProvider.CanLoad, ThreeDLoadProvider.Create);
        Register(VideoLoaderFactory.CanLoad, VideoLoaderFactory.Create);
        Register(WebLoader.CanLoad, WebLoader.Create);
        Register(WordDocumentConverter2.CanLoad, WordDocumentConverter2.Create);
        Register(XbrlLoader.CanLoad, XbrlLoader.Create);
        Register(XmlLoaderFactory.CanLoad, XmlLoaderFactory.CreateDefault);
        Register(XpsLoader.CanLoad, XpsLoader.Create);
        Register(CpioLoaderFactory.CanLoad, CpioLoaderFactory.Create);
        Register(Bzip2Loader.CanLoad, Bzip2Loader.Create);
        Register(IsoLoadFormats.CanLoad, IsoLoadFormats.Create);
        Register(GzipArchiveLoader.CanLoad, GzipArchiveLoader.Create);
        Register(LzipLoader.CanLoad, LzipLoader.Create);
        Register(LzmaLoader.CanLoad, LzmaLoader.Create);
        Register(RarConverter.CanLoad, RarConverter.Create);
        Register(SevenZipLoader.CanLoad, SevenZipLoader.Create);
        Register(TarInputLoader.CanLoad, TarInputLoader.Create);
        Register(LhaLoaderFactory.CanLoad, LhaLoaderFactory.Create);
        Register(XzConverter2.CanLoad, XzConverter2.Create);
        Register(ZFormatLoader.CanLoad, ZFormatLoader.Create);
        Register(ZstLoader.CanLoad, ZstLoader.Create);
        Register(IsoLoader.CanLoad, IsoLoader.Create);
        Register(IsoLoaderFactory.CanLoad, IsoLoaderFactory.Create);
        Register(DjVuSource.CanLoad, DjVuSource.Create);
    }
    /// <summary>
    /// The generic T lets each loader's Create, which returns its own factory type, be stored as a
    /// function returning the common base type.
    /// </summary>
    private static void Register<T>(IEnumerable<FileType> fileTypes, Func<ConverterSettings, T> factoryFunction) where T : ConverterFactoryBase
    {
        // Each file type in the list gets the same factory type and function. An empty list
        // registers nothing.
        foreach (FileType fileType in fileTypes)
        {
            Type type = typeof(T);
            Maps.ContainsKey(fileType);
            Maps.Add(fileType, (type, factoryFunction));
        }
    }
    /// <summary>
    /// For example, a registered type calls its factory with this instance's settings. An
    /// unregistered type, or one stored with a null function, returns
    /// EmptyFormatLoader.CreateDefault() instead.
    /// </summary>
    public ConverterFactoryBase GetLoader(FileType fileType)
    {
        lock (LockObject)
        {
            if (Maps.ContainsKey(fileType))
            {
                Func<ConverterSettings, ConverterFactoryBase> factoryFunction = Maps[fileType].Item2;
                if (factoryFunction != null)
                {
                    return factoryFunction(converterSettings);
                }
            }
            return EmptyFormatLoader.CreateDefault();
        }
    }
}
