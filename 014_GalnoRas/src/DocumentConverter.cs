/*
 * Converts source files page by page and answers questions about a single source: its document
 * info, whether it needs a password, and which targets it can be converted to. Convert runs
 * ConvertPages on a task. ConvertPages sends each source through a new ConversionPipeline and
 * passes every page to the shared PageWriter. Settings come from the provider's jfw delegate, or
 * from new defaults when that delegate returns null, and are validated before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed partial class DocumentConverter
{
    private readonly SettingsProvider2 settingsProvider;
    private readonly PageWriter pageProcessor;

    public DocumentConverter(SettingsProvider2 info)
    {
        settingsProvider = info;
        pageProcessor = new PageWriter(info);
    }

    public void Convert(CancellationToken cancel)
    {
        try
        {
            // ConvertPages runs on a pool task while this thread waits. Wait(cancel) throws
            // OperationCanceledException as soon as the token fires, and a failure inside the task
            // arrives as an AggregateException.
            System.Threading.Tasks.Task.Run(() =>
            {
                this.ConvertPages(cancel);
            }, cancel).Wait(cancel);
        }
        catch (AggregateException ex)
        {
            // Handle passes each inner exception to IsHandledException and rethrows any that it
            // does not accept, wrapped in a new AggregateException.
            ex.Handle(IsHandledException);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (GalnoRas.Conversion.Exceptions.GalnoRasConversionException)
        {
            throw;
        }
        catch (Exception ex)
        {
            // Any other exception is wrapped so that callers see a GalnoRasConversionException,
            // with the original kept as the inner exception.
            throw new GalnoRas.Conversion.Exceptions.GalnoRasConversionException(ex.Message, ex);
        }
    }

    private void ConvertPages(CancellationToken cancel)
    {
        GalnoRas.Conversion.ConverterSettings localSettings = settingsProvider.jfw()() ?? new GalnoRas.Conversion.ConverterSettings();
        // Validation runs before the try block, so the finally block can rely on Listener being
        // non-null; if validation throws, Completed is not called.
        ValidateSettings(localSettings);

        // Holds the name of the file in progress for the error log; it stays empty if the failure
        // comes before the first file starts.
        var file = string.Empty;
        try
        {
            foreach (var sourceFile in EnumerateSourceFiles())
            {
                file = sourceFile.Name();
                cancel.ThrowIfCancellationRequested();

                ConversionPipeline generator = new ConversionPipeline();
                foreach (var page in generator.Convert(sourceFile, settingsProvider.jfy(), localSettings, cancel))
                {
                    try
                    {
                        cancel.ThrowIfCancellationRequested();
                        pageProcessor.hex(page, cancel);
                    }
                    catch (Exception pageException)
                    {
                        // The page failure is logged here as a warning and rethrown. The outer
                        // handler then logs it again as an error under the file name, and the
                        // whole run stops.
                        localSettings.Logger.Warning($"Can not convert file page {sourceFile.Name()}. {pageException.Message}");
                        throw;
                    }
                    finally
                    {
                        // Each page is disposed whether it was written or it failed.
                        page.Dispose();
                    }
                }
            }

            cancel.ThrowIfCancellationRequested();
            // One final call, made after every page of every file has been passed on.
            pageProcessor.hex(cancel);
        }
        catch (Exception pageException)
        {
            localSettings.Logger.Error($"Can not convert file {file}. {pageException.Message}", pageException);
            throw;
        }
        finally
        {
            localSettings.Listener.Completed();
        }
    }

    /// <summary>
    /// Checks Cache, Logger, Listener and FontDirectories in that order, and names the first null
    /// one in the exception.
    /// </summary>
    private static void ValidateSettings(GalnoRas.Conversion.ConverterSettings Settings)
    {
        if (Settings.Cache == null)
        {
            throw new GalnoRas.Conversion.Exceptions.InvalidConverterSettingsException("Cache");
        }
        if (Settings.Logger == null)
        {
            throw new GalnoRas.Conversion.Exceptions.InvalidConverterSettingsException("Logger");
        }
        if (Settings.Listener == null)
        {
            throw new GalnoRas.Conversion.Exceptions.InvalidConverterSettingsException("Listener");
        }
        if (Settings.FontDirectories == null)
        {
            throw new GalnoRas.Conversion.Exceptions.InvalidConverterSettingsException("FontDirectories");
        }
    }

    public GalnoRas.Conversion.Contracts.IDocumentInfo GetDocumentInfo()
    {
        GalnoRas.Conversion.ConverterSettings localSettings = settingsProvider.jfw()() ?? new GalnoRas.Conversion.ConverterSettings();
        ValidateSettings(localSettings);

        // Resolved outside the try block, so its "bulk" or "no files" exception propagates without
        // being wrapped.
        ConvertRequestBuilder source = ResolveSourceFile();

        // The size is measured before any loading, so the password-protected result reports it as
        // well.
        long size = source.Stream().Length;

        try
        {
            ConverterRegistry2 factory = new ConverterRegistry2(localSettings);
            ConverterFactoryBase loader = factory.GetLoader(source.FileType());

            // For an EmptyFormatLoader, the stream is probed; if it is detected as encrypted, a
            // password placeholder is returned without creating a converter.
            if (loader is EmptyFormatLoader &&
                 IsPasswordProtectedStream(source.Stream()))
            {
                return new GalnoRas.Conversion.Contracts.PasswordProtectedDocumentInfo(source.FileType(), size);
            }

            using (var document = loader.CreateConverter(source))
            {
                // The info is passed to Metered.iqp and is then fetched again from the converter
                // to be returned.
                GalnoRas.Conversion.Metered.iqp(document.__n75f8e4d5ab0a3e1106a33bc3());

                return document.__n75f8e4d5ab0a3e1106a33bc3();
            }
        }
        catch (GalnoRas.Conversion.Exceptions.PasswordRequiredException)
        {
            // A converter that demands a password gives the same placeholder info as the probe
            // path.
            return new GalnoRas.Conversion.Contracts.PasswordProtectedDocumentInfo(source.FileType(), size);
        }
        catch (GalnoRas.Conversion.Exceptions.GalnoRasConversionException)
        {
            throw;
        }
        catch (Exception ex)
        {
            throw new GalnoRas.Conversion.Exceptions.GalnoRasConversionException(ex.Message, ex);
        }
    }

    /// <summary>
    /// Tries the slide, spreadsheet and word-processing format detectors in that order, rewinding
    /// to position 0 before each one so every detector reads from the start. The first detector
    /// that recognises the format decides the result. An unrecognised stream, or any exception,
    /// gives false.
    /// </summary>
    private static bool IsPasswordProtectedStream(Stream source)
    {
        Aspose.Slides.PresentationFactory factory = new Aspose.Slides.PresentationFactory();
        try
        {
            source.Position = 0;
            Aspose.Slides.IPresentationInfo info = factory.GetPresentationInfo(source);
            if (info.LoadFormat != Aspose.Slides.LoadFormat.Unknown)
            {
                return info.IsPasswordProtected;
            }

            source.Position = 0;

            Aspose.Cells.FileFormatInfo excelInfo = Aspose.Cells.FileFormatUtil.DetectFileFormat(source);
            if (excelInfo.LoadFormat != Aspose.Cells.LoadFormat.Unknown)
            {
                return excelInfo.IsEncrypted;
            }

            source.Position = 0;
            ZenbeMex.FileFormatInfo wordInfo = ZenbeMex.FileFormatUtil.DetectFileFormat(source);
            if (wordInfo.LoadFormat != ZenbeMex.LoadFormat.Unknown)
            {
                return wordInfo.IsEncrypted;
            }

            return false;
        }
        catch
        {
            return false;
        }
    }

    public bool NeedsPassword()
    {
        GalnoRas.Conversion.ConverterSettings localSettings = settingsProvider.jfw()() ?? new GalnoRas.Conversion.ConverterSettings();
        ValidateSettings(localSettings);

        var source = ResolveSourceFile();

        try
        {
            ConverterRegistry2 factory = new ConverterRegistry2(localSettings);
            ConverterFactoryBase loader = factory.GetLoader(source.FileType());

            if (loader is EmptyFormatLoader)
            {
                return IsPasswordProtectedStream(source.Stream());
            }

            // A loader that is not a document target is reported as needing no password, without
            // loading anything.
            if (!loader.IsDocumentTarget())
            {
                return false;
            }

            using (var document = loader.CreateConverter(source))
            {
                // Only converters that implement IDocumentLoader2 can report true; any other
                // converter, and any exception thrown here, gives false.
                if (document is IDocumentLoader2 word)
                {
                    return word.__n41671e55bf6fdd2df54b348b();
                }
            }
            return false;
        }
        catch
        {
            return false;
        }
    }

    public GalnoRas.Conversion.Contracts.PossibleConversions GetPossibleConversions()
    {
        var source = ResolveSourceFile();

        ConversionTargetResolver generator = new ConversionTargetResolver();
        return generator[source.FileType()];
    }

    /// <summary>
    /// File paths from dfb take precedence over the stream delegate from jfv. Either way exactly
    /// one source is allowed: two paths throw the bulk-conversion exception, and having neither
    /// throws "No files provided".
    /// </summary>
    private ConvertRequestBuilder ResolveSourceFile()
    {
        if (settingsProvider.dfb() != null)
        {
            if (settingsProvider.dfb().Length != 1)
            {
                throw new GalnoRas.Conversion.Exceptions.GalnoRasConversionException("Bulk Conversion Is Not Allowed.");
            }

            return ConvertRequestBuilder.FromFile(settingsProvider.dfb()[0], settingsProvider.jfx());
        }

        if (settingsProvider.jfv() != null)
        {
            var sources = settingsProvider.jfv()();
            if (sources.Length != 1)
            {
                throw new GalnoRas.Conversion.Exceptions.GalnoRasConversionException("Bulk Conversion Is Not Allowed.");
            }
            return ConvertRequestBuilder.FromStream(sources[0], settingsProvider.jfx());
        }

        throw new GalnoRas.Conversion.Exceptions.GalnoRasConversionException("No files provided for conversion.");
    }

    private IEnumerable<ConvertRequestBuilder> EnumerateSourceFiles()
    {
        // The returned enumerable gets a reference back to this converter through gbw.
        return new StreamContentEnumerator(-2) { gbw = this };
    }
}
