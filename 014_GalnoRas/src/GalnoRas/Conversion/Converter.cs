using System;
using System.Collections.Generic;
using GalnoRas.Conversion.Options.Load;
using FS = System.Func<GalnoRas.Conversion.ConverterSettings>;
using IT = System.IO.Stream;
using LO = System.Func<GalnoRas.Conversion.LoadContext, GalnoRas.Conversion.Options.Load.LoadOptions>;
using MS = System.IO.MemoryStream;
using OP = GalnoRas.Conversion.Options.Convert.ConvertOptions;
using SO = System.Func<GalnoRas.Conversion.SaveContext, System.IO.Stream>;
using PSO = System.Func<GalnoRas.Conversion.SavePageContext, System.IO.Stream>;
using OT = GalnoRas.Conversion.Contracts.IDocumentInfo;
using CP = GalnoRas.Conversion.Contracts.PossibleConversions;
using CB = System.Action<GalnoRas.Conversion.ConvertedContext>;
using CBP = System.Action<GalnoRas.Conversion.ConvertedPageContext>;
using CT = System.Threading.CancellationToken;
using DF = GalnoRas.Conversion.FileTypes.FileType;
using SF = System.Func<GalnoRas.Conversion.ConvertContext, GalnoRas.Conversion.Options.Convert.ConvertOptions>;

namespace GalnoRas.Conversion
{
    /// <summary>
    /// Converter class
    /// </summary>
    public sealed partial class Converter : IDisposable
    {
        #region Constructors

        /// <summary>
        /// Converter class constructor that does initialization
        /// </summary>
        /// <param name="sourceStreamProvider">Delegate that provides the document to convert</param>
        /// <exception cref="ArgumentNullException">On any null input</exception>
        public Converter(Func<IT> sourceStreamProvider) : this(sourceStreamProvider, c => new LoadOptions(), null)
        {
        }

        /// <summary>
        /// Converter class constructor that does initialization
        /// </summary>
        /// <param name="sourceStreamProvider">Delegate that provides the document to convert</param>
        /// <param name="settings">Delegate that provides converter settings if needed</param>
        /// <exception cref="ArgumentNullException">On any null input</exception>
        public Converter(Func<IT> sourceStreamProvider, FS settings) : this(sourceStreamProvider, c => new LoadOptions(), settings)
        {
        }

        /// <summary>
        /// Converter class constructor that does initialization
        /// </summary>
        /// <param name="sourceStreamProvider">Delegate that provides the document to convert</param>
        /// <param name="loadOptions">Load options</param>
        /// <param name="settings">Converter Settings if needed</param>
        /// <exception cref="ArgumentNullException">On any null input</exception>
        public Converter(Func<IT> sourceStreamProvider, LO loadOptions, FS settings = null)
        {
            // The capture object keeps the load options factory so the pipeline can call it later
            // through GetLoadOptions; building the Converter does not open the source.
            SourceLoadCapture capture = new SourceLoadCapture();
            capture.loadOptionsFactory = loadOptions;
            // The stream provider, load options and settings are each registered through a
            // WithConvertOptionsFactory overload, so the argument type decides which slot each one
            // fills.
            _ = _pipeline
                .WithConvertOptionsFactory(sourceStreamProvider)
                .WithConvertOptionsFactory(new Func<ConvertRequestBuilder, LoadOptions>(capture.GetLoadOptions))
                .WithConvertOptionsFactory(settings);
        }

        /// <summary>
        /// Converter class constructor that does initialization
        /// </summary>
        /// <param name="filePath">Source file path</param>
        /// <exception cref="ArgumentNullException">On any null input</exception>
        public Converter(string filePath) : this(filePath, c => new LoadOptions(), null)
        {
        }

        /// <summary>
        /// Converter class constructor that does initialization
        /// </summary>
        /// <param name="filePath">Source file path</param>
        /// <param name="settings">Converter Settings if needed</param>
        /// <exception cref="ArgumentNullException">On any null input</exception>
        public Converter(string filePath, FS settings) : this(filePath, c => new LoadOptions(), settings)
        {
        }

