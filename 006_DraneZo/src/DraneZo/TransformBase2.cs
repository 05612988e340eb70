/*
 * Abstract base for applying a transform to a stream filter with a flag.
 */
namespace DraneZo;

internal abstract class TransformBase2
{
    internal abstract void Apply(IStreamFilter filter, bool flag);
}
