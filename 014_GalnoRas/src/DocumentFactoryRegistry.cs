/*
 * Maps file types to document-producer factories and hands out a producer for one chosen file
 * type. The static constructor fills a single shared dictionary, using each builder's CanBuild
 * list as its keys. Each instance stores one file type. CreateInstance looks that type up under
 * the shared lock and calls the stored factory, or falls back to UnsupportedFileBuilder.Create
 * when the type is not registered.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;

internal sealed class DocumentFactoryRegistry
{
    private static readonly object LockObject;
    /// <summary>
    /// Each entry holds the producer's type and its factory, but lookups here use only the factory.
    /// </summary>
    private static readonly IDictionary<FileType, (Type, Func<DocumentProducer>)> Maps;
    private readonly FileType fileType;

    static DocumentFactoryRegistry()
    {
        LockObject = new object();
        Maps = new Dictionary<FileType, (Type, Func<DocumentProducer>)>();
        lock (LockObject)
        {
            RegisterFactories();
        }
    }

    public DocumentFactoryRegistry(FileType fileType)
    {
        this.fileType = fileType;
    }

    private static void RegisterFactories()
    {
        // Dictionary.Add throws on a repeated key, so a file type listed by two builders makes the
        // static constructor fail, and the registry type becomes unusable.
        Register(ArchiveDocumentBuilder.CanBuild, () => new ArchiveDocumentBuilder());
        Register(CpioDocumentBuilder.CanBuild, () => new CpioDocumentBuilder());
        Register(GzipConverterFactory.CanBuild, () => new GzipConverterFactory());
        Register(SevenZipBuilderFactory.CanBuild, () => new SevenZipBuilderFactory());
        Register(TarBuilder.CanBuild, () => new TarBuilder());
        Register(ZipDocumentBuilder.CanBuild, () => new ZipDocumentBuilder());
        Register(ZstdProcessorFactory.CanBuild, () => new ZstdProcessorFactory());
        Register(ZArchiveBuilder.CanBuild, () => new ZArchiveBuilder());
        Register(XzArchiveBuilder.CanBuild, () => new XzArchiveBuilder());
        Register(LzmaCompressionBuilder.CanBuild, () => new LzmaCompressionBuilder());
        Register(LzFormatProvider.CanBuild, () => new LzFormatProvider());
        Register(IsoArchiveBuilder.CanBuild, () => new IsoArchiveBuilder());
        Register(UueBuilder.CanBuild, () => new UueBuilder());
    }

    private static void Register<T>(IEnumerable<FileType> fileTypes, Func<T> factory) where T : DocumentProducer
    {
        foreach (FileType type in fileTypes)
        {
            Type factoryType = typeof(T);
            Maps.Add(type, (factoryType, factory));
        }
    }

    public DocumentProducer CreateInstance()
    {
        lock (LockObject)
        {
            // The factory is invoked on every call, so each call returns a newly constructed
            // producer.
            return Maps.ContainsKey(fileType) ? Maps[fileType].Item2() : UnsupportedFileBuilder.Create();
        }
    }
}
