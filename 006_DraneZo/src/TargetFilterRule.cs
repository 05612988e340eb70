/*
 * Filters stream items: Accept takes items that have a media type and are not ArrayNode2, and
 * Process then skips or dispatches each item.
 */
#nullable disable

internal sealed class TargetFilterRule : NotifierBase
{
    public override bool Accept(StreamContext context)
    {
        if ((context.GetContext().GetMediaType() != null))
        {
            return !(context.GetContext() is ArrayNode2);
        }
        return false;
    }

    public override void Process(StreamContext context)
    {
        ResourceContext3 resources = context.GetScope().GetResources();
        // Token01 selects the primary handler and any other media type the secondary; if that
        // handler rejects the target, the reader skips the current item.
        if (!(context.GetContext().GetMediaType() == Config2.Tokens.Token01 ? resources.GetPrimaryHandler() : resources.GetSecondaryHandler()).Accept(context.GetContext().GetTarget()))
        {
            context.GetContext().GetReader().SkipCurrent();
        }
        else
        {
            Dispatch(context);
        }
    }
}
