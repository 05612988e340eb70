// holds raw font data and loads its metrics on first request
internal sealed class LazyResolver2
{
    private IFontMetrics metrics;
    /// <summary>
    /// Cleared by the first Resolve call, so loading runs at most once; its result, even null, is
    /// returned on every later call.
    /// </summary>
    private bool pending = true;
    private MediaType context;
    private byte[] data;

    internal LazyResolver2(MediaType encoding, byte[] buffer)
    {
        SetContext(encoding);
        SetData(buffer);
    }

    internal MediaType GetContext()
    {
        return context;
    }

    private void SetContext(MediaType value)
    {
        context = value;
    }

    internal byte[] GetData()
    {
        return data;
    }

    private void SetData(byte[] value)
    {
        data = value;
    }

    /// <summary>
    /// For the seven listed contexts, TryLoad is tried before TryRead; for any other context, or
    /// when metrics is still null, TryRead is tried before TryLoad.
    /// </summary>
    public IFontMetrics Resolve(ResourceProvider3 provider, IBuilderFactory factory)
    {
        if (!pending)
            return this.metrics;

        this.pending = false;
        IDecoder decoder = factory.GetDocument();
        if (this.GetContext() == Config2.Tokens.Token17 || this.GetContext() == Config2.Tokens.Token18 || this.GetContext() == Config2.Tokens.Token19 ||
            this.GetContext() == Config2.Tokens.Token20 || this.GetContext() == Config2.Tokens.Token21 || this.GetContext() == Config2.Tokens.Token22 ||
            this.GetContext() == Config2.Tokens.Token16)
        {
            if (!decoder.TryLoad(this.GetData(), out this.metrics))
            {
                decoder.TryRead(this.GetData(), out this.metrics);
            }
        }

        // This block is also reached after the first branch, so a listed context whose two
        // attempts left metrics null has both attempts repeated in the other order.
        if (this.metrics == null)
        {
            if (!decoder.TryRead(this.GetData(), out this.metrics))
            {
                decoder.TryLoad(this.GetData(), out this.metrics);
            }
        }
        return metrics;
    }
}
