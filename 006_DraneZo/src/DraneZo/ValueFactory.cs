/*
 * Abstract factory whose subclasses build a TResult from a TSource input.
 */
namespace DraneZo;

#pragma warning disable 1591

internal abstract class ValueFactory<TResult, TSource> : IFactory<TResult>
{
    protected abstract TResult CreateFrom(TSource source);
}
