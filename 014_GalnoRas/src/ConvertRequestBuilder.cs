using System;
using System.Diagnostics;
using System.IO;
using GalnoRas.Conversion.Options.Load;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Mutable description of a conversion source: its name, type, buffered content, load options and
/// page window.
/// </summary>
[DebuggerNonUserCode]
internal sealed class ConvertRequestBuilder
{
    public String Name 
    {
        get;
        private set;
    }

    public FileType FileType
    {
        get;
        private set;
    }

    internal MemoryStream Stream
    {
        get;
        private set;
    }

    internal LoadOptions LoadOptions
    {
        get;
        private set;
    }
    
    internal Func<ConvertRequestBuilder, LoadOptions> OptionsFactory
    {
        get;
        private set;
    }

    internal int Offset
    {
        get;
        private set;
    }

    internal int Length
    {
        get;
        private set;
    }

    /// <summary>
    /// The default instance has a random name, an unknown type, an empty stream and empty load
    /// options.
    /// </summary>
    private ConvertRequestBuilder()
    {            
        Name = Guid.NewGuid().ToString(ResourceStrings.GetString(1061120222));
        FileType = FileType.Unknown;
        Stream = new MemoryStream();
        LoadOptions = new EmptyLoadOptions();
    }

    /// <summary>
    /// Leaves Stream and LoadOptions null; Load fills in both before returning.
    /// </summary>
    private ConvertRequestBuilder(String id, FileType fileType)
    {
        this.Name = id;
        this.FileType = fileType;
    }

    /// <summary>
    /// Creates an empty <see cref="ConvertRequestBuilder"/>.
    /// </summary>
    /// <returns></returns>
    internal static ConvertRequestBuilder Create()
    {
        return new ConvertRequestBuilder();
    }

    /// <summary>
    /// Helper method to set <see cref="Offset"/> of ConvertRequestBuilder
    /// </summary>
    /// <param name="pageNumber"></param>
    /// <returns></returns>
    internal ConvertRequestBuilder WithOffset(int pageNumber)
    {
        this.Offset = pageNumber;
        return this;
    }

    /// <summary>
    /// Helper method to set <see cref="Length"/> of ConvertRequestBuilder
    /// </summary>
    /// <param name="pageCount"></param>
    /// <returns></returns>
    internal ConvertRequestBuilder WithLength(int pageCount)
    {
        this.Length = pageCount;
        return this;
    }

    /// <summary>
    /// Helper method to set the file type of ConvertRequestBuilder;
    /// </summary>
    /// <param name="fileType">The file type.</param>
    /// <returns></returns>
    internal ConvertRequestBuilder WithFileType(FileType fileType)
    {
        FileType = fileType;

        // Only replaces options that are missing or empty, so options the caller supplied survive
        // a type change.
        if (this.LoadOptions == null || this.LoadOptions is EmptyLoadOptions)
        {
            this.LoadOptions = fileType.CreateLoadOptions();
        }

        return this;
    }

    /// <summary>
    /// Helper method to set <see cref="LoadOptions"/> of ConvertRequestBuilder;
    /// </summary>
    /// <param name="loadOptions">The load options.</param>
    /// <returns></returns>
    internal ConvertRequestBuilder WithLoadOptions(LoadOptions loadOptions)
    {
        this.LoadOptions = loadOptions;

        // An explicit format in the load options fills an unknown type but never overrides a known
        // one.
        if (FileType == FileType.Unknown && loadOptions.Format != FileType.Unknown)
        {
            FileType = loadOptions.Format;
        }

        return this;
    }

    /// <summary>
    /// Helper method to set <see cref="Stream"/> of ConvertRequestBuilder;
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <returns></returns>
    internal ConvertRequestBuilder WithStream(Stream stream)
    {
        // Copies the input into memory so the caller's stream can be closed after loading.
        Stream = StreamUtilities.ToMemoryStream(stream);

        return this;
    }

