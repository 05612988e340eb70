/*
 * Base for SearchNode decoders that carry ParseOptions. It wraps any failure inside Search in a
 * FontLoadException that names the decoder type.
 */
using System;

internal abstract class GuardedDecoder : SearchNode
{
    private ParseOptions options;

    protected GuardedDecoder(ParseOptions options, GuardedDecoder parent)
        : base(parent, options.GetData())
    {
        this.options = options;
        // The base constructor has already received the data, so a null check here runs after base
        // construction. A null options itself throws NullReferenceException at the base call
        // instead.
        if (options.GetData() == null)
        {
            throw new FontLoadException(string.Format(StringDecoder.GetString(1905182782), GetType().Name));
        }
    }

    public ParseOptions GetContext()
    {
        return options;
    }

    public override void Search(int position, out int result)
    {
        try
        {
            base.Search(position, out result);
        }
        catch (Exception ex)
        {
            // The name is the runtime type name joined with whatever NullNameResolver returns for
            // this node. The original exception is kept as the inner exception.
            string name = string.Concat(GetType().Name, new NullNameResolver().ResolveName(this));
            throw new FontLoadException(string.Format(StringDecoder.GetString(1905182848), name), ex);
        }
    }
}