        /// <summary>
        /// Converter class constructor that does initialization
        /// </summary>
        /// <param name="filePath">Source file path</param>
        /// <param name="loadOptions">Load options</param>
        /// <param name="settings">Converter Settings if needed</param>
        /// <exception cref="ArgumentNullException">On any null input</exception>
        public Converter(string filePath, LO loadOptions, FS settings = null)
        {
            // Same as the stream constructor except that the source is a path; the file is not
            // opened here.
            FilePathLoadCapture capture = new FilePathLoadCapture();
            capture.loadOptionsFactory = loadOptions;
            // The path is only recorded here, so a bad path does not fail until the first
            // conversion or info call.
            _ = _pipeline
                .WithSourceFile(filePath)
                .WithConvertOptionsFactory(new Func<ConvertRequestBuilder, LoadOptions>(capture.GetLoadOptions))
                .WithConvertOptionsFactory(settings);
        }
        #endregion

        #region Convert
        /// <summary>
        /// Converts the input document and provides the converted document stream using the delegate argument
        /// </summary>
        /// <param name="targetStreamProvider">Delegate receiving the converted document stream</param>
        /// <param name="convertOptions">Conversion options</param>
        /// <param name="cancellationToken">Cancellation interruption</param>
        /// <exception cref="GalnoRasConversionException">Conversion specific exception</exception>
        /// <exception cref="ArgumentNullException">On any null input</exception>
        public void Convert(SO targetStreamProvider, OP convertOptions, CT cancellationToken = default)
        {
            // Every Convert overload first takes a context from the shared pipeline, registers its
            // output target and options, then runs the conversion; do not run these steps in
            // another order.
            _ = _pipeline
                .GetContext()
                .WithConvertOptionsFactory(targetStreamProvider)
                .WithConvertOptionsFactory(_ => convertOptions);
            // Conversion runs on the calling thread and returns only after it ends or the token
            // cancels it.
            InvokeConvert(cancellationToken);
        }

        /// <summary>
        /// Converts the input document(s) and provides the converted document(s) details and stream(s) using the delegates arguments
        /// </summary>
        /// <param name="convertOptions">Conversion options</param>
        /// <param name="documentCompleted">Delegate receiving the converted document(s) details and stream(s)</param>
        /// <param name="cancellationToken">Cancellation interruption</param>
        /// <exception cref="GalnoRasConversionException">Conversion specific exception</exception>
        /// <exception cref="ArgumentNullException">On any null input</exception>
        public void Convert(OP convertOptions, CB documentCompleted, CT cancellationToken = default)
        {
            // Each result goes into a new MemoryStream that is then passed to documentCompleted;
            // the library does not hand the caller any other copy.
            _ = _pipeline
                .GetContext()
                .WithConvertedHandler(documentCompleted)
                .WithConvertOptionsFactory(new SO(_ => new MS()))
                .WithConvertOptionsFactory(_ => convertOptions);
            InvokeConvert(cancellationToken);
        }

        /// <summary>
        /// Converts the input document and provides the converted document stream using the delegate argument
        /// </summary>
        /// <param name="targetStreamProvider">Delegate receiving the converted document stream</param>
        /// <param name="convertOptionsProvider">Conversion options provider</param>
        /// <param name="cancellationToken">Cancellation interruption</param>
        /// <exception cref="GalnoRasConversionException">Conversion specific exception</exception>
        /// <exception cref="ArgumentNullException">On any null input</exception>
        public void Convert(SO targetStreamProvider, SF convertOptionsProvider, CT cancellationToken = default)
        {
            // The provider is called with a ConvertContext, so the options can depend on the
            // source file name and format.
            _ = _pipeline
                .GetContext()
                .WithConvertOptionsFactory(targetStreamProvider)
                .WithConvertOptionsFactory(convertOptionsProvider);
            InvokeConvert(cancellationToken);
        }

        /// <summary>
        /// Converts the input document(s) and provides the converted document(s) details and stream(s) using the delegates arguments
        /// </summary>
        /// <param name="convertOptionsProvider">Conversion options provider</param>
        /// <param name="documentCompleted">Delegate receiving the converted document(s) details and stream(s)</param>
        /// <param name="cancellationToken">Cancellation interruption</param>
        /// <exception cref="GalnoRasConversionException">Conversion specific exception</exception>
        /// <exception cref="ArgumentNullException">On any null input</exception>
        public void Convert(SF convertOptionsProvider, CB documentCompleted, CT cancellationToken = default)
        {
            // The registration order differs from the overload above, but each call fills its own
            // slot in the pipeline.
            _ = _pipeline
                .GetContext()
                .WithConvertOptionsFactory(new SO(_ => new MS()))
                .WithConvertedHandler(documentCompleted)
                .WithConvertOptionsFactory(convertOptionsProvider);
            InvokeConvert(cancellationToken);
        }

