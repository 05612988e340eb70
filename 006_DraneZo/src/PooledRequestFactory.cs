/// <summary>
/// Hands out reusable ReferenceValue objects from a pool: new ones are created with the document's
/// default parser features, each rented object is reinitialized with the caller's arguments, and
/// ReleaseRequest returns it to the pool.
/// </summary>
sealed class PooledRequestFactory
{
    readonly ExecutionContext context;
    readonly ObjectPool2<ReferenceValue> pool;

    public PooledRequestFactory(ExecutionContext context)
    {
        this.context = context;
        pool = new ObjectPool2<ReferenceValue>(CreateReferenceValue, 10);
    }

    ReferenceValue CreateReferenceValue()
    {
        ReferenceValue xml = new ReferenceValue(context);
        xml.Features = context.GetDocumentSettings().GetFactory().GetParserOptions().GetDefaultFeatures();
        return xml;
    }

    public ReferenceValue AcquireRequest(Value2[] arguments)
    {
        ActionBase4 emptyAgent = null;
        AttributeName2[] emptyElements = null;
        Value2[] docDataSources = arguments;
        // Only data sources are given; the agent, extra elements and resolver are null and
        // isolated is false.
        ReferenceValue resolver = AcquireRequest(emptyAgent, emptyElements, docDataSources, null, false);
        return resolver;
    }

    public ReferenceValue AcquireRequest(ActionBase4 agent, AttributeName2[] additionalElements, Value2[] docDataSources, Writer2 entityResolver, bool isolated)
    {
        PooledRequestFactory factory = this;
        ReferenceValue request = factory.pool.Rent();
        // Runs on every rent, so a reused object takes the new arguments.
        request.Initialize(agent, additionalElements, docDataSources, entityResolver, isolated);
        return request;
    }

    public void ReleaseRequest(ReferenceValue value)
    {
        ReferenceValue request = value;
        if (request == null)
        {
            // A null request is ignored.
            return;
        }

        PooledRequestFactory factory = this;
        factory.pool.Return(value);
    }
}