    /// <summary>
    /// Helper method to set <see cref="OptionsFactory"/> of ConvertRequestBuilder.
    /// </summary>
    /// <param name="provider">The provider.</param>
    /// <param name="loadOptions">The load options.</param>
    /// <returns></returns>
    internal ConvertRequestBuilder WithOptions(Func<ConvertRequestBuilder, LoadOptions> provider, LoadOptions loadOptions)
    {
        this.OptionsFactory = provider;

        // Caller-supplied options take precedence over the provider's options; if both are null or
        // empty, the current options stay.
        if (loadOptions != null && !(loadOptions is EmptyLoadOptions))
        {
            //use user provided value if not null or empty.
            this.LoadOptions = loadOptions;
        }
        else
        {
            //retrieve load options from provided function
            var opts = provider(this);

            if (opts != null && !(opts is EmptyLoadOptions))
            {
                this.LoadOptions = opts;
            }
        }

        return this;
    }

    /// <summary>
    /// Creates new <see cref="ConvertRequestBuilder"/> from file.
    /// </summary>
    /// <param name="filePath">file path</param>
    /// <param name="loadOptionsProvider">function to provide load options.</param>
    /// <returns></returns>
    internal static ConvertRequestBuilder FromFile(String filePath, Func<ConvertRequestBuilder, LoadOptions> loadOptionsProvider)
    {
        // FileShare.ReadWrite allows reading a file that another process has open for writing.
        using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        {
           return Load(filePath, fileStream, loadOptionsProvider);
        }
    }

    /// <summary>
    /// Creates new <see cref="ConvertRequestBuilder"/> from <see cref="System.IO.Stream" />.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <param name="loadOptionsProvider">function to provide load options.</param>
    /// <returns></returns>
    internal static ConvertRequestBuilder FromStream(Stream stream, Func<ConvertRequestBuilder, LoadOptions> loadOptionsProvider)
    {
        // Non-file streams get a random name with no extension, so their type must come from load
        // options or detection.
        var fileName = (stream is FileStream) ? Path.GetFileName((stream as FileStream).Name) : Guid.NewGuid().ToString(string.Empty);

        return Load(fileName, stream, loadOptionsProvider);
    }

    
    /// <summary>
    /// Creates new <see cref="ConvertRequestBuilder"/> from stream.
    /// </summary>
    /// <param name="filenameWithExtension">The filename with extension.</param>
    /// <param name="stream">The stream.</param>
    /// <param name="loadOptionsProvider">The load options provider.</param>
    /// <returns></returns>
    internal static ConvertRequestBuilder Load(string filenameWithExtension, Stream stream, Func<ConvertRequestBuilder, LoadOptions> loadOptionsProvider)
    {
        if (loadOptionsProvider is null)
        {
            // Makes a null provider behave like one that returns no options.
            loadOptionsProvider = _ => null;
        }

        var documentName = Path.GetFileName(filenameWithExtension);
        // The first guess at the type comes from the extension; load options and then content
        // sniffing can override it.
        var sourceFileType = FileType.FromFilename(filenameWithExtension);
        var sourceData = new ConvertRequestBuilder(documentName, sourceFileType);
        sourceData = sourceData.WithStream(stream);

        var loadOptions = loadOptionsProvider(sourceData);

        //Check if user provided load options
        if (loadOptions != null && loadOptions.Format != FileType.Unknown)
        {
            try
            {
                sourceFileType = loadOptions.Format;
            }
            catch
            {
                //ignore exception
            }
        }

        /*
         * If user did not provide load options, 
         * try to detect file format from the stream
         */
        if (sourceFileType == null || sourceFileType == FileType.Unknown)
        {
            try
            {
                // Sniffs the original stream. Detection failures are swallowed, so the type may
                // stay unknown.
                sourceFileType = FileType.FromStream(stream);
            }
            catch
            {
                //ignore exception
            }
        }

        // The provider runs a second time inside WithOptions when loadOptions is null or empty.
        return sourceData.WithFileType(sourceFileType).WithOptions(loadOptionsProvider, loadOptions);
    }
}
