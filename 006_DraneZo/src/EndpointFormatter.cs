/// <summary>
/// Renders an endpoint as text: its source, a decoded separator, the formatted target and, when an
/// index is present, a colon and the index. FormatResolved first converts a target whose GetReader
/// is 0 through DomainNameMapper.ToAsciiWithErrors, then reuses FormatEndpoint. Both methods return
/// null for an enabled endpoint.
/// </summary>
internal sealed class EndpointFormatter
{
    internal string FormatEndpoint(EndpointSpec endpoint)
    {
        if (endpoint.GetEnabled())
            return null;

        var builder = StringBuilderPool.Rent();
        builder.Append((string)endpoint.GetSource());
        builder.Append(StringDecoder2.GetString(1580482820));
        builder.Append(new ErrorTextFormatter().FormatMessage(endpoint.GetTarget()));
        System.Nullable<ushort> index = endpoint.GetIndex();
        if (index.HasValue)
        {
            builder.Append(':');
            index = endpoint.GetIndex();
            builder.Append(index.Value);
        }

        string text = builder.ToString();
        // The pooled builder goes back to the pool only after ToString has copied its text.
        StringBuilderPool.Return(builder);
        return text;
    }

    internal string FormatResolved(EndpointSpec endpoint)
    {
        if (endpoint.GetEnabled())
            return null;

        IResourceProvider6 target;
        if ((int)endpoint.GetTarget().GetReader() != 0)
        {
            target = endpoint.GetTarget();
        }
        else
        {
            target = new TypedKey(new DomainNameMapper().ToAsciiWithErrors((string)endpoint.GetTarget().GetPages()), (ErrorCategory)0);
        }

        string text = FormatEndpoint(new EndpointSpec(endpoint.GetSource(), target, endpoint.GetIndex()));
        return text;
    }
}
