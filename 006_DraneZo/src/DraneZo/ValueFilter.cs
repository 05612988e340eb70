/*
 * Abstract validator whose subclasses decide whether a scalar value is accepted.
 */
#pragma warning disable 1591

namespace DraneZo;

internal abstract class ValueFilter : IValidatorBase
{
    public abstract bool Accepts(IScalarValue value);
}
