/// <summary>
/// A single type argument, TContext, ties the accessor to the context value passed with the meta
/// info.
/// </summary>
internal interface IMetaProcessor
{
    void Process<TContext>(global::IMetaInfo info, global::IMemberAccessor<TContext> accessor, TContext context);
}