        /// <summary>
        /// Converts the input document and provides the converted document stream using the string path
        /// </summary>
        /// <param name="filePath">path to save the converted document to</param>
        /// <param name="convertOptions">Conversion options</param>
        /// <param name="cancellationToken">Cancellation interruption</param>
        /// <exception cref="GalnoRasConversionException">Conversion specific exception</exception>
        /// <exception cref="ArgumentNullException">On any null input</exception>
        public void Convert(string filePath, OP convertOptions, CT cancellationToken = default)
        {
            // The output path is only recorded here; it is used when InvokeConvert runs.
            _ = _pipeline
                .GetContext()
                .WithOutputPath(filePath)
                .WithConvertOptionsFactory(c => convertOptions);
            InvokeConvert(cancellationToken);
        }

        /// <summary>
        /// Converts the input document and provides the converted document stream using the delegate argument per page
        /// </summary>
        /// <param name="targetStreamProvider">Delegate receiving the converted document stream per page</param>
        /// <param name="convertOptionsProvider">Conversion options provider</param>
        /// <param name="cancellationToken">Cancellation interruption</param>
        /// <exception cref="GalnoRasConversionException">Conversion specific exception</exception>
        /// <exception cref="ArgumentNullException">On any null input</exception>
        public void Convert(PSO targetStreamProvider, SF convertOptionsProvider, CT cancellationToken = default)
        {
            // A per page stream provider is registered, so the conversion writes one stream for
            // each page.
            _ = _pipeline
                .GetContext()
                .WithConvertOptionsFactory(targetStreamProvider)
                .WithConvertOptionsFactory(convertOptionsProvider);
            InvokeConvert(cancellationToken);
        }

        /// <summary>
        /// Converts the input document and provides the converted document stream using the delegate argument per page
        /// </summary>
        /// <param name="targetStreamProvider">Delegate receiving the converted document stream per page</param>
        /// <param name="convertOptions">Conversion options provider</param>
        /// <param name="cancellationToken">Cancellation interruption</param>
        /// <exception cref="GalnoRasConversionException">Conversion specific exception</exception>
        /// <exception cref="ArgumentNullException">On any null input</exception>
        public void Convert(PSO targetStreamProvider, OP convertOptions, CT cancellationToken = default)
        {
            // Per page conversion with one fixed options object shared by all pages.
            _ = _pipeline
                .GetContext()
                .WithConvertOptionsFactory(targetStreamProvider)
                .WithConvertOptionsFactory(_ => convertOptions);
            InvokeConvert(cancellationToken);
        }

        /// <summary>
        /// Converts the input document(s) and provides the converted document(s) details and stream(s) using the delegates arguments per page
        /// </summary>
        /// <param name="convertOptions">Conversion options</param>
        /// <param name="documentCompleted">Delegate receiving the converted document(s) details and stream(s) per page</param>
        /// <param name="cancellationToken">Cancellation interruption</param>
        /// <exception cref="GalnoRasConversionException">Conversion specific exception</exception>
        /// <exception cref="ArgumentNullException">On any null input</exception>
        public void Convert(OP convertOptions, CBP documentCompleted, CT cancellationToken = default)
        {
            // Each page is converted into a new MemoryStream and passed to the handler as a
            // ConvertedPageContext.
            _ = _pipeline
                .GetContext()
                .WithConvertOptionsFactory(new PSO(_ => new MS()))
                .WithConvertedHandler(documentCompleted)
                .WithConvertOptionsFactory(_ => convertOptions);
            InvokeConvert(cancellationToken);
        }

