/*
 * Generic over a context type T, it checks, sets, removes and clears dispatch entries for
 * IValueProvider2 sources. Variants take a pair of sources, a metadata provider with a source,
 * explicit source and target types, or a single type.
 */
using System;

internal interface IDispatcher<T>
{
    bool CanDispatch(IValueProvider2 source, T context);

    bool DispatchPair(IValueProvider2 first, IValueProvider2 second, T context);

    bool DispatchPairAlt(IMetadataProvider first, IValueProvider2 second, T context);

    void SetDispatch(IValueProvider2 source, T context);

    void SetDispatchTyped(IValueProvider2 source, Type sourceType, Type targetType, T context);

    void RemoveDispatch(IValueProvider2 source, T context);

    void SetDispatchForType(IValueProvider2 source, Type type, T context);

    void ClearDispatch(IValueProvider2 source, T context);
}
