/*
 * Handles a page-number argument taken from the run context. A negative number is passed to
 * WorkItem as an empty result; any other number becomes a ResultItem written to the context.
 */
using System;
using System.Runtime.Serialization;

[Serializable()]
internal sealed class PageNumberHandler : ArgumentHandlerBase
{
    private bool typesInitialized = false;

    public override string GetName()
    {
        return StringTable.euzi(-924324327);
    }

    public PageNumberHandler()
    {
        // The field always starts false here, so every instance built this way sets its argument
        // types.
        if (!typesInitialized)
        {
            InitTypes();
            typesInitialized = true;
        }
    }

    public PageNumberHandler(SerializationInfo info, StreamingContext context)
    {
    }

    private void InitTypes()
    {
        aitn = new Type[] { typeof(PageNumberArgument) };
    }

    public override bool Execute(RunContext context)
    {
        PageNumberArgument argument = context.__nefaef690f3406598561de325();

        // Zero counts as a valid page; only negative values take the empty path.
        if (argument.__na932e953bd7dee836a00410c() < 0)
        {
            WorkItem.gtvs(context, new EmptyResult());
        }
        else
        {
            context.__nf96a026960796e58fd7397d7(new ResultItem(argument.__na932e953bd7dee836a00410c(), context.__n3865672d330ad85cfd61c666()));
        }

        // Always returns true, even on the empty path.
        return true;
    }
}
