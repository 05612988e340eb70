// ReSharper disable once CheckNamespace
internal sealed class LongFormatter : TypedHandler<long>
{
    public override string Format(long value, TextState2 state)
    {
        // Uses the culture held by Resources2 rather than the thread's culture.
        return value.ToString(Resources2.Culture);
    }
}
