internal sealed class DestinationFormatter {
    /// <summary>
    /// An empty target gives null. Otherwise the result is scheme, separator and formatted host,
    /// followed by ":port" only when a port is present.
    /// </summary>
    internal string FormatTarget(DestinationAddress target) {
        if (target.IsEmpty()) {
            return null;
        }
        System.Text.StringBuilder builder = StringBuilderPool.Acquire();
        builder.Append((string)target.GetScheme());
        builder.Append(StringTable5.Lookup(-844768713));
        builder.Append(new TextFormatter().FormatValue(target.GetHost()));
        System.Nullable<ushort> port = target.GetPort();
        if (port.HasValue) {
            builder.Append(':');
            builder.Append(target.GetPort().Value);
        }
        string text = builder.ToString();
        // The builder goes back to the pool after ToString and must not be touched afterwards.
        StringBuilderPool.Release(builder);
        return text;
    }
    internal string FormatResolvedTarget(DestinationAddress target) {
        if (target.IsEmpty()) {
            return null;
        }
        IStreamFactory host;
        // A host with a nonzero reader is used as is. Otherwise it is rebuilt by tokenizing its
        // handler string, then formatted with the same scheme and port.
        if (target.GetHost().GetReader() != 0) {
            host = target.GetHost();
        } else {
            host = new ResourceItem(new Tokenizer3().Tokenize((string)target.GetHost().GetHandler()), ResultKind2.None);
        }
        return FormatTarget(new DestinationAddress(target.GetScheme(), host, target.GetPort()));
    }
}
