using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Fluent;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

/// <summary>
/// Represents instance of fluent converter inteface initiator
/// </summary>
internal sealed class ConversionBuilder
    : IConversionSettingsOrConversionFrom, IConversionSettings, IConversionFrom, IConversionLoadOptionsOrSourceDocumentLoaded,
      IConversionLoadOptions, IConversionSourceDocumentLoaded, IConversionTo, IConversionGetPossibleConversions,
      IConversionGetDocumentInfo, IConversionIsPasswordProtected, IConversionConvertOptionOrCompletedOrConvert,
      IConversionConvertOptions, IConversionCompleted, IConversionConvert, IConversionCompressResult,
      IConversionConvertOptionOrPageCompletedOrConvert, IConversionConvertByPageOptions, IConversionByPageCompleted,
      IConversionByPageCompletedOrConvert, IConversionCompletedOrConvert, IConversionConvertOrCompress,
      IConversionCompressResultCompletedOrConvert, IConversionCompressResultCompleted
{
    /// <summary>
    /// Every fluent call below only records a piece of configuration on this one settings builder;
    /// nothing is built or loaded until a terminal call such as Convert or GetDocumentInfo runs
    /// Build.
    /// </summary>
    private readonly ConverterSettingsBuilderBase _conversionInitiatorImpl = new ConverterSettingsBuilder();

    /// <summary>
    /// Specify converter setting for these conversion.
    /// </summary>
    /// <param name="settingsFactory">The factory to build converter settings.</param>
    public IConversionFrom WithSettings(Func<ConverterSettings> settingsFactory)
    {
        // The settings factory is stored rather than invoked here, so it is evaluated only when
        // Build runs.
        this._conversionInitiatorImpl.WithConvertOptionsFactory(settingsFactory);
        return this;
    }

    /// <summary>
    /// Loads the specified file.
    /// </summary>
    /// <param name="filePath"> The path of input document.</param>
    /// <returns>The conversion container to be elaborated.</returns>
    public IConversionLoadOptionsOrSourceDocumentLoaded Load(string filePath)
    {
        // A single path is wrapped in a one-element array so that single-file and multi-file
        // loading share the same path.
        this.Load(new[] { filePath });
        return this;
    }
            
    /// <summary>
    /// Loads the specified files.
    /// </summary>
    /// <param name="filePaths"> The paths of input documents.</param>
    /// <returns>The conversion container to be elaborated.</returns>        
    public IConversionLoadOptionsOrSourceDocumentLoaded Load(string[] filePaths)
    {
        // The paths are kept as given; existence of the files is not checked at this point.
        this._conversionInitiatorImpl.WithSourceFiles(filePaths);
        return this;
    }
            
    /// <summary>
    /// Loads the input stream using the specified load options.
    /// </summary>
    /// <param name="streamSource"> The stream of input document.</param>        
    public IConversionLoadOptionsOrSourceDocumentLoaded Load(Func<Stream> streamSource)
    {
        // The stream factory is wrapped lazily, so the caller's factory is not invoked until the
        // conversion asks for its sources.
        this.Load(() => { return new[] { streamSource() }; });
        return this;
    }
    
    /// <summary>
    /// Loads the input streams.
    /// </summary>
    /// <param name="streamSources"> The streams of input documents.</param>
    public IConversionLoadOptionsOrSourceDocumentLoaded Load(Func<Stream[]> streamSources)
    {
        // Stream sources travel through the same overloaded factory setter as the other callbacks;
        // the delegate type alone selects the overload, so the explicit Func type matters.
        this._conversionInitiatorImpl.WithConvertOptionsFactory(streamSources);
        return this;
    }
    
    /// <summary>
    /// Specify load options for these conversion.
    /// </summary>
    /// <param name="options">Options to be specified to load a source document.</param>
    public IConversionSourceDocumentLoaded WithOptions(LoadOptions options)
    {
        // The fixed options instance is wrapped in a factory that ignores its argument, so every
        // loaded source receives the same LoadOptions object.
        this._conversionInitiatorImpl.WithConvertOptionsFactory(new Func<ConvertRequestBuilder, LoadOptions>(_ => { return options; }));
        return this;
    }
    
    /// <summary>
    /// Specify general converter options for these conversion.
    /// </summary>
    /// <param name="options">General options to be specified to convert a source document.</param>
    public IConversionCompletedOrConvert WithOptions(ConvertOptions options)
    {
        // The explicit Func type selects the convert-options overload; without it the lambda would
        // not choose between the two factory overloads.
        this._conversionInitiatorImpl.WithConvertOptionsFactory(new Func<ConvertContext, ConvertOptions>(_ => { return options; }));
        return this;
    }
    
    /// <summary>
    /// Specify load options that are dependent on the input document type that is loaded.
    /// </summary>
    /// <param name="optionsFactory"> The factory method to build options that are dependent on the input document's type.</param>
    public IConversionSourceDocumentLoaded WithOptions(Func<LoadContext, LoadOptions> optionsFactory)
    {            
        // The load context is taken from the request builder only when the factory runs, so the
        // options can depend on the detected input type.
        this._conversionInitiatorImpl.WithConvertOptionsFactory(new Func<ConvertRequestBuilder, LoadOptions>(builder => { return optionsFactory(builder.GetLoadContext()); }));
        return this;
    }
    
    /// <summary>
    /// Specify output format type for these conversion.
    /// </summary>
    /// <param name="outputFormat"> The format of output document.</param>         
    public IConversionConvertOptionOrCompletedOrConvert ConvertTo(string outputFormat)
    {
        // The output format string is handed to the builder's output path setter as given.
        this._conversionInitiatorImpl.WithOutputPath(outputFormat);
        return this;
    }
    
    /// <summary>
    /// Specify output stream for these conversion.
    /// </summary>
    /// <param name="conversionContextSourceDocumentStreamFactory">The factory method to build the output stream.</param>
    public IConversionConvertOptionOrCompletedOrConvert ConvertTo(Func<SaveContext, Stream> conversionContextSourceDocumentStreamFactory)
    {
        // The stream factory is called with a SaveContext once the output is ready to write.
        this._conversionInitiatorImpl.WithConvertOptionsFactory(conversionContextSourceDocumentStreamFactory);
        return this;
    }
    
    /// <summary>
    /// Specify streams to save the converted pages.
    /// </summary>
    /// <param name="factory"> The factory method to build streams.</param>
    public IConversionConvertOptionOrPageCompletedOrConvert ConvertByPageTo(Func<SavePageContext, Stream> factory)
    {
        // Pagewise output calls the factory once per converted page, each call receiving that
        // page's SavePageContext.
        this._conversionInitiatorImpl.WithConvertOptionsFactory(factory);
        return this;
    }

    /// <summary>
    /// Specify pagewise convert options for this conversion.
    /// </summary>
    /// <param name="optionsFactory"> The factory method to build options.</param>
    IConversionByPageCompletedOrConvert IConversionConvertByPageOptions.WithOptions(Func<ConvertContext, ConvertOptions> optionsFactory)
    {
        // This explicit implementation serves the pagewise chain and returns the pagewise
        // continuation interface, while the public overload returns the whole-document one.
        this._conversionInitiatorImpl.WithConvertOptionsFactory(optionsFactory);
        return this;
    }

    /// <summary>
    /// Specify pagewise convert options for this conversion.
    /// </summary>
    /// <param name="options"> Options to be specified to convert a source document.</param>
    IConversionByPageCompletedOrConvert IConversionConvertByPageOptions.WithOptions(ConvertOptions options)
    {
        // The same options instance is shared by every page, because the factory ignores its
        // context.
        this._conversionInitiatorImpl.WithConvertOptionsFactory(new Func<ConvertContext, ConvertOptions>(_ => { return options; }));
        return this;
    }

    /// <summary>
    /// Specify convert options for this conversion.
    /// </summary>
    /// <param name="optionsFactory">The factory method to build options.</param>
    public IConversionCompletedOrConvert WithOptions(Func<ConvertContext, ConvertOptions> optionsFactory)
    {
        this._conversionInitiatorImpl.WithConvertOptionsFactory(optionsFactory);
        return this;
    }

    /// <summary>
    /// Specify an action to takes place on document convert complete.
    /// </summary>
    /// <param name="completedHandler">The action passed the conversion's context.</param>
    public IConversionConvertOrCompress OnConversionCompleted(Action<ConvertedContext> completedHandler)
    {
        // The handler's delegate type selects the whole-document overload of the converted handler
        // setter.
        this._conversionInitiatorImpl.WithConvertedHandler(completedHandler);
        return this;
    }

    /// <summary>
    /// Specify an action to takes place on pagewise document convert complete.
    /// </summary>
    /// <param name="completedHandler">The action passed the conversion's context.</param>
    public IConversionConvertOrCompress OnConversionCompleted(Action<ConvertedPageContext> completedHandler)
    {
        // The handler's delegate type selects the pagewise overload of the converted handler
        // setter.
        this._conversionInitiatorImpl.WithConvertedHandler(completedHandler);
        return this;
    }
    
    /// <summary>
    /// Specify compress settings for this conversion.
    /// </summary>
    /// <param name="options">Compress options.</param>
    public IConversionCompressResultCompletedOrConvert Compress(CompressionConvertOptions options)
    {
        // Compression options are recorded for a later step that packs the converted output.
        this._conversionInitiatorImpl.WithCompressionOptions(options);
        return this;
    }

    /// <summary>
    /// Specify an action to takes place on compression convert complete.
    /// </summary>
    /// <param name="handler">The action passed the conversion's context.</param>
    public IConversionConvert OnCompressionCompleted(Action<Stream> handler)
    {
        // The handler receives the compressed result as a Stream.
        this._conversionInitiatorImpl.WithConvertedHandler(handler);
        return this;
    }
    
    /// <summary>
    /// Start perform conversion.
    /// </summary>
    [DebuggerNonUserCode]
    public void Convert(CancellationToken cancellationToken = default(CancellationToken))
    {
        // Each terminal call builds a fresh settings snapshot and converter, so calling several of
        // them repeats loading of the source.
        var convert = new DocumentConverter(this._conversionInitiatorImpl.Build());
        convert.Convert(cancellationToken);
    }

    /// <summary>
    /// Get possible conversions available.
    /// </summary>        
    public PossibleConversions GetPossibleConversions()
    {
        // A new converter is built here as well, so the sources are opened again even after an
        // earlier terminal call.
        var convert = new DocumentConverter(this._conversionInitiatorImpl.Build());
        return convert.GetPossibleConversions();
    }      
    
    /// <summary>
    /// Returns information about the document such as name, type, etc.
    /// </summary>       
    public IDocumentInfo GetDocumentInfo()
    {
        // The document info is read from a converter built from the current settings snapshot.
        var convert = new DocumentConverter(this._conversionInitiatorImpl.Build());
        return convert.GetDocumentInfo();
    }       
    
    /// <summary>
    /// Determines whether the input document is password-protected.
    /// </summary>
    public bool IsDocumentPasswordProtected()
    {
        // NeedsPassword is evaluated against a fresh converter built from the same recorded
        // settings.
        var convert = new DocumentConverter(this._conversionInitiatorImpl.Build());
        return convert.NeedsPassword();
    } 
}