        /// <summary>
        /// Converts the input document(s) and provides the converted document(s) details and stream(s) using the delegates arguments per page
        /// </summary>
        /// <param name="convertOptionsProvider">Conversion options provider</param>
        /// <param name="documentCompleted">Delegate receiving the converted document(s) details and stream(s) per page</param>
        /// <param name="cancellationToken">Cancellation interruption</param>
        /// <exception cref="GalnoRasConversionException">Conversion specific exception</exception>
        /// <exception cref="ArgumentNullException">On any null input</exception>
        public void Convert(SF convertOptionsProvider, CBP documentCompleted, CT cancellationToken = default)
        {
            // Per page conversion whose options depend on the ConvertContext.
            _ = _pipeline
                .GetContext()
                .WithConvertOptionsFactory(new PSO(_ => new MS()))
                .WithConvertedHandler(documentCompleted)
                .WithConvertOptionsFactory(convertOptionsProvider);
            InvokeConvert(cancellationToken);
        }
        #endregion

        #region Document information

        /// <summary>
        /// Retrieves the document's information.
        /// </summary>
        /// <returns>Returns instance of the IDocumentInfo.</returns>
        public OT GetDocumentInfo()
        {
            // A new DocumentConverter is built for each call, so each info request loads the
            // source again.
            DocumentConverter e = new DocumentConverter(_pipeline.GetContext());
            return e.GetDocumentInfo();
        }

        /// <summary> Provides a specific info type instance of the information about the document </summary>
        /// <typeparam name="T">Specific info type</typeparam>
        public T GetDocumentInfo<T>() where T : OT
        {
            // A direct cast, so asking for a type that does not match the detected format throws
            // InvalidCastException.
            return (T)GetDocumentInfo();
        }

        /// <summary>
        /// Checks whether the document is password protected.
        /// </summary>
        /// <returns>True if the document requires a password.</returns>
        public bool IsDocumentPasswordProtected()
        {
            // A new DocumentConverter is built for this check; nothing is cached between calls.
            DocumentConverter e = new DocumentConverter(_pipeline.GetContext());
            return e.NeedsPassword();
        }

        /// <summary>
        /// Retrieves original file supported converted type(s)
        /// </summary>
        /// <returns>DataTypes possible conversion file types</returns>
        public CP GetPossibleConversions()
        {
            // Supported targets depend on the source format found when the document is loaded.
            DocumentConverter e = new DocumentConverter(_pipeline.GetContext());
            return e.GetPossibleConversions();
        }

        /// <summary>
        /// Retrieves all supported conversions providing access to single possible conversions
        /// </summary>
        /// <returns>IEnumerable DataTypes possible conversion file types</returns>
        public static IEnumerable<CP> GetAllPossibleConversions()
        {
            // Static; it needs no source document.
            return ConversionTargetResolver.GetAllPossibleConversions();
        }

        /// <summary>
        /// Retrieves supported conversions for the file type with the given extension
        /// </summary>
        /// <param name="extension">File extension</param>
        /// <returns>Possible conversion file types</returns>
        public static CP GetPossibleConversions(string extension)
        {
            // Null or empty input becomes an empty string; other input is trimmed and lower cased
            // before the lookup, so " DOCX " and "docx" give the same result.
            DF ft = DF.FromExtension(!string.IsNullOrEmpty(extension) ? extension.Trim().ToLowerInvariant() : string.Empty);
            // An unknown extension returns CP.Null rather than throwing.
            return ft == DF.Unknown ? CP.Null : new ConversionTargetResolver()[ft];
        }
        #endregion

        #region Support functions
        /// <summary>
        /// All Convert overloads meet here; the DocumentConverter is built from the context just
        /// filled in on the pipeline.
        /// </summary>
        private void InvokeConvert(CT token)
        {
            DocumentConverter e = new DocumentConverter(_pipeline.GetContext());
            e.Convert(token);
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Has no body, so Dispose and the finalizer release nothing.
        /// </summary>
        private static void ReleaseUnmanagedResources()
        {
        }

        /// <summary>
        /// Dispose the object
        /// </summary>
        public void Dispose()
        {
            ReleaseUnmanagedResources();
            // Stops the finalizer from running once Dispose has been called.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizer
        /// </summary>
        ~Converter()
        {
            ReleaseUnmanagedResources();
        }
        #endregion

        /// <summary>
        /// One builder for each Converter instance; every Convert and info call takes its context
        /// from it.
        /// </summary>
        readonly ConverterSettingsBuilder _pipeline = new ConverterSettingsBuilder();

        private sealed partial class SourceLoadCapture
        {
            public LO loadOptionsFactory;
        }

        private sealed partial class FilePathLoadCapture
        {
            public LO loadOptionsFactory;
        }
    }
}
