/*
 * Internal contracts for the conversion pipeline. They cover documents that convert themselves,
 * converters built from load settings, and a chaining settings builder that mirrors the public
 * fluent steps. There are also small helpers for archive entries, format and file-type detection,
 * byte buffers, held state and culture-aware text formatting. Output runs on two parallel paths.
 * Each pair of overloads takes either a SaveContext stream factory with a ConvertedContext
 * callback or a SavePageContext factory with a ConvertedPageContext callback.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal interface CryptoTransform
{
    int GetSeed();
    int GetCounter();
    /// <summary>
    /// The buffer and the key each come with an offset, so a slice of a larger array can be filled
    /// or read from.
    /// </summary>
    int FillRandomBlock(byte[] buffer, int offset, int count, byte[] key, int keyOffset, RandomNumberGenerator random);
}

internal interface IDocumentProcessor
{
    /// <summary>
    /// Returns an IDocument, so callers should carry on with the returned instance.
    /// </summary>
    IDocument ApplyWatermark(IDocument document, ConvertOptions options, CancellationToken cancellationToken);
}

internal interface IServicePool
{
    FileSourceBase ResolveDocument(string name);
}

internal interface IDisposableDocument
{
    /// <summary>
    /// The SaveContext form asks for one stream per document hierarchy element, and the
    /// SavePageContext form asks for one per page. Each pairs with its matching completion callback
    /// and honours the cancellation token.
    /// </summary>
    void ConvertDocument(Func<SaveContext, Stream> streamProvider, Action<ConvertedContext> completed, ConvertOptions options, CancellationToken cancellationToken);
    void ConvertDocument(Func<SavePageContext, Stream> streamProvider, Action<ConvertedPageContext> completed, ConvertOptions options, CancellationToken cancellationToken);
}

internal interface IDocumentLayoutOptions : IConvertOptions
{
    PageSize GetPageSize();
    void SetPageSize(PageSize pageSize);
}

/// <summary>
/// Implementers are IDisposable, so whoever creates one disposes it after conversion.
/// </summary>
internal interface IDocumentSource : IDocument, IDisposable, IDisposableDocument
{
    void SaveFromStream(string fileName, Stream stream);
}

internal interface IDocumentLoader2
{
    bool IsReady();
}

internal interface IArchiveDocument
{
    /// <summary>
    /// The two entry listings use different element types, ArchiveEntry2 here and EntryRecord in
    /// IDocumentLoader.
    /// </summary>
    IEnumerable<ArchiveEntry2> GetEntries();
}

internal interface IDocumentLoader
{
    IEnumerable<EntryRecord> GetEntries();
}

internal interface LoadSettings
{
    /// <summary>
    /// The Converter2 built here receives the IDocument and the output callbacks later, through its
    /// own Convert overloads.
    /// </summary>
    Converter2 CreateConverter(ConvertRequestBuilder request, ConvertOptions options);
}

/// <summary>
/// A mutable struct, so assignment copies it. Changing Width on a copy leaves the original
/// unchanged.
/// </summary>
internal struct SizePair
{
    public int Width;
    public int Height;
}

internal interface IByteBuffer : IDisposable
{
    /// <summary>
    /// ReadByte returns through out and WriteByte takes its value by ref, both addressed by index.
    /// The buffer is IDisposable, so its owner disposes it.
    /// </summary>
    void ReadByte(int index, out byte value);
    void WriteByte(int index, ref byte value);
}

internal interface IInitializable
{
    void Initialize();
}

internal interface IStateHolder
{
    /// <summary>
    /// Check HasValue before calling GetValue. GetValue returns object, so callers cast the result.
    /// </summary>
    bool HasValue();
    object GetValue();
    void Reset();
}

internal interface IStateProvider
{
    IStateHolder GetState();
}

internal interface StringProviderBase
{
    string FormatText(string text);
    string FormatTextWithCulture(string text, CultureInfo culture);
}

internal interface FileTypeDetectorBase
{
    FileType DetectFileType(Stream stream);
}

internal interface Converter2
{
    void Convert(IDocument document, Func<SaveContext, Stream> streamProvider, Action<ConvertedContext> completed, CancellationToken cancellationToken);
    void Convert(IDocument document, Func<SavePageContext, Stream> streamProvider, Action<ConvertedPageContext> completed, CancellationToken cancellationToken);
}

/// <summary>
/// Each method returns the builder, so calls chain. The WithConvertOptions and OnCompressed
/// overloads differ only in delegate type, so the lambda's parameter and return types choose the
/// overload.
/// </summary>
internal interface ConverterSettingsBuilderBase
{
    ConverterSettingsBuilderBase WithSourceFile(string fileName);
    ConverterSettingsBuilderBase WithSourceFiles(string[] fileNames);
    ConverterSettingsBuilderBase WithConvertOptions(Func<Stream> streamProvider);
    ConverterSettingsBuilderBase WithConvertOptions(Func<Stream[]> streamsProvider);
    ConverterSettingsBuilderBase WithConvertOptions(Func<ConverterSettings> settingsProvider);
    ConverterSettingsBuilderBase WithConvertOptions(Func<ConvertRequestBuilder, LoadOptions> loadOptionsProvider);
    ConverterSettingsBuilderBase WithConvertOptions(Func<ConvertContext, ConvertOptions> convertOptionsProvider);
    ConverterSettingsBuilderBase WithOutputFile(string fileName);
    ConverterSettingsBuilderBase WithConvertOptions(Func<SaveContext, Stream> convertedStreamProvider);
    ConverterSettingsBuilderBase WithConvertOptions(Func<SavePageContext, Stream> convertedPageStreamProvider);
    ConverterSettingsBuilderBase OnCompressed(Action<ConvertedContext> converted);
    ConverterSettingsBuilderBase OnCompressed(Action<ConvertedPageContext> pageConverted);
    ConverterSettingsBuilderBase WithCompression(CompressionConvertOptions options);
    ConverterSettingsBuilderBase OnCompressed(Action<Stream> compressed);
}

internal interface FormatDetectorBase
{
    DocumentExtension ResolvePlan(ReadOnlyStreamWrapper stream);
}
