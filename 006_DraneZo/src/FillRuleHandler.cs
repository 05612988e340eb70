/// <summary>
/// Accepts only contexts with a media type other than Token01.
/// </summary>
internal sealed class FillRuleHandler : NotifierBase
{
    public override bool Accept(StreamContext context)
    {
        if (context.GetContext().GetMediaType() != null)
        {
            return context.GetContext().GetMediaType() != Config2.Tokens.Token01;
        }

        return false;
    }

    public override void Process(StreamContext context)
    {
        var resources = context.GetScope().GetResources();
        var mediaType = context.GetContext().GetMediaType();

        // Token04 and Token07 use the primary mode; every other media type uses the secondary
        // mode.
        var mode = mediaType == Config2.Tokens.Token04 || mediaType == Config2.Tokens.Token07
            ? resources.GetMetadata().GetPrimaryMode()
            : resources.GetMetadata().GetSecondaryMode();

        // Ignore mode skips the output instead of dispatching.
        if (mode == CompressionMode2.Ignore)
        {
            context.GetContext().GetOutput().Skip();
        }
        else
        {
            Dispatch(context);
        }
    }
}
