/*
 * Routes a document to a handler chosen by its runtime type. XslFoDocument goes to a
 * ConversionContext, TxtDocumentLoader goes to SettingsHolder2, and StreamDocument or
 * StreamDocumentLoader goes to SettingsHolder6. Each handler is built fresh on every call from the
 * shared settings.
 */
using System.Threading;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Options.Convert;

internal sealed class ConverterDispatcher : ConversionStep, IDocumentProcessor
{
    private readonly ConverterSettings settings;

    public ConverterDispatcher(ConverterSettings settings)
    {
        this.settings = settings;
    }

    public IDocument Process(IDocument document, ConvertOptions options, CancellationToken token = default)
    {
        // The type checks run in this order, so a document matching more than one test takes the
        // first branch.
        if (document is XslFoDocument)
        {
            var context = new ConversionContext(settings, true);
            return context.Process(document, options, token);
        }

        if (document is TxtDocumentLoader)
        {
            var textHandler = new SettingsHolder2(settings);
            return textHandler.Process(document, options, token);
        }

        if (document is StreamDocument || document is StreamDocumentLoader)
        {
            var streamHandler = new SettingsHolder6(settings);
            return streamHandler.Process(document, options, token);
        }

        // Any other document type passes through unchanged rather than failing.
        return document;
    }
}
