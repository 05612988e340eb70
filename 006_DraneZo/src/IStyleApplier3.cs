/*
 * Generic contract that threads a caller-supplied T state through each operation on type
 * information: apply, apply to pairs, assign, typed assign, reset, convert and remove. Only the
 * apply methods report a bool.
 */
using System;

internal interface IStyleApplier3<T>
{
    bool Apply(ITypeInfoProvider info, T state);
    bool ApplyPair(ITypeInfoProvider first, ITypeInfoProvider second, T state);
    bool ApplyPair(TypeInfoPair pair, ITypeInfoProvider info, T state);
    void Assign(ITypeInfoProvider info, T state);
    void AssignTyped(ITypeInfoProvider info, Type sourceType, Type targetType, T state);
    void Reset(ITypeInfoProvider info, T state);
    void Convert(ITypeInfoProvider info, Type type, T state);
    void Remove(ITypeInfoProvider info, T state);
}
