/*
 * Lets a resolver chain skip certain handlers: when the handler read from the source qualifies, it
 * is consumed and reported as resolved with a null result, and otherwise false is returned without
 * calling Consume, so other resolution can proceed.
 */
using System;
using System.Text;

internal sealed class ContentTypeFilter : ITypeResolver2
{
    bool ITypeResolver2.TryResolve(IStyleSource source, Type type, Func<IStyleSource, Type, object> fallback, out object result)
    {
        // The fallback delegate is never invoked here, so a true return always carries a null
        // result.
        result = null;
        if (StreamExtensions.TryRead<ContextualHandler2>(source, out var handler) && IsSkippable(handler))
        {
            StreamExtensions.Consume(source);
            return true;
        }
        return false;
    }

    private bool IsSkippable(ContextualHandler2 handler)
    {
        if (handler.GetSource() == StringDecoder2.GetString(1579471420))
        {
            return true;
        }
        // A handler also qualifies when it is a plain-styled, non-required field whose label is
        // empty or equals one of four fixed strings.
        if (handler is FieldDescriptor3 descriptor && descriptor.ValueType() == ScalarStyle.Plain && !descriptor.IsRequired())
        {
            string text = descriptor.Label();
            if (text == string.Empty || text == StringDecoder2.GetString(1580267961) || text == StringDecoder2.GetString(1580709356) || text == StringDecoder2.GetString(1580493846) || text == StringDecoder2.GetString(1580476797))
            {
                return true;
            }
        }
        return false;
    }
}
