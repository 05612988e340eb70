/*
 * Supplies the cache's value factory, wrapping each requested key in a new CachedResult.
 */
using System;

internal abstract class ValueWrapperFactory<T> : KeyedCache<T, CachedResult<T>> where T : struct, IEquatable<T> {
    protected override CachedResult<T> CreateValue(T segment) {
        T elem = segment;
        return new CachedResult<T>(elem);
    }
}
