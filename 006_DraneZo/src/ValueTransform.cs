/*
 * Delegate mapping TInput to TResult, with the result type parameter listed first.
 */
using System.Runtime.CompilerServices;

    internal delegate TResult ValueTransform<TResult, TInput>(TInput input);
