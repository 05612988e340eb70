/*
 * Routes the untyped StyleValueReader entry points to one typed ParseValue and returns its result
 * as object.
 */
using System;

internal abstract class ParserBase2<T> : StyleValueReader
{
    protected abstract T ParseValue(Canvas canvas, string value);

    public override object ResolveValue(Canvas canvas, string value)
    {
      return ParseValue(canvas, value);
    }

    public override object ResolveValueIn(IResourceSession session, Canvas canvas, string value)
    {
      return ParseValue(session, canvas, value);
    }

    /// <summary>
    /// Parsers that cannot use a resource session keep this default, which throws
    /// ArgumentException.
    /// </summary>
    protected virtual T ParseValue(IResourceSession session, Canvas canvas, string value)
    {
      throw new ArgumentException("Incompatible content type.");
    }
}
