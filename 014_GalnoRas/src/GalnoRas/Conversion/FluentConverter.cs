using System;
using System.IO;
using GalnoRas.Conversion.Fluent;

namespace GalnoRas.Conversion
{
    /// <summary>
    /// Represents the Converter object that allows to describe the document load options for conversion.
    /// </summary>
    public static class FluentConverter
    {

        /// <summary>
        /// Each entry point creates a fresh ConversionBuilder, so separate calls never share state.
        /// The settings are supplied as a provider delegate, not as a ready object.
        /// </summary>
        public static IConversionFrom WithSettings(Func<ConverterSettings> settingsProvider)
        {
            var conversionBuilder = new ConversionBuilder();
            // The builder's own method result is ignored. The builder itself is returned, typed as
            // the next step of the fluent chain.
            conversionBuilder.WithSettings(settingsProvider);
            return conversionBuilder;
        }

        /// <summary>
        /// Loads document by file name.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <returns>Instance of current Converter.</returns>
        public static IConversionLoadOptionsOrSourceDocumentLoaded Load(string fileName)
        {
            // The file name goes straight to the builder without any check here.
            var conversionBuilder = new ConversionBuilder();
            conversionBuilder.Load(fileName);
            return conversionBuilder;
        }

        /// <summary>
        /// Load multiple documents by file names.
        /// </summary>
        /// <param name="fileName">File names.</param>
        /// <returns>Instance of converter to batch conversion.</returns>
        public static IConversionLoadOptionsOrSourceDocumentLoaded Load(string[] fileName)
        {
            // The array is handed to the builder for batch conversion, through the same interface
            // type as the single-file overload.
            var conversionBuilder = new ConversionBuilder();
            conversionBuilder.Load(fileName);
            return conversionBuilder;
        }

        /// <summary>
        /// Loads document by stream provider.
        /// </summary>
        /// <param name="documentStreamProvider">Stream provider.</param>
        /// <returns>Instance of current Converter.</returns>
        public static IConversionLoadOptionsOrSourceDocumentLoaded Load(Func<Stream> documentStreamProvider)
        {
            // The stream provider is passed on as a delegate, not called here.
            var conversionBuilder = new ConversionBuilder();
            conversionBuilder.Load(documentStreamProvider);
            return conversionBuilder;
        }

        /// <summary>
        /// Load multiple documents by stream provider.
        /// </summary>
        /// <param name="documentStreamProvider">Stream provider.</param>
        /// <returns>Instance of converter to batch conversion.</returns>
        public static IConversionLoadOptionsOrSourceDocumentLoaded Load(Func<Stream[]> documentStreamProvider)
        {
            // The provider for several streams is also passed on without being called.
            var conversionBuilder = new ConversionBuilder();
            conversionBuilder.Load(documentStreamProvider);
            return conversionBuilder;
        }
    }
}
