// ReSharper disable All

internal sealed class TextFormatter
{
    public string FormatValue(IStreamFactory source)
    {
        // The kind returned by GetReader decides which source member supplies the text.
        switch (source.GetReader())
        {
            case ResultKind2.Formatted:
                return new StringFormatter().agey(source.GetWriter());
            case ResultKind2.Encoded:
                // Encoded data is wrapped between two fixed looked-up strings.
                return StringTable5.Lookup(-844752421) + new ValueEncoder().azqa(source.GetBuffer()) + StringTable5.Lookup(-844753667);
            default:
                // Anything else must be a string or null; another type throws
                // InvalidCastException.
                return (string)source.GetHandler();
        }
    }
}
