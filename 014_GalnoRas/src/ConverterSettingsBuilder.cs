/*
 * Fluent builder that fills a single SettingsProvider2 through the overloaded dfb setters. Every
 * With method returns the builder itself so that calls can be chained. Several setters refuse a
 * value that conflicts with one stored earlier and throw InvalidConverterSettingsException. Which
 * conflicts are refused therefore depends on the order of the calls. Build installs a default
 * settings factory when none was given and returns the same provider instance, so later builder
 * calls still change that object.
 */
using System;
using System.IO;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed partial class ConverterSettingsBuilder : ConverterSettingsBuilderBase
{
    private readonly SettingsProvider2 settings = new SettingsProvider2();

    public ConverterSettingsBuilderBase WithSourceFile(string sourceFile)
    {
        // A single file is stored as a one-element array, so it follows the same conflict rule as
        // several files.
        WithSourceFiles(new string[] { sourceFile });
        return this;
    }

    public ConverterSettingsBuilderBase WithSourceFiles(string[] sourceFiles)
    {
        // Source files are refused once settings.jfv() holds a value.
        if (settings.jfv() != null)
        {
            throw new InvalidConverterSettingsException(ResourceStrings.dgc(1061094357));
        }
        settings.dfb(sourceFiles);
        return this;
    }

    public ConverterSettingsBuilderBase WithConvertOptionsFactory(Func<Stream> streamFactory)
    {
        var context = new StreamFactoryContext();
        context.Factory = streamFactory;
        // The single-stream factory is adapted to the stream-array overload through the captured
        // context's idp. It therefore goes through the same check against source files.
        WithConvertOptionsFactory(new Func<Stream[]>(context.idp));
        return this;
    }

    public ConverterSettingsBuilderBase WithConvertOptionsFactory(Func<Stream[]> streamsFactory)
    {
        // A stream-array factory is refused only when a non-empty source file array is already
        // stored; a null or empty array lets it through.
        if (settings.dfb() != null && settings.dfb().Length != 0)
        {
            throw new InvalidConverterSettingsException(ResourceStrings.dgc(1061094278));
        }
        settings.dfb(streamsFactory);
        return this;
    }

    public ConverterSettingsBuilderBase WithConvertOptionsFactory(Func<ConverterSettings> settingsFactory)
    {
        // A null factory is ignored rather than stored, so any earlier factory stays, or Build
        // installs the default one.
        if (settingsFactory != null)
        {
            settings.dfb(settingsFactory);
        }
        return this;
    }

    public ConverterSettingsBuilderBase WithConvertOptionsFactory(Func<ConvertRequestBuilder, LoadOptions> loadOptionsFactory)
    {
        // Unlike the settings factory overload, null is stored here as given.
        settings.dfb(loadOptionsFactory);
        return this;
    }

    public ConverterSettingsBuilderBase WithConvertOptionsFactory(Func<ConvertContext, ConvertOptions> convertOptionsFactory)
    {
        settings.dfb(convertOptionsFactory);
        return this;
    }

    public ConverterSettingsBuilderBase WithOutputPath(string outputPath)
    {
        // A fresh context per call captures the path, and its idn method serves both as the
        // save-stream factory and as the convert-options factory.
        var context = new OutputPathContext();
        context.OutputPath = outputPath;
        // Refused when settings.jga() or settings.jfz() already holds a value; the two factory
        // overloads below use the same check.
        if (settings.jga() != null || settings.jfz() != null)
        {
            throw new InvalidConverterSettingsException(ResourceStrings.dgc(1061093491));
        }
        context.Index = 0;
        settings.dfb(new Func<SaveContext, Stream>(context.idn));
        // The path-based convert-options factory is only a fallback. One set earlier is kept,
        // while one set later through WithConvertOptionsFactory replaces it, because that overload
        // stores its value unconditionally.
        if (settings.jfy() == null)
        {
            settings.dfb(new Func<ConvertContext, ConvertOptions>(context.idn));
        }
        return this;
    }

    public ConverterSettingsBuilderBase WithConvertOptionsFactory(Func<SaveContext, Stream> outputFactory)
    {
        if (settings.jga() != null || settings.jfz() != null)
        {
            throw new InvalidConverterSettingsException(ResourceStrings.dgc(1061093491));
        }
        settings.dfb(outputFactory);
        return this;
    }

    public ConverterSettingsBuilderBase WithConvertOptionsFactory(Func<SavePageContext, Stream> pageOutputFactory)
    {
        if (settings.jga() != null || settings.jfz() != null)
        {
            throw new InvalidConverterSettingsException(ResourceStrings.dgc(1061093491));
        }
        settings.dfb(pageOutputFactory);
        return this;
    }

    public ConverterSettingsBuilderBase WithConvertedHandler(Action<ConvertedContext> convertedHandler)
    {
        settings.dfb(convertedHandler);
        return this;
    }

    public ConverterSettingsBuilderBase WithConvertedHandler(Action<ConvertedPageContext> convertedPageHandler)
    {
        settings.dfb(convertedPageHandler);
        return this;
    }

    public ConverterSettingsBuilderBase WithCompressionOptions(CompressionConvertOptions compressionOptions)
    {
        settings.dfb(compressionOptions);
        return this;
    }

    public ConverterSettingsBuilderBase WithConvertedHandler(Action<Stream> streamHandler)
    {
        settings.dfb(streamHandler);
        return this;
    }

    public ConverterSettingsBuilderBase WithoutOutput()
    {
        // The explicit casts pick the intended dfb overload, since a bare null would be ambiguous
        // among them.
        settings.dfb((Func<ConvertContext, ConvertOptions>)null);
        settings.dfb((Func<SaveContext, Stream>)null);
        settings.dfb((Func<SavePageContext, Stream>)null);
        settings.dfb((CompressionConvertOptions)null);
        // The replacement handlers are created on first use and then cached in static fields, so
        // repeated calls and other builders reuse the same delegate instances.
        settings.dfb(HandlerCache.ConvertedHandler ?? (HandlerCache.ConvertedHandler = new Action<ConvertedContext>(HandlerCache.Instance.idk)));
        settings.dfb(HandlerCache.ConvertedPageHandler ?? (HandlerCache.ConvertedPageHandler = new Action<ConvertedPageContext>(HandlerCache.Instance.idk)));
        settings.dfb(HandlerCache.StreamHandler ?? (HandlerCache.StreamHandler = new Action<Stream>(HandlerCache.Instance.idk)));
        return this;
    }

    public SettingsProvider2 Build()
    {
        // Only when no settings factory was stored does Build install the shared cached one bound
        // to HandlerCache.Instance.
        if (settings.jfw() == null)
        {
            settings.dfb(HandlerCache.SettingsFactory ?? (HandlerCache.SettingsFactory = new Func<ConverterSettings>(HandlerCache.Instance.idk)));
        }
        return settings;
    }

    [Serializable]
    private sealed partial class HandlerCache
    {
        /// <summary>
        /// Static delegate slots filled lazily with ?? by WithoutOutput and Build; each one points
        /// at HandlerCache.Instance.idk.
        /// </summary>
        public static Action<ConvertedContext> ConvertedHandler;
        public static Action<ConvertedPageContext> ConvertedPageHandler;
        public static Action<Stream> StreamHandler;
        public static Func<ConverterSettings> SettingsFactory;
        public static readonly HandlerCache Instance = new HandlerCache();
    }

    private sealed partial class OutputPathContext
    {
        public string OutputPath;
        /// <summary>
        /// Set to zero in WithOutputPath before idn is bound.
        /// </summary>
        public int Index;
    }

    private sealed partial class StreamFactoryContext
    {
        public Func<Stream> Factory;
    }
}
