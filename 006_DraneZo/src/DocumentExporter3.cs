/*
 * Checks the arguments, then exports a sized item collection into an in-memory message writer and
 * copies that writer to the caller's stream in one final step. Export turns the notifier into
 * export options in place and wraps the writer in a UTF-8 translation writer. It also builds a
 * progress reporter sized to the collection's item count. The collection's progress handler and
 * the translation writer's cache clearing are registered as completed callbacks before the factory
 * export runs.
 */
using System;
using System.IO;
using System.Text;

internal sealed class DocumentExporter3
{
    public static void WriteDocument(SizedItemCollection document, Stream stream, ProgressNotifier options)
    {
        if (document == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580218128), StringDecoder2.GetString(1580218149));
        }

        if (options == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580218306), StringDecoder2.GetString(1580218327));
        }

        if (stream == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580218352), StringDecoder2.GetString(1580218245));
        }

        // A stream that is present but cannot be written to is rejected here, before any export
        // work is done.
        if (!stream.CanWrite)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580218272));
        }

        // Everything is buffered in this writer, so nothing reaches the stream unless Export
        // returns without throwing.
        var writer = new MessageWriter();
        Export(document, options, writer);
        writer.WriteTo(stream);
    }

    private static void Export(SizedItemCollection document, ProgressNotifier options, MessageWriter writer)
    {
        TextStyleBase exportOptions = PrepareOptions(options);
        TranslationWriter translationWriter = CreateTranslationWriter(options, writer);
        var reporter = new ProgressReporter(document.Count, options.Callback);
        reporter.AddCompletedCallback(new ProgressReporter.ProgressHandler(document.HandleProgress));
        reporter.AddCompletedCallback(new ProgressReporter.ProgressHandler(translationWriter.ClearCache));
        DocumentFactory.Export(null, exportOptions, document, translationWriter, reporter);
    }

    private static TextStyleBase PrepareOptions(TextStyleBase options)
    {
        // The caller's options object is changed in place and returned, so these settings stay on
        // it after the export.
        options.SetIsLocked(false);
        options.SetIsEditable(false);
        options.GetOptions().SetIsEnabled(false);
        options.SetIsSelected(false);
        options.SetIsExpanded(false);
        options.GetMetrics().SetIsVisible(false);
        options.SetMode(ExportMode.Flat);
        options.GetMetrics().SetIsCached(false);
        return options;
    }

    private static TranslationWriter CreateTranslationWriter(ProgressNotifier options, MessageWriter writer)
    {
        var translationWriter = new TranslationWriter(Encoding.UTF8, writer);
        // Carries the notifier's mode over to the writer; encoding is always UTF-8 whatever the
        // options say.
        translationWriter.Mode = options.Mode;
        return translationWriter;
    }
}
